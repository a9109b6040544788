/*
 * Creates every IGraph through this one point, always as a SciChartGraph, passing all nine
 * arguments through unchanged and in the same order.
 */
namespace IxvaVia
{
    public static class GraphFactory
    {
        public static IGraph GetNewGraph(string name, string xUnit, string yUnit, string x2Unit, double x2Factor, bool isColorGraded, bool isPeriodic, bool lightTheme, double desiredAspectRatio)
        {
            return new SciChartGraph(name, xUnit, yUnit, x2Unit, x2Factor, isColorGraded, isPeriodic, lightTheme, desiredAspectRatio);
        }
    }
}
