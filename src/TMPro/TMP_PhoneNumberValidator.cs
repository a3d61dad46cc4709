/*
 * Builds the pattern (ddd) ddd-dddd from typed digits by appending each accepted digit to the end
 * of the text, along with any punctuation the pattern needs at that point. Where the digit and its
 * punctuation go depends only on the current text length, not on the caret position passed in. pos
 * is then set to where the caret should land. Non-digits return 0 and leave text and pos
 * untouched.
 */
namespace TMPro
{
    using UnityEngine;

    [System.Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {
        /// <summary>
        /// Every digit is returned as accepted, even when the text already has 14 or more
        /// characters. In that case no case past 13 matches, text stays the same and pos ends at
        /// 14.
        /// </summary>
        public override char Validate(ref string text, ref int pos, char ch)
        {
            Debug.Log("Trying to validate...");

            if (ch < '0' || ch > '9')
            {
                return (char)0;
            }

            int length = text.Length;

            // The loop walks indices 0 through length, but only the pass where i equals length
            // appends text. pos is set on every pass, because only the text line sits under each
            // if, so its final value comes from the last case reached.
            for (int i = 0; i < length + 1; i++)
            {
                switch (i)
                {
                    // Example: empty text and '5' become "(5" with pos 2.
                    case 0:
                        if (i == length)  // At end of string
                            text = "(" + ch;
                        pos = 2;
                        continue;
                    case 1:
                        if (i == length)  // At end of string
                            text = text + ch;
                        pos = 2;
                        continue;
                    case 2:
                        if (i == length)  // At end of string
                            text = text + ch;
                        pos = 3;
                        continue;
                    // Example: text "(12" (length 3) and '3' become "(123) " with pos 6, which
                    // puts the caret past the closing bracket and the space.
                    case 3:
                        if (i == length)  // At end of string
                            text = text + ch + ") ";
                        pos = 6;
                        continue;
                    // A length of 4 means the text ends right after three digits without ") ", so
                    // the bracket and space are added before the digit.
                    case 4:
                        if (i == length)  // At end of string
                            text = text + ") " + ch;
                        pos = 7;
                        continue;
                    case 5:
                        if (i == length)  // At end of string
                            text = text + " " + ch;
                        pos = 7;
                        continue;
                    case 6:
                        if (i == length)  // At end of string
                            text = text + ch;
                        pos = 7;
                        continue;
                    case 7:
                        if (i == length)  // At end of string
                            text = text + ch;
                        pos = 8;
                        continue;
                    // Example: "(123) 45" plus '6' gives "(123) 456-" with pos 10.
                    case 8:
                        if (i == length)  // At end of string
                            text = text + ch + "-";
                        pos = 10;
                        continue;
                    case 9:
                        if (i == length)  // At end of string
                            text = text + "-" + ch;
                        pos = 11;
                        continue;
                    case 10:
                        if (i == length)  // At end of string
                            text = text + ch;
                        pos = 11;
                        continue;
                    case 11:
                        if (i == length)  // At end of string
                            text = text + ch;
                        pos = 12;
                        continue;
                    case 12:
                        if (i == length)  // At end of string
                            text = text + ch;
                        pos = 13;
                        continue;
                    case 13:
                        if (i == length)  // At end of string
                            text = text + ch;
                        pos = 14;
                        continue;
                }
            }

            return ch;
        }
    }
}
