// Stand-in for SciChart WPF (a chart renderer, not served by any registry here): declares only the
// types and members this project calls, keeps values in plain properties and collections and draws
// nothing. On Windows the real SciChart package replaces this assembly.
using System;
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.abtsoftware.co.uk/scichart", "SciChart.Charting.Visuals")]
[assembly: XmlnsDefinition("http://schemas.abtsoftware.co.uk/scichart", "SciChart.Charting.Visuals.Axes")]

namespace SciChart.Core
{
    public enum ExportType { Bmp, Jpeg, Png, Xps }
}

namespace SciChart.Core.Framework
{
    public interface IHitTestable
    {
        double ActualWidth { get; }
        double ActualHeight { get; }
        Point TranslatePoint(Point point, IHitTestable relativeTo);
    }
}

namespace SciChart.Data.Model
{
    public interface IRange
    {
        IComparable Min { get; set; }
        IComparable Max { get; set; }
    }

    public interface IRange<T> : IRange where T : IComparable
    {
        new T Min { get; set; }
        new T Max { get; set; }
    }

    public abstract class Range<T> : IRange<T> where T : IComparable
    {
        protected Range(T min, T max) { Min = min; Max = max; }
        public T Min { get; set; }
        public T Max { get; set; }
        IComparable IRange.Min { get => Min; set => Min = (T)value; }
        IComparable IRange.Max { get => Max; set => Max = (T)value; }
    }

    public class DoubleRange : Range<double>
    {
        public DoubleRange(double min, double max) : base(min, max) { }
    }
}
