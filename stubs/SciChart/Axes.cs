// Stand-in for SciChart WPF (a chart renderer, not served by any registry here): declares only the
// types and members this project calls, keeps values in plain properties and collections and draws
// nothing. On Windows the real SciChart package replaces this assembly.
using System;
using System.Windows.Controls;
using SciChart.Charting.Numerics.CoordinateCalculators;
using SciChart.Charting.Visuals;
using SciChart.Charting.Visuals.Events;
using SciChart.Data.Model;

namespace SciChart.Charting.Numerics.CoordinateCalculators
{
    public interface ICoordinateCalculator<T> where T : IComparable
    {
        double GetDataValue(double pixelCoordinate);
    }
}

namespace SciChart.Charting.Visuals.Events
{
    public class VisibleRangeChangedEventArgs : EventArgs { }
}

namespace SciChart.Charting.Visuals.Axes
{
    public enum AxisAlignment { Default, Left, Right, Top, Bottom }

    public interface IAxis
    {
        string Id { get; set; }
        bool IsXAxis { get; set; }
        ISciChartSurface ParentSurface { get; set; }
        IRange VisibleRange { get; set; }
        IRange<double> GrowBy { get; set; }
        event EventHandler<VisibleRangeChangedEventArgs> VisibleRangeChanged;
        ICoordinateCalculator<double> GetCurrentCoordinateCalculator();
    }

    public abstract class AxisCore : ContentControl, IAxis
    {
        IRange visibleRange = new DoubleRange(0, 10);

        public string Id { get; set; } = "DefaultAxisId";
        public bool IsXAxis { get; set; }
        public ISciChartSurface ParentSurface { get; set; }
        public string AxisTitle { get; set; }
        public AxisAlignment AxisAlignment { get; set; }
        public IRange<double> GrowBy { get; set; }
        public bool AutoTicks { get; set; } = true;
        public IComparable MajorDelta { get; set; }
        public IComparable MinorDelta { get; set; }
        public event EventHandler<VisibleRangeChangedEventArgs> VisibleRangeChanged;

        public IRange VisibleRange
        {
            get => visibleRange;
            set
            {
                visibleRange = value;
                VisibleRangeChanged?.Invoke(this, new VisibleRangeChangedEventArgs());
            }
        }

        /// <summary>Maps data values on this axis to pixels of the surface's plot area (its modifier surface).</summary>
        public ICoordinateCalculator<double> GetCurrentCoordinateCalculator()
        {
            bool horizontal = AxisAlignment == AxisAlignment.Top || AxisAlignment == AxisAlignment.Bottom || (AxisAlignment == AxisAlignment.Default && IsXAxis);
            var plot = ParentSurface.ModifierSurface;
            return new Calculator(Convert.ToDouble(visibleRange.Min), Convert.ToDouble(visibleRange.Max), horizontal ? plot.ActualWidth : plot.ActualHeight, !horizontal);
        }

        class Calculator : ICoordinateCalculator<double>
        {
            readonly double min, max, size;
            readonly bool flip;
            public Calculator(double min, double max, double size, bool flip) { this.min = min; this.max = max; this.size = size; this.flip = flip; }
            public double GetDataValue(double pixelCoordinate) => min + (flip ? size - pixelCoordinate : pixelCoordinate) / size * (max - min);
        }
    }

    public abstract class AxisBase : AxisCore { }

    public class NumericAxis : AxisBase { }
}
