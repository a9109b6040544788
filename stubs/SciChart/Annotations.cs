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
    public enum LabelPlacement { Auto, Axis }

    public enum AnnotationCanvas { AboveChart, BelowChart }

    public interface IAnnotation
    {
        bool IsHidden { get; set; }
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
        public string XAxisId { get; set; } = "DefaultAxisId";
        public string YAxisId { get; set; } = "DefaultAxisId";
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
