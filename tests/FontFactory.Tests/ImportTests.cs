/*
 * Imports DejaVu Sans through ImportFontForm and checks the result. It checks the count and codes
 * of the characters for the default and European ranges. It checks the scaling, which fits the
 * descent plus the height of H into 8191 units. It checks that every outline is closed and that
 * bad ranges are refused. The chord height dialog must refit imported outlines while leaving an
 * FNT font alone. OpenTypeFont's splitting of a GraphicsPath into figures of Line and Bezier
 * segments is tested directly. OpenImport and Import are the shared setup, and Import expects OK
 * to show no message.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using FontFactory;
using Xunit;

/// <summary>
/// File > Import TrueType of DejaVu Sans, and Special > Change Chord Height after it.
/// </summary>
public class ImportTests
{
    //  File > Import TrueType, with DejaVu Sans and the default range 20 to 7E
    static ImportFontForm OpenImport()
    {
        // A freshly started window with no font makes App.Window.theFont below the imported font
        // alone.
        var ff = App.Start();
        ff.fileImportItem.PerformClick();
        var form = App.Opened<ImportFontForm>();
        form.FontList.SelectedItem = "DejaVu Sans";
        return form;
    }

    static NXFont Import()
    {
        var form = OpenImport();
        // OK with the default range 20 to 7E must import without any message box.
        Assert.Empty(App.Messages(() => App.Field<Button>(form, "OKButton").PerformClick()));
        return App.Window.theFont;
    }

    [Fact]
    public void ImportBuildsACharacterForEachCodeStandingOnTheDescent()
    {
        NXFont font = Import();
        // The range 0x20 to 0x7E inclusive holds 126 - 32 + 1 = 95 codes, one character each.
        Assert.Equal(95, font.Characters.Length);
        Assert.Equal(" !\"#", string.Concat(font.Characters.Take(4).Select(c => c.fntCharString)));
        Assert.Equal(Enumerable.Range(32, 95), font.Characters.Select(c => c.Unicode));
        Assert.Equal("FontFactory -- DejaVu Sans.ttf", App.Window.Text);
        Assert.True(App.Window.fileSaveAsItem.Enabled);

        // DejaVu Sans: descent 483 and an H 1493 high and 1540 wide, in units of 2048 to the em.
        double nxUnits = 8191.0 / (483 + 1493);
        Assert.Equal((int)(483 * nxUnits), font.Descent);
        // Index 0 holds code 32, so 'H' (72) sits at index 40.
        NXCharacter h = font.Characters['H' - 32];
        Assert.Equal(font.Descent, h.Strokes.Min(s => s.endY));
        // The top of H lands within 3 units of 8191, which allows for rounding in the scaled
        // outline.
        Assert.InRange(h.Strokes.Max(s => s.endY), 8188, 8194);
        Assert.InRange(h.Width, 1540 * nxUnits - 2, 1540 * nxUnits + 2);
        // The space has no outline yet still gets a positive advance width.
        Assert.Empty(font.Characters[0].Strokes);
        Assert.True(font.Characters[0].Width > 1);
    }

    [Fact]
    public void EuropeanImportsBasicLatinThenLatin1()
    {
        var form = OpenImport();
        // Index 1 is the European choice, which fixes the range itself and so disables the From
        // box.
        App.Field<ComboBox>(form, "rangeBox").SelectedIndex = 1;
        Assert.False(App.Field<TextBox>(form, "fromBox").Enabled);
        Assert.Empty(App.Messages(() => App.Field<Button>(form, "OKButton").PerformClick()));
        NXCharacter[] characters = App.Window.theFont.Characters;
        // 95 Basic Latin codes plus the 96 codes A0 to FF make 191, and the second block starts at
        // index 95 with U+00A0.
        Assert.Equal(191, characters.Length);
        Assert.Equal(new[] { 0x20, 0xA0 }, new[] { characters[0].Unicode, characters[95].Unicode });
    }

    [Fact]
    public void EachImportedOutlineEndsWhereItStarts()
    {
        NXFont font = Import();
        foreach (NXCharacter c in font.Characters)
        {
            Stroke[] strokes = c.Strokes;
            for (int i = 0; i < strokes.Length; i++)
            {
                // Each figure runs from a Move through the Draws up to the next Move, and it must
                // hold more than two strokes.
                int end = i + 1;
                while (end < strokes.Length && strokes[end].Type == Stroke.StrokeType.Draw) { end++; }
                Assert.Equal(Stroke.StrokeType.Move, strokes[i].Type);
                Assert.True(end - i > 2, c.fntCharString);
                // Substring(1) drops the M or D letter so that only the coordinates of the first
                // and last point are compared.
                Assert.Equal(App.Points(new[] { strokes[i] }).Substring(1), App.Points(new[] { strokes[end - 1] }).Substring(1));
                // Setting i to the figure's last stroke lets the loop's i++ land on the next Move.
                i = end - 1;
            }
        }
    }

    [Fact]
    public void ALargerChordHeightRefitsTheOutlinesWithFewerStrokes()
    {
        NXFont font = Import();
        int strokes = font.Characters.Sum(c => c.Strokes.Length);
        // The dialog refits the outlines as soon as its value changes, and Cancel puts the stroke
        // count back.
        App.Window.specialFlatten.PerformClick();
        var dialog = App.Opened<FlattenDialog>();
        App.Field<NumericUpDown>(dialog, "flatnessUpDown").Value = 5;
        Assert.True(font.Characters.Sum(c => c.Strokes.Length) < strokes);
        App.Field<Button>(dialog, "cancelButton").PerformClick();
        Assert.Equal(strokes, font.Characters.Sum(c => c.Strokes.Length));

        // Apply keeps the chord height, so Cancel goes back to it.
        App.Window.specialFlatten.PerformClick();
        dialog = App.Opened<FlattenDialog>();
        App.Field<NumericUpDown>(dialog, "flatnessUpDown").Value = 5;
        // Apply keeps the new chord height, so the Cancel after it no longer restores the original
        // stroke count.
        App.Field<Button>(dialog, "applyButton").PerformClick();
        App.Field<Button>(dialog, "cancelButton").PerformClick();
        Assert.True(font.Characters.Sum(c => c.Strokes.Length) < strokes);
        // globalFlatness is static, so it is set back to 1 to keep later tests in the same process
        // from starting with a chord height of 5.
        FlattenDialog.globalFlatness = 1;
    }

    [Fact]
    public void AChordHeightLeavesAnFntFontAsItIs()
    {
        var ff = App.OpenTestFont();
        // An FNT font has no outlines to refit, so its strokes must read the same after the chord
        // height changes.
        string before = string.Join(" ", ff.theFont.Characters.Select(c => App.Points(c.Strokes)));
        ff.specialFlatten.PerformClick();
        App.Field<NumericUpDown>(App.Opened<FlattenDialog>(), "flatnessUpDown").Value = 5;
        Assert.Equal(before, string.Join(" ", ff.theFont.Characters.Select(c => App.Points(c.Strokes))));
        App.Opened<FlattenDialog>().Close();
    }

    [Fact]
    public void ARangeThatIsNotHexadecimalOrRunsBackwardsImportsNothing()
    {
        // "2G" is not hexadecimal and 7E to 20 runs backwards, and each must give one message, no
        // font and a form that stays open for correction.
        foreach (string[] range in new[] { new[] { "2G", "7E" }, new[] { "7E", "20" } })
        {
            var form = OpenImport();
            App.Field<TextBox>(form, "fromBox").Text = range[0];
            App.Field<TextBox>(form, "toBox").Text = range[1];
            var messages = App.Messages(() => App.Field<Button>(form, "OKButton").PerformClick());
            Assert.Single(messages);
            Assert.Null(App.Window.theFont);
            Assert.False(form.IsDisposed);
            form.Close();
        }
    }

    [Fact]
    public void PathsSplitIntoClosedFiguresOfLinesAndBeziers()
    {
        // The first figure is a closed triangle and the second an open Bezier. GetPathStrings
        // splits them at the figure start, and both figures still end with a Line back to their
        // first point.
        GraphicsPath path = new GraphicsPath();
        path.AddLines(new[] { new PointF(0, 0), new PointF(10, 0), new PointF(10, 10) });
        path.CloseFigure();
        path.StartFigure();
        path.AddBezier(new PointF(20, 0), new PointF(25, 10), new PointF(35, 10), new PointF(40, 0));

        OpenTypeFont.PathString[] figures = OpenTypeFont.GetPathStrings(path);
        Assert.Equal(2, figures.Length);
        OpenTypeFont.PathSegment[] lines = OpenTypeFont.GetStringSegments(figures[0]);
        Assert.Equal(new[] { "Line 0,0 10,0", "Line 10,0 10,10", "Line 10,10 0,0" }, lines.Select(Describe));
        OpenTypeFont.PathSegment[] curve = OpenTypeFont.GetStringSegments(figures[1]);
        Assert.Equal(new[] { "Bezier 20,0 25,10 35,10 40,0", "Line 40,0 20,0" }, curve.Select(Describe));
    }

    static string Describe(OpenTypeFont.PathSegment s)
    {
        // Control points spa and spb are printed only for Bezier segments, and a Line shows just
        // its two ends.
        Func<PointF, string> p = point => point.X + "," + point.Y;
        return s.Type + " " + p(s.sp0) + (s.Type == OpenTypeFont.PathSegment.SegmentType.Bezier ? " " + p(s.spa) + " " + p(s.spb) : "") + " " + p(s.sp1);
    }
}
