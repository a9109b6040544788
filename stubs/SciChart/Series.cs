// Stand-in for SciChart WPF (a chart renderer, not served by any registry here): declares only the
// types and members this project calls, keeps values in plain properties and collections and draws
// nothing. On Windows the real SciChart package replaces this assembly.
using System;
using System.Windows.Controls;
using System.Windows.Media;
using SciChart.Charting.Model.DataSeries;
using SciChart.Charting.Visuals.PointMarkers;

namespace SciChart.Charting.Visuals.PointMarkers
{
    public interface IPointMarker
    {
        Color Fill { get; set; }
        Color Stroke { get; set; }
    }

    public abstract class BasePointMarker : ContentControl, IPointMarker
    {
        public Color Fill { get; set; }
        public Color Stroke { get; set; }
    }

    public class EllipsePointMarker : BasePointMarker { }
}

namespace SciChart.Charting.Visuals.RenderableSeries
{
    public interface IRenderableSeries
    {
        IDataSeries DataSeries { get; set; }
        Color Stroke { get; set; }
        bool IsVisible { get; set; }
        bool IsSelected { get; set; }
        string XAxisId { get; set; }
        string YAxisId { get; set; }
        event EventHandler SelectionChanged;
    }

    public abstract class BaseRenderableSeries : ContentControl, IRenderableSeries
    {
        bool isSelected;

        public IDataSeries DataSeries { get; set; }
        public Color Stroke { get; set; }
        public int StrokeThickness { get; set; } = 1;
        public new bool IsVisible { get; set; } = true;
        public string XAxisId { get; set; } = "DefaultAxisId";
        public string YAxisId { get; set; } = "DefaultAxisId";
        public IPointMarker PointMarker { get; set; }
        public event EventHandler SelectionChanged;

        public bool IsSelected
        {
            get => isSelected;
            set
            {
                if (isSelected == value) return;
                isSelected = value;
                SelectionChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public class FastLineRenderableSeries : BaseRenderableSeries { }

    public class XyScatterRenderableSeries : BaseRenderableSeries { }

    public abstract class BaseColumnRenderableSeries : BaseRenderableSeries
    {
        public Brush Fill { get; set; }
    }

    public class FastColumnRenderableSeries : BaseColumnRenderableSeries { }
}
