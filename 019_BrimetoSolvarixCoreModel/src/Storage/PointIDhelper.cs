/*
 * Works out the next and previous point identifier and compares identifiers, for IDs made of
 * digits, letters or both. IncreasePointnumber and DecreasePointnumber classify the ID with
 * IDcontent and read a number: either the whole value or only the last digit run. They step that
 * number by one and write its digits back into a template of the ID, such as GetEndDigitBlock's,
 * where digits become '?' and the leftmost becomes '@'. Letter-only IDs are stepped like counters
 * with carry and borrow by the stripped-alpha methods. The static flags are shared by every
 * caller, and LeadZerosALPNUM changes how IncreasePointnumber pads. An empty string is the usual
 * answer when there is no valid neighbour.
 */
using System;
using Brimeto.Solvarix.Core.Model;



namespace Brimeto.Solvarix.Core.Model.Storage
{
	public static partial class PointIDhelper
	{
	public static bool UseMe;
	public static bool KeepNumberLength;
	public static bool EndNumberOnly;
	/// <summary>
	/// When true, IncreasePointnumber keeps the leading zeros of the last digit run and lets that
	/// run grow in width; see the example there.
	/// </summary>
	public static bool LeadZerosALPNUM;
	
#region STRING INCREMENT AND DECREMENT
  /// <summary>
  /// Increments a letter string like a counter from the right: 'z' and 'Z' wrap to 'a' and 'A' and
  /// carry left, any other character goes through IncremChar and stops the carry, and characters
  /// left of that are copied unchanged. If the carry survives every position, one more letter is
  /// prepended in the case of the first result character, so "zz" becomes "aaa" and "Zz" becomes
  /// "AAa".
  /// </summary>
  public static string IncrementStrippedAlphaString(string strippedstring)
  {
	bool carryover;
	int inx;
	string thestring;
	string newstring;
	char thechar;
	
	// Null and empty both give an empty string rather than an exception.
	if (strippedstring == null) return "";
	if(strippedstring == "") return "";
	thestring = "";
	newstring = strippedstring;
		
	inx = newstring.Length - 1;
	carryover = true;
	while (inx >= 0)
	   {
	    if (!carryover)
	       {
		   thestring = newstring[inx] + thestring;
		   inx--;
		   }
	    else
		   {
		   thechar = newstring[inx];
		   if (thechar == 'z')
		      {
		      thestring = "a" + thestring;
			  inx--;
		      }		
		 else if  (thechar == 'Z')
		     {
		     thestring = "A" + thestring;
			 inx--;
		     }
		 else
			{
			thestring = IncremChar(thechar) + thestring;
			inx--;
			carryover = false;
			}
		   }
	    }
	
	if(carryover == true)
	   {
	   // Reached only when every character was 'z' or 'Z', so thestring has the input's length and
	   // holds only 'a' or 'A'.
	   if ((thestring[0] >= 'a') && (thestring[0] <= 'z')) {thestring = "a" + thestring ;}
	   else if ((thestring[0] >= 'A') && (thestring[0] <= 'Z')) {thestring = "A" + thestring;}
	   }
	return(thestring);
  }
	
  /// <summary>
  /// Returns the previous letter as a one-character string, for example 'c' gives "b". It returns
  /// "" when there is none: 'a', 'A', and anything outside 'a'..'z' and 'A'..'Z', including the
  /// symbols between 'Z' and 'a'.
  /// </summary>
  public static string DecremChar(char c)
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
	if (c == 'A' || c == 'a') return("");

	c--;
	return(c.ToString());
}

/// <summary>
/// Decrements a letter string from the right with a borrow: 'a' and 'A' wrap to 'z' and 'Z' and
/// keep borrowing, and any other character goes through DecremChar and ends the borrow. For example
/// "ba" gives "az".
/// </summary>
public static string DecrementStrippedAlphaString(string strippedstring)
{

        bool carryover;
		int inx;
		string thestring;
		string newstring;
		char thechar;
		
		if (strippedstring == null) return "";
		if(strippedstring == "") return "";
		thestring = "";

	   // A single character has nothing to borrow from, so "a" gives "" instead of wrapping to
	   // "z".
	   if((strippedstring.Length) == (1))
	    {
	    return(DecremChar(strippedstring[0]) + thestring);
		}
        newstring = strippedstring;
		inx = newstring.Length - 1;
		carryover = true;
        while (inx >= 0)
	   {
	    if (!carryover)
	       {
		   thestring = newstring[inx] + thestring;
		   inx--;
		   }
	    else
		   {
		   thechar = newstring[inx];
		   if (thechar == 'a')
		      {
		      thestring = "z" + thestring;
			  inx--;
		      }		
		 else if  (thechar == 'A')
		     {
		     thestring = "Z" + thestring;
			 inx--;
		     }
		 else
			{
			thestring = DecremChar(thechar) + thestring;
			inx--;
			carryover = false;
			}
		   }
	    }
		if(carryover) 
	    {
		// Every character borrowed, so the leading wrapped letter is dropped and the string
		// shortens by one, as "aa" gives "z".
		thestring = thestring.Substring(1);
		}
		return(thestring);
}
#endregion
#region ENDING AND ALL DIGIT RELATED
	/// <summary>
	/// Marks the digit block at the end of the string: its first digit
	/// becomes '@', its other digits become '?', all other characters stay
	/// </summary>
	/// <param name="teststring"></param>
	/// <returns></returns>
  public static string GetEndDigitBlock(string teststring)
	    {
        // teststring must not be null, because its Length is read before any check. Pass one runs
        // right to left: trailing non-digits are copied, the last digit run becomes '?', and the
        // first non-digit after that run ends the scan, so everything further left is copied. Pass
        // two turns the leftmost '?' into '@'. Example: "A12B3" gives "A12B?" and then "A12B@".
        bool numberfound = false;
	    string thestring = "";
		bool digitblockended = false;
		int inx;
		
		// Empty input gives an empty template with no '@'.
		if ((teststring.Length) < 1) return "";
		inx = (teststring.Length) - 1;
		while (inx >=0)
	    {
		if(digitblockended)
		   {
		   thestring = teststring[inx] + thestring;
		   }
		else
		   {
			 switch(teststring[inx])
			   {
			    case '0': case '1':  case '2':  case '3': case '4': case '5':
			    case '6': case '7':  case '8':  case '9':
			    numberfound = true;
		     	thestring = "?" + thestring;
			    break;
			    default:
			    if(numberfound) digitblockended = true;
		        thestring = teststring[inx] + thestring;
			    break;
			    }
		   }
		 inx--;   
		}
        string stringresult = "";
        bool blockmarked = false;
		char thechar;
		int inx2=0;

        while (inx2 < thestring.Length)
        {
            thechar = thestring[inx2];
            // Only the first '?' is marked, so '@' sits at the left end of the block; the increase
            // and decrease merges let that position take any extra digits.
            if ((!blockmarked) && (thechar == '?'))
            {
                stringresult = stringresult + "@";
                blockmarked = true;
            }
            else
            {
                stringresult = stringresult + thechar;
            }

            inx2++;
        
        }
        return stringresult;

	   }
#endregion ENDING NUMBERS	
#region ALPS	
/// <summary>
/// Maps each character to a class marker and keeps the length: ASCII lowercase becomes '_', ASCII
/// uppercase becomes '^', and everything else, digits and spaces included, becomes '?'. For example
/// "Ab1" gives "^_?".
/// </summary>
public static string MaskAlphas(string origstring)
	{
	if(origstring == null) return(null);
    int inx = 0;
    char thechar;
    string thestring="";
	string newstring = origstring;
	while (inx < (newstring.Length))
      {
        thechar = newstring[inx];
		switch(thechar)
		   {
		   case 'a': case 'b':
		   case 'c': case 'd': case 'e': case 'f':
		   case 'g': case 'h': case 'i': case 'j':
		   case 'k': case 'l': case 'm': case 'n':
		   case 'o': case 'p': case 'q': case 'r':
		   case 's': case 't': case 'u': case 'v':
		   case 'w': case 'x': case 'y': case 'z':
		   thestring = thestring + '_';
		   break;
		   case 'A': case 'B':
		   case 'C': case 'D': case 'E': case 'F':
		   case 'G': case 'H': case 'I': case 'J':
		   case 'K': case 'L': case 'M': case 'N':
		   case 'O': case 'P': case 'Q': case 'R':
		   case 'S': case 'T': case 'U': case 'V':
		   case 'W': case 'X': case 'Y': case 'Z':
		   thestring = thestring + '^';
		   break;
		   default:
		   thestring = thestring + '?';
		   break;
		   }
		inx++;   
		} 
	return(thestring);
	}

	/// <summary>
	/// Reports whether any character is something other than a digit or a space, so letters,
	/// punctuation and symbols all count. Null, "" and "12 3" all give false.
	/// </summary>
	public static bool hascharacters(string teststring)
	   {
	   if(teststring == null) return(false);
	   int inx=0;
	   char thechar;
	   while (inx < teststring.Length)
	       { 
		     thechar = teststring[inx];
			 switch(thechar)
			    {
			    case '0': case '1':  case '2':  case '3': case '4': case '5':
			    case '6': case '7':  case '8':  case '9':
			    case ' ':
			    break;
			    default:
			    return(true);
			    }
 	     inx++;
	     }
	return(false);
	}
	
/// <summary>
/// Get the numeric value from the end digit block if it is one
/// </summary>
/// <param name="teststring"></param>
/// <returns></returns>
	
public static long endnumericvalue (string teststring)
	{
	// Digits are collected left to right; a non-digit only flags the run as ended, and the next
	// digit then clears the buffer. So the last digit run is kept even when letters follow it:
	// "A1B23" gives 23 and "A12B" gives 12.
	bool badend;
    string newstring;
    int inx;
    char origchar;
	string endingnumber = "";
	long answer;
    
	if(teststring == null) return(-1);
    newstring = teststring;
    badend = false;
    for (inx = 0; inx < newstring.Length; inx++)
        {
        origchar = newstring[inx];
        switch (origchar)
            {
            case '0': case '1':
            case '2': case '3': case '4': case '5':
            case '6': case '7':
            case '8': case '9':
                if (badend)
                    {
                    endingnumber = "";
                    badend = false;
                    }
                endingnumber = endingnumber + origchar;
                break;
            default:
                badend = true;
                break;
            }   
        }

	// -1 means no result: null input, no digits at all (long.Parse of "" throws), or a run too
	// long for a long.
	answer = -1;
    try
        {
		answer = long.Parse(endingnumber);
		}
	catch
       	{
		}
	
    return(answer);
	}
	
/// <summary>
/// Counts the zeros that lead the last digit run, scanning from the right. A nonzero digit resets
/// the count, a zero adds one once a digit has been seen, and the first non-digit left of the run
/// returns the count. The rightmost digit is never counted, so "B0012" gives 2, "A070" gives 1 and
/// "A000" gives 2.
/// </summary>
public static int endnumericleadzeros(string teststring)
	{
	bool digitfound;
	int i;
	char origchar;
	int count;

	if(teststring == null) return(0);
	// Fewer than two characters can't hold a zero to the left of another digit.
	if(teststring.Length < 2) return(0);
    digitfound = false;
    count = 0;
    for (i = teststring.Length-1; i >= 0 ; i--)
       	{
	    origchar = teststring[i];
	    switch(origchar)
	       {
		   case '0': 
		   if (digitfound) 
		      {
			  count++;
			  }
		   else
		      {
			  digitfound = true;
		      }
		      break;
		      case '1': case '2': case '3': case '4': case '5':
		      case '6': case '7': case '8': case '9':
			  digitfound = true;
			  count = 0;
		      break;
		      default:
		      if(digitfound) {return(count);}
		      break;
		      }
		    }
	 return(count);
    }

#endregion numbers	
#region IDTESTING
	/// <summary>
	/// Combines two tests: both hascharacters and hasnumbers true gives alphaplusnumbers, neither
	/// gives blank, numbers only gives numbersonly, and characters only gives alphaonly.
	/// </summary>
	public static pointIDcontent IDcontent(string teststring)
	  {
	  if(teststring==null) return(pointIDcontent.blank);
	  if(hascharacters(teststring) && hasnumbers(teststring))
		  {
		  return(pointIDcontent.alphaplusnumbers);
		  }
	  else if(!hascharacters(teststring) && !hasnumbers(teststring))
		  {
		  return(pointIDcontent.blank);
		  }
	  else if(!hascharacters(teststring) && hasnumbers(teststring))
		  {
		  return(pointIDcontent.numbersonly);
		  }
	  else
	    {
		 return(pointIDcontent.alphaonly);
	    }
	  }

	/// <summary>
	/// Orders IDs by a rule chosen from s1's category alone, since s2 is never classified. Null and
	/// then empty sort first, and equal strings give 0.
	/// </summary>
	public static int NatCompare(string s1, string s2)
	  {
	  int inx;
	  if(s1 == s2) return(0);
	  if(s1 == null) return(-1);
	  if(s2 == null) return(1);
	  if(s1 == "") return(-1);
	  if(s2 == "") return(1);

	  switch(IDcontent(s1))
	    {
	    case pointIDcontent.numbersonly:
	    long firstnum = numericvalue(s1);
	    long secondnum = numericvalue(s2);
	    return(firstnum.CompareTo(secondnum));
	    // For mixed IDs the shorter string sorts first. At equal length only the end numbers are
	    // compared and the letters are ignored, so "A10" is after "A9" by length and after "B09"
	    // because 10 > 9.
	    case pointIDcontent.alphaplusnumbers:
	    if(s1.Length == s2.Length)
	      {
	      long firstend = endnumericvalue(s1);
	      long secondend = endnumericvalue(s2);
	      return(firstend.CompareTo(secondend));
	      }
	    if(s1.Length < s2.Length) return(-1);
	    return(1);
	    // Letter-only IDs sort shorter first, then by character code, so uppercase comes before
	    // lowercase.
	    case pointIDcontent.alphaonly:
	    if(s1.Length != s2.Length)
	      {
	      if(s1.Length < s2.Length) return(-1);
	      return(1);
	      }
	    for(inx = 0; inx < s1.Length; inx++)
	      {
	      if(s1[inx] != s2[inx]) return(s1[inx].CompareTo(s2[inx]));
	      }
	    return(0);
	    // Blank content makes every pair compare equal.
	    default:
	    return(0);
	    }
	  }
	
    #endregion idtesting
   #region INCREPOINT	
	
	
   /// <summary>
   /// Returns "" for null or empty input, blank content, or a value already at long.MaxValue. Mixed
   /// IDs use only the last digit run when lastnumonly is true and the whole numeric value
   /// otherwise. Letter-only IDs take their own path and return early.
   /// </summary>
   public static string IncreasePointnumber ( string startNumber,  bool lastnumonly)
	{
	 string digitblocks;  		  
	 string thestring ="";
	 int nextblockIndex;
	 int startIndex;
	 char thedigit;
	 int inxkeyset;
	 int i;
	 string numbervalue;
	 char theblock;
	 int numberinx;

	 if (startNumber == null) return "";
	 if(startNumber == "") return "";
	 pointIDcontent idcontent = IDcontent(startNumber);
		
	 switch(idcontent)
	   {
	   case pointIDcontent.numbersonly:
	   long endlongnum = numericvalue(startNumber);
	   if(endlongnum < long.MaxValue) endlongnum++; else {return("");}
	   numbervalue = endlongnum.ToString();
	   digitblocks = GetDigitBlocks(startNumber);
	   break;
	   case pointIDcontent.alphaplusnumbers:
	   int startingzeros = 0;
	   if(lastnumonly)
	      {
	      startingzeros = endnumericleadzeros(startNumber);
	      long newlongnum = endnumericvalue(startNumber);
	      if(newlongnum < long.MaxValue) newlongnum++; else {return("");}
	      numbervalue= newlongnum.ToString();
		  // Example: "P09" has one leading zero and steps to 10, so "10" is padded to "010" and
		  // the result is "P010"; without the flag the result is "P10".
		  if((LeadZerosALPNUM) && (startingzeros > 0))
		   {
		   string startingzerostring="";
		   i = 0;
		   while(i < startingzeros) {startingzerostring = startingzerostring + "0";i++;}
		   while(!numbervalue.StartsWith(startingzerostring)) {numbervalue = "0" + numbervalue;}
		   }
	      digitblocks = GetEndDigitBlock(startNumber);
	      }
	   else
	     {
	     	long longnum = numericvalue(startNumber);
	        if(longnum < long.MaxValue) longnum++; else {return("");}

	      	numbervalue= longnum.ToString();
		  	digitblocks = GetDigitBlocks(startNumber);
		  }
	   break;
	   case pointIDcontent.alphaonly:
      // A single letter is incremented directly. Longer letter IDs increment their letters with
      // IncrementStrippedAlphaString and then place them back into the GetAlphabetBlocks template.
      if (startNumber.Length == 1) { return (IncremChar(startNumber[0])); }
      string thealphapart = IncrementStrippedAlphaString(purealphavalue(startNumber));
      digitblocks = GetAlphabetBlocks(startNumber);
      nextblockIndex = digitblocks.Length - 1;
      startIndex = thealphapart.Length - 1;

      for (inxkeyset = nextblockIndex; inxkeyset >= 0; inxkeyset--)
        {
        theblock = digitblocks[inxkeyset];
        thedigit = ' ';
        
        if (theblock == '?')
            {
			if(startIndex >=0)
			   {
			   thedigit = thealphapart[startIndex];
			   thestring = thedigit + thestring; startIndex--;
			   }
			else
			   {
			   // Template positions left over once the letters run out get "0".
			   thestring = "0"+ thestring;
			   }
            }//IF 
        else if (theblock == '@')
            {
            if (startIndex >= 0)
                { 
				while(startIndex >= 0)
					{
	                thedigit = thealphapart[startIndex];
		            thestring = thedigit + thestring;
	                startIndex--;
					}
                }//IF
        else
            {thestring = "0" + thestring;}//ELSE
        }//THEN IF
		else
		   {
		   thestring = theblock.ToString() + thestring;
		   }
        }
      return(thestring);
	  default:
	  return("");
	  }

	  // Merges from the right: each '?' takes one digit from the right of numbervalue, or "0" once
	  // none remain, '@' takes every remaining digit (or "0"), and other characters are copied.
	  // "P012" gives template "P@??" and value 13, so the result is "P013". "P99" gives template
	  // "P@?" and value 100, so the result is "P100".
	  numberinx = (numbervalue.Length) - 1;
	 
	  for (inxkeyset = digitblocks.Length - 1; inxkeyset >= 0; inxkeyset--)
        {
		theblock = digitblocks[inxkeyset];
        if (theblock == '?')
            {//when it hits the '?'
            if (numberinx >= 0)
            {
                thedigit = numbervalue[numberinx];
                thestring = thedigit + thestring;
                numberinx--;

            }
            else
            {
                thestring = "0" + thestring;
            }
           }
        else if (theblock == '@')
            {
            if (numberinx < 0)
            {
                thestring = "0" + thestring;
            }
            else
            {
                while (numberinx >= 0)
                {
                    thestring = numbervalue[numberinx] + thestring;
                    numberinx--;
                }
            }

            }//when it hits the '@'
        else
            {
            thestring = theblock.ToString() +  thestring;
            }//when it hits the anything else
        }
	  return(thestring);
    }
	
	

   #endregion increpoint	  
   #region DECREPOINT

   	   /// <summary>
   	   /// Mirrors IncreasePointnumber but subtracts one and does no LeadZerosALPNUM padding. A
   	   /// value of zero or below returns "", so "P0" and IDs whose end number reads -1 have no
   	   /// previous ID. With lastnumonly, "P10" gives "P09" when keepnumberlength is true and "P9"
   	   /// when it is false.
   	   /// </summary>
   	   public static string DecreasePointnumber (string startNumber,  bool keepnumberlength, bool lastnumonly)
	{
	 string digitblocks;
   
	 string thestring ="";
	 int nextblockIndex;
	 int startIndex;
	 char thedigit;
	 int inxkeyset;
	 string numbervalue;
	 char theblock;
	 int numberinx;
	
	 if (startNumber == null) return("");
	 if(startNumber == "") return("");
	 pointIDcontent idcontent = IDcontent(startNumber);

		
	 switch(idcontent)
	   {
	   case pointIDcontent.numbersonly:
	   long longnum = numericvalue(startNumber);
	   if(longnum > 0) longnum--; else {return("");}
	   numbervalue = longnum.ToString();
	   digitblocks = GetDigitBlocks(startNumber);
	   break;
	   case pointIDcontent.alphaplusnumbers:
	   if(lastnumonly)
	      {
	      long newlongnum = endnumericvalue(startNumber);
	      if(newlongnum > 0) newlongnum--; else {return("");}
	      numbervalue= newlongnum.ToString();
	      digitblocks = GetEndDigitBlock(startNumber);
	      }
	   else
	     {
	      long newlongnum = numericvalue(startNumber);
	      if(newlongnum > 0) newlongnum--; else {return("");}
	      numbervalue= newlongnum.ToString();
		  digitblocks = GetDigitBlocks(startNumber);
		  }
	   break;
	   case pointIDcontent.alphaonly:
	  // Single letters go through DecremChar, so "a" gives "".
	  if (startNumber.Length == 1) { return (DecremChar(startNumber[0])); }
      string thealphapart = DecrementStrippedAlphaString(purealphavalue(startNumber));
	  digitblocks = GetAlphabetBlocks(startNumber);
	  nextblockIndex = digitblocks.Length - 1;
	  startIndex = thealphapart.Length - 1;
	    
	for(inxkeyset = nextblockIndex; inxkeyset >=0; inxkeyset--)
	  {
	  theblock = digitblocks[inxkeyset];
        thedigit = ' ';
        if (theblock == '?')
            {
			// Unlike the increase path, positions left over once the letters run out get nothing,
			// so a letter ID can lose a character when its letters borrow all the way through.
			if(startIndex >=0)
			   {
			   thedigit = thealphapart[startIndex];
			   thestring = thedigit + thestring; startIndex--;
			   }
            }//IF 
        else if (theblock == '@')
            {
				while(startIndex >= 0)
					{
	                thedigit = thealphapart[startIndex];
		            thestring = thedigit + thestring;
	                startIndex--;
					}
            }//THEN IF
         else
		   {
		   thestring = theblock.ToString() + thestring;
		   }
		 }
		  return(thestring);
	  default:
	  return("");
	  }

	  // The same right-to-left merge as in IncreasePointnumber, but padding zeros are written only
	  // when keepnumberlength is true.
	  numberinx = (numbervalue.Length) - 1;
	 
	  for (inxkeyset = digitblocks.Length - 1; inxkeyset >= 0; inxkeyset--)
        {
		theblock = digitblocks[inxkeyset];
        if (theblock == '?')
            {//when it hits the '?'
            if (numberinx >= 0)
            {
                thedigit = numbervalue[numberinx];
                thestring = thedigit + thestring;
                numberinx--;

            }
            else
            {
                if (keepnumberlength) thestring = "0" + thestring;
            }
          }
        else if (theblock == '@')
            {
            // With keepnumberlength, an '@' with no digits left still gets one "0", which keeps
            // the block's width.
            if (numberinx < 0)
            { if (keepnumberlength) thestring = "0" + thestring;
            }
            while (numberinx >= 0)
            {
                thestring = numbervalue[numberinx] + thestring;
                numberinx--;
            }

            }//when it hits the '@'
        else
            {
            thestring =  theblock.ToString() + thestring;
            }//when it hits the anything else
        }
	  return(thestring);
		 }

   #endregion decrepoint		
    }
}
