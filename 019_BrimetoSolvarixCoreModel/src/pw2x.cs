/*
 * Supplies five point-number display formats that share one base, point8format, which fixes three
 * flags for all of them. Each format reports a numeric format code, a largest allowed number, a
 * standard format string for ToString and a padded composite format string. The two plain formats
 * turn a number straight into digits. The three grouped formats first pad the number to full
 * width, then pass the digit string through FormatString, which splits it into space-separated
 * groups. In every format, getdisplaystrip takes its number from pendingrec when the index is
 * negative, from GetRecord when the index is zero or more, or from a raw long.
 */
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model
{
	/// <summary>
	/// Holds the flag values shared by every format below, so changing one here changes it for all
	/// five subclasses at once.
	/// </summary>
	public class point8format : Brimeto.Solvarix.Core.Model.pointformat
	{
		public point8format()
			: base()
		{
		}
		public override bool islegacyformat
		{
            get
			{
				return false;
			}
		}
		public override bool supportsCodePlus3Notes
		{
            get
			{
				return true;
			}
		}
		public override bool usetinyfont
		{
            get
			{
				return false;
			}
		}
	}
	/// <summary>
	/// Plain nine-digit format with no grouping: numbers are shown as bare digits, zero-padded
	/// unless zero suppression is on.
	/// </summary>
	public class pf8X_9 : Brimeto.Solvarix.Core.Model.point8format
	{
		public pf8X_9()
			: base()
		{
		}
        /// <summary>
        /// The enum value is cast from the same number that getformatnumber returns as text.
        /// </summary>
        public override PtnoFormat getformattype()
        {
            return (PtnoFormat)201;
        }
        public override string getformatnumber()
		{
			return "201";
		}
        /// <summary>
        /// This is the largest nine-digit number, which matches the width of D9, so a padded result
        /// never has more than nine characters.
        /// </summary>
        public override long maxnumber()
		{
			return 999999999L;
		}
        public override string unvnumspec()
		{
			// The setting is read on every call, so switching it changes the next display string
			// without rebuilding the format. With D1, 42 gives "42"; with D9 it gives "000000042".
			if (Model.Instance.ApplicationManager.suppresszeros == true)
				return "D1";

			return "D9";
		}
		/// <summary>
		/// Pads with spaces rather than zeros: 42 becomes seven spaces followed by "42", which
		/// fills the width of 9.
		/// </summary>
		public override string LSnumspec
		{
            get
			{
				return "{0,9:d}";
			}
		}
        public override int maxstringlength
        {
            get
            {
                return 9;
            }
        }

        public override string getdisplaystrip(int index)
		{
            // A negative index selects pendingrec instead of a stored record.
            if (index < 0)
			{
                return pendingrec.point_number.ToString(unvnumspec());
			}
            else
			{
				pointdatarec rec = new pointdatarec();
                // GetRecord fills rec through ref; when it returns false, the method falls through
                // to an empty string.
                if (GetRecord(ref rec, index))
				{
					return rec.point_number.ToString(unvnumspec());
				}
			}
			return string.Empty;
		}

        public override string getdisplaystrip(long somenumber)
        {
            // A negative number gives an empty string and a number above maxnumber gives "Too
            // big". For example, 1000000000 here is "Too big".
            if (somenumber >= 0)
            {
                if(somenumber <= maxnumber())
                {
                    return somenumber.ToString(unvnumspec());
                }

                return "Too big";
            }
            return string.Empty;
        }
	}
	/// <summary>
	/// Same as the nine-digit format but 17 digits wide. The seventeen-nine maximum still fits in a
	/// long.
	/// </summary>
	public class pf8X_17 : Brimeto.Solvarix.Core.Model.point8format
	{
		public pf8X_17()
			: base()
		{
		}
        public override PtnoFormat getformattype()
        {
            return (PtnoFormat)202;
        }
        public override string getformatnumber()
		{
			return "202";
		}
        public override long maxnumber()
        {
            return 99999999999999999L;
		}
        /// <summary>
        /// D17 pads 42 to fifteen zeros followed by "42"; D1 leaves it as "42".
        /// </summary>
        public override string unvnumspec()
		{
			if (Model.Instance.ApplicationManager.suppresszeros == true)
				return "D1";

			return "D17";
		}
		public override string LSnumspec
		{
			get
			{
				return "{0,17:d}";
			}
		}
		public override int maxstringlength
		{
			get
			{
				return 17;
			}
		}
        public override string getdisplaystrip(int index)
        {
            if (index < 0)
            {
                return pendingrec.point_number.ToString(unvnumspec());
            }
            else
            {
                pointdatarec rec = new pointdatarec();
                if (GetRecord(ref rec, index))
                {
                    return rec.point_number.ToString(unvnumspec());
                }
            }
            return string.Empty;
        }

        public override string getdisplaystrip(long somenumber)
        {
            if (somenumber >= 0)
            {
                if (somenumber <= maxnumber())
                {
                    return somenumber.ToString(unvnumspec());
                }

                return "Too big";
            }
            return string.Empty;
        }
    }
	/// <summary>
	/// Groups 14 digits as 8, 1 and 5, giving 16 characters in all. That total is the value
	/// maxstringlength reports.
	/// </summary>
	public class pf8X_8_1_5 : Brimeto.Solvarix.Core.Model.point8format
	{
		public pf8X_8_1_5()
			: base()
		{
		}
        public override PtnoFormat getformattype()
        {
            return (PtnoFormat)203;
        }
        public override string getformatnumber()
		{
			return "203";
		}
        public override long maxnumber()
		{
			return 99999999999999L;
		}
        /// <summary>
        /// Unlike the plain formats, this ignores suppresszeros, so the grouping in FormatString
        /// always receives a fully padded string.
        /// </summary>
        public override string unvnumspec()
		{
			return "D14";
		}
		public override string LSnumspec
		{
            get
			{
				return "{0,14:d}";
			}
		}
        public override int maxstringlength
        {
            get
            {
                return 16;
            }
        }
        /// <summary>
        /// Pads a short digit string with leading zeros and inserts spaces so the last five digits
        /// and the single digit before them stand apart. A null input is treated as empty before
        /// any digits are taken.
        /// </summary>
        public override string FormatString(string ss)
		{
            if (ss == null)
            {
                ss = "";
            }
            ss = RemoveNonNumeric(ss);
            // Each case supplies exactly the zeros needed to reach 14 digits before spacing. For
            // example, "123456789" becomes "00000123 4 56789".
            switch (ss.Length)
            {
                case 1:
                    return "00000000 0 0000" + ss;
                case 2:
                    return "00000000 0 000" + ss;
                case 3:
                    return "00000000 0 00" + ss;
                case 4:
                    return "00000000 0 0" + ss;
                case 5:
                    return "00000000 0 " + ss;
                case 6:
                    // With six digits, the first digit fills the single-digit group and the
                    // remaining five fill the last group: "123456" gives "00000000 1 23456".
                    return "00000000 " + ss.Substring(0, 1) + " " + ss.Substring(1);
                case 7:
                    return string.Concat(new string[]
			{
				"0000000",
				ss.Substring(0, 1),
				" ",
				ss.Substring(1, 1),
				" ",
				ss.Substring(2)
			});
                case 8:
                    return string.Concat(new string[]
			{
				"000000",
				ss.Substring(0, 2),
				" ",
				ss.Substring(2, 1),
				" ",
				ss.Substring(3)
			});
                case 9:
                    return string.Concat(new string[]
			{
				"00000",
				ss.Substring(0, 3),
				" ",
				ss.Substring(3, 1),
				" ",
				ss.Substring(4)
			});
                case 10:
                    return string.Concat(new string[]
			{
				"0000",
				ss.Substring(0, 4),
				" ",
				ss.Substring(4, 1),
				" ",
				ss.Substring(5)
			});
                case 11:
                    return string.Concat(new string[]
			{
				"000",
				ss.Substring(0, 5),
				" ",
				ss.Substring(5, 1),
				" ",
				ss.Substring(6)
			});
                case 12:
                    return string.Concat(new string[]
			{
				"00",
				ss.Substring(0, 6),
				" ",
				ss.Substring(6, 1),
				" ",
				ss.Substring(7)
			});
                case 13:
                    return string.Concat(new string[]
			{
				"0",
				ss.Substring(0, 7),
				" ",
				ss.Substring(7, 1),
				" ",
				ss.Substring(8)
			});
                // This is the path getdisplaystrip always takes for an in-range number, because
                // D14 pads every value up to maxnumber to 14 digits. For example, "12345678901234"
                // gives "12345678 9 01234".
                case 14:
                    return string.Concat(new string[]
			{
				ss.Substring(0, 8),
				" ",
				ss.Substring(8, 1),
				" ",
				ss.Substring(9)
			});
            }
            if (ss.Length > 14)
            {
                return ss.Substring(ss.Length - 14);
            }
			// An input that is left with no digits falls through the switch and gives an empty
			// string.
			return "";
		}
        /// <summary>
        /// Pads the number to 14 digits with D14, then groups it, so a stored value of 42 is shown
        /// as "00000000 0 00042".
        /// </summary>
        public override string getdisplaystrip(int index)
		{
            if (index < 0)
            {
                string unformattedstring = pendingrec.point_number.ToString(unvnumspec());
                return FormatString(unformattedstring);
            }
            else
            {
                pointdatarec rec = new pointdatarec();
                if (GetRecord(ref rec, index))
                {
                    string unformattedstring = rec.point_number.ToString(unvnumspec());
                    return FormatString(unformattedstring);
                }
            }
			return string.Empty;
		}

        /// <summary>
        /// Uses the same range checks as the plain formats, but the in-range result is grouped
        /// rather than bare.
        /// </summary>
        public override string getdisplaystrip(long somenumber)
        {
            if (somenumber >= 0)
            {
                if (somenumber <= maxnumber())
                {
                    string unformattedstring = somenumber.ToString(unvnumspec());
                    return FormatString(unformattedstring);
                }

                return "Too big";
            }
            return string.Empty;
        }
    }
	/// <summary>
	/// Groups 14 digits as 4, 4, 1 and 5, giving 17 characters with its three spaces.
	/// </summary>
	public class pf8X_4_4_1_5 : Brimeto.Solvarix.Core.Model.point8format
	{
		public pf8X_4_4_1_5()
			: base()
		{
		}
        /// <summary>
        /// Unlike its siblings, this returns a named enum member rather than a cast number.
        /// </summary>
        public override PtnoFormat getformattype()
        {
            return PtnoFormat.PWPTNO_8_8_4_1_5;
        }
        public override string getformatnumber()
		{
			return "204";
		}
        public override long maxnumber()
		{
			return 99999999999999L;
		}
        public override string unvnumspec()
		{
			return "D14";
		}
		public override string LSnumspec
		{
            get
			{
				return "{0,14:d}";
			}
		}
        public override int maxstringlength
        {
            get
            {
                return 17;
            }
        }
        /// <summary>
        /// Uses the same padding idea as the 8-1-5 grouping, but the first eight digits are also
        /// split into two blocks of four.
        /// </summary>
        public override string FormatString(string ss)
		{
            if (ss == null)
            {
                ss = "";
            }
            ss = RemoveNonNumeric(ss);
            switch (ss.Length)
            {
                case 1:
                    // For a one-digit input, "7" becomes "0000 0000 0 00007".
                    return "0000 0000 0 0000" + ss;
                case 2:
                    return "0000 0000 0 000" + ss;
                case 3:
                    return "0000 0000 0 00" + ss;
                case 4:
                    return "0000 0000 0 0" + ss;
                case 5:
                    return "0000 0000 0 " + ss;
                case 6:
                    return "0000 0000 " + ss.Substring(0, 1) + " " + ss.Substring(1);
                case 7:
                    return string.Concat(new string[]
			{
				"0000 000",
				ss.Substring(0, 1),
				" ",
				ss.Substring(1, 1),
				" ",
				ss.Substring(2)
			});
                case 8:
                    return string.Concat(new string[]
			{
				"0000 00",
				ss.Substring(0, 2),
				" ",
				ss.Substring(2, 1),
				" ",
				ss.Substring(3)
			});
                case 9:
                    return string.Concat(new string[]
			{
				"0000 0",
				ss.Substring(0, 3),
				" ",
				ss.Substring(3, 1),
				" ",
				ss.Substring(4)
			});
                case 10:
                    return string.Concat(new string[]
			{
				"0000 ",
				ss.Substring(0, 4),
				" ",
				ss.Substring(4, 1),
				" ",
				ss.Substring(5)
			});
                // From eleven digits onward, the input reaches into the leading four-digit block:
                // "12345678901" gives "0001 2345 6 78901".
                case 11:
                    return string.Concat(new string[]
			{
				"000",
				ss.Substring(0, 1),
				" ",
				ss.Substring(1, 4),
				" ",
				ss.Substring(5, 1),
				" ",
				ss.Substring(6)
			});
                case 12:
                    return string.Concat(new string[]
			{
				"00",
				ss.Substring(0, 2),
				" ",
				ss.Substring(2, 4),
				" ",
				ss.Substring(6, 1),
				" ",
				ss.Substring(7)
			});
                case 13:
                    return string.Concat(new string[]
			{
				"0",
				ss.Substring(0, 3),
				" ",
				ss.Substring(3, 4),
				" ",
				ss.Substring(7, 1),
				" ",
				ss.Substring(8)
			});
                // A full 14-digit input is split with no padding: "12345678901234" gives "1234
                // 5678 9 01234".
                case 14:
                    return string.Concat(new string[]
			{
				ss.Substring(0, 4),
				" ",
				ss.Substring(4, 4),
				" ",
				ss.Substring(8, 1),
				" ",
				ss.Substring(9)
			});
            }
            if (ss.Length > 15)
            {
                return ss.Substring(ss.Length - 15);
            }
			return "";
		}
        /// <summary>
        /// D14 always hands FormatString 14 digits for values within maxnumber, so the display is
        /// always the fully grouped 17-character form.
        /// </summary>
        public override string getdisplaystrip(int index)
		{
            if (index < 0)
            {
                string unformattedstring = pendingrec.point_number.ToString(unvnumspec());
                return FormatString(unformattedstring);
            }
            else
            {
                pointdatarec rec = new pointdatarec();
                if (GetRecord(ref rec, index))
                {
                    string unformattedstring = rec.point_number.ToString(unvnumspec());
                    return FormatString(unformattedstring);
                }
            }
			return string.Empty;
		}

        /// <summary>
        /// Negative numbers give an empty string, numbers above 14 nines give "Too big", and
        /// anything else is padded and grouped.
        /// </summary>
        public override string getdisplaystrip(long somenumber)
        {
            if (somenumber >= 0)
            {
                if (somenumber <= maxnumber())
                {
                    string unformattedstring = somenumber.ToString(unvnumspec());
                    return FormatString(unformattedstring);
                }

                return "Too big";
            }
            return string.Empty;
        }
    }
	/// <summary>
	/// Groups 15 digits into three blocks of five, giving 17 characters.
	/// </summary>
	public class pf8X_5_5_5 : Brimeto.Solvarix.Core.Model.point8format
	{
		public pf8X_5_5_5()
			: base()
		{
		}
        public override PtnoFormat getformattype()
        {
            return (PtnoFormat)205;
        }
        public override string getformatnumber()
		{
			return "205";
		}
        public override long maxnumber()
		{
			return 999999999999999L;
		}
        public override string unvnumspec()
		{
			return "D15";
		}
		public override string LSnumspec
		{
            get
			{
				return "{0,15:d}";
			}
		}
        public override int maxstringlength
        {
            get
            {
                return 17;
            }
        }
        /// <summary>
        /// Left-pads the digits with zeros to 15 and splits them into three five-digit blocks
        /// separated by single spaces.
        /// </summary>
        public override string FormatString(string ss)
		{
            if (ss == null)
            {
                ss = "";
            }
            ss = RemoveNonNumeric(ss);
            switch (ss.Length)
            {
                case 1:
                    return "00000 00000 0000" + ss;
                case 2:
                    return "00000 00000 000" + ss;
                case 3:
                    return "00000 00000 00" + ss;
                case 4:
                    return "00000 00000 0" + ss;
                case 5:
                    return "00000 00000 " + ss;
                case 6:
                    // Inputs of six to ten digits leave the first block all zeros: "1234567" gives
                    // "00000 00012 34567".
                    return "00000 0000" + ss.Substring(0, 1) + " " + ss.Substring(1);
                case 7:
                    return "00000 000" + ss.Substring(0, 2) + " " + ss.Substring(2);
                case 8:
                    return "00000 00" + ss.Substring(0, 3) + " " + ss.Substring(3);
                case 9:
                    return "00000 0" + ss.Substring(0, 4) + " " + ss.Substring(4);
                case 10:
                    return "00000 " + ss.Substring(0, 5) + " " + ss.Substring(5);
                case 11:
                    // Inputs of eleven to fourteen digits spill into the first block, which takes
                    // its missing leading zeros here: "12345678901" gives "00001 23456 78901".
                    return string.Concat(new string[]
			{
				"0000",
				ss.Substring(0, 1),
				" ",
				ss.Substring(1, 5),
				" ",
				ss.Substring(6)
			});
                case 12:
                    return string.Concat(new string[]
			{
				"000",
				ss.Substring(0, 2),
				" ",
				ss.Substring(2, 5),
				" ",
				ss.Substring(7)
			});
                case 13:
                    return string.Concat(new string[]
			{
				"00",
				ss.Substring(0, 3),
				" ",
				ss.Substring(3, 5),
				" ",
				ss.Substring(8)
			});
                case 14:
                    return string.Concat(new string[]
			{
				"0",
				ss.Substring(0, 4),
				" ",
				ss.Substring(4, 5),
				" ",
				ss.Substring(9)
			});
                // A full 15-digit input needs no padding: "123456789012345" gives "12345 67890
                // 12345".
                case 15:
                    return string.Concat(new string[]
			{
				ss.Substring(0, 5),
				" ",
				ss.Substring(5, 5),
				" ",
				ss.Substring(10)
			});
            }
            if (ss.Length > 15)
            {
                return ss.Substring(ss.Length - 15);
            }
			return "";
		}
        /// <summary>
        /// D15 pads every in-range value to 15 digits, so the fixed 15-digit case above produces
        /// each record's display.
        /// </summary>
        public override string getdisplaystrip(int index)
		{
            if (index < 0)
            {
                string unformattedstring = pendingrec.point_number.ToString(unvnumspec());
                return FormatString(unformattedstring);
            }
            else
            {
                pointdatarec rec = new pointdatarec();
                if (GetRecord(ref rec, index))
                {
                    string unformattedstring = rec.point_number.ToString(unvnumspec());
                    return FormatString(unformattedstring);
                }
            }
			return string.Empty;
		}

        /// <summary>
        /// Checks the sign and the upper bound first, so only values of at most 15 digits reach the
        /// padding and grouping.
        /// </summary>
        public override string getdisplaystrip(long somenumber)
        {
            if (somenumber >= 0)
            {
                if (somenumber <= maxnumber())
                {
                    string unformattedstring = somenumber.ToString(unvnumspec());
                    return FormatString(unformattedstring);
                }

                return "Too big";
            }
            return string.Empty;
        }

    }
}
