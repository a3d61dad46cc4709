/*
 * Accepts only the digits 0 to 9, appends each accepted digit to the end of the text and advances
 * the caret by one; any other character returns 0.
 */
namespace TMPro
{
    using UnityEngine;

    [System.Serializable]
    public class TMP_DigitValidator : TMP_InputValidator
    {
        // Custom text input validation function
        public override char Validate(ref string text, ref int pos, char ch)
        {
            if (ch >= '0' && ch <= '9')
            {
                text += ch;
                pos += 1;
                return ch;
            }

            return (char)0;
        }
    }
}
