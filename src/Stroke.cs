/*
 * Stroke holds one pen step of a glyph outline: a move or a draw to an integer end point, plus a
 * role that starts as Outline. Static methods copy a stroke and write it as a text line for .fnt,
 * PostScript-style moveto/lineto, or .sfd output. The last two rescale using
 * MainProgram.myFontFactory.theFont, so that font must be set before they are called.
 */
using System;
using System.Text;

public class Stroke
{
  #region -------- Fields ---------
  public StrokeType Type; // For .fnt file text
  public StrokeRole Role;
  public int endX; // For .sfd file text
  public int endY; // For .sfd file text
	#endregion

  #region --- Constructor methods ----
  public Stroke()
  {
    // Type keeps its zero default, which is neither Move nor Draw, so a string method given such a
    // stroke writes only the coordinates.
    this.Role = StrokeRole.Outline;
  }
 #endregion

  #region --------- Class methods ------------
  public static Stroke Copy(Stroke oldStroke)
  {
    // All four fields are enums or ints, so the copy shares nothing with the original.
    Stroke newStroke = new Stroke();
    newStroke.Type = oldStroke.Type;
    newStroke.Role = oldStroke.Role;
    newStroke.endX = oldStroke.endX;
    newStroke.endY = oldStroke.endY;
    return newStroke;
  }
  #endregion

  #region -------- Enum structures -------
  public enum StrokeType
  {
    Move = 1,
    Draw = 2
  }
  public enum StrokeRole
  {
    Outline = 1,
    Fill = 2
  }
  #endregion

  #region --- MoveLine string-generation methods -------
  public static string GetFntString(Stroke stroke)
  {
    StringBuilder moveLine = new StringBuilder(50);
    string comma = ",";
    if (stroke.Type==StrokeType.Move)
      moveLine.Append("  LM, ");
    if (stroke.Type==StrokeType.Draw)
      moveLine.Append("  LD, ");
    // The trailing comma after endY is part of the .fnt line format.
    moveLine.Append(stroke.endX+comma);
    moveLine.Append(stroke.endY+comma);
    string moveString = moveLine.ToString();
    return moveString;
  }
  public static string GetType3String(Stroke stroke)
  {
    StringBuilder moveLine = new StringBuilder(50);
	FontFactory.FontFactory ff = MainProgram.myFontFactory;
	NXFont nxFont = ff.theFont;
	double emHeight = nxFont.TotalHeight;
	double descent = nxFont.Descent;
	double strokeScale = 1000.0;
	// Example: TotalHeight 8191 gives scale ≈ 0.1221; with CharacterSpacing 0.1, xAdjust ≈ 409.55,
	// so endX 0 maps to 50, and endY equal to Descent maps to 0; the int casts truncate.
	double scale = strokeScale/emHeight;
	double charSpacing = nxFont.CharacterSpacing*emHeight;
	double xAdjust = charSpacing/2;
	int xPosn = (int)(scale*(stroke.endX+xAdjust));
	int yPosn = (int)(scale*(stroke.endY-descent));
	moveLine.Append(xPosn+"  ");
	moveLine.Append(yPosn+"  ");
    if (stroke.Type==StrokeType.Move)
      moveLine.Append("moveto");
    if (stroke.Type==StrokeType.Draw)
      moveLine.Append("lineto");
    string moveString = moveLine.ToString();
    return moveString;
  }
  public static string GetSfdString(Stroke stroke)
  {
    StringBuilder moveLine = new StringBuilder(50);
	FontFactory.FontFactory ff = MainProgram.myFontFactory;
	NXFont nxFont = ff.theFont;
	double emHeight = nxFont.TotalHeight;
	double descent = nxFont.Descent;
	double strokeScale = 1000.0;
	double scale = strokeScale/emHeight;
	double charSpacing = nxFont.CharacterSpacing*emHeight;
	double xAdjust = charSpacing/2;
	// Same mapping as GetType3String; only the operator suffix differs.
	int xPosn = (int)(scale*(stroke.endX+xAdjust));
	int yPosn = (int)(scale*(stroke.endY-descent));
	moveLine.Append(xPosn+"  ");
	moveLine.Append(yPosn+"  ");
    if (stroke.Type==StrokeType.Move)
      moveLine.Append("m 1");
    if (stroke.Type==StrokeType.Draw)
      moveLine.Append("l 1");
    string moveString = moveLine.ToString();
    return moveString;
  }
  public static string MoveToOrigin()
  {
    string moveLine = " LM, 0, 0,";
    return moveLine;
  }
 #endregion
}
