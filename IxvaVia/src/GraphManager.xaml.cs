/*
 * Hosts up to four chart graphs made by GraphFactory, places them in the XAML grids, and routes
 * calls from the rest of the program to graphs picked by title. The graphs list is the shared
 * state: its order decides which grid cell each graph lands in, and name lookups go through
 * GetGraphsByName, which compares titles after IgnoreCase_Underscores. Calls that change a graph
 * act on every match, while calls that read a value take only the first match and fall back to a
 * default when none exists. Events from each graph (mouse down, mouse move, series selection,
 * marker drag, stop-autoscale requests) are caught by private G_ handlers. Those handlers update
 * selectedGraph or tempGraph where needed and re-raise the events as this control's own. AddGraph
 * must run before a name can be used, because every named call either does nothing or returns a
 * default when no title matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Drawing;
using FENLATIA_Logging;
using SciChart.Data.Model;
using SciChart.Charting.Model.DataSeries;
using SciChart.Charting.Visuals.Annotations;
using SciChart.Core.Framework;
using System.Windows.Media.Imaging;


namespace IxvaVia
{
    public partial class GraphManager : UserControl
    {
        /// <summary>
        /// Graphs in the order they were added. When AdjustGraphsPositions runs, index 0 goes to
        /// grid1, 1 to grid2, 2 to grid3 and 3 to grid4, so reordering this list moves graphs
        /// between cells.
        /// </summary>
        private List<IGraph> graphs = new List<IGraph>();
        /// <summary>
        /// Holds the name last passed to AddGraph or the title of the graph last clicked;
        /// G_MouseDown keeps it in step with the yellow border.
        /// </summary>
        public String selectedGraph = "";
        /// <summary>
        /// Title of the graph the mouse last moved over. G_MouseMove sets it only for graphs that
        /// hold at least one curve, so hovering an empty graph keeps the previous value.
        /// </summary>
        public String tempGraph = "";

        public GraphManager()
        {
            // Builds the XAML tree that defines grid1 to grid4, gridA, gridB and the three
            // splitters used by AdjustGraphsPositions.
            InitializeComponent();
        }

        /// <summary>
        /// Creates a graph under name, first removing any graph whose title matches, and makes it
        /// the selected graph. A replaced graph moves to the end of the list. With graphs titled A,
        /// B and C, AddGraph with name B leaves A, C and the new graph, which then sits in grid3
        /// instead of grid2.
        /// </summary>
        public void AddGraph(string name, string xUnit, string yUnit, string x2Unit, double x2Factor, bool isColorGraded, bool isPeriodic, bool lightTheme, double desiredAspectRatio=double.NaN)
        {
            // No redraw here; the layout is rebuilt once below, after the new graph is in the
            // list.
            RemoveGraph(name, false);

            IGraph g = GraphFactory.GetNewGraph(name, xUnit, yUnit, x2Unit, x2Factor,isColorGraded,isPeriodic, lightTheme, desiredAspectRatio);

            // A fifth graph still goes into the list, but AdjustGraphsPositions then falls to its
            // default case and hides every grid.
            graphs.Add(g);

            // Adjust Graphs Positions
            AdjustGraphsPositions();
    
            // Handlers are attached here once per created graph; the private forwarders turn each
            // graph's events into this control's events.
            g.StopAutoScalingRequestedByGraph += new EventHandler(G_StopAutoScalingRequestedByGraph);

            g.GraphMousedown += new EventHandler(G_MouseDown);

            g.GraphMouseMove += new MouseEventHandler(G_MouseMove);

            g.SeriesSelection += new EventHandler(G_SeriesSelection);

            // Taken from the name argument, not from the new graph's GraphTitle.
            selectedGraph = name;
        }

        private void G_StopAutoScalingRequestedByGraph(object sender, EventArgs e)
        {
            // Passes the original sender on, so listeners can tell which graph asked.
            OnStopAutoScalingRequestedByGraph(sender, e);
        }

        private void G_MouseDown(object sender, EventArgs e)
        {
            for (int i = 0; i < graphs.Count; i++)
            {
                // The sender's hash code is compared with the hash each graph reports for its
                // chart surface. A sender matching no graph leaves every border at thickness 0 and
                // selectedGraph unchanged.
                if (!graphs[i].GetSurfaceHashCode().Equals(sender.GetHashCode()))
                    graphs[i].SetBorderColorAndThickness(System.Windows.Media.Colors.Black, 0);
                else
                { 
                    selectedGraph = graphs[i].GraphTitle;
                    // Only the clicked graph gets a visible frame: yellow at thickness 1, while
                    // all others are reset to black at thickness 0.
                    graphs[i].SetBorderColorAndThickness(System.Windows.Media.Colors.Yellow, 1);
                }
            }
            // Raised after borders and selectedGraph are updated, so listeners already see the new
            // selection.
            OnGraphMousedown(sender, e);
        }

        /// <summary>
        /// Rebuilds the layout from scratch on each call: every grid is emptied, then the graph
        /// count picks which grids are shown, their spans and which splitters appear.
        /// </summary>
        public void AdjustGraphsPositions()
        {
            // remove all elements from all grids
            grid1.Children.Clear();
            grid2.Children.Clear();
            grid3.Children.Clear();
            grid4.Children.Clear();

            // Spans are reset in every case, so a layout left by an earlier count never lingers.
            // One graph spans grid1 over three rows and gridA over three columns. Two graphs use
            // grid1 and grid2, each over three rows. Three graphs give only grid2 three rows. Four
            // graphs use one row each.
            switch (graphs.Count)
            {
                case 1:
                    // The cast requires every IGraph from GraphFactory to also be a UIElement,
                    // otherwise it throws here.
                    grid1.Children.Add((UIElement)graphs[0]);
                    grid1.Visibility = System.Windows.Visibility.Visible;
                    grid1.SetValue(Grid.RowSpanProperty, 3);

                    grid2.Visibility = System.Windows.Visibility.Hidden;
                    grid2.SetValue(Grid.RowSpanProperty, 1);
                    grid3.Visibility = System.Windows.Visibility.Hidden;
                    grid3.SetValue(Grid.RowSpanProperty, 1);
                    grid4.Visibility = System.Windows.Visibility.Hidden;
                    grid4.SetValue(Grid.RowSpanProperty, 1);

                    gridA.Visibility = System.Windows.Visibility.Visible;
                    gridA.SetValue(Grid.ColumnSpanProperty, 3);
                    gridB.Visibility = System.Windows.Visibility.Hidden;
                    gridB.SetValue(Grid.ColumnSpanProperty, 1);

                    // remove splitters
                    spltVertical.Visibility = System.Windows.Visibility.Hidden;
                    spltHorizontalA.Visibility = System.Windows.Visibility.Hidden;
                    spltHorizontalB.Visibility = System.Windows.Visibility.Hidden;
                    break;
                case 2:
                    grid1.Children.Add((UIElement)graphs[0]);
                    grid2.Children.Add((UIElement)graphs[1]);
                    grid1.Visibility = System.Windows.Visibility.Visible;
                    grid1.SetValue(Grid.RowSpanProperty, 3);
                    grid2.Visibility = System.Windows.Visibility.Visible;
                    grid2.SetValue(Grid.RowSpanProperty, 3);
                    grid3.Visibility = System.Windows.Visibility.Hidden;
                    grid3.SetValue(Grid.RowSpanProperty, 1);
                    grid4.Visibility = System.Windows.Visibility.Hidden;
                    grid4.SetValue(Grid.RowSpanProperty, 1);

                    gridA.Visibility = System.Windows.Visibility.Visible;
                    gridA.SetValue(Grid.ColumnSpanProperty, 1);
                    gridB.Visibility = System.Windows.Visibility.Visible;
                    gridB.SetValue(Grid.ColumnSpanProperty, 1);

                    // The vertical splitter appears from two graphs up, spltHorizontalA from
                    // three, spltHorizontalB only at four.
                    spltVertical.Visibility = System.Windows.Visibility.Visible;
                    spltHorizontalA.Visibility = System.Windows.Visibility.Hidden;
                    spltHorizontalB.Visibility = System.Windows.Visibility.Hidden;
                    break;
                case 3:
                    grid1.Children.Add((UIElement)graphs[0]);
                    grid2.Children.Add((UIElement)graphs[1]);
                    grid3.Children.Add((UIElement)graphs[2]);
                    grid1.Visibility = System.Windows.Visibility.Visible;
                    grid1.SetValue(Grid.RowSpanProperty, 1);
                    grid2.Visibility = System.Windows.Visibility.Visible;
                    // grid2 alone spans three rows here, while grid1 and grid3 keep one row each.
                    grid2.SetValue(Grid.RowSpanProperty, 3);
                    grid3.Visibility = System.Windows.Visibility.Visible;
                    grid3.SetValue(Grid.RowSpanProperty, 1);
                    grid4.Visibility = System.Windows.Visibility.Hidden;
                    grid4.SetValue(Grid.RowSpanProperty, 1);

                    gridA.Visibility = System.Windows.Visibility.Visible;
                    gridA.SetValue(Grid.ColumnSpanProperty, 1);
                    gridB.Visibility = System.Windows.Visibility.Visible;
                    gridB.SetValue(Grid.ColumnSpanProperty, 1);

                    spltVertical.Visibility = System.Windows.Visibility.Visible;
                    spltHorizontalA.Visibility = System.Windows.Visibility.Visible;
                    spltHorizontalB.Visibility = System.Windows.Visibility.Hidden;
                    break;
                case 4:
                    grid1.Children.Add((UIElement)graphs[0]);
                    grid2.Children.Add((UIElement)graphs[1]);
                    grid3.Children.Add((UIElement)graphs[2]);
                    grid4.Children.Add((UIElement)graphs[3]);
                    grid1.Visibility = System.Windows.Visibility.Visible;
                    grid1.SetValue(Grid.RowSpanProperty, 1);
                    grid2.Visibility = System.Windows.Visibility.Visible;
                    grid2.SetValue(Grid.RowSpanProperty, 1);
                    grid3.Visibility = System.Windows.Visibility.Visible;
                    grid3.SetValue(Grid.RowSpanProperty, 1);
                    grid4.Visibility = System.Windows.Visibility.Visible;
                    grid4.SetValue(Grid.RowSpanProperty, 1);

                    gridA.Visibility = System.Windows.Visibility.Visible;
                    gridA.SetValue(Grid.ColumnSpanProperty, 1);
                    gridB.Visibility = System.Windows.Visibility.Visible;
                    gridB.SetValue(Grid.ColumnSpanProperty, 1);

                    spltVertical.Visibility = System.Windows.Visibility.Visible;
                    spltHorizontalA.Visibility = System.Windows.Visibility.Visible;
                    spltHorizontalB.Visibility = System.Windows.Visibility.Visible;
                    break;
                // Zero graphs and more than four both end here. No graph is placed, so graphs
                // beyond the fourth stay in the list but are never shown.
                default:
                    grid1.Visibility = System.Windows.Visibility.Hidden;
                    grid1.SetValue(Grid.RowSpanProperty, 1);
                    grid2.Visibility = System.Windows.Visibility.Hidden;
                    grid2.SetValue(Grid.RowSpanProperty, 1);
                    grid3.Visibility = System.Windows.Visibility.Hidden;
                    grid3.SetValue(Grid.RowSpanProperty, 1);
                    grid4.Visibility = System.Windows.Visibility.Hidden;
                    grid4.SetValue(Grid.RowSpanProperty, 1);

                    gridA.Visibility = System.Windows.Visibility.Hidden;
                    gridA.SetValue(Grid.ColumnSpanProperty, 1);
                    gridB.Visibility = System.Windows.Visibility.Hidden;
                    gridB.SetValue(Grid.ColumnSpanProperty, 1);
                                                                                        
                    spltVertical.Visibility = System.Windows.Visibility.Hidden;
                    spltHorizontalA.Visibility = System.Windows.Visibility.Hidden;
                    spltHorizontalB.Visibility = System.Windows.Visibility.Hidden;
                    break;
            }
        }


        public event EventHandler GridSplitterDrag;

        public void OnGridSplitterDrag(object sender, EventArgs e)
        {
            if (GridSplitterDrag != null)
            {
                // The arguments passed in are ignored; listeners always receive a null sender and
                // null args.
                GridSplitterDrag(null, null);
            }

        }


        private void G_DragCompleted(object sender, EventArgs e)
        {
            // Forwards to OnGridSplitterDrag, which raises GridSplitterDrag.
            OnGridSplitterDrag(null, null);
        }
    

        private IEnumerable<IGraph> GetGraphsByName(string name)
        {
            // Filters a copy of the list, skipping null entries and comparing both titles after
            // IgnoreCase_Underscores. The query is lazy, so each enumeration re-filters that copy.
            // Several graphs can match one name, so setters loop over all results while getters
            // take FirstOrDefault, the earliest in list order.
            return graphs?.ToList().Where(g => g != null && g.GraphTitle.IgnoreCase_Underscores() == name.IgnoreCase_Underscores());
        }

        public bool HasGraph(string name)
        {
            // Counts every match; true for one or more.
            return GetGraphsByName(name).Count() > 0;
        }

        public void RemoveGraph(string name, bool redraw=false)
        {
            // Iterates over a copied, filtered list so graphs.Remove doesn't change the collection
            // being enumerated; every title match is removed.
            foreach(var g in graphs?.ToList().Where(g => g != null && g.GraphTitle.IgnoreCase_Underscores() == name.IgnoreCase_Underscores()).ToList())
            {
                graphs.Remove(g);
            }
            // With redraw false, removed graphs stay as children of their grids until the next
            // AdjustGraphsPositions call.
            if (redraw) AdjustGraphsPositions();
        }


        public void Draw(string name, string curveName, double[] x, double[] y, InitialGraphType initialGraphType, System.Windows.Media.Color? c=null)
        {
            // Every matching graph gets the same arrays and color; with no match nothing is drawn.
            foreach(var g in GetGraphsByName(name))
                g.Draw(curveName, x, y, initialGraphType, c);
        }

        public void AddAnnotation(string graphName, string curveName, AnnotationType AnnotationType, System.Windows.Media.Color color, bool fillArea, double[] x, double[] y)
        {
            // Each matching graph receives the annotation with the same points.
            foreach (var g in GetGraphsByName(graphName))
                g.AddAnnotation(curveName, AnnotationType, color, fillArea, x, y);
        }

        public void AddColoringAnnotation(string graphName, List<string> curvesName, List<SortedDictionary<double, double>> curvesValue, List<System.Windows.Media.Color> colors)
        {
            foreach (var g in GetGraphsByName(graphName))
                g.AddColoringAnnotation(curvesName, curvesValue, colors);
        }


        public void ShowAnnotation(string graphName, string curveName, bool bringToFront=true, bool sendToBack=false)
        {
            if (graphs.Count != 0)
            {
                foreach (var g in GetGraphsByName(graphName))
                    g.ShowAnnotation(curveName, bringToFront, sendToBack);
            }
        }

        public void ShowAnnotationStarting(string graphName, string curveName, bool bringToFront=false, bool sendToBack=false)
        {
            if (graphs.Count != 0)
            {
                foreach (var g in GetGraphsByName(graphName))
                    g.ShowAnnotationStarting(curveName, bringToFront, sendToBack);
            }
        }


        public void HideAnnotation(string graphName, string curveName)
        {
            if (graphs.Count != 0)
            {
                var gs = GetGraphsByName(graphName).ToList();
                for (var j=0; j < gs.Count; ++j)
                    gs[j].HideAnnotation(curveName);
            }
        }

        public void HideAnnotationStarting(string graphName, string curveName)
        {
            var gs = GetGraphsByName(graphName).ToList();
            for (int i = 0; i < gs.Count; ++i)
            {
                gs[i].HideAnnotationStarting(curveName);
            }
        }


        public void GetGraphMinMaxScale(string graphName, ref double minX, ref double maxX, ref double minY, ref double maxY, int xAxisId=0)
        {
            // Only the first match is read; with no match the ref values come back as passed in.
            var g = GetGraphsByName(graphName).FirstOrDefault();
            if (g != null)
                g.GetGraphMinMaxScale(ref minX, ref maxX, ref minY, ref maxY, xAxisId);
        }


        /// <summary>
        /// Reads only the first match for the graph name. When no graph matches, the ref values keep
        /// what the caller passed in.
        /// </summary>
        public void GetYValueScale(string graphName, ref double minY, ref double maxY)
        {
            var g = GetGraphsByName(graphName).FirstOrDefault();
            if (g != null)
                g.GetYValueScale(ref minY, ref maxY);
        }

        public void ClearGraphList()
        {
            // Empties the list only; the grids keep their children and visibility until
            // AdjustGraphsPositions runs.
            graphs.Clear();
        }

        public void ClearCurve(string graphName, string curveName)
        {
            foreach (var g in GetGraphsByName(graphName))
                g.Clear(curveName);
        }

        public void Refresh()
        {
            for (int i = 0; i < graphs.Count; i++)
                graphs[i].Refresh();
        }


        public event EventHandler StopAutoScalingRequestedByGraph;

        public void OnStopAutoScalingRequestedByGraph(object sender, EventArgs e)
        {
            if (StopAutoScalingRequestedByGraph != null)
            {
                // The sender passed through is the graph that raised the request.
                StopAutoScalingRequestedByGraph(sender, e);
            }

        }

        public event EventHandler GraphMousedown;


        public void OnGraphMousedown(object sender, EventArgs e)
        {
            if (GraphMousedown != null)
            {
                GraphMousedown(sender, e);
            }
        }

        public event MouseEventHandler GraphMouseMove;

        public void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (GraphMouseMove != null)
            {
                GraphMouseMove(sender, e);
            }
        }

        public List<double> GetMarkerPositions(string graphName)
        {
            List<double> mPos = new List<double>();
            // An empty list is returned when no graph matches; otherwise whatever the first match
            // returns.
            IGraph g = GetGraphsByName(graphName).FirstOrDefault();
            if (g != null)
            {
                mPos = g.GetMarkerPositions();
            }

            return mPos;
        }

        public event EventHandler MarkersDrag;


        public void OnMarkersDragging()
        {
            if (MarkersDrag != null)
            {
                // Raised with a null sender and null args, so listeners can't tell from the event
                // which graph's markers moved.
                MarkersDrag(null, null);
            }

        }


        public string[] GetMarkerMessages(double[] x, double[] y)
        {
            return new string[0];
        }


        public void InitializeGetMarkerMessagesFunc(string graphName, Func<string, double[], double[], string[], string[]> getMarkerMessages)
        {
            // Each matching graph receives the same callback.
            foreach (var g in GetGraphsByName(graphName))
            {
                g.InitializeGetMarkerMessagesFunc(getMarkerMessages);
            }
        }


        public void EnableZoomX()
        {
            // Zoom, pan and AddMarker act on every graph in the list, not on a named one.
            foreach (var g in graphs)
                g.EnableZoomX();
        }


        public void EnableZoomXY()
        {
            foreach (var g in graphs)
                g.EnableZoomXY();
        }


        public void EnablePan()
        {
            foreach (var g in graphs)
                g.EnablePan();
        }


        public void AddMarker()
        {
            foreach (var g in graphs)
                g.AddMarker();
        }


        /// <summary>
        /// The bounds default to NaN and are passed on as given, along with xAxisId.
        /// </summary>
        public void AddMarkers(string graphName, int xAxisId = 0, double minGraphX = double.NaN, double maxGraphX = double.NaN, double minGraphY = double.NaN, double maxGraphY = double.NaN)
        {
            foreach(var g in GetGraphsByName(graphName))
            {
                g.AddMarkers(xAxisId, minGraphX, maxGraphX, minGraphY, maxGraphY);
                // Detached first, so repeated calls keep one handler per graph.
                g.MarkersDrag -= new EventHandler(G_MarkersDrag);
                g.MarkersDrag += new EventHandler(G_MarkersDrag);
            }
        }

        private void G_MarkersDrag(object sender, EventArgs e)
        {
            // Reached from any graph whose markers were set up through AddMarkers.
            OnMarkersDragging();
        }

        public void RemoveMarkers(string graphName)
        {
            foreach (var g in GetGraphsByName(graphName))
                g.RemoveMarkers();
        }


        public void DeleteMarker()
        {
            // Counts selected markers across all graphs; only graphs with at least one selected
            // marker get DeleteMarker called.
            int nbOfItemsDeleted = 0;
            foreach(IGraph g in graphs)
            {
                int nb = g.GetNumberOfSelectedMarkers();
                if (nb != 0)
                {
                    nbOfItemsDeleted += nb;
                    g.DeleteMarker();
                }
            }
            // The message box is shown only when nothing was selected anywhere, and only Yes calls
            // DeleteAllMarkers. Example: two graphs with 0 and 2 selected markers delete those 2
            // and show no box.
            if((nbOfItemsDeleted==0) && (MessageBox.Show("No Marker Selected, Remove All?", "Remove All Markers?", MessageBoxButton.YesNo, MessageBoxImage.Question)==MessageBoxResult.Yes))
                DeleteAllMarkers();
        }



        public void DeleteAllMarkers()
        {
            // Clears markers on every graph, selected or not, with no prompt.
            foreach (IGraph g in graphs)
                g.DeleteAllMarkers();
        }


        public void SetAxes(string graphName, double x1Max, string x1Unit, double x2Max, string x2Unit, string yUnit)
        {
            foreach (var g in GetGraphsByName(graphName))
                g.SetAxes(x1Max, x1Unit, x2Max, x2Unit, yUnit);
        }


        public void SetXAxesScale(string graphName, double xMin, double xMax)
        {
            foreach (var g in GetGraphsByName(graphName))
                g.SetXAxesScale(xMin, xMax);
        }

        public void SetYAxesScale(string graphName, double yMin, double yMax)
        {
            foreach (var g in GetGraphsByName(graphName))
                g.SetYAxesScale(yMin, yMax);
        }


        public void SetAxesSteps(string graphName)
        {
            foreach (var g in GetGraphsByName(graphName))
                g.SetAxesSteps();
        }


        public void GetHistogramGrid(string graphName, ref double[,] grid)
        {
            // Every match in turn gets the same ref grid, so with several matches the result is
            // what the last one left in it.
            foreach (var g in GetGraphsByName(graphName))
                g.getHistogramGrid(ref grid);
        }


        /// <summary>
        /// Uses only the first match. Returns false when no graph matches.
        /// </summary>
        public bool GetMarkersLocation(string graphName, ref double markerX1, ref double markerX2, ref double markerY1, ref double markerY2)
        {
            var g = GetGraphsByName(graphName).FirstOrDefault();
            return g != null && g.GetMarkersLocation(ref markerX1, ref markerX2, ref markerY1, ref markerY2);
        }


        public void UpdateHistogram(string graphName, double minX, double maxX, double minY, double maxY, double markerX1, double markerX2, double markerY1, double markerY2, double[,] grid, int xAxisId=0, bool XHistogram=true, bool YHistogram=true)
        {
            // Only the first match is updated. The X histogram is updated before the Y one, and
            // each flag can switch its side off.
            var g = GetGraphsByName(graphName).FirstOrDefault();
            if (g == null) return;

            if(XHistogram) 
                g.UpdateXHistogram(minX, maxX, minY, maxY, markerX1, markerX2, markerY1, markerY2, grid, xAxisId);

            if (YHistogram) 
                g.UpdateYHistogram(minX, maxX, minY, maxY, markerX1, markerX2, markerY1, markerY2, grid, xAxisId);
        }


        public int GetNumberOfCurves(string graphName) 
        {
            int nbOfCurves = 0;
            // Adds up curve counts from every match, unlike NumberOfSeriesStartingWith, which asks
            // only the first.
            foreach (var g in GetGraphsByName(graphName))
               nbOfCurves += g.GetNumberOfCurves();

            return nbOfCurves;
        }


        public void RemoveCurveAt(string graphName, int index)
        {
            foreach (var g in GetGraphsByName(graphName))
                g.RemoveCurveAt(index);
        }

        public int NumberOfSeriesStartingWith(string graphName, string curveName)
        {
            // Returns inside the loop, so only the first match is asked; 0 when none matches.
            foreach (var g in GetGraphsByName(graphName))
                return g.NumberOfSeriesStartingWith(curveName);

            return 0;
        }


        private void G_MouseMove(object sender, MouseEventArgs e)
        {
            for (int i = 0; i < graphs.Count; i++)
            {
                // Stops at the first graph whose surface hash equals the sender's hash. A graph
                // with no curves is still matched, but it doesn't change tempGraph.
                if (graphs[i].GetSurfaceHashCode().Equals(sender.GetHashCode()))
                {
                    if(graphs[i].GetNumberOfCurves() != 0)
                        tempGraph = graphs[i].GraphTitle;
                    break;
                }
            }
            // Raised whether or not a graph matched.
            OnMouseMove(sender, e);
        }


        public void GetMouseCoordinates(string graphName, double eX, double eY, ref double xCoord, ref double yCoord, MouseEventArgs e, int xAxisId=0)
        {
            // Each match in turn writes into the same ref coordinates, so with several matches the
            // last one's values remain.
            foreach(var g in GetGraphsByName(graphName))
                g.GetMouseCoordinates(eX, eY, ref xCoord, ref yCoord, e, xAxisId);
        }


        public void GetCurveCoordinates(string graphName, ref string[] curveName, MouseEventArgs e, ref double[] xCoord, ref double[] yCoord)
        {
            foreach (var g in GetGraphsByName(graphName))
                g.GetCurveCoordinates(ref curveName, e, ref xCoord, ref yCoord);
        }


        public event EventHandler SeriesSelection;


        public void OnSeriesSelection()
        {
            if (SeriesSelection != null)
            {
                // Raised with a null sender and null args, like MarkersDrag.
                SeriesSelection(null, null);
            }

        }



        private void G_SeriesSelection(object sender, EventArgs e)
        {
            OnSeriesSelection();
        }



        public bool IsCurveSelected(string graphName)
        {
            // Runs the lookup twice, each time on a fresh copy of the list; the first match is the
            // one queried, and false comes back when none exists.
            if (GetGraphsByName(graphName).FirstOrDefault() != null)
                return GetGraphsByName(graphName).FirstOrDefault().IsCurveSelected();
            else
                return false;
        }


        public void DeleteSelectedCurve(string graphName)
        {
            if (GetGraphsByName(graphName).FirstOrDefault() != null)
                GetGraphsByName(graphName).FirstOrDefault().DeleteSelectedCurve();
        }


        public void AddSeriesSelectionEvent(string graphName)
        {
            if (GetGraphsByName(graphName).FirstOrDefault() != null)
                GetGraphsByName(graphName).FirstOrDefault().AddSeriesSelectionEvent();
        }

        public string GetSelectedCurveName(string graphName)
        {
            // Returns null, not "", when no graph matches.
            if (GetGraphsByName(graphName).FirstOrDefault() != null)
                return GetGraphsByName(graphName).FirstOrDefault().GetSelectedCurveName();
            else
                return null;
        }

        public void HideAndClearAll(string graphName)
        {
            // Copied to a list first, so the lookup is done once before the loop.
            var gs = GetGraphsByName(graphName).ToList();
            for (int i = 0; i < gs.Count; i++)
            {
                gs[i].HideAndClearAll();
            }
        }

        public void ClearAllCurves(string graphName)
        {
            var gs = GetGraphsByName(graphName).ToList();
            for (int i = 0; i < gs.Count; i++)
            {
                gs[i].ClearAllCurves();
            }
        }

        public void GetInitialGraphScale(string graphName, ref double xMin, ref double xMax, ref double yMin, ref double yMax)
        {
            // Shares the ref values across matches; the last match to write wins.
            foreach (var g in GetGraphsByName(graphName))
                g.GetInitialGraphScale(ref xMin, ref xMax, ref yMin, ref yMax);
        }

        /// <summary>
        /// Only an opaque black background (named or built with FromArgb(255, 0, 0, 0)) switches a
        /// graph to the dark theme.
        /// </summary>
        public void SetGraphBackgroundColor(System.Drawing.Color graphBackgroundColor, System.Drawing.Color graphElementsColor)
        {
            // Applies to every graph regardless of name; SetGraphColor runs before LightTheme is
            // set on each graph.
            foreach (var g in graphs)
            {
                g.SetGraphColor(graphBackgroundColor, graphElementsColor);
                if (graphBackgroundColor.ToArgb() == System.Drawing.Color.Black.ToArgb())
                    g.LightTheme = false;
                else
                    g.LightTheme = true;
            }
        }

        public void ClearPoints(string graphName, string curveName)
        {
            foreach (var g in GetGraphsByName(graphName))
                g.ClearPoints(curveName);
        }


        public void ClearCurveStartingWith(string graphName, string curveName)
        {
            foreach (var g in GetGraphsByName(graphName))
                g.ClearCurveStartingWith(curveName);
        }

        public void GetGraphShift(string graphName,double AspectRatio, ref double xShift, ref double yShift)
        {
            // The same ref shifts pass through every match in turn.
            foreach (var g in GetGraphsByName(graphName))
                g.GetGraphShift(AspectRatio, ref xShift, ref yShift);
        }

        public int NumberOfSeriesPoints(string graphName, string curveName)
        {
            // Only the first match answers; 0 when none matches.
            foreach (var g in GetGraphsByName(graphName))
                return g.NumberOfSeriesPoints(curveName);

            return 0;
        }

        /// <summary>
        /// Two overloads: one takes a density grid with a smoothing window, the other takes point
        /// lists for X and Y.
        /// </summary>
        public void SetDensityOfPoints(string graphName, int[,] densityOfPoints, int smoothingWindow)
        {
            foreach (var g in GetGraphsByName(graphName))
                g.SetDensityOfPoints(densityOfPoints, smoothingWindow);
        }

        public void SetDensityOfPoints(string graphName, PointList DensityGraphPointsOfX, PointList DensityGraphPointsOfY)
        {
            foreach (var g in GetGraphsByName(graphName))
                g.SetDensityOfPoints(DensityGraphPointsOfX, DensityGraphPointsOfY);
        }

        public void RefreshGraphWithoutAxisChange()
        {
            foreach (var g in graphs)
                g.RefreshGraphWithoutAxisChange();
        }

        public void ApplyAutoScale()
        {
            foreach (var g in graphs)
                g.ApplyAutoScale();
        }

        public int GetNumberOfGraphs()
        {
            // Counts graphs in the list, including any beyond the four that can be shown.
            return graphs.Count;
        }

        public string GetGraphNameAt(int index)
        {
            // Returns "" when the index is at or past the count, or when the title is null.
            // Example: with two graphs, index 2 returns "".
            if (GetNumberOfGraphs() > index && (graphs[index].GraphTitle != null))
                return graphs[index].GraphTitle;
            else
                return "";
        }

        public System.Windows.Media.Color GetForegroundColor(string graphName)
        {
            var g = GetGraphsByName(graphName).FirstOrDefault();
            if (g != null)
            {
                // SlateGray for a light-theme graph and White for a dark one; with no match the
                // default Color value is returned.
                if (g.LightTheme)
                    return System.Windows.Media.Colors.SlateGray;
                else
                    return System.Windows.Media.Colors.White;
            }
            return new System.Windows.Media.Color();
        }

        public System.Windows.Media.Color DrawingColorToMediaColor(System.Drawing.Color color)
        {
            // Alpha is dropped, so the result is always opaque. For example, Color.FromArgb(128,
            // 10, 20, 30) becomes a media color with alpha 255 and RGB 10, 20, 30.
            return System.Windows.Media.Color.FromRgb(color.R, color.G, color.B);
        }

        public void ResetMarkersColor(string graphName, string selectedMarker = null)
        {
            // selectedMarker defaults to null and is passed on unchanged.
            foreach (var g in GetGraphsByName(graphName))
                g.ResetMarkersColor(selectedMarker);

        }

        public void SetScaleToDefault(string graphName)
        {
            foreach (var g in GetGraphsByName(graphName))
                g.SetScaleToDefault();
        }

        public void EnableLegendModifier(string graphName, bool right=true, bool display=true)
        {
            foreach(var g in GetGraphsByName(graphName))
                g.EnableLegendModifier(right, display);
        }

        /// <summary>
        /// Reads the unit of the first match; "" when no graph matches.
        /// </summary>
        public string GetXUnit(string graphName)
        {
            return GetGraphsByName(graphName).FirstOrDefault()?.XUnit ?? "";
        }

        public string GetYUnit(string graphName)
        {
            // Same first-match rule as GetXUnit.
            return GetGraphsByName(graphName).FirstOrDefault()?.YUnit ?? "";
        }

        public void SetXUnit(string graphName, string xUnit)
        {
            // Unit setters write to every match, while the getters above read only the first.
            foreach (var g in GetGraphsByName(graphName))
                g.XUnit = xUnit;
        }

        public void SetYUnit(string graphName, string yUnit)
        {
            foreach (var g in GetGraphsByName(graphName))
                g.YUnit = yUnit;
        }


        public bool GetCurveVisibility(string graphName, string curveName)
        {
            // Returns false when no graph matches.
            return GetGraphsByName(graphName).FirstOrDefault()?.GetCurveVisibility(curveName) ?? false;
        }

        public void ChangeOverviewVisibility(string graphName, bool IsVisible)
        {
            foreach (var g in GetGraphsByName(graphName))
                g.ChangeOverviewVisibility(IsVisible);
        }

        public int GetNumberOfAddedMarkers(string graphName, ref double mx1, ref double mx2)
        {
            // Returns 0 when no graph matches; mx1 and mx2 then keep the caller's values.
            return GetGraphsByName(graphName).FirstOrDefault()?.GetNumberOfAddedMarkers(ref mx1, ref mx2) ?? 0;
        }

        public void AddMarkerPointFormat(string graphName, string curveName, double[] markersPoint)
        {
            // With no match the null-conditional call does nothing.
            GetGraphsByName(graphName).FirstOrDefault()?.AddMarkerPointFormat(curveName, markersPoint);
        }

        public void EnableRolloverPointMarker(string graphName)
        {
            foreach (var g in GetGraphsByName(graphName))
                g.EnableRolloverPointMarker();
        }


        public void ChangeX2Factor(string graphName, double factor)
        {
            foreach (var g in GetGraphsByName(graphName))
                g.ChangeX2Factor(factor);
        }

        public void DisplayMarkerMessages(string graphName)
        {
            foreach (var g in GetGraphsByName(graphName))
                g.DisplayMarkerMessages();
        }

        public void ExportToFile(string graphName, string filename, SciChart.Core.ExportType ExportType=SciChart.Core.ExportType.Png)
        {
            // Each match exports to the same filename.
            foreach (var g in GetGraphsByName(graphName))
                g.ExportToFile(filename, ExportType);
        }

        public void ShowSliceModifierTooltip(string graphName)
        {
            foreach (var g in GetGraphsByName(graphName))
                g.ShowSliceModifierTooltip();
        }

        public void AddVerticalMarker(string graphName, double xValue)
        {
            foreach (var g in GetGraphsByName(graphName))
                g.AddVerticalMarker(xValue);
        }

        public List<string> GetCurvesNameStartingWith(string graphName, string prefix)
        {
            List<string> list = new List<string>();
            // Returns an empty list when no graph matches.
            var g = GetGraphsByName(graphName).FirstOrDefault();
            if (g != null)
            {
                list = g.GetCurveStartingWith(prefix);
            }
            return list;
        }

        public void SetCurveColor(string graphName, string curveName, System.Windows.Media.Color color)
        {
            // Only the first match is recolored, unlike Draw and ClearCurve, which reach every
            // match.
            var g = GetGraphsByName(graphName).FirstOrDefault();
            if (g != null)
                g.SetCurveColor(curveName, color);
        }

        /// <summary>
        /// Returns null when no graph matches; the marker methods below then do nothing.
        /// </summary>
        public BitmapSource ExportToBitmap(string graphName, double height = 400, double width = 600)
        {
            return GetGraphsByName(graphName).FirstOrDefault()?.ExportToBitmap(height, width);
        }

        public void AddHorizontalMarker(string graphName, string name, double graphY)
        {
            GetGraphsByName(graphName).FirstOrDefault()?.AddHorizontalMarker(name, graphY);
        }

        public void RemoveMarker(string graphName, string name)
        {
            GetGraphsByName(graphName).FirstOrDefault()?.RemoveMarker(name);
        }

        public void GetMarkerIntersections(string graphName, string name, ref Dictionary<string, double> intersections)
        {
            // intersections is passed by ref to the first match only; with no match it stays as
            // the caller passed it.
            GetGraphsByName(graphName).FirstOrDefault()?.GetMarkerIntersections(name, ref intersections);
        }


    }
}
