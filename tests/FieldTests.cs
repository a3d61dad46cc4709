/*
 * Calls the two TextMeshPro validators directly. Validate edits the text and caret passed by
 * reference and returns the character it took, or 0 when it refuses one. The phone validator
 * arranges ten digits as "(123) 456-7890" and ignores anything typed after that.
 */
using TMPro;
using Xunit;

public class FieldTests
{
    [Fact]
    public void TheDigitFieldAddsDigitsAndRefusesAnythingElse()
    {
        string text = "";
        int pos = 0;
        Assert.Equal('4', new TMP_DigitValidator().Validate(ref text, ref pos, '4'));
        // A refused letter returns 0 and leaves the text and caret as the '4' left them.
        Assert.Equal((char)0, new TMP_DigitValidator().Validate(ref text, ref pos, 'a'));
        Assert.Equal(("4", 1), (text, pos));
    }

    [Fact]
    public void ThePhoneFieldFormsTenDigitsAndTakesNoMore()
    {
        TMP_PhoneNumberValidator validator = new TMP_PhoneNumberValidator();
        string text = "";
        int pos = 0;
        foreach (char digit in "1234567890") validator.Validate(ref text, ref pos, digit);
        Assert.Equal("(123) 456-7890", text);
        Assert.Equal((char)0, validator.Validate(ref text, ref pos, 'x'));
        // An eleventh digit is accepted as a call but leaves the full number unchanged.
        validator.Validate(ref text, ref pos, '1');
        Assert.Equal("(123) 456-7890", text);
    }
}
