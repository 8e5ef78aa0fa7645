/*
 * Drives the character pane through its protected mouse handlers and checks the pointer read-out:
 * it shows the font coordinates under the pointer, sits beside it, hides when the pointer leaves,
 * and stays hidden once the font is closed. A further test checks that pane and font mapping
 * round-trips.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FontFactory;
using Xunit;

/// <summary>
/// The pointer read-out over the character pane.
/// </summary>
public class ReadOutTests
{
    /// <summary>
    /// Finds Control's protected "On"+name handler by reflection and invokes it on
    /// App.Window.bigPane, so events run through the pane's own handling without a real mouse.
    /// </summary>
    static void Pointer(string mouseEvent, EventArgs e)
    {
        MethodInfo raise = typeof(Control).GetMethod("On" + mouseEvent, BindingFlags.NonPublic | BindingFlags.Instance);
        raise.Invoke(App.Window.bigPane, new object[] { e });
    }

    [Fact]
    public void MapToFontTakesAPanePointBackToItsFontPoint()
    {
        App.OpenTestFont();
        // Pane points are whole pixels, so a round trip may drift by up to one pixel's worth of
        // font units. At a scale of 0.05, for example, that allows 20 units either way.
        double unitsPerPixel = 1 / DrawPane.FontToPaneScale();
        // Includes a negative X to cover points outside the positive quadrant.
        foreach (Point fontPoint in new[] { new Point(0, 0), new Point(819, 1638), new Point(5733, 8191), new Point(-300, 9000) })
        {
            Point back = DrawPane.MapToFont(DrawPane.MapToPane(fontPoint));
            Assert.InRange(back.X, fontPoint.X - unitsPerPixel, fontPoint.X + unitsPerPixel);
            Assert.InRange(back.Y, fontPoint.Y - unitsPerPixel, fontPoint.Y + unitsPerPixel);
        }
    }

    [Fact]
    public void TheReadOutFollowsThePointerWhileAFontIsOpen()
    {
        var ff = App.OpenTestFont();
        ReadOut readOut = App.Field<ReadOut>(ff, "readOut");
        Point pane = DrawPane.MapToPane(new Point(3276, 8191));
        Pointer("MouseMove", new MouseEventArgs(MouseButtons.None, 0, pane.X, pane.Y, 0));
        Assert.True(readOut.Visible);
        // The expected text comes from mapping the pane point back, not from the original font
        // point, because the two may differ by rounding.
        Point shown = DrawPane.MapToFont(pane);
        Assert.Equal(shown.X + ", " + shown.Y, readOut.Coords.Text);
        // The read-out sits 16 pixels right of and below the pointer's screen position.
        Assert.Equal(ff.bigPane.PointToScreen(pane) + new Size(16, 16), readOut.Location);

        Pointer("MouseLeave", EventArgs.Empty);
        Assert.False(readOut.Visible);

        // With no font open, a pointer move must leave the read-out hidden.
        ff.fileCloseItem.PerformClick();
        Pointer("MouseMove", new MouseEventArgs(MouseButtons.None, 0, pane.X, pane.Y, 0));
        Assert.False(readOut.Visible);
    }
}
