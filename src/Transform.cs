using System.Collections.Generic;
using FontFactory;
using System.Drawing;

/// <summary>
/// Parameters for a font-wide scale, slant, move and width change, plus static routines that apply
/// them or edit the loaded font.
/// </summary>
public class Transform
{

	public double ScaleX;
	public double ScaleY;
	public double SlantX;
	public double SlantY;
	public double Thickness;
	public double MoveX;
	public double MoveY;
	public double OriginX;
	public double OriginY;
    /// <summary>
    /// Neither constructor sets WidthFactor, so it stays 0 until a caller sets it.
    /// TransformCharacter and TransformFont multiply every width by it.
    /// </summary>
    public double WidthFactor;

	public Transform(double originX, double originY)
	{
	    ScaleX = 1.0;
	    ScaleY = 1.0;
	    SlantX = 0.0;
	    SlantY = 0.0;
	    Thickness = 0.0;
	    MoveX = 0.0;
	    MoveY = 0.0;
        OriginX = originX;
        OriginY = originY;
	}

    public Transform(NXFont font)
    {
        ScaleX = 1.0;
        ScaleY = 1.0;
        SlantX = 0.0;
        SlantY = 0.0;
        Thickness = 0.0;
        MoveX = 0.0;
        MoveY = 0.0;
        OriginX = 0.0;
        OriginY = font.Descent;
    }

    /// <summary>
    /// Applies scale, slant, move and width change to the character returned by NXCharacter.Copy
    /// and returns that character.
    /// </summary>
    public static NXCharacter TransformCharacter(NXCharacter oldChar, Transform transform)
    {
        // find the character enclosure box
        Point[] bounds = NXCharacter.GetCharacterBox(oldChar);
        double translateX = transform.MoveX;
        double translateY = transform.MoveY;
        double scaleX = transform.ScaleX;
        double scaleY = transform.ScaleY;
        double slantX = transform.SlantX;
        double slantY = transform.SlantY;
        // Scaling and slanting pivot on the box corner bounds[0], not on the OriginX and OriginY
        // fields.
        double originX = bounds[0].X;
        double originY = bounds[0].Y; // character specific originY
        double leftX = bounds[0].X;
        double rightX = bounds[1].X;
        double boxMinX = leftX;
        double boxWidth = rightX - leftX;
        double charWidth = oldChar.Width;
        double widthFactor = transform.WidthFactor;
        double boxMaxShift = 0.5;
        double displacementRange = charWidth - boxWidth;
        if (System.Math.Abs(displacementRange) > 0.0001)
        {
            // Fraction of the spare width that lies left of the box. It stays 0.5 when the box
            // fills the width, which avoids dividing by about zero.
            boxMaxShift = (boxMinX) / (charWidth - boxWidth);
        }

        // Slant angles are in degrees; the tangent gives the shear factor, so 10 degrees gives
        // about 0.176.
        double be = System.Math.Tan(slantX * (System.Math.PI / 180.0));
        double al = System.Math.Tan(slantY * (System.Math.PI / 180.0));

        double newTotalWidth = widthFactor * charWidth;
        double newBoxWidth = scaleX * boxWidth;
        double widthDifference = newTotalWidth - newBoxWidth;
        // Keeps the left margin the same share of the new spare width. Example: width 100, box
        // from 20 to 80, widthFactor 1.2 and scaleX 1 give boxMaxShift = 20 / 40 = 0.5, a new
        // spare width of 120 - 60 = 60 and a maxShift of 30. The box then spans 30 to 90, with 30
        // units on each side.
        double maxShift = boxMaxShift * widthDifference; // the maximum horizontal displacement of any character pixel

        NXCharacter newChar = NXCharacter.Copy(oldChar);
        double xPrime;
        double yPrime;

        // Transform all the strokes, using the shifts for the leftmost affected pixel, as determined above
        for (int i = 0; i < oldChar.Strokes.Length; i++)
        {
            double x = oldChar.Strokes[i].endX;
            double y = oldChar.Strokes[i].endY;
            // originX is not added back, so the box's left edge lands at maxShift + translateX,
            // while y keeps originY as its pivot.
            xPrime = maxShift + translateX + scaleX * (x - originX) + be * scaleY * (y - originY);
            yPrime = originY + translateY + (al * scaleX * (x - originX)) + scaleY * (y - originY);
            // The casts truncate toward zero.
            newChar.Strokes[i].endX = (int)xPrime;
            newChar.Strokes[i].endY = (int)yPrime;
        }

        // update the character width
        int dw = (int)(widthFactor * oldChar.Width);
        newChar.Width = dw;

        return newChar;

    }

    public static NXFont TransformFont(NXFont oldFont, Transform transform)
    {
        // duplicate the font and transform each character

        NXFont newFont = NXFont.Copy(oldFont);

        NXCharacter oldChar, newChar;
        for (int i = 0; i < oldFont.Characters.Length; i++)
        {
            oldChar = oldFont.Characters[i]; // get a copy of some old character
            newChar = TransformCharacter(oldChar, transform); // transform it
            newFont.Characters[i] = newChar; // write it back
        }
        newFont.Width = (int)(transform.WidthFactor * oldFont.Width);
        return newFont;

    }
    
    public static NXFont AdjustForThickness(NXFont oldFont, double thickness)
    {
        // duplicate the font
        NXFont newFont = NXFont.Copy(oldFont);
        NXCharacter oldChar;
        double baseline = oldFont.Descent;
        for (int i = 0; i < oldFont.Characters.Length; i++)
        {
            oldChar = oldFont.Characters[i]; // get a copy of some old character
            newFont.Characters[i] = NXCharacter.AdjustForThickness(oldChar, baseline, thickness); // fix it
            newFont.Characters[i].Width = oldChar.Width; // but keep the old width setting (assuming that AdjustForThickness doesn't need to change it, in case of kerning)
        }
        // keep the old default font width setting
        newFont.Width = oldFont.Width;
        return newFont;
    }

    public static NXFont MoveFont(NXFont oldFont, double dx, double dy)
    {
        // move all the vertices of the font by the given amounts
        // duplicate the font
        NXFont newFont = NXFont.Copy(oldFont);

        NXCharacter oldChar;
        for (int i = 0; i < oldFont.Characters.Length; i++)
        {
            oldChar = oldFont.Characters[i];
            newFont.Characters[i] = NXCharacter.Move(oldChar, dx, dy); // move the vertices of the character
        }
        return newFont;
    }

    /// <summary>
    /// Unlike the other routines, this rescales the loaded font in place, changing every stroke,
    /// width and metric of theFont. Example: a TotalHeight of 1000 gives a factor of 8.191, so x =
    /// 100 becomes 819 after truncation.
    /// </summary>
    public static void UpgradeResolution()
    {
        // find the scaling factor from the height of the format242 standard character cell (8192)
        // to the height of the current loaded font
        FontFactory.FontFactory fontFactory = MainProgram.myFontFactory;
        NXFont oldFont = fontFactory.theFont;
        double oldTotalHeight = oldFont.TotalHeight;
        double newTotalHeight = 8192 - 1; // format 242, so 8192 - 1 = 8191
        double scaleFactor = newTotalHeight / oldTotalHeight;

        int numberOfCharacters = oldFont.Characters.Length;
        for (int i = 0; i < numberOfCharacters; i++)
        {
            // get an old character
            NXCharacter oldChar = oldFont.Characters[i];
            int numberOfStrokes = oldChar.Strokes.Length;
            for (int j = 0; j < numberOfStrokes; j++)
            {
                // rescale the existing stroke points
                int xOld = oldChar.Strokes[j].endX;
                int xNew = (int)(scaleFactor * xOld);
                oldChar.Strokes[j].endX = xNew;
                int yOld = oldChar.Strokes[j].endY;
                int yNew = (int)(scaleFactor * yOld);
                oldChar.Strokes[j].endY = yNew;
            }
            // update the width too
            oldChar.Width = (int)(scaleFactor * oldChar.Width);
        }
        // finally update some of the font metadata
        oldFont.TotalHeight = (int)(scaleFactor * oldFont.TotalHeight);
        oldFont.Width = (int)(scaleFactor * oldFont.Width);
        oldFont.XHeight = (int)(scaleFactor * oldFont.XHeight);
        oldFont.Descent = (int)(scaleFactor * oldFont.Descent);
    }

    /// <summary>
    /// Within one pass each stroke is tested against its neighbours in the array as it was before
    /// that pass, so further deletions show up only in later passes.
    /// </summary>
    public static void ReduceStrokes()
    {
        ReduceSomeStrokes();
        ReduceSomeStrokes();
        ReduceSomeStrokes();
        ReduceSomeStrokes();
        ReduceSomeStrokes();
        ReduceSomeStrokes();
    }

    public static void ReduceSomeStrokes()
    {
        // test each stroke to see if it can be skipped without appreciably changing the appearance of the curve
        // as shown by the Display
        FontFactory.FontFactory fontFactory = MainProgram.myFontFactory;
        NXFont oldFont = fontFactory.theFont;

        bool preserveStroke = true;
        bool prevKept = false; // previous stroke was kept
        for (int i = 0; i < oldFont.Characters.Length; i++)
        {
            Stroke prevStroke;
            Stroke midStroke;
            Stroke nextStroke;
            NXCharacter oldChar = oldFont.Characters[i];
            int numberOfStrokes = oldChar.Strokes.Length;
            int x0, x1, x2; // x-coordinates of three successive points on the outline of the glyph
            int y0, y1, y2; // y-coordinates of three successive points on the outline of the glyph
            double h, len;
            bool midMove, nextMove, midDraw, nextDraw;
            bool closeEnough;
            List<Stroke> savedStrokes = new List<Stroke>();
            for (int j = 0; j < numberOfStrokes; j++)
            {
                preserveStroke = true;
                // The first two and last two strokes are always kept, so characters with fewer
                // than five strokes are left unchanged.
                if ((j > 1) && j < (numberOfStrokes - 2))
                {
                    // get a sequence of segments
                    prevStroke = oldChar.Strokes[j - 1];
                    midStroke = oldChar.Strokes[j];
                    nextStroke = oldChar.Strokes[j + 1];

                    // designate the actions taken on the three strokes just obtained
                    midMove = (midStroke.Type == Stroke.StrokeType.Move);
                    midDraw = !midMove;
                    nextMove = (nextStroke.Type == Stroke.StrokeType.Move);
                    nextDraw = !nextMove;

                    // If the middle stroke and the next one are both moves, then drop the middle one
                    if (midMove)
                    {
                        if (nextMove)
                        {
                            preserveStroke = false;
                        }
                    }

                    // gather vertices of these strokes
                    x0 = prevStroke.endX;
                    x1 = midStroke.endX;
                    x2 = nextStroke.endX;

                    y0 = prevStroke.endY;
                    y1 = midStroke.endY;
                    y2 = nextStroke.endY;

                    h = ChordHeight(x0, y0, x1, y1, x2, y2);
                    // When the outer points coincide, h is 0 / 0, which is NaN. The comparison is
                    // then false and closeEnough is false.
                    closeEnough = (h < 1.0);
                    if (midDraw)
                    {
                        if (nextDraw)
                        {
                            if (closeEnough)
                            {
                                if (prevKept)
                                {
                                    // don't allow two successive deletions
                                    preserveStroke = false;
                                }
                            }
                        }
                    }

                    // If the stroke is very short, then delete it
                    len = ((x1 - x0) * (x1 - x0) + (y1 - y0) * (y1 - y0));
                    // The coordinates are ints, so len is a whole squared distance and falls below
                    // 0.5 only when this stroke ends where the previous one did.
                    if (len < 0.5)
                    {
                        preserveStroke = false;
                    }
                }
                if (preserveStroke)
                {
                    savedStrokes.Add(oldChar.Strokes[j]);
                }
                prevKept = preserveStroke;
            }
            // This replaces the stroke array of the loaded font's character in place.
            oldChar.Strokes = savedStrokes.ToArray();
        }
    }

    private static double ChordHeight(Point p0, Point p1, Point p2)
    {
        // vertex coordinates
        double x0 = p0.X;
        double y0 = p0.Y;
        double x1 = p1.X;
        double y1 = p1.Y;
        double x2 = p2.X;
        double y2 = p2.Y;

        return ChordHeight(x0, y0, x1, y1, x2, y2);
    }

    /// <summary>
    /// Returns the triangle's area divided by twice its base. Example: (0,0), (1,2), (2,0) give an
    /// area of 2, a base of 2 and 2 / 4 = 0.5, the value ReduceSomeStrokes compares with 1.0.
    /// </summary>
    private static double ChordHeight(double x0, double y0, double x1, double y1, double x2, double y2)
    {
        // Find the distance measure from the middle point to the straight chord between the other two
        double xCross = x2 - x0;
        double yCross = y2 - y0;
        double xLeft = x1 - x0;
        double yLeft = y1 - y0;
        double numberCrossProduct = xCross * yLeft - yCross * xLeft;
        double areaOfTriangle = System.Math.Abs(numberCrossProduct) / 2.0;
        double lengthOfBase = System.Math.Sqrt(xCross * xCross + yCross * yCross);
        double height = areaOfTriangle / (lengthOfBase * 2.0);
        return height;
    }
    
}
