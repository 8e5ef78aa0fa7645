using System;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Static helpers that draw in font coordinates straight onto the main window's big pane, each call
/// creating its own Graphics from that pane.
/// </summary>
class DrawPane
{
    /// <summary>
    /// Each stroke stores only its endpoint, and the segment drawn for a stroke starts at the
    /// endpoint of the stroke before it. Passes draw in order, so later layers cover earlier ones:
    /// thickness, fill, current stroke, moves, outline, dots, selection circle. index must be a
    /// valid character index.
    /// </summary>
    public static void DrawCharacter(NXFont font, int index, Graphics g)
    {
        // Write the specified character to the pane of the MainProgram

        int x0, x1, y0, y1; // line segment endpoints

        FontFactory.FontFactory fontFactory = MainProgram.myFontFactory;
        g.SmoothingMode = SmoothingMode.AntiAlias;

        Font textFont = new Font("Times New Roman", 18, FontStyle.Italic);
        Brush textBrush = new SolidBrush(Color.LightGray);

        if (font == null)
        {
            g.DrawString("No font loaded", textFont, textBrush, 30, 200);
            textFont.Dispose();
            textBrush.Dispose();
            return;
        }

        NXCharacter nxc = font.Characters[index];
        Stroke[] stroke = nxc.Strokes;
        int numStrokes = stroke.Length;

        if (numStrokes < 1)
        {
            g.DrawString("Blank character", textFont, textBrush, 30, 200);
            textFont.Dispose();
            textBrush.Dispose();
            return;
        }
        textFont.Dispose();
        textBrush.Dispose();
        DrawGrid(font, index); // must be drawn first, because other things scoot up if grid is drawn later

        int prevX, prevY; // endpoint of previous stroke
        prevX = font.Width;
        prevY = font.TotalHeight; // initial pen position at the right, in the absence of anything else

        // If the check boxes are checked...

        bool moves = fontFactory.movesCheckBox.Checked;
        bool fill = fontFactory.fillCheckBox.Checked;

        // 0. Outline computer-generated thickness

        Stroke.StrokeType moveType = Stroke.StrokeType.Move;
        Stroke.StrokeType drawType = Stroke.StrokeType.Draw;
        Stroke.StrokeRole outlineRole = Stroke.StrokeRole.Outline;
        Stroke.StrokeRole fillRole = Stroke.StrokeRole.Fill;

        // thickness
        for (int i = 0; i < numStrokes; i++)
        {
            bool thickenMode = fontFactory.thickenCheckBox.Checked;
            int thickness = (int)fontFactory.Thickness;
            // The pen position advances only while thickening is on, so with it off the fill pass
            // starts from the initial pen position.
            if (thickenMode && (thickness > 0))
            {
                Stroke str = stroke[i];
                x1 = str.endX;
                y1 = str.endY;
                Stroke.StrokeType strokeType = str.Type;
                Stroke.StrokeRole strokeRole = str.Role;
                if ((strokeType == drawType) && (strokeRole == Stroke.StrokeRole.Outline))
                {
                    // Pen width is in pane pixels, so this thickness does not grow or shrink with
                    // the font-to-pane scale.
                    DrawFontLine(prevX, prevY, x1, y1, Color.Orange, thickness);
                }

                prevX = x1;
                prevY = y1;
            }
        }

        // 0.1 Fill the glyph pattern

        for (int i = 0; i < numStrokes; i++)
        {
            Stroke str = stroke[i];
            x1 = str.endX;
            y1 = str.endY;
            Stroke.StrokeType strokeType = str.Type;
            Stroke.StrokeRole strokeRole = str.Role;
            if ((strokeType == drawType) && (strokeRole == fillRole))
            {
                if (fill)
                {
                    DrawFontLine(prevX, prevY, x1, y1, Color.Pink, 4);
                }
            }

            prevX = x1;
            prevY = y1;
        }

        // 0.2 Trace the current stroke

        if (FontFactory.UIControl.UIState == FontFactory.UIState.EditingStrokes && numStrokes > 1)
        {
            int pt = fontFactory.strokeIndex;
            // Clamped to 1 so stroke[pt - 1] exists; at index 0 the segment from stroke 0 to
            // stroke 1 is traced instead. A single stroke has no segment to trace, and strokeIndex
            // must lie below numStrokes.
            if (pt < 1)
            {
                pt = 1;
            }
            prevX = stroke[pt - 1].endX;
            prevY = stroke[pt - 1].endY;
            x1 = stroke[pt].endX;
            y1 = stroke[pt].endY;
            DrawFontLine(prevX, prevY, x1, y1, Color.HotPink, 6);
        }


        // 1. Draw movement lines, if they are checked

        prevX = stroke[0].endX;
        prevY = stroke[0].endY;
        for (int i = 1; i < numStrokes; i++)
        {
            // The loop starts at 1, so stroke 0 never gets a move line and stroke 1's starts at
            // stroke 0's endpoint.
            Stroke str = stroke[i];
            x1 = str.endX;
            y1 = str.endY;
            Stroke.StrokeType strokeType = str.Type;
            Stroke.StrokeRole strokeRole = str.Role;
            if ((strokeType == moveType) && (strokeRole == outlineRole))
            {
                if (moves)
                {
                    DrawFontLine(prevX, prevY, x1, y1, Color.Green, 1);
                }
            }

            prevX = x1;
            prevY = y1;

        }

        // 2. Draw outline strokes

        for (int i = 0; i < numStrokes; i++)
        {
            Stroke str = stroke[i];
            x1 = str.endX;
            y1 = str.endY;
            Stroke.StrokeType strokeType = str.Type;
            Stroke.StrokeRole strokeRole = str.Role;
            if ((strokeType == drawType) && (strokeRole == outlineRole))
            {
                DrawFontLine(prevX, prevY, x1, y1, Color.Blue, 2);
            }

            prevX = x1;
            prevY = y1;
        }


        // 3. Draw endpoint dots, if they are checked

        bool dots = fontFactory.dotsCheckBox.Checked;
        if (dots)
        {
            for (int i = 0; i < numStrokes; i++)
            {
                Stroke str = stroke[i];
                if (str.Role == Stroke.StrokeRole.Outline)
                {
                    x0 = str.endX;
                    y0 = str.endY;
                    DrawFontDot(x0, y0, 2, Color.Red);
                }
            }
        }

        // 4. Draw a dot at the position of the selected stroke

        if (FontFactory.UIControl.UIState == FontFactory.UIState.EditingStrokes)
        {
            // Not clamped, unlike the trace above, so strokeIndex 0 circles the first point.
            int pt = fontFactory.strokeIndex;
            x0 = stroke[pt].endX;
            y0 = stroke[pt].endY;
            DrawCircle(x0, y0, 5, Color.DarkRed);
        }

    }

    public static void DrawGrid(NXFont font, int characterIndex)
    {
        // The metrics come from theFont, the loaded font. The font argument only supplies
        // WidthType and the character width.
        int descent = MainProgram.myFontFactory.theFont.Descent;
        int totalHeight = MainProgram.myFontFactory.theFont.TotalHeight;
        int w = MainProgram.myFontFactory.theFont.Width;
        // WidthType 1 uses the font-wide width for the box; any other value uses the character's
        // own width.
        if (font.WidthType != 1)
        {
            w = font.Characters[characterIndex].Width;
        }

        Color gridColor = Color.LightGray;

        // draw the lines of the character box
        DrawFontLine(0, 0, w, 0, gridColor, 1);  // baseline
        DrawFontLine(0, 0, 0, totalHeight, gridColor, 1);
        DrawFontLine(w, 0, w, totalHeight, gridColor, 1);
        DrawFontLine(0, totalHeight, w, totalHeight, gridColor, 1);
        DrawFontLine(0, descent, w, descent, gridColor, 1);

        // draw the origin point
        DrawFontDot(0, 0, 4, Color.Green);
    }

    /// <summary>
    /// Endpoints are in font units and width is in pane pixels. Round caps let joined segments meet
    /// without gaps.
    /// </summary>
    public static void DrawFontLine(int x0, int y0, int x1, int y1, Color color, int width)
    {
        // Use font coordinates

        // 1. Map the endpoints to pane coordinates
        Point fp0 = new Point(x0, y0);
        Point fp1 = new Point(x1, y1);
        Point p0 = MapToPane(fp0);
        Point p1 = MapToPane(fp1);

        // set up the pen
        Pen linePen = new Pen(color, width);
        linePen.StartCap = LineCap.Round;
        linePen.EndCap = LineCap.Round;

        // draw the line
        Graphics g = MainProgram.myFontFactory.bigPane.CreateGraphics();
        g.SmoothingMode = SmoothingMode.AntiAlias;
        g.DrawLine(linePen, p0, p1);
        g.Dispose();
        linePen.Dispose();

    }

    /// <summary>
    /// r is a radius in pane pixels, so dots keep the same size at any scale.
    /// </summary>
    public static void DrawFontDot(int x0, int y0, int r, Color color)
	{
        // Use font coordinates

        // 1. Map the endpoints to pane coordinates
        Point fp = new Point(x0, y0);
        Point dp = MapToPane(fp);
        int d0 = dp.X;
        int d1 = dp.Y;

        // draw a filled, outlined circle
        Graphics g = MainProgram.myFontFactory.bigPane.CreateGraphics();
        g.SmoothingMode = SmoothingMode.AntiAlias;

        Brush brush = new SolidBrush(color);
        g.FillEllipse(brush, d0 - r, d1 - r, 2 * r, 2 * r);
        Pen pen = new Pen(Color.Black, 1.0f);
        g.DrawEllipse(pen, d0 - r, d1 - r, 2 * r, 2 * r);
        g.Dispose();
        brush.Dispose();
        pen.Dispose();

	}

    public static void DrawCircle(int x0, int y0, int r, Color color)
	{
		// Use font coordinates

		// 1. Map the endpoints to pane coordinates
        Point fp = new Point(x0, y0);
		Point dp = MapToPane(fp);
		int d0 = dp.X;
		int d1 = dp.Y;

		// draw a circle

		Graphics g = MainProgram.myFontFactory.bigPane.CreateGraphics();
        g.SmoothingMode = SmoothingMode.AntiAlias;
		Pen pen = new Pen(color, 2.0f);
		g.DrawEllipse(pen, d0-r, d1-r, 2*r, 2*r);
		g.Dispose();
		pen.Dispose();

	}


    /// <summary>
    /// paneHeight / 20 and / 5 are integer divisions done before the conversion to double. For
    /// example, a pane height of 400 and a TotalHeight of 1000 give a margin of 20, a top margin of
    /// 80 and a scale of (400 - 80 - 20) / 1000 = 0.3.
    /// </summary>
    public static double FontToPaneScale()
    {
        // get the scaling factor to map points of the current font to points of the display pane
        double fontHeight = MainProgram.myFontFactory.theFont.TotalHeight;
        int paneHeight = MainProgram.myFontFactory.bigPane.Height;
        double margin = paneHeight / 20;
        double topmargin = paneHeight / 5; // space for status readout; also 'the little type' reference
        double scale = (paneHeight - topmargin - margin) / fontHeight;
        return scale;
    }

    public static Point MapToPane(Point fontPoint)
    {
        // Given the coordinates of a point in the font, determine the corresponding point in pane coordinates
        double x = fontPoint.X;
        double y = fontPoint.Y;
        int paneHeight = MainProgram.myFontFactory.bigPane.Height;
        double margin = paneHeight / 20;
        double xLeftMargin = margin;
        double scale = FontToPaneScale();
        int xPane = (int)(xLeftMargin + scale * x);
        // Y is flipped because pane y grows downward. With the numbers above, y = 0 maps to 380
        // and y = 1000 maps to 80, just below the top margin; x = 100 maps to 20 + 30 = 50.
        int yPane = (int)(paneHeight - margin - scale * y);
        Point pane = new Point(xPane, yPane);
        return pane;
    }

    /// <summary>
    /// The inverse of MapToPane: the font point, rounded to whole units, at a point of the pane.
    /// </summary>
    public static Point MapToFont(Point panePoint)
    {
        int paneHeight = MainProgram.myFontFactory.bigPane.Height;
        double margin = paneHeight / 20;
        double scale = FontToPaneScale();
        int x = (int)Math.Round((panePoint.X - margin) / scale);
        int y = (int)Math.Round((paneHeight - margin - panePoint.Y) / scale);
        return new Point(x, y);
    }
}
