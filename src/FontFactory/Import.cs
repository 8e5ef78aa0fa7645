using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms; // Just used for message presentation

namespace FontFactory
{
  // Class purpose: manage the import of an OTF or TTF font as a
  // a Windows.Drawing.Font type object, convert it to an NXFont
  // type object.
  #region ------- class Import -------
  class Import
  {
    /// <summary>
    /// Builds an NXFont from the face chosen in ImportFontForm and stores it with a baseFont copy
    /// in the main window. fontTypeBox must have an index from 0 to 3 selected, because -1 would
    /// fail when indexing wfStyles.
    /// </summary>
    public static void FileImport(ImportFontForm FontDialog)
    {
      FontFactory ff = MainProgram.myFontFactory;
      // Get font information from the calling dialog (Form)
      string fontName = (string)FontDialog.FontList.SelectedItem;
      // The order must match the entries of fontTypeBox.
      FontStyle[] wfStyles = { FontStyle.Regular,
                               FontStyle.Bold,
                               FontStyle.Italic,
                               FontStyle.Bold|FontStyle.Italic
                              };
      int fontTypeIdx = FontDialog.fontTypeBox.SelectedIndex;
      FontStyle wfStyle = wfStyles[fontTypeIdx];
      // The size 300 matches the em size given to AddString in GetNXFontFromWinFont.
      // MapPathToNXStroke takes its metrics from this font, so the two sizes must stay in step.
      Font theFont = new Font(fontName,300,wfStyle,GraphicsUnit.Point);
	  // This must be set before GetNXFontFromWinFont runs, because MapPathToNXStroke reads
	  // theTrueTypeFont rather than taking the font as a parameter.
	  ff.theTrueTypeFont = theFont;
      int[] charCodes = FontDialog.characterList;
      float flatness = (float)(FlattenDialog.globalFlatness);
      // Created NXFont from the Windows.Drawing.Font
      NXFont newFont = GetNXFontFromWinFont(theFont,charCodes,flatness);
      // Save the font in the main window
      ff.theFont = newFont;
      // Save the path to the font and the font's file name
      ff.theSavePath = FileOperations.GetNxFontFolderPath()+fontName;
      ff.Text = "FontFactory -- "+fontName+".ttf";
      // Make a copy in case we need to "start over" in
      // any editing or thickening operations.
      // This replaces (if it exists) any old base font.
      ff.baseFont = NXFont.Copy(ff.theFont);
      // Reset the view size for any characters above index 0, starting at the first character
      ff.CharacterIndex = 0;
      ff.characterScroll.Maximum = ff.theFont.Characters.Length-1;
      // Refresh the views
      ff.fontInfo.Invalidate();
      ff.bigPane.Invalidate();
      ff.characterInfo.Invalidate();
      // Enter UIState.FileIsOpen
      UIControl.UIState = UIState.FileIsOpen;
    }

	public static NXFont GetNXFontFromWinFont(Font winFont,int[] charCodes,float flatness)
	// Map character glyphs from OTF coordinates to NXCharacter coordinates.
	// The coordinate mapping customizes an implicit coordinate mapping built
	// into the Graphics classes used in this program.
	{
	  // Get a progress form to indicate the amount done
	  // This is only reasonable for big fonts, for which
	  // this method get a relatively long time to run.
      ProgressForm pgsForm = new ProgressForm();
      FontFactory ff = MainProgram.myFontFactory;
      int charCount = charCodes.Length;
      // Left and Top coordinates for dialog form
      pgsForm.Left = ff.Left + 330;
      pgsForm.Top = ff.Top + 30;
      pgsForm.Show(); // The progress bar is modeless
      pgsForm.conversionProgressBar.Maximum = charCount;
      pgsForm.conversionProgressBar.Value = 0;
      // TrueType fonts have a specified internal coordinate
      // system; hence we use measurements in TrueType
      // units to create uniform calibrations.
      // First, the font properties.
      string fontName = winFont.Name;
      pgsForm.fontName = fontName; // for display in the dialog
      FontStyle fontStyle = winFont.Style;
      FontFamily fontFamily = winFont.FontFamily;
      FontMetrics fMets = FontMetrics.GetFontMetrics(winFont);
      // Now the height, descent
      float capHeight = fMets.CapHeight;
      float descent = fMets.Descent;
      // The following is inefficient; the compiler would probably
      // calculate this correctly, but I want to show what I mean.
      float unitsToNX = 8191f/(descent+capHeight);
      // We will use the general format as there will be
      // only one character to render.
      PointF p0 = new PointF(0f,0f);
      StringFormat sf = StringFormat.GenericTypographic;
      // Convert character codes to character strings
      String[] character = new string[charCount];
      for (int i=0;i<charCount;i++)
      {
        // Each code becomes a single UTF-16 unit, because the char cast keeps only the low 16
        // bits.
        character[i] = ((char)charCodes[i]).ToString();
      }
      // Instantiate the List of Character information
      List<NXCharacter> charList = new List<NXCharacter>(charCount);
      // Loop through characters
      NXCharacter newChar;
      for (int i=0;i<charCount;i++)
      {
        string str = character[i];
        GraphicsPath gfxPath = new GraphicsPath();
        // Fetch and save the character's outline
        gfxPath.AddString(str,fontFamily,(int)fontStyle,300f,p0,sf);
        // Fetch the character and save it in the CharList
        newChar = CharacterFromPath(gfxPath,flatness);
        // Generate the width of this character. 
        // OpenType fonts vector the characters in units of
        // value 1/72 inch.
        float wdUnits = FontMetrics.GetStringWidth(str,winFont);
        float pointScale = FontMetrics.GetUnitsToPoints(winFont);
        float wdPoints = wdUnits * pointScale;
        float nxScale = NXFont.PathToNXStrokeScale();
        float width = wdPoints * nxScale;
        // The clamp keeps blank or zero-width glyphs at a positive width of at least 1.
        newChar.Width = Math.Max((int)width,1);
        // Generate the character Unicode and
        // use it to determine the text name
        // alternative will be an NX code, attached below
        int uni = str[0];
        newChar.Unicode = uni;
        // Printable ASCII is named by the character itself. Any other code gets "U+" plus its
        // decimal value, so 233 becomes "U+233".
        if (uni >= 32 && uni <= 126)
        {
       	  newChar.fntCharString = str;
        }
        else // Make up a Text scale name
        {
       	  newChar.fntCharString = "U+"+newChar.Unicode.ToString();
        }
        // Update the progress bar
        pgsForm.characterNumber = i;
        // Invalidate followed by Update repaints at once. This loop holds the UI thread, so no
        // queued paint would run until it ends.
        pgsForm.Invalidate(); // Make sure the sections are counted correctly
        pgsForm.Update();
        charList.Add(newChar);
      } // End of character loop
      // Convert the Lists to Arrays for conversion to an
      // NXFont type object , which is returned.
      NXCharacter[] charArray = charList.ToArray();
      int charNum = charArray.Length;
      NXFont newFont = new NXFont(charNum);
      newFont.Characters = charArray;
      // Assuming NX's 12 bits resolution for OpenType fonts
      newFont.TotalHeight = 8191;
      // Assumed initial width, but we will check for a fixed-
      // width font in a few lines.
      newFont.Width = 6000;
      // Nominally the font descent value ...
      newFont.Descent = (int)(unitsToNX*descent);
      // ... and the font x height
      newFont.XHeight = (int)(0.6*unitsToNX*capHeight);
      // These are default values, but we will test for a fixed
      // character width later.
      newFont.WidthType = 2;
      // A fixed width is taken from Characters[0], so this branch needs at least one character.
      if (NXFont.GetFixedWidth(newFont)> 0)
      {
        newFont.WidthType = 1;
        newFont.Width = newFont.Characters[0].Width;
      }
      newFont.LineSpacing = 0.5;
      newFont.CharacterSpacing = 0.1;
      newFont.GridSize = .0001221; // ~ 1/8192
      newFont.CharacterIndex = 0;
      pgsForm.Close();
      return newFont;
	}

	public static bool Defined(NXCharacter testChar)
	{
	  bool defined = true;
	  return defined;
	}

	public static NXCharacter CharacterFromPath(GraphicsPath path,float flatness)
	// Convert a GraphicsPath to an NXCharacter
	{
	  NXCharacter character = new NXCharacter();
	  character.Path = path;
	  character.Strokes = StrokesFromPath(path,flatness);
	  return character;
	}

	public static Stroke[] StrokesFromPath(GraphicsPath path,float flatness)
	// Return an array of strokes that approximates the GraphicsPath path
	{
	  // Create a valid matrix method argument, although it is not used.
	  // We need this just because we will clone path into a new GraphicsPath.
	  Matrix matrix = new Matrix();
	  // Make a copy to avoid damage to the path argument
	  GraphicsPath gfxPath = (GraphicsPath)path.Clone();
	  // Convert the parametrically defined object to
	  // a collection of line segments, for processing
	  // after all Beziers.
	  gfxPath.Flatten(matrix,flatness);
      // GetPathStrings() returns the MoveTo point
      // and a list of LineTo point Locations (PointF's).
	  OpenTypeFont.PathString[] pathStrings = OpenTypeFont.GetPathStrings(gfxPath);
	  gfxPath.Dispose();
	  matrix.Dispose();
	  // Instantiate the (List of) strokes to be returned
      List<Stroke> strokeList = new List<Stroke>();
      // Point for passing through the X-Y mapping
      PointF pointNX = new PointF();
      // Map each path segment to NX strokes.
      // After flattening the PathString instances, each
      // should have only a MoveTo point and a set of LineTo
      // points.
      // ---- 1: Enumerate the MoveTo/LineTo strings
      foreach (OpenTypeFont.PathString pStr in pathStrings)
      {
        // Get the polyline approximation that
        // would underlie the original PathString.
        PointF[] pointsPath = GetStringPoints(pStr,3);
        // The Draw loop below also visits pointsPath[0], so each string begins with a zero-length
        // draw at the Move point.
        PointF pointOrigin = pointsPath[0];
        // NXStroke class
        Stroke strokeTemp = new Stroke();
        strokeTemp.Type = Stroke.StrokeType.Move;
        // Map outline points from OpenType (TrueType)
        // to NX scale and save.
        pointNX = MapPathToNXStroke(pointOrigin);
        // The int cast truncates toward zero, so -3.7 becomes -3.
        strokeTemp.endX = (int)(pointNX.X);
        strokeTemp.endY = (int)(pointNX.Y);
        // These two points had better be identical ...
	    strokeList.Add(strokeTemp);
        // ---- 2: Enumerate the LineTo points in this "string"
        foreach (PointF pointPath in pointsPath)
        {
          strokeTemp = new Stroke();
          strokeTemp.Type = Stroke.StrokeType.Draw;
          pointNX = MapPathToNXStroke(pointPath);
          strokeTemp.endX = (int)(pointNX.X);
          strokeTemp.endY = (int)(pointNX.Y);
	      strokeList.Add(strokeTemp);
        } // End of LineTo point loop
      } // End of PathString loop
      // Convert the list to an array and return it
      Stroke[] strokes = strokeList.ToArray();
      return strokes;
	}

    public static PointF[] GetStringPoints(OpenTypeFont.PathString pathString,int n)
    // Collect points along a string, n+1 per curved segment. The value of
    // n determines the refinement of the discretization
    // of the parametric approximation to the plotted
    // portion of the path.
    {
      List<PointF> pointList = new List<PointF>();
      OpenTypeFont.PathSegment[] pathSegments = OpenTypeFont.GetStringSegments(pathString);
      // The first one starts with the initial point
      PointF[] tempPoints = GetSegmentPoints(pathSegments[0],n);
      foreach (PointF point in tempPoints)
        pointList.Add(point);
      // Now loop through the other segments, not
      // repeating the end points of previous segments
      // as the initial point of the next one.
      int NS = pathSegments.Length;
      // For example, two line segments give 2 + 1 = 3 points. Cubic segments with n = 3 give 4
      // points for the first and 3 for each one after.
      for (int i=1;i<NS;i++)
      {
        tempPoints = GetSegmentPoints(pathSegments[i],n);
        int j = 0;
        foreach (PointF point in tempPoints)
        {
          // Skip the first point of each later segment.
          if (j>0)
            pointList.Add(point);
          j++;
        }
      }
      PointF[] pathPoints = pointList.ToArray();
      return pathPoints;
    }

	// This mapping function converts a point of an OTF path,
	// produced through the GDI+ System.Drawing.Font class,
	// into NX stroke coordinates.
	public static PointF MapPathToNXStroke(PointF pathCoords)
	{
      // Get the font attributes information we will need
      Font theFont = MainProgram.myFontFactory.theTrueTypeFont;
	  FontFamily fontFamily = theFont.FontFamily;
	  FontStyle fontStyle = theFont.Style;
	  // Metrics are read from theTrueTypeFont on every call, so it must still be the font the path
	  // came from.
	  float emSize = theFont.SizeInPoints;
	  float EmHeight = fontFamily.GetEmHeight(fontStyle);
	  // Ratio for converting units y to points
	  float yScl = emSize/EmHeight;
      // Obtain the Windows OTF metrics, including units:points factor
      // CapHeight here returns the OTF signed CapHeight
      FontMetrics fMets = FontMetrics.GetFontMetrics(theFont);
      // Y values in OTF font coordinates
      float ascent  = fMets.Ascent;
      float descent = fMets.Descent;
      float capHeight = fMets.CapHeight;
      // Convert from Y units to point distances
      float ascPt = ascent*yScl;
      float dscPt = descent*yScl;
      float capPt = capHeight*yScl;
      // Unpack the path point
	  float xPath = pathCoords.X;
	  float yPath = pathCoords.Y;
	  // StrokeScale actually describes how many 12-bit NX units
	  // span the descent plus the cap height.
	  float strokeScale = 8191;
	  // The y-value is shifted by the ascent plus the descent and
	  // flipped in direction; both axes are scaled so that the
	  // descent plus the cap height spans the full stroke scale.
	  float yNX = -(strokeScale/(dscPt+capPt))*(yPath-(ascPt+dscPt));
	  // x uses the same factor as y, so glyph proportions are kept, and x = 0 stays at the layout
	  // origin.
	  float xNX = strokeScale/(dscPt+capPt)*xPath;
	  PointF pointNX = new PointF(xNX,yNX);
	  return pointNX;
	}

    public static PointF[] GetSegmentPoints(OpenTypeFont.PathSegment segment,int n)
    // Collect n+1 points along a segment. The value of
    // n determines the refinement of the discretization
    // of the parametric approximation to the plotted segment
    {
      PointF p0,p1;
      PointF[] pointsOut;
      // Trivial case first
      if (segment.Type == OpenTypeFont.PathSegment.SegmentType.Line)
      {
        p0 = segment.sp0;
        p1 = segment.sp1;
        pointsOut = new PointF[2]{p0,p1};
        return pointsOut;
      }
      // When we get here, we begin with a newly instantiated
      // array of n+1 points
      PointF[] points = new PointF[n+1];
      // Control points of a cubic Bezier
      PointF[] poles = new PointF[4]
                     {segment.sp0,
                      segment.spa,
                      segment.spb,
                      segment.sp1};
      // n must be at least 1, because n = 0 makes deltaT infinite. With n = 3, t takes the values
      // 0, 1/3, 2/3 and 1.
      double deltaT = 1.0/n;
      // Run t from from 0 to 1 in the specified steps
      for (int i=0;i<=n;i++)
      {
        float t = (float)(i*deltaT);
        // Get the stroke point based on the parameter t
        PointF pointOut = EvaluateBezier(poles,t);
        points[i] = pointOut;
      }
      return points;
    }

	// Evaluates the cubic Bezier curve defined by the two end
	// points and two intermediate poles at the parameter t.
	public static PointF EvaluateBezier(PointF[] poles,float t)
	// Computes E(t) for X- and Y-coordinates independently
	// but simultaneously.
	{	
	// These are the cubic Bernstein weights, and they sum to 1. t = 0 returns poles[0] and t = 1
	// returns poles[3].
	float s = 1.0f - t;
	float b03 = s * s * s;
	float b13 = 3 * s * s * t;
	float b23 = 3 * s * t * t;
	float b33 = t * t * t;
	return new PointF
	  {
    	X = b03 * poles[0].X + b13 * poles[1].X + b23 * poles[2].X +
    						 b33 * poles[3].X,
        Y = b03 * poles[0].Y + b13 * poles[1].Y + b23 * poles[2].Y +
    						 b33 * poles[3].Y
      };
	}
  } // End of class Import
  #endregion
}
