// Stand-in for SciChart WPF (a chart renderer, not served by any registry here): declares only the
// types and members this project calls, keeps values in plain properties and collections and draws
// nothing. On Windows the real SciChart package replaces this assembly.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Xps.Packaging;
using SciChart.Charting.ChartModifiers;
using SciChart.Charting.Model;
using SciChart.Charting.Model.DataSeries;
using SciChart.Charting.Visuals.Annotations;
using SciChart.Charting.Visuals.Axes;
using SciChart.Charting.Visuals.RenderableSeries;
using SciChart.Core;
using SciChart.Core.Framework;
using SciChart.Data.Model;

namespace SciChart.Charting.Visuals
{
    public interface IMainGrid : IHitTestable { }

    public interface IChartModifierSurface : IHitTestable { }

    public interface ISciChartSurface
    {
        ObservableCollection<IRenderableSeries> RenderableSeries { get; }
        AxisCollection XAxes { get; }
        AxisCollection YAxes { get; }
        IChartModifierSurface ModifierSurface { get; }
    }

    /// <summary>The surface's root grid: holds the plot area.</summary>
    public class MainGrid : Grid, IMainGrid
    {
        public Point TranslatePoint(Point point, IHitTestable relativeTo) => TranslatePoint(point, (UIElement)relativeTo);
    }

    /// <summary>The plot area, over which the modifiers work.</summary>
    public class ChartModifierSurface : ContentControl, IChartModifierSurface
    {
        public Point TranslatePoint(Point point, IHitTestable relativeTo) => TranslatePoint(point, (UIElement)relativeTo);
    }

    public abstract class SciChartSurfaceBase : Control { }

    public class SciChartSurface : SciChartSurfaceBase, ISciChartSurface
    {
        readonly MainGrid rootGrid = new MainGrid();
        readonly ChartModifierSurface modifierSurface = new ChartModifierSurface();

        public SciChartSurface()
        {
            rootGrid.Children.Add(modifierSurface);
            AddVisualChild(rootGrid);
            XAxes.CollectionChanged += (s, e) => Attach(e, true);
            YAxes.CollectionChanged += (s, e) => Attach(e, false);
        }

        void Attach(NotifyCollectionChangedEventArgs e, bool isXAxis)
        {
            foreach (IAxis axis in e.NewItems ?? new IAxis[0])
            {
                axis.IsXAxis = isXAxis;
                axis.ParentSurface = this;
            }
        }

        public ObservableCollection<IRenderableSeries> RenderableSeries { get; } = new ObservableCollection<IRenderableSeries>();
        public AnnotationCollection Annotations { get; } = new AnnotationCollection();
        public AxisCollection XAxes { get; } = new AxisCollection();
        public AxisCollection YAxes { get; } = new AxisCollection();
        public IChartModifier ChartModifier { get; set; }
        public string ChartTitle { get; set; }
        public IMainGrid RootGrid => rootGrid;
        public IChartModifierSurface ModifierSurface => modifierSurface;

        protected override int VisualChildrenCount => 1;
        protected override Visual GetVisualChild(int index) => rootGrid;

        protected override Size MeasureOverride(Size constraint)
        {
            rootGrid.Measure(constraint);
            return rootGrid.DesiredSize;
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            rootGrid.Arrange(new Rect(arrangeBounds));
            return arrangeBounds;
        }

        /// <summary>
        /// This only invalidates the WPF visual, and this stub paints no series, so no chart
        /// content is redrawn. SciChart's InvalidateElement has its renderer redraw the chart.
        /// </summary>
        public void InvalidateElement() => InvalidateVisual();

        /// <summary>Fits every axis to the visible data on it, widened by the axis's GrowBy.</summary>
        public void ZoomExtents()
        {
            foreach (var axis in XAxes) Fit(axis, true);
            foreach (var axis in YAxes) Fit(axis, false);
        }

        void Fit(IAxis axis, bool isXAxis)
        {
            double min = double.MaxValue, max = double.MinValue;
            foreach (var s in RenderableSeries)
            {
                if (!s.IsVisible || s.DataSeries == null || (isXAxis ? s.XAxisId : s.YAxisId) != axis.Id) continue;
                var r = isXAxis ? s.DataSeries.XRange : s.DataSeries.YRange;
                if (r == null) continue;
                if ((double)r.Min < min) min = (double)r.Min;
                if ((double)r.Max > max) max = (double)r.Max;
            }
            if (min > max) return;
            double d = max - min;
            axis.VisibleRange = new DoubleRange(min - (axis.GrowBy?.Min ?? 0) * d, max + (axis.GrowBy?.Max ?? 0) * d);
        }

        /// <summary>Renders the control, scaled to size (its own size when null), with RenderTargetBitmap.</summary>
        public BitmapSource ExportToBitmapSource(bool useXamlRenderSurface, Size? size)
        {
            // useXamlRenderSurface is ignored in this stub. The image is always the control's WPF
            // visual, painted through a VisualBrush into a 96 dpi RenderTargetBitmap, and this
            // stub draws no series. In SciChart the flag chooses the renderer used for the export.
            var s = size ?? RenderSize;
            var visual = new DrawingVisual();
            using (var dc = visual.RenderOpen())
                dc.DrawRectangle(new VisualBrush(this), null, new Rect(s));
            var bitmap = new RenderTargetBitmap((int)s.Width, (int)s.Height, 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(visual);
            return bitmap;
        }

        public void ExportToFile(string fileName, ExportType exportType, bool useXamlRenderSurface)
        {
            if (exportType == ExportType.Xps)
            {
                using (var doc = new XpsDocument(fileName, FileAccess.ReadWrite))
                    XpsDocument.CreateXpsDocumentWriter(doc).Write(this);
                return;
            }
            BitmapEncoder encoder = exportType == ExportType.Bmp ? new BmpBitmapEncoder() : exportType == ExportType.Jpeg ? new JpegBitmapEncoder() : (BitmapEncoder)new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(ExportToBitmapSource(useXamlRenderSurface, null)));
            using (var file = File.Create(fileName))
                encoder.Save(file);
        }
    }

    /// <summary>The overview strip: the surface it follows and the data series it shows.</summary>
    public class SciChartOverview : Control
    {
        public ISciChartSurface ParentSurface { get; set; }
        public IDataSeries DataSeries { get; set; }
    }
}
