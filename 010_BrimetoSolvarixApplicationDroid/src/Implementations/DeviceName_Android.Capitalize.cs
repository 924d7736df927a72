/*
 * Title-cases a device name by upper-casing the first letter of each whitespace-separated word.
 */
using Android.OS;
using Android.Text;
using Brimeto.Solvarix.Interfaces;

namespace Brimeto.Solvarix.Application.Droid.Implementations
{
    public partial class DeviceName_Android : IDeviceName
    {
        private string CapitalizeAllWords(string text)
        {
            // The body always returns on its first pass, so this works as an if: null or empty
            // text is returned unchanged.
            while (TextUtils.IsEmpty(text) == false)
            {
                char[] letters = text.ToCharArray();
                bool newWord = true;
                string returnWord = "";

                for (int i = 0; i < letters.Length; i++)
                {
                    char letter = letters[i];

                    // Only whitespace sets newWord, and a digit leaves it set, so "pixel 7a"
                    // becomes "Pixel 7A".
                    if (Java.Lang.Character.IsLetter(letter) && newWord)
                    {
                        returnWord += Java.Lang.Character.ToUpperCase(letter);
                        newWord = false;
                        continue;
                    }
                    else if (Java.Lang.Character.IsWhitespace(letter))
                    {
                        newWord = true;
                    }

                    // Letters after the first in a word are not lower-cased.
                    returnWord += letter;
                }

                return returnWord;
            }

            return text;
        }
    }
}
