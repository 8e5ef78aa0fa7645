/*
 * Tests the main window, FontFactory.FontFactory, through its menu items, buttons, trackbar and
 * dialogs. Most tests start from the five characters A, I, O, $ and space that App.OpenTestFont
 * opens, upgraded to 8191 units. The modeless dialogs for font properties, strokes, fill and
 * thickening change ff.theFont as their fields change, and Cancel or the close box puts it back.
 * UIControl.UIState and the menus' Enabled flags follow which dialog is open. Some tests cover the
 * parts the window uses: tokenizing, CHAR parsing, PostScript names, export to .pt3 and .sfd,
 * reloading through NXFont.BuildNXFont, and refusing bad files while keeping the open font.
 */
using System;
using System.IO;
using System.Linq;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FontFactory;
using Xunit;

/// <summary>
/// The jobs of the main window, each through its menu item or button.
/// </summary>
public class MainWindowTests
{
    [Fact]
    public void StartsWithNoFontAndOnlyOpenImportAndHelp()
    {
        // With no font, only Open, Import and Help are usable, and the info pane shows empty
        // fields.
        var ff = App.Start();
        Assert.Null(ff.theFont);
        Assert.False(ff.fileSaveItem.Enabled);
        Assert.False(ff.fileSaveAsItem.Enabled);
        Assert.False(ff.fileCloseItem.Enabled);
        Assert.False(ff.editMenu.Enabled);
        Assert.False(ff.specialMenu.Enabled);
        Assert.False(ff.infoMenu.Enabled);
        Assert.True(ff.fileOpenItem.Enabled);
        Assert.True(ff.fileImportItem.Enabled);
        Assert.StartsWith("Height:               \nWidth:", ff.fontInfo.Text);
    }

    [Fact]
    public void OpenReadsTheFntAndUpgradesItTo8191()
    {
        // A culture with a decimal comma reads the header's periods all the same.
        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        // de-DE writes decimals with a comma, and the culture is restored in the finally block so
        // it does not leak into other tests.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        FontFactory.FontFactory ff;
        try { ff = App.OpenTestFont(); }
        finally { Thread.CurrentThread.CurrentCulture = culture; }
        NXFont font = ff.theFont;
        // WidthType 2 and the spacing values come straight from the header. TotalHeight, Descent
        // and XHeight are the upgraded sizes.
        Assert.Equal(new double[] { 8191, 1638, 4914, 2, 0.5, 0.2, 0.05 },
            new double[] { font.TotalHeight, font.Descent, font.XHeight, font.WidthType, font.LineSpacing, font.CharacterSpacing, font.GridSize });
        // The last CHAR field is a space, which is why the joined string ends in two spaces.
        Assert.Equal("A I O $  ", string.Join(" ", font.Characters.Select(c => c.fntCharString)));
        Assert.Equal("M819,1638 D3276,8191 D5733,1638 M2047,4914 D4505,4914", App.Points(App.Strokes(0)));
        Assert.Equal(6552, font.Characters[0].Width);
        Assert.Equal(36, font.Characters[3].Unicode);
        Assert.Empty(App.Strokes(4));
        // The trackbar's Maximum is the last index, 4 for five characters.
        Assert.Equal(4, ff.characterScroll.Maximum);
        // baseFont holds its own character objects, so edits made to theFont do not reach it.
        Assert.NotSame(font.Characters[0], ff.baseFont.Characters[0]);
        Assert.EndsWith("Test.fnt", ff.Text);
        Assert.True(ff.fileSaveItem.Enabled && ff.editMenu.Enabled && ff.specialMenu.Enabled && ff.infoMenu.Enabled);
    }

    [Fact]
    public void OpenTakesAnUpperCaseExtensionAndLeavesTheOpenFontForAnyOtherFile()
    {
        var ff = App.Start();
        string upper = App.CopyOf("UPPER.FNT");
        // An extension in capitals is still read as an FNT.
        Assert.Empty(App.Answer(upper, () => ff.fileOpenItem.PerformClick()));
        Assert.Equal(5, ff.theFont.Characters.Length);

        NXFont open = ff.theFont;
        // A file that is not a font leaves the font object, the title and the save path exactly as
        // they were.
        App.Answer(App.CopyOf("Notes.txt"), () => ff.fileOpenItem.PerformClick());
        Assert.Same(open, ff.theFont);
        Assert.Equal(new[] { "FontFactory -- " + upper, upper }, new[] { ff.Text, ff.theSavePath });
    }

    [Fact]
    public void SaveAndSaveAsWriteAnFntThatParsesBackToTheFont()
    {
        var ff = App.OpenTestFont();
        ff.theFont.Characters[0].Strokes[1].endX = 3000;
        // Save writes to theSavePath without a dialog, and the changed point must come back when
        // the file is parsed.
        ff.fileSaveItem.PerformClick();
        AssertSameFont(ff.theFont, NXFont.BuildNXFont(ff.theSavePath));

        string saveAsPath = Path.Combine(App.NewFolder(), "Copy.fnt");
        App.Answer(saveAsPath, () => ff.fileSaveAsItem.PerformClick());
        Assert.Equal(saveAsPath, ff.theSavePath);
        Assert.Equal("FontFactory -- " + saveAsPath, ff.Text);
        AssertSameFont(ff.theFont, NXFont.BuildNXFont(saveAsPath));

        string upper = Path.Combine(App.NewFolder(), "UPPER.FNT");
        App.Answer(upper, () => ff.fileSaveAsItem.PerformClick());
        AssertSameFont(ff.theFont, NXFont.BuildNXFont(upper));
    }

    /// <summary>
    /// An empty character is written with a move to the origin, so it comes back with that one
    /// stroke.
    /// </summary>
    static void AssertSameFont(NXFont expected, NXFont actual)
    {
        Assert.Equal("M0,0", App.Points(actual.Characters[4].Strokes));
        actual.Characters[4].Strokes = new Stroke[0];
        // Skip(1) leaves out each header's first line, so only that line may differ.
        Assert.Equal(NXFont.GetFntString(expected).Split('\n').Skip(1), NXFont.GetFntString(actual).Split('\n').Skip(1));
    }

    [Fact]
    public void SaveAsPt3AndSfdWriteEachNamedCharacter()
    {
        var ff = App.OpenTestFont();
        string folder = App.NewFolder();
        App.Answer(Path.Combine(folder, "Out.pt3"), () => ff.fileSaveAsItem.PerformClick());
        string pt3 = File.ReadAllText(Path.Combine(folder, "Out.pt3"));
        // The font name is taken from the file name without its extension.
        Assert.Contains("/FontName /Out def\n", pt3);
        // Heights are measured from the descent line in thousandths: A's foot at 1638 becomes 0,
        // and its top at 8191 becomes (8191 - 1638) * 1000 / 8191 = 800.
        Assert.Contains("/A { 999 0 0 0 1000 1000 setcachedevice\n199  0  moveto\n499  800  lineto\n799  0  lineto\n" +
            "349  399  moveto\n649  399  lineto\nstroke\n} bind def\n", pt3);
        Assert.Contains("/dollar { 799 0 0 0 1000 1000 setcachedevice\n", pt3);
        // The space is written with only a stroke command, because it has no points.
        Assert.Contains("/space { 699 0 0 0 1000 1000 setcachedevice\nstroke\n} bind def\n", pt3);
        Assert.DoesNotContain("numbersign", pt3);
        Assert.EndsWith("end\ncurrentdict end\n/Out exch definefont\n", pt3);

        App.Answer(Path.Combine(folder, "Out.sfd"), () => ff.fileSaveAsItem.PerformClick());
        string sfd = File.ReadAllText(Path.Combine(folder, "Out.sfd"));
        Assert.Contains("FontName: Out\n", sfd);
        // BeginChars gives 256 slots and the 5 characters written.
        Assert.Contains("BeginChars: 256 5\n", sfd);
        Assert.Contains("StartChar: dollar\nEncoding: 36 36\nWidth: 799\nFore\n" +
            "599  599  m 1\n199  599  l 1\n199  399  l 1\n599  399  l 1\n599  199  l 1\n199  199  l 1\n399  0  m 1\n399  800  l 1\n" +
            "EndSplineSet\nEndChar\n", sfd);
    }

    [Fact]
    public void SaveAfterAnExportAsksForAFileAgain()
    {
        var ff = App.OpenTestFont();
        string folder = App.NewFolder();
        App.Answer(Path.Combine(folder, "Out.sfd"), () => ff.fileSaveAsItem.PerformClick());
        // Exporting to .sfd does not become the save path, so Save opens the file dialog again and
        // App.Answer supplies Again.fnt.
        App.Answer(Path.Combine(folder, "Again.fnt"), () => ff.fileSaveItem.PerformClick());
        Assert.Equal(5, NXFont.BuildNXFont(Path.Combine(folder, "Again.fnt")).Characters.Length);
    }

    [Fact]
    public void CloseLeavesNoFont()
    {
        var ff = App.OpenTestFont();
        ff.fileCloseItem.PerformClick();
        Assert.Null(ff.theFont);
        Assert.Null(ff.baseFont);
        Assert.Equal("FontFactory", ff.Text);
        Assert.False(ff.fileSaveItem.Enabled || ff.editMenu.Enabled || ff.infoMenu.Enabled);
    }

    [Fact]
    public void PreviousNextAndTheTrackbarStayWithinTheFont()
    {
        var ff = App.OpenTestFont();
        ff.CharacterIndex = 1;
        // Two Previous clicks from index 1 stop at 0, and six Next clicks stop at the last index,
        // 4.
        ff.PrevButton.PerformClick();
        ff.PrevButton.PerformClick();
        Assert.Equal(0, ff.CharacterIndex);
        for (int i = 0; i < 6; i++) { ff.NextButton.PerformClick(); }
        Assert.Equal(4, ff.CharacterIndex);
        // Moving the trackbar selects the character. The info pane numbers characters from 1, so
        // index 3 shows as Character 4, the $.
        ff.characterScroll.Value = 3;
        ff.characterInfo.Refresh();
        Assert.Contains("Character Number:     4\nCHAR field:           $\nUnicode (hex):        0024\nWidth:                4914\n" +
            "Number of strokes:    8", ff.characterInfo.Text);
    }

    [Fact]
    public void CutCopyPasteAndClearMoveCharacters()
    {
        var ff = App.OpenTestFont();
        string a = App.Points(App.Strokes(0));
        ff.CharacterIndex = 0;
        // App.Click finds the item by name under the given menu. Copy puts the character's FNT
        // text on the Clipboard, starting with its CHAR field.
        App.Click(ff.editMenu, "editCopy");
        Assert.StartsWith("CHAR, 'A',", Clipboard.GetText());

        ff.CharacterIndex = 2;
        // Paste inserts the copy at the selected index, so O and $ move up one place and the
        // trackbar's Maximum grows to 5.
        App.Click(ff.editMenu, "editPaste");
        Assert.Equal("A I A O $  ", string.Join(" ", ff.theFont.Characters.Select(c => c.fntCharString)));
        Assert.Equal(a, App.Points(App.Strokes(2)));
        Assert.Equal(6552, ff.theFont.Characters[2].Width);
        Assert.Equal(5, ff.characterScroll.Maximum);

        ff.CharacterIndex = 1;
        App.Click(ff.editMenu, "editCut");
        Assert.StartsWith("CHAR, 'I',", Clipboard.GetText());
        Assert.Equal("A A O $  ", string.Join(" ", ff.theFont.Characters.Select(c => c.fntCharString)));

        ff.CharacterIndex = 4;
        // Clearing the last character moves the selection back to the new last index, 3.
        App.Click(ff.editMenu, "editClear");
        Assert.Equal("A A O $", string.Join(" ", ff.theFont.Characters.Select(c => c.fntCharString)));
        Assert.Equal(3, ff.CharacterIndex);
        Assert.Equal(3, ff.characterScroll.Maximum);
    }

    [Fact]
    public void EditFontChangesTheFontAsEachFieldChanges()
    {
        var ff = App.OpenTestFont();
        App.Click(ff.editMenu, "editFont");
        var dialog = App.Opened<FontPropertiesDialog>();
        // While the properties dialog is open, Open, Save and Close are disabled so the font
        // cannot be swapped under it, and OK enables them again.
        Assert.False(ff.fileOpenItem.Enabled || ff.fileSaveItem.Enabled || ff.fileCloseItem.Enabled);
        // Index 1 matches WidthType 2, and choosing index 0 below gives WidthType 1.
        Assert.Equal(1, App.Field<ComboBox>(dialog, "widthTypeField").SelectedIndex);
        Assert.Equal(1638, App.Field<NumericUpDown>(dialog, "descentField").Value);

        App.Field<NumericUpDown>(dialog, "descentField").Value = 2000;
        App.Field<NumericUpDown>(dialog, "xheightField").Value = 4000;
        App.Field<NumericUpDown>(dialog, "lineSpacingField").Value = 0.8m;
        App.Field<NumericUpDown>(dialog, "characterSpacingField").Value = 0.3m;
        Assert.Equal(new double[] { 2000, 4000, 0.8, 0.3 },
            new double[] { ff.theFont.Descent, ff.theFont.XHeight, ff.theFont.LineSpacing, ff.theFont.CharacterSpacing });

        // Side bearings of 500: each character starts at 500 and is 1000 wider than its strokes.
        // The blank, with no strokes, keeps its width.
        int blank = ff.theFont.Characters[4].Width;
        App.Field<NumericUpDown>(dialog, "sideBearingField").Value = 500;
        // A's leftmost x of 819 moves to 500, so every x drops by 319 (3276 becomes 2957). The
        // width becomes 5733 - 819 + 1000 = 5914. I, a vertical line, ends up 0 + 1000 wide.
        Assert.Equal("M500,1638 D2957,8191 D5414,1638 M1728,4914 D4186,4914", App.Points(App.Strokes(0)));
        Assert.Equal(5914, ff.theFont.Characters[0].Width);
        Assert.Equal(1000, ff.theFont.Characters[1].Width);
        Assert.Equal(blank, ff.theFont.Characters[4].Width);

        // Fixed width: just wide enough for the widest character, then the width field sets it.
        App.Field<ComboBox>(dialog, "widthTypeField").SelectedIndex = 0;
        Assert.Equal(1, ff.theFont.WidthType);
        // Switching to fixed width starts at the widest character, A's 5914.
        Assert.Equal(5914, ff.theFont.Width);
        App.Field<NumericUpDown>(dialog, "widthField").Value = 6000;
        Assert.Equal(6000, ff.theFont.Width);
        App.Field<Button>(dialog, "OKButton").PerformClick();
        Assert.True(dialog.IsDisposed);
        Assert.True(ff.fileOpenItem.Enabled && ff.fileCloseItem.Enabled);
    }

    [Fact]
    public void EditFontOKTransformsEveryCharacterUnlessTheFieldsAreAtTheirStarts()
    {
        Func<NXFont, string> strokesAndWidths = font => string.Join(" ", font.Characters.Select(c => App.Points(c.Strokes) + " " + c.Width));
        var ff = App.OpenTestFont();
        string before = strokesAndWidths(ff.theFont);
        App.Click(ff.editMenu, "editFont");
        App.Field<Button>(App.Opened<FontPropertiesDialog>(), "OKButton").PerformClick();
        // OK with every field at its starting value leaves all strokes and widths untouched.
        Assert.Equal(before, strokesAndWidths(ff.theFont));

        // Slant 10: each x moves by tan(10 degrees) times its height above the character's foot.
        NXFont entered = ff.theFont;
        App.Click(ff.editMenu, "editFont");
        App.Field<NumericUpDown>(App.Opened<FontPropertiesDialog>(), "slantField").Value = 10;
        App.Field<Button>(App.Opened<FontPropertiesDialog>(), "OKButton").PerformClick();
        // Only the first four characters are checked, because the space has no strokes and Min
        // would throw on it.
        for (int i = 0; i < 4; i++)
        {
            Stroke[] old = entered.Characters[i].Strokes, slanted = ff.theFont.Characters[i].Strokes;
            int foot = old.Min(s => s.endY);
            for (int j = 0; j < old.Length; j++)
            {
                // The foot is the character's lowest y, tan(PI / 18) is tan 10 degrees, and a
                // difference of up to 1 unit is allowed for rounding.
                Assert.InRange(slanted[j].endX - old[j].endX - Math.Tan(Math.PI / 18) * (old[j].endY - foot), -1, 1);
                Assert.Equal(old[j].endY, slanted[j].endY);
            }
        }

        // Scale X 0.5 halves each width.
        entered = ff.theFont;
        App.Click(ff.editMenu, "editFont");
        App.Field<NumericUpDown>(App.Opened<FontPropertiesDialog>(), "scaleXField").Value = 0.5m;
        App.Field<Button>(App.Opened<FontPropertiesDialog>(), "OKButton").PerformClick();
        // Each new width is the old one halved by integer division.
        Assert.Equal(entered.Characters.Select(c => c.Width / 2), ff.theFont.Characters.Select(c => c.Width));
    }

    [Fact]
    public void EditCharacterStrokesEditsTheSelectedStrokeUntilCancel()
    {
        var ff = App.OpenTestFont();
        ff.CharacterIndex = 0;
        string before = App.Points(App.Strokes(0));
        App.Click(ff.editMenu, "editStrokes");
        var dialog = App.Opened<EditStrokesDialog>();
        // While strokes are being edited, moving to another character, the Edit menu and Save are
        // all disabled.
        Assert.Equal(UIControl.UIState, UIState.EditingStrokes);
        Assert.False(ff.NextButton.Enabled || ff.characterScroll.Enabled || ff.editMenu.Enabled || ff.fileSaveItem.Enabled);
        ff.bigPane.Refresh();

        var index = App.Field<NumericUpDown>(dialog, "strokeIndexUpDown");
        var x = App.Field<NumericUpDown>(dialog, "strokeXUpDown");
        var y = App.Field<NumericUpDown>(dialog, "strokeYUpDown");
        var type = App.Field<ComboBox>(dialog, "strokeTypeComboBox");
        index.Value = 3;
        // Stroke 3 of A is M2047,4914, and the combo shows Move as index 1, so index 0 turns it
        // into a Draw.
        Assert.Equal(new decimal[] { 2047, 4914, 1 }, new decimal[] { x.Value, y.Value, type.SelectedIndex });
        type.SelectedIndex = 0;
        x.Value = 2100;
        App.Field<Button>(dialog, "LeftButton").PerformClick();
        App.Field<Button>(dialog, "UpButton").PerformClick();
        // From x 2100, Left takes away 20 and Up adds 20. Reset puts back the position the stroke
        // had on entry, but it keeps the type set to Draw.
        Assert.Equal("D2080,4934", App.Points(new[] { App.Strokes(0)[3] }));
        App.Field<Button>(dialog, "ResetButton").PerformClick();
        Assert.Equal("D2047,4914", App.Points(new[] { App.Strokes(0)[3] }));

        // Insert puts a copy of the selected stroke halfway from the one before it.
        App.Field<Button>(dialog, "insertButton").PerformClick();
        // The new Draw goes in at index 3, halfway between stroke 2 (5733,1638) and the selected
        // stroke (2047,4914): (5733 + 2047) / 2 = 3890 and (1638 + 4914) / 2 = 3276.
        Assert.Equal("M819,1638 D3276,8191 D5733,1638 D3890,3276 D2047,4914 D4505,4914", App.Points(App.Strokes(0)));
        index.Value = 5;
        App.Field<Button>(dialog, "deleteButton").PerformClick();
        Assert.Equal(5, App.Strokes(0).Length);
        // Deleting the last stroke selects the one that is now last.
        Assert.Equal(4, index.Value);
        // Deleting a middle stroke shows the stroke that takes its place.
        index.Value = 2;
        App.Field<Button>(dialog, "deleteButton").PerformClick();
        Assert.Equal(new decimal[] { 3890, 3276 }, new decimal[] { x.Value, y.Value });

        App.Field<Button>(dialog, "cancelButton").PerformClick();
        // Cancel puts back all of A's strokes as they were before the dialog opened.
        Assert.Equal(before, App.Points(App.Strokes(0)));
        Assert.Equal(UIState.FileIsOpen, UIControl.UIState);
        Assert.True(ff.NextButton.Enabled && ff.editMenu.Enabled);
    }

    [Fact]
    public void EditCharacterStrokesWorksOnACharacterOfOneStrokeAndKeepsIt()
    {
        var ff = App.OpenTestFont();
        ff.CharacterIndex = 4;
        App.Click(ff.editMenu, "editStrokes");
        // The space has no strokes, so no dialog opens and the state stays FileIsOpen.
        Assert.Empty(Application.OpenForms.OfType<EditStrokesDialog>());
        Assert.Equal(UIState.FileIsOpen, UIControl.UIState);
        ff.CharacterIndex = 0;
        App.Click(ff.editMenu, "editStrokes");
        App.Opened<EditStrokesDialog>().Close();

        ff.CharacterIndex = 1;
        ff.theFont.Characters[1].Strokes = App.Strokes(1).Take(1).ToArray();
        App.Click(ff.editMenu, "editStrokes");
        var dialog = App.Opened<EditStrokesDialog>();
        var index = App.Field<NumericUpDown>(dialog, "strokeIndexUpDown");
        Assert.Equal(0, index.Value);
        DrawPane.DrawCharacter(ff.theFont, 1, ff.bigPane.CreateGraphics());
        // Delete leaves the only stroke in place, so a character never loses its last stroke here.
        App.Field<Button>(dialog, "deleteButton").PerformClick();
        Assert.Equal("M1638,1638", App.Points(App.Strokes(1)));

        // Stroke 0 has no stroke before it, so its copy goes on its own endpoint.
        App.Field<Button>(dialog, "insertButton").PerformClick();
        Assert.Equal("M1638,1638 M1638,1638", App.Points(App.Strokes(1)));
        // The stroke at 1 has no stroke at that place on entry to go back to.
        index.Value = 1;
        App.Field<NumericUpDown>(dialog, "strokeXUpDown").Value = 2000;
        App.Field<Button>(dialog, "ResetButton").PerformClick();
        // Reset finds no entry stroke at index 1, so the x of 2000 stays.
        Assert.Equal("M1638,1638 M2000,1638", App.Points(App.Strokes(1)));
        dialog.Close();
    }

    [Fact]
    public void FillCharactersAddsFillStrokesAtThePitchUntilCancel()
    {
        var ff = App.OpenTestFont();
        ff.specialFill.PerformClick();
        var dialog = App.Opened<FillDialog>();
        Assert.False(ff.fileSaveItem.Enabled || ff.specialMenu.Enabled);
        Assert.True(ff.NextButton.Enabled);

        // O is a box from x 819 to 5733: a column every 100 units from 819.5, each a move and a draw.
        App.Field<CheckBox>(dialog, "fillCheckBox").Checked = true;
        // Fill strokes are told apart by their Role. 4914 units at a pitch of 100 from 819.5 fit
        // 50 columns, 819.5 up to 5719.5, which makes 100 strokes; the truncated x shows as 819.
        Stroke[] fill = App.Strokes(2).Where(s => s.Role == Stroke.StrokeRole.Fill).ToArray();
        Assert.Equal(100, fill.Length);
        Assert.Equal("M819,1638 D819,8191 M919,1638 D919,8191", App.Points(fill.Take(4).ToArray()));
        // The fill goes into baseFont too, and it turns on the main window's fill check box.
        Assert.Equal(100, ff.baseFont.Characters[2].Strokes.Count(s => s.Role == Stroke.StrokeRole.Fill));
        Assert.True(ff.fillCheckBox.Enabled && ff.fillCheckBox.Checked);

        App.Field<NumericUpDown>(dialog, "fillPitchUpDown").Value = 200;
        // At a pitch of 200, 25 columns fit, 819.5 up to 5619.5, which makes 50 strokes.
        Assert.Equal(50, App.Strokes(2).Count(s => s.Role == Stroke.StrokeRole.Fill));
        App.Field<CheckBox>(dialog, "fillCheckBox").Checked = false;
        Assert.Equal(5, App.Strokes(2).Length);
        Assert.False(ff.fillCheckBox.Enabled);

        App.Field<CheckBox>(dialog, "fillCheckBox").Checked = true;
        // Cancel removes the fill even while the box is checked, leaving O's 5 strokes.
        App.Field<Button>(dialog, "cancelButton").PerformClick();
        Assert.Equal(5, App.Strokes(2).Length);
        Assert.True(ff.specialMenu.Enabled);

        // The close box is Cancel too.
        ff.specialFill.PerformClick();
        App.Field<CheckBox>(App.Opened<FillDialog>(), "fillCheckBox").Checked = true;
        App.Opened<FillDialog>().Close();
        Assert.Equal(5, App.Strokes(2).Length);
        Assert.False(ff.fillCheckBox.Checked);
    }

    [Fact]
    public void ThickenStrokesInsetsTheCharactersUntilCancel()
    {
        var ff = App.OpenTestFont();
        NXFont entered = ff.theFont;
        ff.specialThicken.PerformClick();
        var dialog = App.Opened<ThickenDialog>();
        App.Field<NumericUpDown>(dialog, "thickenUpDown").Value = 20;

        // The pen of 20 pane pixels, in font units, comes off O's box: half at each side.
        double pen = 20 / DrawPane.FontToPaneScale();
        System.Drawing.Point[] box = NXCharacter.GetCharacterBox(ff.theFont.Characters[2]);
        Assert.InRange(box[0].X, 819 + pen / 2 - 1, 819 + pen / 2 + 1);
        Assert.InRange(box[1].X, 5733 - pen / 2 - 1, 5733 - pen / 2 + 1);
        Assert.InRange(box[1].Y, 8191 - pen / 2 - 1, 8191 - pen / 2 + 1);
        Assert.Equal(20, ff.Thickness);
        Assert.True(ff.thickenCheckBox.Enabled && ff.thickenCheckBox.Checked);

        App.Field<Button>(dialog, "cancelButton").PerformClick();
        // Cancel puts back the very font object held before thickening.
        Assert.Same(entered, ff.theFont);
        Assert.Equal(0, ff.Thickness);
        Assert.False(ff.thickenCheckBox.Enabled);
    }

    [Fact]
    public void UpgradeResolutionScalesTheFontTo8191()
    {
        var ff = App.OpenTestFont();
        // BuildNXFont reads Test.fnt without the upgrade that opening applies, so Upgrade
        // Resolution has to produce the same 8191-unit points itself.
        ff.theFont = NXFont.BuildNXFont(App.CopyOf("Test.fnt"));
        ff.specialUpgradeResolution.PerformClick();
        Assert.Equal(8191, ff.theFont.TotalHeight);
        Assert.Equal("M819,1638 D3276,8191 D5733,1638 M2047,4914 D4505,4914", App.Points(App.Strokes(0)));
        Assert.Equal(6552, ff.theFont.Characters[0].Width);
    }

    [Fact]
    public void ReduceStrokesDropsAPointOnAStraightLine()
    {
        var ff = App.OpenTestFont();
        string[] before = ff.theFont.Characters.Select(c => App.Points(c.Strokes)).ToArray();
        ff.specialReduceStrokes.PerformClick();
        Assert.Equal("M1638,1638 D1638,3276 D1638,6552 D1638,8191", App.Points(App.Strokes(1)));
        // A, O and $ have no point lying between two others on a straight line, so they keep their
        // strokes.
        foreach (int i in new[] { 0, 2, 3 }) { Assert.Equal(before[i], App.Points(App.Strokes(i))); }
    }

    [Fact]
    public void InfoListsLargeAndEmptyCharacters()
    {
        var ff = App.OpenTestFont();
        // Character numbers in the report start from 1, so the space at index 4 is Character 5.
        Assert.Equal(new[] { "Character 5, CHAR field ' ': 0 strokes\n" },
            App.Messages(() => App.Click(ff.infoMenu, "emptyCharactersToolStripMenuItem")));
        Assert.Equal(new[] { "No character has more than 511 strokes." },
            App.Messages(() => App.Click(ff.infoMenu, "countStrokes")));

        // 512 default strokes are enough for the report, and Info.MaxStrokes returns the largest
        // count.
        ff.theFont.Characters[1].Strokes = new Stroke[512].Select(s => new Stroke()).ToArray();
        Assert.Equal(new[] { "Character 2, CHAR field 'I': 512 strokes\n" },
            App.Messages(() => App.Click(ff.infoMenu, "countStrokes")));
        Assert.Equal(512, Info.MaxStrokes());
    }

    [Fact]
    public void HelpShowsTheHelpText()
    {
        var ff = App.Start();
        ff.helpHelp.PerformClick();
        var help = App.Opened<HelpForm>();
        Assert.Contains("Edit Character Strokes", App.Field<RichTextBox>(help, "helpTextBox").Text);
        help.Close();
    }

    [Fact]
    public void AnFntCutShortInsideAStrokeIsReportedAndTheOpenFontStays()
    {
        var ff = App.OpenTestFont();
        NXFont open = ff.theFont;
        string title = ff.Text, savePath = ff.theSavePath;
        string text = File.ReadAllText(savePath);
        // The copy stops in the middle of a stroke, so the reader misses the closing "$," and
        // reports it. The font object, title, save path and UI state all stay.
        string path = App.CopyOf("Short.fnt", text.Substring(0, text.IndexOf("12,\n  LD, 11")));
        var messages = App.Answer(path, () => ff.fileOpenItem.PerformClick());
        Assert.Single(messages);
        Assert.Contains("should\nbe a dollar sign followed by a comma", messages[0]);
        Assert.Same(open, ff.theFont);
        Assert.Equal(new[] { title, savePath }, new[] { ff.Text, ff.theSavePath });
        Assert.Equal(UIState.FileIsOpen, UIControl.UIState);
    }

    [Fact]
    public void AFontOpenedAfterTheLastCharacterOfAnotherStartsAtItsFirst()
    {
        var ff = App.OpenTestFont();
        ff.CharacterIndex = 4;
        string text = File.ReadAllText(ff.theSavePath);
        // The copy keeps the header and A, followed by the "$," terminator.
        string path = App.CopyOf("One.fnt", text.Substring(0, text.IndexOf("CHAR, 'I'")) + "$,\n");
        Assert.Empty(App.Answer(path, () => ff.fileOpenItem.PerformClick()));
        // Index 4 does not exist in the one-character font, so the selection goes back to 0, and
        // the refreshes below draw without running past the end.
        Assert.Equal(0, ff.CharacterIndex);
        ff.bigPane.Refresh();
        ff.characterInfo.Refresh();
        Assert.Contains("Character Number:     1\nCHAR field:           A", ff.characterInfo.Text);
    }

    [Fact]
    public void AFontFileDroppedOnThePaneOpensUnlessADialogIsEditingTheFont()
    {
        var ff = App.OpenTestFont();
        ff.CharacterIndex = 4;
        string text = File.ReadAllText(ff.theSavePath);
        string path = App.CopyOf("Dropped.fnt", text.Substring(0, text.IndexOf("CHAR, 'I'")) + "$,\n");
        Action<string, DragEventArgs> raise = (name, e) =>
            typeof(Control).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ff.bigPane, new object[] { e });
        Func<DragDropEffects> drop = () =>
        {
            var e = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { path }), 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
            raise("OnDragEnter", e);
            // As Windows Forms does, DragDrop follows only an accepted DragEnter.
            if (e.Effect != DragDropEffects.None) { raise("OnDragDrop", e); }
            return e.Effect;
        };

        App.Click(ff.editMenu, "editFont");
        // While the properties dialog is open, DragEnter leaves the effect at None, so the drop
        // never happens and the five-character font stays.
        Assert.Equal(DragDropEffects.None, drop());
        Assert.Equal(5, ff.theFont.Characters.Length);
        App.Opened<FontPropertiesDialog>().Close();

        // With no dialog open, the drop is accepted as Copy and the dropped file opens.
        Assert.Equal(DragDropEffects.Copy, drop());
        Assert.Equal("FontFactory -- " + path, ff.Text);
        Assert.Equal(new[] { "A" }, ff.theFont.Characters.Select(c => c.fntCharString));
        Assert.Equal(0, ff.CharacterIndex);
    }

    [Fact]
    public void TokensKeepQuotedDelimitersAndDropComments()
    {
        string text = "CHAR, '#', * a comment, with commas\n 1, 0,\nCHAR, ',',\nCHAR, '*',\nCHAR, ' ',\n$,\n";
        // A '*' outside quotes starts a comment that runs to the end of the line. Commas and '*'
        // inside quotes stay part of the token, and the quotes are kept.
        Assert.Equal(new[] { "CHAR", "'#'", "1", "0", "CHAR", "','", "CHAR", "'*'", "CHAR", "' '", "$" },
            NXFont.GetTokens(new System.Text.StringBuilder(text)));
    }

    [Fact]
    public void TheCharFieldGivesTheUnicode()
    {
        // ParseCharacter reads the CHAR field at token index 1. A letter gives its code, '\t'
        // gives 0, and U+233 gives 233.
        Func<string, int> unicode = field => NXCharacter.ParseCharacter(0, new[] { "CHAR", field }, 1).Unicode;
        Assert.Equal(65, unicode("'A'"));
        Assert.Equal(0, unicode("'\\t'"));
        Assert.Equal(233, unicode("'U+233'"));
    }

    [Fact]
    public void OnlyCharactersWithAPostScriptNameAreExported()
    {
        Assert.Equal("numbersign", NXFont.GetPostScriptName("#"));
        Assert.Equal("dollar", NXFont.GetPostScriptName("$"));
        // A CHAR field with no PostScript name gets null, and such characters are left out of the
        // export.
        Assert.Null(NXFont.GetPostScriptName("U+233"));
    }
}
