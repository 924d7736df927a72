/*
 * Describes point-number format "206", which shows numbers of up to 18 digits, in a tiny font, as
 * space-separated groups of 3, 3, 6, 1 and 5 digits. Both display overloads format the number with
 * unvnumspec and pass the text to FormatString, which does the grouping. The 18 digits plus four
 * spaces make up the 22 characters of maxstringlength.
 */
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model
{
    public class pf8X_3_3_6_1_5 : point8format
    {
        public pf8X_3_3_6_1_5()
        {
        }

        public override string getformatnumber()
        {
            return "206";
        }

        public override PtnoFormat getformattype()
        {
            return PtnoFormat._206_3X_6_1_5;
        }

        public override bool usetinyfont
        {
            get { return true; }
        }

        public override long maxnumber()
        {
            // Eighteen nines is the largest value that D18 prints without growing a nineteenth
            // digit.
            return 999999999999999999L;
        }

        public override string unvnumspec()
        {
            return "D18";
        }

        public override string LSnumspec => "{0,18:d}";

        public override int maxstringlength
        {
            get { return 22; }
        }

        public override string FormatString(string ss)
        {
            if (string.IsNullOrEmpty(ss))
            {
                return "";
            }

            // After cleaning, the length picks the layout: for 1 to 18 characters the input is
            // padded with zeros on the left of the grouped template, so the result is 22
            // characters. An input that is empty after cleaning matches no case and falls through
            // to the empty return.
            ss = pointformat.RemoveNonNumeric(ss);

            switch (ss.Length)
            {
                case 1:
                    return "000 000 000000 0 0000" + ss;
                case 2:
                    return "000 000 000000 0 000" + ss;
                case 3:
                    return "000 000 000000 0 00" + ss;
                case 4:
                    return "000 000 000000 0 0" + ss;
                case 5:
                    return "000 000 000000 0 " + ss;
                case 6:
                    return "000 000 000000 " + ss.Substring(0, 1) + " " + ss.Substring(1);
                case 7:
                    // For example, "1234567" becomes "000 000 00000" plus "1", then " 2" and "
                    // 34567", giving "000 000 000001 2 34567".
                    return "000 000 00000" + ss.Substring(0, 1) + " " + ss.Substring(1, 1) + " " + ss.Substring(2);
                case 8:
                    return "000 000 0000" + ss.Substring(0, 2) + " " + ss.Substring(2, 1) + " " + ss.Substring(3);
                case 9:
                    return "000 000 000" + ss.Substring(0, 3) + " " + ss.Substring(3, 1) + " " + ss.Substring(4);
                case 10:
                    return "000 000 00" + ss.Substring(0, 4) + " " + ss.Substring(4, 1) + " " + ss.Substring(5);
                case 11:
                    return "000 000 0" + ss.Substring(0, 5) + " " + ss.Substring(5, 1) + " " + ss.Substring(6);
                case 12:
                    return "000 000 " + ss.Substring(0, 6) + " " + ss.Substring(6, 1) + " " + ss.Substring(7);
                case 13:
                    return "000 00" + ss.Substring(0, 1) + " " + ss.Substring(1, 6) + " " + ss.Substring(7, 1) + " " +
                           ss.Substring(8);
                case 14:
                    return "000 0" + ss.Substring(0, 2) + " " + ss.Substring(2, 6) + " " + ss.Substring(8, 1) + " " +
                           ss.Substring(9);
                case 15:
                    return "000 " + ss.Substring(0, 3) + " " + ss.Substring(3, 6) + " " + ss.Substring(9, 1) + " " +
                           ss.Substring(10);
                case 16:
                    return "00" + ss.Substring(0, 1) + " " + ss.Substring(1, 3) + " " + ss.Substring(4, 6) + " " +
                           ss.Substring(10, 1) + " " + ss.Substring(11);
                case 17:
                    return "0" + ss.Substring(0, 2) + " " + ss.Substring(2, 3) + " " + ss.Substring(5, 6) + " " +
                           ss.Substring(11, 1) + " " + ss.Substring(12);
                case 18:
                    // For example, "123456789012345678" becomes "123 456 789012 3 45678".
                    return ss.Substring(0, 3) + " " + ss.Substring(3, 3) + " " + ss.Substring(6, 6) + " " +
                           ss.Substring(12, 1) + " " + ss.Substring(13);
                // default OK
            }

            if (ss.Length > 18)
            {
                // Longer input keeps only its last 18 characters and is returned without grouping
                // or spaces.
                return ss.Substring(ss.Length - 18);
            }

            return "";
        }

        public override string getdisplaystrip(int index)
        {
            if (index < 0)
            {
                // Under D18, a non-negative number up to maxnumber becomes exactly 18 digits, so
                // FormatString takes its full-length case.
                var pnumstr = pendingrec.point_number.ToString(unvnumspec());

                return FormatString(pnumstr);
            }

            pointdatarec upper = new pointdatarec();
            // An index that GetRecord cannot read gives an empty string.
            if (GetRecord(ref upper, index))
            {
                var anumstr = upper.point_number.ToString(unvnumspec());
                return FormatString(anumstr);
            }

            return string.Empty;
        }

        public override string getdisplaystrip(long somenumber)
        {
            if (somenumber < 0)
            {
                return string.Empty;
            }

            // Values above maxnumber would need more than 18 digits, so they are reported as "Too
            // big" instead of being grouped.
            if (somenumber > maxnumber())
            {
                return "Too big";
            }

            var numstr = somenumber.ToString(unvnumspec());

            return FormatString(numstr);
        }
    }
}
