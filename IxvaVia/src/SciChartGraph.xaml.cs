using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SciChart.Charting.ChartModifiers;
using SciChart.Charting.Model.DataSeries;
using SciChart.Charting.Visuals.Annotations;
using SciChart.Charting.Visuals.Axes;
using SciChart.Charting.Visuals.PointMarkers;
using SciChart.Charting.Visuals.RenderableSeries;
using SciChart.Core;
using SciChart.Data.Model;

namespace IxvaVia
{
    /// <summary>
    /// One graph on a SciChartSurface: a bottom X axis, a top X2 axis showing the X range times
    /// x2Factor, and a Y axis. A curve is a renderable series named by its data series; an annotation
    /// is named by its Tag (several annotations may share a name and are shown and hidden together).
    /// </summary>
    public partial class SciChartGraph : UserControl, IGraph
    {
        private static readonly Color[] palette = { Colors.DodgerBlue, Colors.OrangeRed, Colors.LimeGreen, Colors.Gold, Colors.Magenta, Colors.Cyan, Colors.Orange, Colors.MediumPurple };

        private readonly bool isColorGraded;
        private readonly double desiredAspectRatio;
        private readonly string graphTitle;
        private double x2Factor;
        private int nextColor;
        // The data ranges of the first data drawn (GetInitialGraphScale, SetScaleToDefault).
        private IRange initialX, initialY;
        // The ranges and mouse position at the last mouse down, to tell a user zoom or pan.
        private IRange downX, downY;
        private Point downPoint;
        private readonly RubberBandXyZoomModifier zoomModifier = new RubberBandXyZoomModifier { IsAnimated = false };
        private readonly ZoomPanModifier panModifier = new ZoomPanModifier { IsEnabled = false };
        private readonly ModifierGroup modifiers;

        public event EventHandler StopAutoScalingRequestedByGraph;
        /// <summary>The sender is the surface, whose hash GetSurfaceHashCode returns.</summary>
        public event EventHandler GraphMousedown;
        public event MouseEventHandler GraphMouseMove;
        public event EventHandler SeriesSelection;

        public SciChartGraph(string name, string xUnit, string yUnit, string x2Unit, double x2Factor, bool isColorGraded, bool isPeriodic, bool lightTheme, double desiredAspectRatio)
        {
            InitializeComponent();
            graphTitle = name;
            surface.ChartTitle = name;
            XUnit = xUnit;
            YUnit = yUnit;
            x2Axis.AxisTitle = x2Unit;
            this.x2Factor = x2Factor;
            this.isColorGraded = isColorGraded;
            LightTheme = lightTheme;
            this.desiredAspectRatio = desiredAspectRatio;

            // Autoscaling leaves a 5% margin, except on X when the data spans exactly one period.
            xAxis.GrowBy = isPeriodic ? null : new DoubleRange(0.05, 0.05);
            yAxis.GrowBy = new DoubleRange(0.05, 0.05);
            xAxis.VisibleRangeChanged += (s, e) => UpdateX2();
            UpdateX2();

            surface.ChartModifier = modifiers = new ModifierGroup(zoomModifier, panModifier);
            overview.ParentSurface = surface;
            surface.PreviewMouseDown += Surface_PreviewMouseDown;
            surface.PreviewMouseMove += (s, e) => GraphMouseMove?.Invoke(surface, e);
            // Also when handled, since the zoom and pan modifiers handle the mouse.
            surface.AddHandler(MouseLeftButtonUpEvent, new MouseButtonEventHandler(Surface_MouseLeftButtonUp), true);
        }

        public string GraphTitle => graphTitle;

        public bool LightTheme { get; set; }

        public string XUnit
        {
            get => xAxis.AxisTitle;
            set => xAxis.AxisTitle = value;
        }

        public string YUnit
        {
            get => yAxis.AxisTitle;
            set => yAxis.AxisTitle = value;
        }

        /// <summary>0: the main bottom X axis; 1: the top X2 axis.</summary>
        public NumericAxis GetXAxis(int xAxisId)
        {
            return xAxisId == 1 ? x2Axis : xAxis;
        }

        private void UpdateX2()
        {
            x2Axis.VisibleRange = new DoubleRange((double)xAxis.VisibleRange.Min * x2Factor, (double)xAxis.VisibleRange.Max * x2Factor);
        }

        private void Surface_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            downX = xAxis.VisibleRange;
            downY = yAxis.VisibleRange;
            downPoint = e.GetPosition(surface);
            GraphMousedown?.Invoke(surface, e);
        }

        /// <summary>A drag that changed the visible ranges was a user zoom or pan.</summary>
        private void Surface_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (e.GetPosition(surface) != downPoint && (!SameRange(downX, xAxis.VisibleRange) || !SameRange(downY, yAxis.VisibleRange)))
                StopAutoScalingRequestedByGraph?.Invoke(this, EventArgs.Empty);
        }

        private static bool SameRange(IRange a, IRange b)
        {
            return Equals(a?.Min, b?.Min) && Equals(a?.Max, b?.Max);
        }

        private static DoubleRange Copy(IRange r)
        {
            return new DoubleRange((double)r.Min, (double)r.Max);
        }

        /// <summary>A mouse position on the surface, relative to the plot area.</summary>
        private Point ToPlotArea(Point p)
        {
            return surface.RootGrid.TranslatePoint(p, surface.ModifierSurface);
        }

        // ---- Curves ----

        private static string NameOf(IRenderableSeries s)
        {
            return s?.DataSeries?.SeriesName;
        }

        /// <summary>The curve of that name, or null.</summary>
        public BaseRenderableSeries GetCurve(string curveName)
        {
            return surface.RenderableSeries.OfType<BaseRenderableSeries>().FirstOrDefault(s => NameOf(s) == curveName);
        }

        private List<IRenderableSeries> CurvesStartingWith(string prefix)
        {
            return surface.RenderableSeries.Where(s => NameOf(s)?.StartsWith(prefix) == true).ToList();
        }

        /// <summary>
        /// Creates the curve (line, scatter or column by type; a null colour takes the next palette
        /// colour) or replaces its points.
        /// </summary>
        public void Draw(string curveName, double[] x, double[] y, InitialGraphType initialGraphType, Color? c)
        {
            var curve = GetCurve(curveName);
            if (curve == null)
            {
                curve = initialGraphType == InitialGraphType.Column ? new FastColumnRenderableSeries()
                    : initialGraphType == InitialGraphType.Scatter ? new XyScatterRenderableSeries { PointMarker = new EllipsePointMarker { Width = 5, Height = 5 } }
                    : (BaseRenderableSeries)new FastLineRenderableSeries();
                curve.DataSeries = new XyDataSeries<double, double> { SeriesName = curveName, AcceptsUnsortedData = true };
                SetColor(curve, c ?? palette[nextColor++ % palette.Length]);
                surface.RenderableSeries.Add(curve);
            }
            else if (c != null)
                SetColor(curve, c.Value);

            var data = (XyDataSeries<double, double>)curve.DataSeries;
            data.Clear();
            data.Append(x, y);
            if (initialX == null)
            {
                initialX = data.XRange;
                initialY = data.YRange;
            }
            surface.InvalidateElement();
        }

        private static void SetColor(BaseRenderableSeries curve, Color color)
        {
            curve.Stroke = color;
            if (curve.PointMarker is BasePointMarker marker)
                marker.Fill = marker.Stroke = color;
            if (curve is BaseColumnRenderableSeries column)
                column.Fill = new SolidColorBrush(color);
        }

        public void Clear(string curveName)
        {
            surface.RenderableSeries.Remove(GetCurve(curveName));
        }

        public void ClearPoints(string curveName)
        {
            GetCurve(curveName)?.DataSeries.Clear();
        }

        public void ClearAllCurves()
        {
            surface.RenderableSeries.Clear();
        }

        public void ClearCurveStartingWith(string prefix)
        {
            foreach (var s in CurvesStartingWith(prefix))
                surface.RenderableSeries.Remove(s);
        }

        public void RemoveCurveAt(int index)
        {
            surface.RenderableSeries.RemoveAt(index);
        }

        /// <summary>Removes every curve and hides every annotation, markers included.</summary>
        public void HideAndClearAll()
        {
            ClearAllCurves();
            foreach (var a in surface.Annotations)
                a.IsHidden = true;
        }

        public int GetNumberOfCurves()
        {
            return surface.RenderableSeries.Count;
        }

        public int NumberOfSeriesStartingWith(string prefix)
        {
            return CurvesStartingWith(prefix).Count;
        }

        public int NumberOfSeriesPoints(string curveName)
        {
            return GetCurve(curveName)?.DataSeries.Count ?? 0;
        }

        public List<string> GetCurveStartingWith(string prefix)
        {
            return CurvesStartingWith(prefix).Select(NameOf).ToList();
        }

        public bool GetCurveVisibility(string curveName)
        {
            return GetCurve(curveName)?.IsVisible == true;
        }

        public void SetCurveColor(string curveName, Color color)
        {
            var curve = GetCurve(curveName);
            if (curve != null)
                SetColor(curve, color);
        }

        /// <summary>Lets a click select a curve; each selection change raises SeriesSelection.</summary>
        public void AddSeriesSelectionEvent()
        {
            if (modifiers.ChildModifiers.OfType<SeriesSelectionModifier>().Any())
                return;
            var selection = new SeriesSelectionModifier();
            selection.SelectionChanged += (s, e) => SeriesSelection?.Invoke(this, e);
            modifiers.ChildModifiers.Add(selection);
        }

        public bool IsCurveSelected()
        {
            return surface.RenderableSeries.Any(s => s.IsSelected);
        }

        public string GetSelectedCurveName()
        {
            return NameOf(surface.RenderableSeries.FirstOrDefault(s => s.IsSelected));
        }

        public void DeleteSelectedCurve()
        {
            foreach (var s in surface.RenderableSeries.Where(s => s.IsSelected).ToList())
                surface.RenderableSeries.Remove(s);
        }

        private static int Nearest(IList<double> xs, double x)
        {
            int best = 0;
            for (int i = 1; i < xs.Count; i++)
                if (Math.Abs(xs[i] - x) < Math.Abs(xs[best] - x))
                    best = i;
            return best;
        }

        /// <summary>For each visible curve with points: its name and its point nearest the mouse's X.</summary>
        public void GetCurveCoordinates(ref string[] curveName, MouseEventArgs e, ref double[] xCoord, ref double[] yCoord)
        {
            double x = xAxis.GetCurrentCoordinateCalculator().GetDataValue(ToPlotArea(e.GetPosition(surface)).X);
            var curves = surface.RenderableSeries.Where(s => s.IsVisible).Select(s => s.DataSeries).OfType<XyDataSeries<double, double>>().Where(d => d.Count > 0).ToList();
            curveName = curves.Select(d => d.SeriesName).ToArray();
            xCoord = new double[curves.Count];
            yCoord = new double[curves.Count];
            for (int i = 0; i < curves.Count; i++)
            {
                int k = Nearest(curves[i].XValues, x);
                xCoord[i] = curves[i].XValues[k];
                yCoord[i] = curves[i].YValues[k];
            }
        }

        /// <summary>
        /// Point markers on the curve at its points nearest the given X values: a scatter curve named
        /// curveName + " markers", in the curve's colour.
        /// </summary>
        public void AddMarkerPointFormat(string curveName, double[] markersPoint)
        {
            var curve = GetCurve(curveName);
            var data = (XyDataSeries<double, double>)curve.DataSeries;
            int[] at = markersPoint.Select(x => Nearest(data.XValues, x)).ToArray();
            Draw(curveName + " markers", at.Select(i => data.XValues[i]).ToArray(), at.Select(i => data.YValues[i]).ToArray(), InitialGraphType.Scatter, curve.Stroke);
        }

        // ---- Annotations ----

        private List<AnnotationBase> Named(Func<string, bool> match)
        {
            return surface.Annotations.OfType<AnnotationBase>().Where(a => a.Tag is string t && match(t)).ToList();
        }

        private void AddNamed(string name, AnnotationBase annotation)
        {
            annotation.Tag = name;
            surface.Annotations.Add(annotation);
        }

        private void RemoveAnnotations(string name)
        {
            foreach (var a in Named(t => t == name))
                surface.Annotations.Remove(a);
        }

        /// <summary>
        /// Replaces the annotation of that name: a box from the corners (x[0], y[0]) and (x[1], y[1]),
        /// or a polyline through the points; fillArea fills the box, or the area under the polyline.
        /// </summary>
        public void AddAnnotation(string name, AnnotationType annotationType, Color color, bool fillArea, double[] x, double[] y)
        {
            RemoveAnnotations(name);
            var brush = new SolidColorBrush(color);
            if (annotationType == AnnotationType.Box)
            {
                AddNamed(name, new BoxAnnotation { X1 = x[0], Y1 = y[0], X2 = x[1], Y2 = y[1], BorderBrush = brush, BorderThickness = new Thickness(1), Background = fillArea ? brush : Brushes.Transparent });
                return;
            }
            for (int i = 1; i < x.Length; i++)
                AddNamed(name, new LineAnnotation { X1 = x[i - 1], Y1 = y[i - 1], X2 = x[i], Y2 = y[i], Stroke = brush });
            if (fillArea)
                FillUnder(name, x, y, brush);
        }

        /// <summary>For each i, the area under the curve curvesValue[i] (x -> y) in colors[i], named curvesName[i].</summary>
        public void AddColoringAnnotation(List<string> curvesName, List<SortedDictionary<double, double>> curvesValue, List<Color> colors)
        {
            for (int i = 0; i < curvesName.Count; i++)
            {
                RemoveAnnotations(curvesName[i]);
                FillUnder(curvesName[i], curvesValue[i].Keys.ToArray(), curvesValue[i].Values.ToArray(), new SolidColorBrush(colors[i]));
            }
        }

        /// <summary>The area between a polyline and Y = 0, one box per segment at the segment's mean height, under the curves.</summary>
        private void FillUnder(string name, double[] x, double[] y, Brush brush)
        {
            for (int i = 1; i < x.Length; i++)
                AddNamed(name, new BoxAnnotation { X1 = x[i - 1], Y1 = 0.0, X2 = x[i], Y2 = (y[i - 1] + y[i]) / 2, Background = brush, BorderThickness = new Thickness(0), AnnotationCanvas = AnnotationCanvas.BelowChart });
        }

        /// <summary>Shows the annotations; bringToFront moves them to the top of the drawing order, sendToBack to the bottom.</summary>
        private void Show(List<AnnotationBase> annotations, bool bringToFront, bool sendToBack)
        {
            int back = 0;
            foreach (var a in annotations)
            {
                a.IsHidden = false;
                if (!bringToFront && !sendToBack)
                    continue;
                surface.Annotations.Remove(a);
                if (bringToFront)
                    surface.Annotations.Add(a);
                else
                    surface.Annotations.Insert(back++, a);
            }
        }

        public void ShowAnnotation(string name, bool bringToFront, bool sendToBack)
        {
            Show(Named(t => t == name), bringToFront, sendToBack);
        }

        public void ShowAnnotationStarting(string prefix, bool bringToFront, bool sendToBack)
        {
            Show(Named(t => t.StartsWith(prefix)), bringToFront, sendToBack);
        }

        public void HideAnnotation(string name)
        {
            foreach (var a in Named(t => t == name))
                a.IsHidden = true;
        }

        public void HideAnnotationStarting(string prefix)
        {
            foreach (var a in Named(t => t.StartsWith(prefix)))
                a.IsHidden = true;
        }

        // ---- Axes and scale ----

        /// <summary>X from 0 to x1Max, X2 from 0 to x2Max (so x2Factor = x2Max / x1Max), and the units.</summary>
        public void SetAxes(double x1Max, string x1Unit, double x2Max, string x2Unit, string yUnit)
        {
            XUnit = x1Unit;
            x2Axis.AxisTitle = x2Unit;
            YUnit = yUnit;
            x2Factor = x2Max / x1Max;
            xAxis.VisibleRange = new DoubleRange(0, x1Max);
        }

        public void SetXAxesScale(double xMin, double xMax)
        {
            xAxis.VisibleRange = new DoubleRange(xMin, xMax);
        }

        public void SetYAxesScale(double yMin, double yMax)
        {
            yAxis.VisibleRange = new DoubleRange(yMin, yMax);
        }

        /// <summary>On each axis, a 1-2-5 major step giving about ten divisions of the visible range, and five minor steps in it.</summary>
        public void SetAxesSteps()
        {
            foreach (var axis in new[] { xAxis, x2Axis, yAxis })
            {
                double raw = Math.Abs((double)axis.VisibleRange.Max - (double)axis.VisibleRange.Min) / 10;
                double unit = Math.Pow(10, Math.Floor(Math.Log10(raw))), m = raw / unit;
                double step = unit * (m < 1.5 ? 1 : m < 3.5 ? 2 : m < 7.5 ? 5 : 10);
                axis.AutoTicks = false;
                axis.MajorDelta = step;
                axis.MinorDelta = step / 5;
            }
        }

        public void ChangeX2Factor(double factor)
        {
            x2Factor = factor;
            UpdateX2();
        }

        public void GetGraphMinMaxScale(ref double minX, ref double maxX, ref double minY, ref double maxY, int xAxisId)
        {
            var xr = GetXAxis(xAxisId).VisibleRange;
            minX = (double)xr.Min;
            maxX = (double)xr.Max;
            minY = (double)yAxis.VisibleRange.Min;
            maxY = (double)yAxis.VisibleRange.Max;
        }

        /// <summary>The Y extent of all the data; the values stay as passed when there is none.</summary>
        public void GetYValueScale(ref double minY, ref double maxY)
        {
            var ranges = surface.RenderableSeries.Select(s => s.DataSeries?.YRange).Where(r => r != null).ToList();
            if (ranges.Count == 0)
                return;
            minY = ranges.Min(r => (double)r.Min);
            maxY = ranges.Max(r => (double)r.Max);
        }

        /// <summary>The ranges of the first data drawn; the values stay as passed before any.</summary>
        public void GetInitialGraphScale(ref double xMin, ref double xMax, ref double yMin, ref double yMax)
        {
            if (initialX == null)
                return;
            xMin = (double)initialX.Min;
            xMax = (double)initialX.Max;
            yMin = (double)initialY.Min;
            yMax = (double)initialY.Max;
        }

        public void SetScaleToDefault()
        {
            if (initialX == null)
                return;
            xAxis.VisibleRange = Copy(initialX);
            yAxis.VisibleRange = Copy(initialY);
        }

        public void ApplyAutoScale()
        {
            surface.ZoomExtents();
        }

        public void Refresh()
        {
            surface.ZoomExtents();
            surface.InvalidateElement();
        }

        public void RefreshGraphWithoutAxisChange()
        {
            surface.InvalidateElement();
        }

        /// <summary>
        /// How much to widen the visible X range (xShift) or Y range (yShift), the other staying 0, so
        /// that a data square of 1 X unit by 1 Y unit shows on the plot area with width / height equal to
        /// aspectRatio (the graph's desiredAspectRatio when NaN; both 0 when that is NaN too).
        /// </summary>
        public void GetGraphShift(double aspectRatio, ref double xShift, ref double yShift)
        {
            double a = double.IsNaN(aspectRatio) ? desiredAspectRatio : aspectRatio;
            double w = surface.ModifierSurface.ActualWidth, h = surface.ModifierSurface.ActualHeight;
            double dx = (double)xAxis.VisibleRange.Max - (double)xAxis.VisibleRange.Min;
            double dy = (double)yAxis.VisibleRange.Max - (double)yAxis.VisibleRange.Min;
            xShift = 0;
            yShift = 0;
            if (double.IsNaN(a))
                return;
            if (w * dy / (h * dx) > a)
                xShift = w * dy / (h * a) - dx;
            else
                yShift = a * h * dx / w - dy;
        }

        /// <summary>(eX, eY), a position on the surface, in data coordinates on that X axis and the Y axis.</summary>
        public void GetMouseCoordinates(double eX, double eY, ref double xCoord, ref double yCoord, MouseEventArgs e, int xAxisId)
        {
            var p = ToPlotArea(new Point(eX, eY));
            xCoord = GetXAxis(xAxisId).GetCurrentCoordinateCalculator().GetDataValue(p.X);
            yCoord = yAxis.GetCurrentCoordinateCalculator().GetDataValue(p.Y);
        }

        // ---- Interaction and look ----

        private T Modifier<T>() where T : ChartModifierBase, new()
        {
            var m = modifiers.ChildModifiers.OfType<T>().FirstOrDefault();
            if (m == null)
                modifiers.ChildModifiers.Add(m = new T());
            return m;
        }

        public void EnableZoomX()
        {
            zoomModifier.IsEnabled = true;
            zoomModifier.IsXAxisOnly = true;
            panModifier.IsEnabled = false;
        }

        public void EnableZoomXY()
        {
            zoomModifier.IsEnabled = true;
            zoomModifier.IsXAxisOnly = false;
            panModifier.IsEnabled = false;
        }

        public void EnablePan()
        {
            zoomModifier.IsEnabled = false;
            panModifier.IsEnabled = true;
        }

        public void EnableLegendModifier(bool right, bool display)
        {
            var legend = Modifier<LegendModifier>();
            legend.ShowLegend = display;
            legend.HorizontalAlignment = right ? HorizontalAlignment.Right : HorizontalAlignment.Left;
        }

        public void EnableRolloverPointMarker()
        {
            Modifier<RolloverModifier>();
        }

        /// <summary>A draggable vertical slice, first in the middle of the X range, whose tooltip shows the curves' values.</summary>
        public void ShowSliceModifierTooltip()
        {
            var slice = Modifier<VerticalSliceModifier>();
            if (slice.VerticalLines.Count == 0)
                slice.VerticalLines.Add(new VerticalLineAnnotation { X1 = ((double)xAxis.VisibleRange.Min + (double)xAxis.VisibleRange.Max) / 2, IsEditable = true, ShowLabel = true });
        }

        public void ChangeOverviewVisibility(bool isVisible)
        {
            overview.DataSeries = surface.RenderableSeries.Select(s => s.DataSeries).OfType<XyDataSeries<double, double>>().FirstOrDefault();
            overview.Visibility = isVisible ? Visibility.Visible : Visibility.Collapsed;
        }

        private static SolidColorBrush ToBrush(System.Drawing.Color c)
        {
            return new SolidColorBrush(Color.FromArgb(c.A, c.R, c.G, c.B));
        }

        public void SetGraphColor(System.Drawing.Color backgroundColor, System.Drawing.Color elementsColor)
        {
            surface.Background = ToBrush(backgroundColor);
            surface.Foreground = ToBrush(elementsColor);
            foreach (var axis in new[] { xAxis, x2Axis, yAxis })
                axis.Foreground = surface.Foreground;
        }

        public void SetBorderColorAndThickness(Color color, double thickness)
        {
            surface.BorderBrush = new SolidColorBrush(color);
            surface.BorderThickness = new Thickness(thickness);
        }

        public int GetSurfaceHashCode()
        {
            return surface.GetHashCode();
        }

        // ---- Export ----

        public void ExportToFile(string filename, ExportType exportType)
        {
            surface.ExportToFile(filename, exportType, false);
        }

        public BitmapSource ExportToBitmap(double height, double width)
        {
            return surface.ExportToBitmapSource(false, new Size(width, height));
        }
    }
}
