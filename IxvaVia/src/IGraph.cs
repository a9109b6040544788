/*
 * Sets out the full set of graph operations: drawing named curves, annotations, markers, density
 * and histogram views, axes and scaling, interaction modes and export. Curves and annotations are
 * addressed by name, and several members act on every name sharing a prefix. Results that are not
 * return values come back through ref parameters, which callers must supply. Five events report
 * user actions on the surface back to the caller. Colors use System.Windows.Media.Color except in
 * SetGraphColor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace IxvaVia
{
    /// <summary>
    /// One graph as GraphManager drives it: exactly the members GraphManager calls.
    /// </summary>
    public interface IGraph
    {
        /// <summary>
        /// These events carry no graph-specific data except GraphMouseMove, whose MouseEventArgs
        /// lets a handler locate the pointer.
        /// </summary>
        event EventHandler StopAutoScalingRequestedByGraph;
        event EventHandler GraphMousedown;
        event MouseEventHandler GraphMouseMove;
        event EventHandler SeriesSelection;
        event EventHandler MarkersDrag;

        string GraphTitle { get; }
        bool LightTheme { get; set; }
        string XUnit { get; set; }
        string YUnit { get; set; }

        int GetSurfaceHashCode();
        void SetBorderColorAndThickness(Color color, double thickness);
        /// <summary>
        /// Unlike the other color members, this one takes System.Drawing.Color, so WPF colors must
        /// be converted before calling it.
        /// </summary>
        void SetGraphColor(System.Drawing.Color backgroundColor, System.Drawing.Color elementsColor);

        /// <summary>
        /// A null color is allowed by the nullable type. The x and y arrays are passed together as
        /// one curve's coordinates.
        /// </summary>
        void Draw(string curveName, double[] x, double[] y, InitialGraphType initialGraphType, Color? c);
        void Clear(string curveName);
        void ClearPoints(string curveName);
        void ClearAllCurves();
        void ClearCurveStartingWith(string prefix);
        void RemoveCurveAt(int index);
        void HideAndClearAll();
        int GetNumberOfCurves();
        int NumberOfSeriesStartingWith(string prefix);
        int NumberOfSeriesPoints(string curveName);
        List<string> GetCurveStartingWith(string prefix);
        bool GetCurveVisibility(string curveName);
        void SetCurveColor(string curveName, Color color);
        void AddSeriesSelectionEvent();
        bool IsCurveSelected();
        string GetSelectedCurveName();
        void DeleteSelectedCurve();
        /// <summary>
        /// Every result comes back through the ref arrays, so callers must pass variables rather
        /// than values.
        /// </summary>
        void GetCurveCoordinates(ref string[] curveName, MouseEventArgs e, ref double[] xCoord, ref double[] yCoord);
        void AddMarkerPointFormat(string curveName, double[] markersPoint);

        void AddAnnotation(string name, AnnotationType annotationType, Color color, bool fillArea, double[] x, double[] y);
        void AddColoringAnnotation(List<string> curvesName, List<SortedDictionary<double, double>> curvesValue, List<Color> colors);
        void ShowAnnotation(string name, bool bringToFront, bool sendToBack);
        void ShowAnnotationStarting(string prefix, bool bringToFront, bool sendToBack);
        void HideAnnotation(string name);
        void HideAnnotationStarting(string prefix);

        void AddMarker();
        void AddVerticalMarker(double xValue);
        List<double> GetMarkerPositions();
        /// <summary>
        /// The count is the return value. The two positions come back in mx1 and mx2.
        /// </summary>
        int GetNumberOfAddedMarkers(ref double mx1, ref double mx2);
        int GetNumberOfSelectedMarkers();
        void DeleteMarker();
        void DeleteAllMarkers();
        void ResetMarkersColor(string selectedMarker);
        /// <summary>
        /// The callback takes a string, two double arrays and a string array, and returns a string
        /// array.
        /// </summary>
        void InitializeGetMarkerMessagesFunc(Func<string, double[], double[], string[], string[]> getMarkerMessages);
        void DisplayMarkerMessages();
        void AddMarkers(int xAxisId, double minGraphX, double maxGraphX, double minGraphY, double maxGraphY);
        /// <summary>
        /// The bool return value comes alongside four marker coordinates that are written through
        /// ref.
        /// </summary>
        bool GetMarkersLocation(ref double markerX1, ref double markerX2, ref double markerY1, ref double markerY2);
        void RemoveMarkers();
        void AddHorizontalMarker(string name, double graphY);
        void RemoveMarker(string name);
        void GetMarkerIntersections(string name, ref Dictionary<string, double> intersections);

        /// <summary>
        /// Two overloads take density either as an integer grid with a smoothing window or as
        /// separate x and y point lists.
        /// </summary>
        void SetDensityOfPoints(int[,] densityOfPoints, int smoothingWindow);
        void SetDensityOfPoints(PointList densityGraphPointsOfX, PointList densityGraphPointsOfY);
        void getHistogramGrid(ref double[,] grid);
        /// <summary>
        /// Both histogram updates take identical parameters, including the grid that
        /// getHistogramGrid fills through ref.
        /// </summary>
        void UpdateXHistogram(double minX, double maxX, double minY, double maxY, double markerX1, double markerX2, double markerY1, double markerY2, double[,] grid, int xAxisId);
        void UpdateYHistogram(double minX, double maxX, double minY, double maxY, double markerX1, double markerX2, double markerY1, double markerY2, double[,] grid, int xAxisId);

        void SetAxes(double x1Max, string x1Unit, double x2Max, string x2Unit, string yUnit);
        void SetXAxesScale(double xMin, double xMax);
        void SetYAxesScale(double yMin, double yMax);
        void SetAxesSteps();
        void ChangeX2Factor(double factor);
        /// <summary>
        /// The xAxisId argument chooses which x axis supplies the minimum and maximum.
        /// </summary>
        void GetGraphMinMaxScale(ref double minX, ref double maxX, ref double minY, ref double maxY, int xAxisId);
        void GetYValueScale(ref double minY, ref double maxY);
        void GetInitialGraphScale(ref double xMin, ref double xMax, ref double yMin, ref double yMax);
        void SetScaleToDefault();
        void ApplyAutoScale();
        void Refresh();
        void RefreshGraphWithoutAxisChange();
        void GetGraphShift(double aspectRatio, ref double xShift, ref double yShift);
        void GetMouseCoordinates(double eX, double eY, ref double xCoord, ref double yCoord, MouseEventArgs e, int xAxisId);

        void EnableZoomX();
        void EnableZoomXY();
        void EnablePan();
        void EnableLegendModifier(bool right, bool display);
        void EnableRolloverPointMarker();
        void ShowSliceModifierTooltip();
        void ChangeOverviewVisibility(bool isVisible);

        /// <summary>
        /// ExportType comes from SciChart.Core, so every implementation and caller depends on that
        /// library.
        /// </summary>
        void ExportToFile(string filename, SciChart.Core.ExportType exportType);
        BitmapSource ExportToBitmap(double height, double width);
    }
}
