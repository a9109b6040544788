// Stand-in for SciChart WPF (a chart renderer, not served by any registry here): declares only the
// types and members this project calls, keeps values in plain properties and collections and draws
// nothing. On Windows the real SciChart package replaces this assembly.
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using SciChart.Charting.Visuals.Annotations;

namespace SciChart.Charting.ChartModifiers
{
    public interface IChartModifier
    {
        bool IsEnabled { get; set; }
    }

    public abstract class ChartModifierBase : ContentControl, IChartModifier { }

    public class ModifierGroup : ChartModifierBase
    {
        public ModifierGroup(params IChartModifier[] childModifiers) { ChildModifiers = new ObservableCollection<IChartModifier>(childModifiers); }
        public ObservableCollection<IChartModifier> ChildModifiers { get; }
    }

    public class RubberBandXyZoomModifier : ChartModifierBase
    {
        public bool IsXAxisOnly { get; set; }
        public bool IsAnimated { get; set; } = true;
    }

    public class ZoomPanModifier : ChartModifierBase { }

    public class RolloverModifier : ChartModifierBase { }

    public class LegendModifier : ChartModifierBase
    {
        public bool ShowLegend { get; set; }
    }

    public class SeriesSelectionModifier : ChartModifierBase
    {
        // Raised by the renderer when a click selects a series; this stand-in draws nothing to click.
#pragma warning disable CS0067
        public event EventHandler<EventArgs> SelectionChanged;
#pragma warning restore CS0067
    }

    public class VerticalSliceModifier : ChartModifierBase
    {
        public VerticalLineAnnotationCollection VerticalLines { get; } = new VerticalLineAnnotationCollection();
    }
}
