/*
 * Drives the Samples scene through the Game helper. It checks the text a button writes from two
 * dropdowns, and how two TMP_InputFields filter typed text. One field keeps only digits; the other
 * builds a phone-number shape.
 */
using TMPro;
using Xunit;

public class SamplesTests
{
    [Fact]
    public void DropdownSampleShowsBothValuesOrAnErrorWithoutSelection()
    {
        Game.Start("Samples");
        Game.Do("click button");
        // With no dropdown selection, pressing the button writes an error instead of values.
        Assert.Equal("Error: Please make a selection", Game.Text("text"));
        Game.Do("set dropdownWithPlaceholder 2", "click button");
        // The first dropdown's value comes first, and only the placeholder dropdown was set.
        Assert.Equal("Selected values:\n0 - 2", Game.Text("text"));
    }

    [Fact]
    public void DigitFieldKeepsOnlyDigits()
    {
        Game.Start("Samples");
        // The letters, dash and space are dropped from the typed text.
        Game.Do("type digitInput a1-b2 3");
        Assert.Equal("123", Game.Get<TMP_InputField>("digitInput").text);
    }

    [Fact]
    public void PhoneFieldShapesTypedDigits()
    {
        Game.Start("Samples");
        Game.Do("type phoneInput 55512x34567");
        Assert.Equal("(555) 123-4567", Game.Get<TMP_InputField>("phoneInput").text);
    }

    [Theory]
    [InlineData("(", "(5")]
    [InlineData("(555", "(555) 5")]
    [InlineData("(555)", "(555) 5")]
    [InlineData("(555) 123", "(555) 123-5")]
    [InlineData("(555) 123-4567", "(555) 123-4567")]
    public void PhoneFieldFillsMissingSeparatorsAndStopsAtFourteen(string typed, string expected)
    {
        Game.Start("Samples");
        // The text is set directly, so the next typed "5" shows how a partly formatted number is
        // completed.
        Game.Get<TMP_InputField>("phoneInput").text = typed;
        Game.Do("type phoneInput 5");
        // The last case is already 14 characters long, so the extra 5 is refused.
        Assert.Equal(expected, Game.Get<TMP_InputField>("phoneInput").text);
    }
}
