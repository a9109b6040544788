// Stand-in for SciChart WPF (a chart renderer, not served by any registry here): declares only the
// types and members this project calls, keeps values in plain properties and collections and draws
// nothing. On Windows the real SciChart package replaces this assembly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SciChart.Charting.Visuals.Axes;
using SciChart.Data.Model;

namespace SciChart.Charting.Model
{
    public class AxisCollection : ObservableCollection<IAxis> { }
}

namespace SciChart.Charting.Model.DataSeries
{
    public interface IDataSeries
    {
        string SeriesName { get; set; }
        int Count { get; }
        IList XValues { get; }
        IList YValues { get; }
        /// <summary>The data's X and Y extent (NaN skipped); null when there is none.</summary>
        IRange XRange { get; }
        IRange YRange { get; }
        void Clear();
    }

    public abstract class DataSeries<TX, TY> : IDataSeries where TX : IComparable where TY : IComparable
    {
        public string SeriesName { get; set; }
        public bool AcceptsUnsortedData { get; set; }
        readonly List<TX> xValues = new List<TX>();
        readonly List<TY> yValues = new List<TY>();
        public IList<TX> XValues => xValues;
        public IList<TY> YValues => yValues;
        IList IDataSeries.XValues => xValues;
        IList IDataSeries.YValues => yValues;
        public int Count => XValues.Count;
        public IRange XRange => RangeOf(XValues);
        public IRange YRange => RangeOf(YValues);

        static IRange RangeOf<T>(IEnumerable<T> values)
        {
            double min = double.MaxValue, max = double.MinValue;
            foreach (var v in values)
            {
                double d = Convert.ToDouble(v);
                if (d < min) min = d;
                if (d > max) max = d;
            }
            return min > max ? null : new DoubleRange(min, max);
        }

        public void Append(TX x, TY y)
        {
            XValues.Add(x);
            YValues.Add(y);
        }

        public void Append(IEnumerable<TX> x, IEnumerable<TY> y)
        {
            foreach (var v in x) XValues.Add(v);
            foreach (var v in y) YValues.Add(v);
        }

        public void Clear()
        {
            XValues.Clear();
            YValues.Clear();
        }
    }

    public class XyDataSeries<TX, TY> : DataSeries<TX, TY> where TX : IComparable where TY : IComparable { }
}
