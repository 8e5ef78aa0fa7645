using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Splits the outline of a glyph, a GraphicsPath, into its figures and their line and cubic Bezier
/// segments.
/// </summary>
public class OpenTypeFont
{
    /// <summary>
    /// One figure of a path: its MoveTo point, then the points and point types after it.
    /// </summary>
    public class PathString
    {
        public PointF MoveTo;
        public List<PointF> Points = new List<PointF>();
        public List<byte> Types = new List<byte>();
    }

    /// <summary>
    /// A line from sp0 to sp1, or a cubic Bezier from sp0 to sp1 with control points spa and spb.
    /// </summary>
    public class PathSegment
    {
        public enum SegmentType { Line, Bezier }
        public SegmentType Type;
        public PointF sp0;
        public PointF spa;
        public PointF spb;
        public PointF sp1;
    }

    //  The figures of a path, each a Start point and the points after it
    public static PathString[] GetPathStrings(GraphicsPath path)
    {
        List<PathString> strings = new List<PathString>();
        if (path.PointCount == 0) { return strings.ToArray(); }
        PointF[] points = path.PathPoints;
        byte[] types = path.PathTypes;
        PathString current = null;
        for (int i = 0; i < points.Length; i++)
        {
            if ((types[i] & (byte)PathPointType.PathTypeMask) == (byte)PathPointType.Start)
            {
                current = new PathString();
                current.MoveTo = points[i];
            }
            else
            {
                // A Start point with nothing after it draws nothing, so it makes no figure.
                if (current.Points.Count == 0) { strings.Add(current); }
                current.Points.Add(points[i]);
                current.Types.Add(types[i]);
            }
        }
        return strings.ToArray();
    }

    /// <summary>
    /// The segments of a figure in order. The outline of a glyph is closed, so a figure that does
    /// not end at its MoveTo point ends with a line back to it: flattening a path can drop the
    /// marks that close its figures.
    /// </summary>
    public static PathSegment[] GetStringSegments(PathString pathString)
    {
        List<PathSegment> segments = new List<PathSegment>();
        PointF start = pathString.MoveTo;
        List<PointF> points = pathString.Points;
        int i = 0;
        while (i < points.Count)
        {
            PathSegment segment = new PathSegment();
            segment.sp0 = start;
            if ((pathString.Types[i] & (byte)PathPointType.PathTypeMask) == (byte)PathPointType.Bezier3)
            {
                segment.Type = PathSegment.SegmentType.Bezier;
                segment.spa = points[i];
                segment.spb = points[i + 1];
                i += 2;
            }
            else
            {
                segment.Type = PathSegment.SegmentType.Line;
            }
            segment.sp1 = points[i];
            start = points[i];
            segments.Add(segment);
            i++;
        }
        if (start != pathString.MoveTo)
        {
            PathSegment closing = new PathSegment();
            closing.Type = PathSegment.SegmentType.Line;
            closing.sp0 = start;
            closing.sp1 = pathString.MoveTo;
            segments.Add(closing);
        }
        return segments.ToArray();
    }
}
