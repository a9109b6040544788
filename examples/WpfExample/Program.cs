using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using IxvaVia;
using ML;

namespace WpfExample
{
    /// <summary>
    /// A window with the instrument-connection control above a GraphManager: a sine with region
    /// markers and a vertical marker, and a colour-graded graph whose density comes from a computed grid.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            var app = new Application();
            var connect = new UC_Instrument_Connect_Interface();
            FenlatoFrameVariables.UC_Instrument_Connect_Interface = connect;
            FenlatoFrameVariables.Si5436Mode = Si5436Mode.Independent;

            var graphs = new GraphManager();
            var panel = new DockPanel();
            DockPanel.SetDock(connect, Dock.Top);
            panel.Children.Add(connect);
            panel.Children.Add(graphs);

            graphs.AddGraph("Sine", "s", "V", "UI", 0.5, false, false, true);
            double[] x = Enumerable.Range(0, 200).Select(i => i * 0.05).ToArray();
            graphs.Draw("Sine", "sin", x, x.Select(Math.Sin).ToArray(), InitialGraphType.Line);
            graphs.AddMarkers("Sine", 0, 0, 10, -1, 1);
            graphs.AddVerticalMarker("Sine", Math.PI);

            // Density [y, x] of 40 sines of amplitudes 0.8 to 1 and both signs, over x in [0, 2 pi] and
            // y in [-1.2, 1.2]: an eye.
            graphs.AddGraph("Eye", "s", "V", "UI", 0.5, true, true, true);
            graphs.SetXAxesScale("Eye", 0, 2 * Math.PI);
            graphs.SetYAxesScale("Eye", -1.2, 1.2);
            var density = new int[60, 120];
            for (int c = 0; c < 120; c++)
                for (int k = 0; k < 40; k++)
                    density[(int)(((k % 2 == 0 ? 1 : -1) * (0.8 + 0.005 * k) * Math.Sin(c * 2 * Math.PI / 120) + 1.2) / 2.4 * 60), c]++;
            graphs.SetDensityOfPoints("Eye", density, 3);

            app.Run(new Window { Title = "IxvaVia example", Width = 1000, Height = 600, Content = panel });
        }
    }
}
