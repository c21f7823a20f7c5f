// Stand-in for the ZoomableCanvas panel, which no package registry here serves. The client's
// AssignmentView pans and zooms its three lists with it. Only the members the client uses are
// here: the offset and scale it animates and the part of the canvas that is in view.
using System.Windows;

namespace System.Windows.Controls
{
    public class ZoomableCanvas : Canvas
    {
        public static readonly DependencyProperty OffsetProperty = DependencyProperty.Register("Offset", typeof(Point), typeof(ZoomableCanvas),
            new FrameworkPropertyMetadata(new Point(), FrameworkPropertyMetadataOptions.AffectsArrange));

        public static readonly DependencyProperty ScaleProperty = DependencyProperty.Register("Scale", typeof(double), typeof(ZoomableCanvas),
            new FrameworkPropertyMetadata(1.0, FrameworkPropertyMetadataOptions.AffectsArrange));

        /// <summary>The canvas point shown at the top left corner.</summary>
        public Point Offset
        {
            get { return (Point)GetValue(OffsetProperty); }
            set { SetValue(OffsetProperty, value); }
        }

        public double Scale
        {
            get { return (double)GetValue(ScaleProperty); }
            set { SetValue(ScaleProperty, value); }
        }

        /// <summary>The part of the canvas in view, in canvas units.</summary>
        public Rect ActualViewbox
        {
            get { return new Rect(Offset.X / Scale, Offset.Y / Scale, ActualWidth / Scale, ActualHeight / Scale); }
        }

        /// <summary>Places each child at its canvas position, scaled and moved by the offset.</summary>
        protected override Size ArrangeOverride(Size arrangeSize)
        {
            foreach (UIElement child in InternalChildren)
            {
                double left = GetLeft(child), top = GetTop(child);
                Point p = new Point((double.IsNaN(left) ? 0 : left) * Scale - Offset.X, (double.IsNaN(top) ? 0 : top) * Scale - Offset.Y);
                child.RenderTransform = new Media.ScaleTransform(Scale, Scale);
                child.Arrange(new Rect(p, child.DesiredSize));
            }
            return arrangeSize;
        }
    }
}
