namespace Brimeto.Solvarix.Core.Model.Storage
{
	public static partial class PointIDhelper
	{
	/// <summary>
	/// The counterpart of DecremChar: only A-Z and a-z are accepted, and 'Z' and 'z', which have
	/// nothing above them, return an empty string like any other character.
	/// </summary>
	public static string IncremChar(char c)
	{
	if (c >= 'a')
	  {
	  if (c > 'z') return "";
	  }
	else
	  {
	  if (c > 'Z') return "";
	  if (c < 'A') return "";
	  }
	if (c == 'Z' || c == 'z') return("");

	c++;
	return(c.ToString());
	}

	/// <summary>
	/// True when teststring holds at least one digit.
	/// </summary>
	public static bool hasnumbers(string teststring)
	{
	if(teststring == null) return(false);
	foreach (char thechar in teststring)
	   {
	   if (thechar >= '0' && thechar <= '9') return(true);
	   }
	return(false);
	}

	/// <summary>
	/// All digits of teststring read as one number, so "A12B34" gives 1234. No digits, or a value
	/// too large for long, gives -1.
	/// </summary>
	public static long numericvalue(string teststring)
	{
	if(teststring == null) return(-1);
	string digits = "";
	foreach (char thechar in teststring)
	   {
	   if (thechar >= '0' && thechar <= '9') digits = digits + thechar;
	   }
	long answer = -1;
	try
	   {
	   answer = long.Parse(digits);
	   }
	catch
	   {
	   }
	return(answer);
	}

	/// <summary>
	/// The mask IncreasePointnumber and DecreasePointnumber write all digits into: every digit
	/// becomes '?', the first one '@' so the number can grow there, other characters stay. For
	/// example "A1B23" gives "A@B??".
	/// </summary>
	public static string GetDigitBlocks(string teststring)
	{
	return MarkBlocks(teststring, false);
	}

	/// <summary>
	/// The letters of teststring only, in order.
	/// </summary>
	public static string purealphavalue(string teststring)
	{
	if(teststring == null) return("");
	string letters = "";
	foreach (char thechar in teststring)
	   {
	   if ((thechar >= 'a' && thechar <= 'z') || (thechar >= 'A' && thechar <= 'Z')) letters = letters + thechar;
	   }
	return(letters);
	}

	/// <summary>
	/// The letter mask: every letter becomes '?', the first one '@' so the letters can grow
	/// there, other characters stay. For example "AB-1" gives "@?-1".
	/// </summary>
	public static string GetAlphabetBlocks(string teststring)
	{
	return MarkBlocks(teststring, true);
	}

	static string MarkBlocks(string teststring, bool letters)
	{
	if(teststring == null) return("");
	string stringresult = "";
	bool blockmarked = false;
	foreach (char thechar in teststring)
	   {
	   bool isletter = (thechar >= 'a' && thechar <= 'z') || (thechar >= 'A' && thechar <= 'Z');
	   bool isdigit = thechar >= '0' && thechar <= '9';
	   if (letters ? isletter : isdigit)
	      {
	      stringresult = stringresult + (blockmarked ? '?' : '@');
	      blockmarked = true;
	      }
	   else
	      {
	      stringresult = stringresult + thechar;
	      }
	   }
	return(stringresult);
	}
	}
}
