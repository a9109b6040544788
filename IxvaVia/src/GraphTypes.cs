using System.Collections.Generic;
using System.Windows;

namespace IxvaVia
{
    /// <summary>The kind of curve Draw makes.</summary>
    public enum InitialGraphType { Line, Scatter, Column }

    /// <summary>The shape AddAnnotation draws from its x/y arrays: a polyline through the points, or a box
    /// from the corners (x[0], y[0]) and (x[1], y[1]).</summary>
    public enum AnnotationType { Line, Box }

    /// <summary>A list of (x, y) points.</summary>
    public class PointList : List<Point> { }
}
