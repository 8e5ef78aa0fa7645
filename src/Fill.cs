using System;
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Hatching strokes carry Role Fill, which is how they are found and removed again.
/// </summary>
public class Fill
{
    /// <summary>
    /// Builds a new font from a copy; only result.Characters is written.
    /// </summary>
    public static NXFont FillFont(NXFont font, int pitch)
    {
        int charCount = font.Characters.Length;
        NXFont result = NXFont.Copy(font);
        NXCharacter oldChar, newChar;
        for (int i = 0; i < charCount; i++)
        {
            oldChar = font.Characters[i];
            newChar = FillCharacter(oldChar, pitch);
            result.Characters[i] = newChar;
        }
        return result;
    }

    public static NXFont UnFillFont(NXFont oldFont)
    {
        NXFont result = NXFont.Copy(oldFont);
        NXCharacter oldChar, newChar;
        for (int i = 0; i < oldFont.Characters.Length; i++)
        {
            oldChar = oldFont.Characters[i];
            newChar = UnFillCharacter(oldChar);
            result.Characters[i] = newChar;
        }
        return result;
    }

    /// <summary>
    /// Any old fill is removed first so refilling does not stack hatching, but intersections are
    /// still taken from oldChar.
    /// </summary>
    public static NXCharacter FillCharacter(NXCharacter oldChar, int pitch)
    {
        NXCharacter result = NXCharacter.Copy(oldChar);
        Point[] box = NXCharacter.GetCharacterBox(oldChar);
        List<Stroke> newStrokes = new List<Stroke>();
        newStrokes.AddRange(oldChar.Strokes);
        // Do we already have a fill?  If so, remove it.
        newStrokes.RemoveAll(IsFillStroke);
        int left = box[0].X;
        int right = box[1].X;
        int width = right - left;
        // pitch must be nonzero. With left 100, right 350 and pitch 100 there are 3 columns, at
        // 100.5, 200.5 and 300.5.
        int columnCount = width / pitch;
        double column;
        for (int i = 0; i < columnCount + 1; i++)
        {
            // The 0.5 offset keeps columns off the integer endpoints, where GetIntersections gives
            // no guarantee.
            column = left + 0.5 + i * pitch;
            newStrokes.AddRange(GetFillStrokes(oldChar, column));
        }
        Stroke[] newStrokeArray = newStrokes.ToArray();
        result.Strokes = newStrokeArray;
        return result;
    }

    public static NXCharacter UnFillCharacter(NXCharacter oldChar)
    {
        NXCharacter result = NXCharacter.Copy(oldChar);
        List<Stroke> newStrokes = new List<Stroke>();
        newStrokes.AddRange(oldChar.Strokes);
        // Do we already have a fill?  If so, remove it.
        newStrokes.RemoveAll(IsFillStroke);
        Stroke[] newStrokeArray = newStrokes.ToArray();
        result.Strokes = newStrokeArray;
        return result;
    }

    private static bool IsFillStroke(Stroke stroke)
    {
        if (stroke.Role == Stroke.StrokeRole.Fill) return true;
        return false;
    }

    /// <summary>
    /// Gets the y-coordinates of the intersection between the given character and the
    /// vertical line at the given x-coordinate.  x is a double in order to make
    /// sure the the evaluation doesn't happen exactly at a vertex.  There is
    /// no guarantee about what happens if the function happens to evaluate right at a
    /// vertex.
    /// </summary>
    /// <param name="character"></param>
    /// <param name="x"></param>
    /// <returns></returns>
    public static int[] GetIntersections(NXCharacter character, double x)
    {
        List<int> ys = new List<int>();

        int length = character.Strokes.Length;
        double x1, y1, x2, y2, dx, dy, newY;
        Stroke thisStroke, lastStroke;
        // Each stroke is the segment from the previous endpoint to its own, so stroke 0 starts
        // none.
        for (int i = 1; i < length; i++)
        {
            thisStroke = character.Strokes[i];
            lastStroke = character.Strokes[i - 1];
            // We don't want to count anything on a move.
            if (thisStroke.Type == Stroke.StrokeType.Draw)
            { 
                x1 = lastStroke.endX;
                x2 = thisStroke.endX;
                double flip1 = x - x1;
                double flip2 = x2 - x;
                // We absolutely don't want to count points exactly equal to one or the other.
                if (flip1 * flip2 > 0)
                {
                    dx = x2 - x1;
                    y1 = lastStroke.endY;
                    y2 = thisStroke.endY;
                    dy = y2 - y1;
                    // From (0,0) to (10,100) at x = 2.5 this gives 25; the cast truncates toward
                    // zero.
                    newY = y1 + dy / dx * (x - x1);
                    ys.Add((int)newY);
                }
            }
        }
        // Sorting lets GetFillStrokes pair consecutive crossings as inside spans of a closed
        // outline.
        ys.Sort();
        int[] result = ys.ToArray();
        return result;
    }

    /// <summary>
    /// Each pair of sorted crossings becomes a Move to the lower y and a Draw to the upper y at
    /// column ix. An odd last crossing is dropped, and (int)x turns 100.5 into 100.
    /// </summary>
    public static Stroke[] GetFillStrokes(NXCharacter character, double x)
    {
        int ix = (int)x;
        int[] intersections = GetIntersections(character, x);
        int count = intersections.Length / 2;
        Stroke stroke1, stroke2;
        Stroke[] result = new Stroke[2 * count];
        for (int i = 0; i < count; i++)
        {
            stroke1 = new Stroke();
            stroke1.Type = Stroke.StrokeType.Move;
            stroke1.Role = Stroke.StrokeRole.Fill;
            stroke1.endX = ix;
            stroke1.endY = intersections[2 * i];
            result[2 * i] = stroke1;

            stroke2 = new Stroke();
            stroke2.Type = Stroke.StrokeType.Draw;
            stroke2.Role = Stroke.StrokeRole.Fill;
            stroke2.endX = ix;
            stroke2.endY = intersections[2 * i + 1];
            result[2 * i + 1] = stroke2;
        }
        return result;
    }
}
