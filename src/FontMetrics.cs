using System;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Metrics of a TrueType face in design units, the units of FontFamily.GetEmHeight.
/// </summary>
public class FontMetrics
{
    public float Ascent;
    public float Descent;
    public float CapHeight;

    /// <summary>
    /// Descent is the cell descent. Ascent and CapHeight are read from a capital H drawn at the
    /// font's size, as Import draws its outlines: Ascent is where its foot, the baseline, lies
    /// below the top of the line, and CapHeight is its height. A renderer may put the baseline on
    /// a whole pixel, lower than the cell ascent, and Ascent follows it there.
    /// </summary>
    public static FontMetrics GetFontMetrics(Font font)
    {
        FontFamily family = font.FontFamily;
        FontStyle style = font.Style;
        float unitsPerPoint = 1 / GetUnitsToPoints(font);
        GraphicsPath path = new GraphicsPath();
        path.AddString("H", family, (int)style, font.SizeInPoints, new PointF(0f, 0f), StringFormat.GenericTypographic);
        RectangleF h = path.GetBounds();
        path.Dispose();
        FontMetrics metrics = new FontMetrics();
        metrics.Ascent = h.Bottom * unitsPerPoint;
        metrics.Descent = family.GetCellDescent(style);
        metrics.CapHeight = h.Height * unitsPerPoint;
        return metrics;
    }

    /// <summary>
    /// The advance width of str in design units: measured on a font whose em is EmHeight pixels.
    /// Trailing spaces count, so a space has its own advance.
    /// </summary>
    public static float GetStringWidth(string str, Font font)
    {
        FontFamily family = font.FontFamily;
        FontStyle style = font.Style;
        Font unitFont = new Font(family, family.GetEmHeight(style), style, GraphicsUnit.Pixel);
        StringFormat format = new StringFormat(StringFormat.GenericTypographic);
        format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
        Bitmap bitmap = new Bitmap(1, 1);
        Graphics g = Graphics.FromImage(bitmap);
        float width = g.MeasureString(str, unitFont, new PointF(0f, 0f), format).Width;
        g.Dispose();
        bitmap.Dispose();
        unitFont.Dispose();
        return width;
    }

    /// <summary>
    /// The factor from design units to points at the font's size.
    /// </summary>
    public static float GetUnitsToPoints(Font font)
    {
        return font.SizeInPoints / font.FontFamily.GetEmHeight(font.Style);
    }
}
