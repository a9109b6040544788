// Stand-in for SciChart WPF's annotation types (namespaces SciChart.Charting.Visuals.Annotations and
// SciChart.Charting.Visuals.Events). SciChart is a renderer that no registry here serves; on Windows the
// real SciChart package replaces this assembly. Values are kept in plain properties; nothing is drawn.
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Media;
using SciChart.Charting.Visuals.Events;

namespace SciChart.Charting.Visuals.Events
{
    public class AnnotationDragDeltaEventArgs : EventArgs
    {
    }
}

namespace SciChart.Charting.Visuals.Annotations
{
    public enum LabelPlacement { Auto, Axis, Top, Bottom, Left, Right, TopLeft, TopRight, BottomLeft, BottomRight }

    public enum AnnotationCanvas { AboveChart, BelowChart, ModifierSurface, XAxis, YAxis }

    public interface IAnnotation
    {
        IComparable X1 { get; set; }
        IComparable Y1 { get; set; }
        IComparable X2 { get; set; }
        IComparable Y2 { get; set; }
        bool IsEditable { get; set; }
        bool IsSelected { get; set; }
        bool IsHidden { get; set; }
        string XAxisId { get; set; }
        string YAxisId { get; set; }
        AnnotationCanvas AnnotationCanvas { get; set; }
        event EventHandler<AnnotationDragDeltaEventArgs> DragDelta;
    }

    public abstract class AnnotationBase : ContentControl, IAnnotation
    {
        public IComparable X1 { get; set; }
        public IComparable Y1 { get; set; }
        public IComparable X2 { get; set; }
        public IComparable Y2 { get; set; }
        public bool IsEditable { get; set; }
        public bool IsSelected { get; set; }
        public bool IsHidden { get; set; }
        public string XAxisId { get; set; }
        public string YAxisId { get; set; }
        public AnnotationCanvas AnnotationCanvas { get; set; }

        // Raised by the renderer while the user drags the annotation; this stand-in draws nothing to drag.
#pragma warning disable CS0067
        public event EventHandler<AnnotationDragDeltaEventArgs> DragDelta;
#pragma warning restore CS0067
    }

    public abstract class AnchorPointAnnotation : AnnotationBase
    {
    }

    public abstract class LineAnnotationBase : AnnotationBase
    {
        public Brush Stroke { get; set; }
        public double StrokeThickness { get; set; } = 1;
    }

    public class LineAnnotation : LineAnnotationBase
    {
    }

    public abstract class LineAnnotationWithLabelsBase : LineAnnotation
    {
        public bool ShowLabel { get; set; }
        public LabelPlacement LabelPlacement { get; set; }
    }

    public class VerticalLineAnnotation : LineAnnotationWithLabelsBase
    {
    }

    public class HorizontalLineAnnotation : LineAnnotationWithLabelsBase
    {
    }

    // Background, BorderBrush and BorderThickness come from WPF's Control.
    public class BoxAnnotation : AnnotationBase
    {
    }

    public class TextAnnotation : AnchorPointAnnotation
    {
        public string Text { get; set; }
    }

    public class AnnotationCollection : ObservableCollection<IAnnotation>
    {
    }

    public class VerticalLineAnnotationCollection : ObservableCollection<VerticalLineAnnotation>
    {
    }
}
