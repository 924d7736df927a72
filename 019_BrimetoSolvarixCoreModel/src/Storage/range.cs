/*
 * Tracks a set of used point numbers as dictionary keys and answers whether a number is taken,
 * adds or removes one, and finds the largest. The public string methods take an isAlphanumeric
 * flag. When it is false, the input is stripped to its digits and parsed as a long, so the stored
 * key is the long's text. Any parse failure then makes the method return false or empty instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Brimeto.Solvarix.Core.Model.Storage
{

	public partial class range
	{
		/// <summary>
		/// Key and value are always the same string, and only the keys are consulted.
		/// </summary>
		private readonly Dictionary<string, string> numbers = new Dictionary<string, string>();

		public Dictionary<string, string> PointNumberList => numbers;

		private bool IsLongNumberAvailable(long testNumber)
		{
			string key = testNumber.ToString();
			return IsStringNumberAvailable(key);
		}

		private bool IsStringNumberAvailable(string testNumber)
		{
			return !PointNumberList.Keys.Contains(testNumber);
		}

		private bool DoesLongNumberExist(long testNumber)
		{
			string key = testNumber.ToString();
			return DoesStringNumberExist(key);
		}

		private bool DoesStringNumberExist(string testNumber)
		{
			return PointNumberList.ContainsKey(testNumber);
		}

		public bool Exists(string testNumber, bool isAlphanumeric)
		{
			if (!isAlphanumeric)
			{
				try
				{
					// Parsing fails when no digits remain, when the value overflows a long, or
					// when testNumber is null. Each of these lands in the catch and gives false.
					long k = long.Parse(RationalisePointNumber(testNumber));
					return DoesLongNumberExist(k);
				}
				catch
				{
				}
				return false;
			}
			return DoesStringNumberExist(testNumber);
		}

		/// <summary>
		/// Keeps only ASCII digits and drops everything else. For example, "P-012a" becomes "012",
		/// which parses to 12 and is then looked up as key "12".
		/// </summary>
		private string RationalisePointNumber(string pointNumber)
		{
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < pointNumber.Length; i++)
			{
				char c = pointNumber[i];
				switch (c)
				{
					case '0':
					case '1':
					case '2':
					case '3':
					case '4':
					case '5':
					case '6':
					case '7':
					case '8':
					case '9':
						stringBuilder.Append(c);
						break;
				}
			}
			return stringBuilder.ToString();
		}

		public void Clear()
		{
			numbers.Clear();
		}

		public bool NumberAvailable(string testNumber, bool isAlphanumeric)
		{
			if (!isAlphanumeric)
			{
				try
				{
					return IsLongNumberAvailable(long.Parse(RationalisePointNumber(testNumber)));
				}
				catch
				{
				}
				return false;
			}
			return IsStringNumberAvailable(testNumber);
		}

		public bool AddToRange(long newNumber)
		{
			return AddToRange(newNumber.ToString());
		}

		public bool AddToRange(string newNumber)
		{
			if (!IsStringNumberAvailable(newNumber))
			{
				return false;
			}
			// Reached only after the availability check, so Add cannot hit a duplicate key. A
			// second add of the same text returns false and leaves the set unchanged.
			numbers.Add(newNumber, newNumber);
			return true;
		}

		public bool AddToRange(string newNumber, bool isAlphanumeric)
		{
			if (!isAlphanumeric)
			{
				try
				{
					return AddToRange(long.Parse(RationalisePointNumber(newNumber)));
				}
				catch
				{
				}
				return false;
			}
			return AddToRange(newNumber);
		}

		public bool RemoveFromRange(long dumpNumber)
		{
			return RemoveFromRange(dumpNumber.ToString());
		}

		private bool RemoveFromRange(string dumpNumber)
		{
			if (string.IsNullOrEmpty(dumpNumber))
			{
				return false;
			}
			if (!numbers.ContainsKey(dumpNumber))
			{
				return false;
			}
			numbers.Remove(dumpNumber);
			return true;
		}

		public bool RemoveFromRange(string dumpNumber, bool isAlphanumeric)
		{
			if (!isAlphanumeric)
			{
				try
				{
					return RemoveFromRange(long.Parse(RationalisePointNumber(dumpNumber)));
				}
				catch
				{
				}
				return false;
			}
			return RemoveFromRange(dumpNumber);
		}

		public long GetFirstFreeNumberAbove(long startNumber)
		{
			// The string overload's result is parsed back, and if it is not a valid long the
			// method returns 0.
			string firstFreeNumberAbove = GetFirstFreeNumberAbove(startNumber.ToString());
			try
			{
				return long.Parse(firstFreeNumberAbove);
			}
			catch
			{
				return 0L;
			}
		}

		public string GetFirstFreeNumberAbove(string startNumber, bool isAlphanumeric)
		{
			if (!isAlphanumeric)
			{
				try
				{
					long startValue = long.Parse(RationalisePointNumber(startNumber));
					return GetFirstFreeNumberAbove(startValue).ToString();
				}
				catch
				{
				}
				return string.Empty;
			}
			return GetFirstFreeNumberAbove(startNumber);
		}

		public string GetLargestPointNumber()
		{
			// Starts from an empty string padded with spaces to the length of the longest key,
			// then keeps any key that PointIDhelper.NatCompare ranks above the current candidate.
			// With no entries, both loops do nothing and string.Empty is returned.
			int longestKey = 0;
			foreach (KeyValuePair<string, string> entry in PointNumberList)
			{
				if (entry.Key.Length > longestKey)
				{
					longestKey = entry.Key.Length;
				}
			}
			string largest = string.Empty;
			largest = largest.PadRight(longestKey, ' ');
			foreach (KeyValuePair<string, string> entry in PointNumberList)
			{
				if (PointIDhelper.NatCompare(entry.Key, largest) > 0)
				{
					largest = entry.Key;
				}
			}
			return largest;
		}
	}
}
