/*
 * Drives the Edit Character dialog through the open test window and checks the font's first
 * character after each change. Each test opens the dialog fresh at index 0 and then sets controls
 * or clicks buttons on it. The expected stroke strings show how move, scale, width, the CHAR field
 * and Cancel act on the stored character.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using FontFactory;
using Xunit;

/// <summary>
/// Edit > Edit Character on the open test font, at its first character, A.
/// </summary>
public class EditCharacterTests
{
    /// <summary>
    /// Selects the first character before clicking the menu item, because Load reads the window's
    /// current index.
    /// </summary>
    static EditCharacterDialog OpenDialog()
    {
        var ff = App.OpenTestFont();
        ff.CharacterIndex = 0;
        App.Click(ff.editMenu, "editCharacter");
        return App.Opened<EditCharacterDialog>();
    }

    /// <summary>
    /// Reads the font entry on every use, since the dialog replaces the entry instead of editing
    /// it.
    /// </summary>
    static NXCharacter A { get { return App.Window.theFont.Characters[0]; } }

    [Fact]
    public void MoveXMovesEveryEndpoint()
    {
        var dialog = OpenDialog();
        Assert.Equal(UIState.EditingCharacter, UIControl.UIState);
        Assert.False(App.Window.PrevButton.Enabled || App.Window.editMenu.Enabled);
        // Every x rises by 100 while the width stays at 6552; OK keeps the result.
        App.Field<NumericUpDown>(dialog, "moveXUpDown").Value = 100;
        Assert.Equal("M919,1638 D3376,8191 D5833,1638 M2147,4914 D4605,4914", App.Points(A.Strokes));
        Assert.Equal(6552, A.Width);
        App.Field<Button>(dialog, "OKButton").PerformClick();
        Assert.Equal("M919,1638 D3376,8191 D5833,1638 M2147,4914 D4605,4914", App.Points(A.Strokes));
        Assert.Equal(UIState.FileIsOpen, UIControl.UIState);
        Assert.True(App.Window.PrevButton.Enabled);
    }

    [Fact]
    public void ScaleYDoublesTheHeightAboveTheLowestPoint()
    {
        var dialog = OpenDialog();
        App.Field<NumericUpDown>(dialog, "scaleYUpDown").Value = 2;
        // Y values scale from the lowest point, 1638: 8191 becomes 1638 + 2 × 6553 = 14744, and
        // 4914 becomes 8190, while x is unchanged.
        Assert.Equal("M819,1638 D3276,14744 D5733,1638 M2047,8190 D4505,8190", App.Points(A.Strokes));
    }

    [Fact]
    public void AChangedWidthIsWrittenToTheCharacter()
    {
        var dialog = OpenDialog();
        App.Field<NumericUpDown>(dialog, "widthUpDown").Value = 7000;
        Assert.Equal(7000, A.Width);
    }

    [Fact]
    public void TheCharFieldSetsTheUnicodeAndMayNotBeEmpty()
    {
        var dialog = OpenDialog();
        var charField = App.Field<TextBox>(dialog, "charField");
        charField.Text = "B";
        // ValidateChildren runs the Validating handler, which is the only path by which the CHAR
        // field reaches the font.
        Assert.Empty(App.Messages(() => dialog.ValidateChildren()));
        Assert.Equal("B", A.fntCharString);
        Assert.Equal(66, A.Unicode);

        charField.Text = "";
        // An empty field is refused with one message, and both the field and the font keep B.
        Assert.Single(App.Messages(() => dialog.ValidateChildren()));
        Assert.Equal("B", charField.Text);
        Assert.Equal("B", A.fntCharString);
    }

    [Fact]
    public void CancelPutsTheCharacterBack()
    {
        var dialog = OpenDialog();
        string before = App.Points(A.Strokes);
        App.Field<NumericUpDown>(dialog, "slantUpDown").Value = 10;
        App.Field<NumericUpDown>(dialog, "widthUpDown").Value = 7000;
        App.Field<TextBox>(dialog, "charField").Text = "B";
        // Validates first so the name change is in the font before Cancel checks that everything
        // is put back.
        dialog.ValidateChildren();
        Assert.NotEqual(before, App.Points(A.Strokes));
        App.Field<Button>(dialog, "cancelButton").PerformClick();
        Assert.Equal(before, App.Points(A.Strokes));
        // Cancel restores the name, the code 65 and the width 6552, not just the strokes.
        Assert.Equal(new object[] { "A", 65, 6552 }, new object[] { A.fntCharString, A.Unicode, A.Width });
        Assert.True(dialog.IsDisposed);
    }
}
