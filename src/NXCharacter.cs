using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// One glyph: its fnt CHAR field text, its code, width, overlap types, and a list of move or draw
/// strokes given as integer endpoints.
/// </summary>
public class NXCharacter
{
    public int Unicode;
    public string fntCharString;
    public int Width;
    public int LeftOverlapType;
    public int RightOverlapType;
    //  This holds the filled outline of the character for drawing
    public GraphicsPath Path;
    public Stroke[] Strokes;

    //  Create a new character class instance from the input character
    public static NXCharacter Copy(NXCharacter oldChar)
    {
        NXCharacter newChar = new NXCharacter();

        newChar.Unicode = oldChar.Unicode;
        newChar.fntCharString = oldChar.fntCharString;
        newChar.Width = oldChar.Width;
        newChar.LeftOverlapType = oldChar.LeftOverlapType;
        newChar.RightOverlapType = oldChar.RightOverlapType;
        if (oldChar.Path != null)
        {
            newChar.Path = (GraphicsPath)oldChar.Path.Clone();
        }
        //  Create new stroke array from input stroke array
        int strokeCount = oldChar.Strokes.Length;
        Stroke[] newStrokes = new Stroke[strokeCount];
        for (int loop = 0; loop < strokeCount; loop++)
        {
            newStrokes[loop] = Stroke.Copy(oldChar.Strokes[loop]);
        }
        newChar.Strokes = newStrokes;

        return newChar;
    }

    //  Creates a new character by scaling an input character by xScale and yScale
    public static NXCharacter Scale(NXCharacter oldChar, double xScale, double yScale, Point origin)
    {
        double x, y, xNew, yNew;
        double oX = origin.X;
        double oY = origin.Y;

        NXCharacter newChar = Copy(oldChar);

        for (int loop = 0; loop < oldChar.Strokes.Length; loop++)
        {
            x = oldChar.Strokes[loop].endX;
            y = oldChar.Strokes[loop].endY;
            xNew = oX + xScale * (x - oX);
            yNew = oY + yScale * (y - oY);
            newChar.Strokes[loop].endX = (int)xNew;
            newChar.Strokes[loop].endY = (int)yNew;
        }

        return newChar;
    }

    //  Creates a new character by moving an input character by an offset
    public static NXCharacter Move(NXCharacter oldChar, double dx, double dy)
    {
        int charStrokes = oldChar.Strokes.Length;
        double x, y, xNew, yNew;
        NXCharacter newChar = Copy(oldChar);

        for (int loop = 0; loop < charStrokes; loop++)
        {
            x = oldChar.Strokes[loop].endX;
            y = oldChar.Strokes[loop].endY;
            xNew = x + dx;
            yNew = y + dy;
            newChar.Strokes[loop].endX = (int)xNew;
            newChar.Strokes[loop].endY = (int)yNew;
        }
        return newChar;
    }

    //  Slants an existing character - one way
    public static NXCharacter Slant(NXCharacter oldChar, double angle, double originY)
    {
        int charStrokes = oldChar.Strokes.Length;
        double x, y, xN, yN;
        NXCharacter newChar = Copy(oldChar);

        double theta = angle * (Math.PI / 180.0);
        //  Distance between the two x-values will be this value times height
        double horizScale = Math.Tan(theta);
        for (int loop = 0; loop < charStrokes; loop++)
        {
            x = oldChar.Strokes[loop].endX;
            y = oldChar.Strokes[loop].endY;
            xN = x + horizScale * (y - originY);
            yN = y;
            newChar.Strokes[loop].endX = (int)xN;
            newChar.Strokes[loop].endY = (int)yN;
        }
        return newChar;
    }

    //  Scale and Move the input character to account for line thickness
    public static NXCharacter AdjustForThickness(NXCharacter oldChar, double baseHeight, double width)
    {
        //  Create a copy to be returned after adjustments
        NXCharacter newChar = Copy(oldChar);

        //  Box dimensions
        Point[] box = GetCharacterBox(oldChar);
        //  Make new left-bottom point that has a height of zero
        Point lowLeft = new Point(box[0].X, (int)baseHeight);
        // The bottom edge is pinned to baseHeight rather than to the lowest endpoint.
        box[0] = lowLeft;

        //  dx and dy in Work space
        double dx = box[1].X - box[0].X;
        double dy = box[1].Y - box[0].Y;

        double paneScale = DrawPane.FontToPaneScale();
        // Converts the pen width from pane units to font units.
        double pen = width / paneScale;

        //  Calculate scale factors
        double xScale = (dx - pen) / dx;
        double yScale = (dy - pen) / dy;

        //  Can not scale below small but non-zero value
        if (xScale < 0) { xScale = 0.0001; }
        if (yScale < 0) { yScale = 0.0001; }

        // Scaling about the pinned lower-left corner keeps that corner fixed.
        NXCharacter scaleChar = Scale(newChar, xScale, yScale, box[0]);

        NXCharacter moveChar = Move(scaleChar, (pen / 2.0), (pen / 2.0));

        return moveChar;
    }

    //  Parses a character from the input fnt file
    //  Creates the data structure for each character
    public static NXCharacter ParseCharacter(int tokenIndex, string[] tokens, int widthType)
    {
        //  Initialize the character
        NXCharacter character = new NXCharacter();

        //  Assume we are looking at the "CHAR" keyword
        tokenIndex++;
        //  Get the character content  in single quotes
        string fntCharField = tokens[tokenIndex];
        //  First determine the original length of the string
        int len = fntCharField.Length;
        //  Remove the end of the string
        fntCharField = fntCharField.Remove(len - 1, 1);
        //  Remove the beginning of the string
        fntCharField = fntCharField.Remove(0, 1);
        //  String content has been processed
        character.fntCharString = fntCharField;

        //  Increment token to get all the "FIELD" type information
        tokenIndex++;

        //  Store Unicode value - do not try and store for spaces, tabs and newlines
        int numChars = len - 2;
        //  Is a single character
        if (numChars == 1)
        {
            character.Unicode = fntCharField[0];
        }
        //  Is a newline, tab or space, currently there's no way to determine
        //  if a space in fnt file is actually a space or a tab character
        if (numChars == 2)
        {
            character.Unicode = 0;
        }
        if (numChars > 2)
        {
            // Longer fields drop their first two characters and read the rest as a decimal number.
            // Convert.ToInt32 throws FormatException if that is not a number.
            string unicode = fntCharField.Remove(0, 2);
            character.Unicode = Convert.ToInt32(unicode);
        }
        
        //  Store width and left and right overlap type 
        if (widthType != 1)
        {
            string chWidth = tokens[tokenIndex];
            character.Width = Convert.ToInt32(chWidth);
            tokenIndex++;
            string chLeft = tokens[tokenIndex];
            character.LeftOverlapType = Convert.ToInt32(chLeft);
            tokenIndex++;
            string chRight = tokens[tokenIndex];
            character.RightOverlapType = Convert.ToInt32(chRight);
            tokenIndex++;
        }
        //  Get the stroke array, this typically will include the information to move to the origin
        character.Strokes = GetCharacterStrokes(tokenIndex, tokens);

        return character;
    }

    //  Process character stroke data
    public static Stroke[] GetCharacterStrokes(int currentIndex, string[] tokens)
    {
        int numElements = 0;
        //  Large possible bound of the number of strokes, given resolution limit of 256x256    
        Stroke[] tempStrokes = new Stroke[512];
        int lastIndex = tokens.Length;

        //  Starting with the current index, keep searching for strokes
        //  All strokes must start with LM or LD keyword, if not, something is wrong
        string key;
        bool done = false;
        if (currentIndex >= lastIndex) { done = true; }
        while (!done)
        {
            //  We still have tokens to process, make sure we don't have to quit after done flag set
            done = true;

            //  Assume that we are at an index position that has LM or LD
            key = tokens[currentIndex];
            if (key == "LM" || key == "LD")
            {
                done = false;
                //  At this point we know there is a stroke and the nature of the stroke
                Stroke aStroke = new Stroke();
                if (key == "LM")
                {
                    aStroke.Type = Stroke.StrokeType.Move;
                }
                if (key == "LD")
                {
                    aStroke.Type = Stroke.StrokeType.Draw;
                }
                //  Increment token pointer
                currentIndex++;
                //  Get endpoint coordinates for the stroke, all are integers
                string ex = tokens[currentIndex];
                int x = Convert.ToInt32(ex);
                aStroke.endX = x;
                currentIndex++;
                string ey = tokens[currentIndex];
                int y = Convert.ToInt32(ey);
                aStroke.endY = y;
                //  Put stroke in stroke array
                tempStrokes[numElements] = aStroke;
                numElements++;
                //  If we are reached the end, declare done is true
                if (currentIndex == (lastIndex - 1)) { done = true; }
                else { currentIndex++; }
            }
        }

        //  Copy stroke data from temporarily large array to custom fit array
        Stroke[] strokes = new Stroke[numElements];
        for (int loop = 0; loop < numElements; loop++)
        {
            strokes[loop] = tempStrokes[loop];
        }
        return strokes;
    }

    //  Compute the bounding box for a character
    public static Point[] GetCharacterBox(NXCharacter character)
    {
        int xMin = 20000;
        int xMax = -10000;
        int yMin = 20000;
        int yMax = -10000;

        foreach (Stroke stroke in character.Strokes)
        {
            if (stroke.endX < xMin) { xMin = stroke.endX; }
            if (stroke.endY < yMin) { yMin = stroke.endY; }
            if (stroke.endX > xMax) { xMax = stroke.endX; }
            if (stroke.endY > yMax) { yMax = stroke.endY; }
        }
        Point pointA = new Point(xMin, yMin);
        Point pointB = new Point(xMax, yMax);
        Point[] bound = { pointA, pointB };
        return bound;
    }

    //  Create the fnt character text for the specified character
    public static string GetFntString(NXCharacter character, NXFont font)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder(10000);
        string comma = ",";
        string newline = "\n";
        string apostrophe = "'";

        // A null character yields an empty string.
        if (character != null)
        {
            sb.Append("CHAR, ");
            sb.Append(apostrophe + character.fntCharString + apostrophe + comma);
            sb.Append("  *Character:  " + ((char)character.Unicode));
            sb.Append(newline);

            //  Adding additional data only if this font will need it
            if (font.WidthType != 1)
            {
                sb.Append(" " + character.Width + comma);
                sb.Append(character.LeftOverlapType + comma);
                sb.Append(character.RightOverlapType + comma);
                sb.Append(newline);
            }

            //  Adding moveto origin for an empty character
            //  This should no longer be needed becuase NX supports this
            if (character.Strokes.Length < 1)
            {
                sb.Append(Stroke.MoveToOrigin());
                sb.Append(newline);
            }

            //  Add line information for the character
            foreach (Stroke stroke in character.Strokes)
            {
                sb.Append(Stroke.GetFntString(stroke));
                sb.Append(newline);
            }
        }

        string result = sb.ToString();
        return result;
    }

    //  Get the character part of the Type3 font
    public static string GetType3String(NXCharacter character, NXFont font)
    {
        //  Large interior storage area to make processing faster, a bit much, but ok for now
        System.Text.StringBuilder sb = new System.Text.StringBuilder(10000);
        //  This allows a modification later for UNIX and Linux with Mono
        string line = "\n";

        string name = (character == null) ? null : NXFont.GetPostScriptName(character.fntCharString);
        // A character with no PostScript name produces no text and is left out of CharProcs.
        if (character != null && name != null)
        {
            sb.Append("/" + name);
            //  StrokeSpacing is normalized (in terms of font height) but Type3 requires absolutes
            //  I need to re-normalize but to a different scale, i.e. 1000
            double H = font.TotalHeight;
            // Widths are converted to a 1000-unit height. For example, TotalHeight 20, Width 16
            // and CharacterSpacing 0.2 give 16 + 4 = 20, times 50 = 1000.
            double re_normalize = 1000.0 / H;
            double extraSpacing = font.CharacterSpacing * H;
            double totalCharacterWidth = character.Width + extraSpacing;
            int theWidth = (int)(totalCharacterWidth * re_normalize);
            // Sets the advance width and a bounding box of 0 0 1000 1000 for each glyph.
            sb.Append(" { " + theWidth + " 0 0 0 1000 1000 setcachedevice");
            sb.Append(line);

            foreach (Stroke stroke in character.Strokes)
            {
                sb.Append(Stroke.GetType3String(stroke));
                sb.Append(line);
            }

            sb.Append("stroke" + line);
            sb.Append("} bind def" + line);
        }

        string result = sb.ToString();
        return result;
    }

    //  Get the character part of the SFD font
    public static string GetSfdString(NXCharacter character, NXFont font)
    {
        //  Large interior storage area to make processing faster, a bit much, but ok for now
        System.Text.StringBuilder sb = new System.Text.StringBuilder(10000);
        //  This allows a modification later for UNIX and Linux with Mono
        string line = "\n";
        //  used for formatting contour point data lines
        string sp = " ";

        string name = (character == null) ? null : NXFont.GetPostScriptName(character.fntCharString);
        if (character != null && name != null)
        {
            sb.Append("StartChar: " + name + line);
            int eNum = character.Unicode;
            // The code point is written twice, in both encoding slots.
            sb.Append("Encoding: " + eNum + sp + eNum + line);
            //  StrokeSpacing is normalized (in terms of font height) but Type3 requires absolutes
            //  I need to re-normalize but to a different scale, i.e. 1000
            double H = font.TotalHeight;
            double re_normalize = 1000.0 / H;
            double extraSpacing = font.CharacterSpacing * H;
            double totalCharacterWidth = character.Width + extraSpacing;
            int theWidth = (int)(totalCharacterWidth * re_normalize);
            sb.Append("Width: " + theWidth + line);
            sb.Append("Fore" + line);

            foreach (Stroke stroke in character.Strokes)
            {
                sb.Append(Stroke.GetSfdString(stroke));
                sb.Append(line);
            }

            sb.Append("EndSplineSet" + line);
            sb.Append("EndChar" + line);
        }

        string result = sb.ToString();
        return result;
    }
}
