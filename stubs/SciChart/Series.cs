// Stand-in for SciChart WPF (a chart renderer, not served by any registry here): declares only the
// types and members this project calls, keeps values in plain properties and collections and draws
// nothing. On Windows the real SciChart package replaces this assembly.
using System.Windows.Controls;
using System.Windows.Media;
using SciChart.Charting.Model.DataSeries;
using SciChart.Charting.Visuals.PointMarkers;

namespace SciChart.Charting.Visuals.PointMarkers
{
    public interface IPointMarker { }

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
    }

    public abstract class BaseRenderableSeries : ContentControl, IRenderableSeries
    {
        public IDataSeries DataSeries { get; set; }
        public Color Stroke { get; set; }
        public new bool IsVisible { get; set; } = true;
        public bool IsSelected { get; set; }
        public string XAxisId { get; set; } = "DefaultAxisId";
        public string YAxisId { get; set; } = "DefaultAxisId";
        public IPointMarker PointMarker { get; set; }
    }

    public class FastLineRenderableSeries : BaseRenderableSeries { }

    public class XyScatterRenderableSeries : BaseRenderableSeries { }

    public abstract class BaseColumnRenderableSeries : BaseRenderableSeries
    {
        public Brush Fill { get; set; }
    }

    public class FastColumnRenderableSeries : BaseColumnRenderableSeries { }
}
