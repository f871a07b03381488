// Stand-in for Silverlight's System.Windows.Controls and System.Windows.Shapes: elements keep
// their properties and their parent and child links; nothing is drawn.
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public class UserControl : FrameworkElement
    {
        private UIElement _content;

        public UIElement Content
        {
            get => _content;
            set
            {
                _content = value;
                // A null value throws NullReferenceException here, unlike Silverlight, where null
                // clears the content.
                value.Parent = this;
            }
        }
    }

    public class Canvas : FrameworkElement
    {
        public static readonly DependencyProperty LeftProperty = new DependencyProperty(typeof(double), 0.0);
        public static readonly DependencyProperty TopProperty = new DependencyProperty(typeof(double), 0.0);
        public static readonly DependencyProperty ZIndexProperty = new DependencyProperty(typeof(int), 0);

        public Canvas() { Children = new UIElementCollection(this); }

        public UIElementCollection Children { get; }
    }

    public class UIElementCollection : Collection<UIElement>
    {
        private readonly UIElement _owner;

        internal UIElementCollection(UIElement owner) { _owner = owner; }

        protected override void InsertItem(int index, UIElement item)
        {
            if (item.Parent != null)
                throw new InvalidOperationException("Element is already the child of another element.");
            item.Parent = _owner;
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
        }
    }
}

namespace System.Windows.Shapes
{
    public class Shape : FrameworkElement
    {
        public Brush Fill { get; set; }
        public Brush Stroke { get; set; }
        public double StrokeThickness { get; set; }
        public PenLineCap StrokeStartLineCap { get; set; }
    }

    public class Ellipse : Shape { }

    public class Rectangle : Shape { }

    public class Path : Shape
    {
        public Geometry Data { get; set; }

        /// <summary>
        /// Whether the point, in host coordinates, lies in the filled outline (even-odd rule, each
        /// figure closed).
        /// </summary>
        internal bool Contains(Point hostPoint)
        {
            Point p = FromHost(hostPoint);
            bool inside = false;
            foreach (PathFigure figure in (Data as PathGeometry)?.Figures ?? new PathFigureCollection())
            {
                // Each segment must be a LineSegment; any other segment type throws
                // InvalidCastException here, while Silverlight hit-tests curves and arcs as well.
                var points = figure.Segments.Cast<LineSegment>().Select(s => s.Point).Prepend(figure.StartPoint).ToList();
                for (int i = 0, j = points.Count - 1; i < points.Count; j = i++)
                    if ((points[i].Y > p.Y) != (points[j].Y > p.Y)
                        && p.X < points[j].X + (p.Y - points[j].Y) * (points[i].X - points[j].X) / (points[i].Y - points[j].Y))
                        inside = !inside;
            }
            return inside;
        }
    }
}
