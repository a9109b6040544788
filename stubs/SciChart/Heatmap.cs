// Stand-in for SciChart WPF's heat-map types (SciChart is a chart renderer, not served by any registry
// here): keeps values in plain properties and draws nothing. On Windows the real SciChart package
// replaces this assembly.
using System;
using System.Collections;
using System.Linq;
using System.Windows.Media;
using SciChart.Data.Model;

namespace SciChart.Charting.Model.DataSeries.Heatmap2DArrayDataSeries
{
    /// <summary>Z values indexed [y, x]; cell (y, x) starts at (xStart + x * xStep, yStart + y * yStep).</summary>
    public class UniformHeatmapDataSeries<TX, TY, TZ> : IDataSeries where TX : IComparable where TY : IComparable where TZ : IComparable
    {
        TZ[,] zValues;
        readonly double xStart, xStep, yStart, yStep;

        public UniformHeatmapDataSeries(TZ[,] zValues, TX xStart, TX xStep, TY yStart, TY yStep)
        {
            this.zValues = zValues;
            this.xStart = Convert.ToDouble(xStart);
            this.xStep = Convert.ToDouble(xStep);
            this.yStart = Convert.ToDouble(yStart);
            this.yStep = Convert.ToDouble(yStep);
        }

        public string SeriesName { get; set; }
        public int Count => zValues.Length;
        public IList XValues => Enumerable.Range(0, zValues.GetLength(1)).Select(i => xStart + i * xStep).ToList();
        public IList YValues => Enumerable.Range(0, zValues.GetLength(0)).Select(i => yStart + i * yStep).ToList();
        public IRange XRange => new DoubleRange(xStart, xStart + zValues.GetLength(1) * xStep);
        public IRange YRange => new DoubleRange(yStart, yStart + zValues.GetLength(0) * yStep);

        public void Clear()
        {
            zValues = new TZ[0, 0];
        }
    }
}

namespace SciChart.Charting.Visuals.RenderableSeries
{
    public class HeatmapColorPalette
    {
        public double Maximum { get; set; }
        public GradientStopCollection GradientStops { get; } = new GradientStopCollection();
    }

    public abstract class BaseHeatmapRenderableSeries : BaseRenderableSeries
    {
        public HeatmapColorPalette ColorMap { get; set; }
    }

    public class FastUniformHeatmapRenderableSeries : BaseHeatmapRenderableSeries
    {
    }
}
