// Stand-in for Silverlight's System.Windows.Media: brushes, path geometry and transforms that
// map points; hit-testing against paths; the per-frame Rendering event. Nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Windows.Shapes;

namespace System.Windows.Media
{
    public record struct Color(byte A, byte R, byte G, byte B)
    {
        public static Color FromArgb(byte a, byte r, byte g, byte b) => new Color(a, r, g, b);
    }

    public static class Colors
    {
        public static Color Black => new Color(255, 0, 0, 0);
        public static Color Blue => new Color(255, 0, 0, 255);
        public static Color Magenta => new Color(255, 255, 0, 255);
        public static Color Red => new Color(255, 255, 0, 0);
        public static Color Transparent => new Color(0, 255, 255, 255);
    }

    public abstract class Brush { }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color) { Color = color; }

        public Color Color { get; set; }
    }

    public enum PenLineCap { Flat, Square, Round, Triangle }

    public abstract class Geometry { }

    public class PathGeometry : Geometry
    {
        public PathFigureCollection Figures { get; set; }
    }

    public class PathFigure
    {
        public Point StartPoint { get; set; }
        public PathSegmentCollection Segments { get; set; }
    }

    public class PathFigureCollection : List<PathFigure> { }

    public abstract class PathSegment { }

    public class PathSegmentCollection : List<PathSegment> { }

    public class LineSegment : PathSegment
    {
        public Point Point { get; set; }
    }

    public abstract class Transform
    {
        internal abstract Matrix3x2 Value { get; }
    }

    public class TranslateTransform : Transform
    {
        public double X { get; set; }
        public double Y { get; set; }
        internal override Matrix3x2 Value => Matrix3x2.CreateTranslation((float)X, (float)Y);
    }

    public class RotateTransform : Transform
    {
        /// <summary>Degrees, clockwise on the page.</summary>
        public double Angle { get; set; }
        public double CenterX { get; set; }
        public double CenterY { get; set; }
        internal override Matrix3x2 Value => Matrix3x2.CreateRotation((float)(Angle * Math.PI / 180), new Vector2((float)CenterX, (float)CenterY));
    }

    public class ScaleTransform : Transform
    {
        public double ScaleX { get; set; } = 1;
        public double ScaleY { get; set; } = 1;
        internal override Matrix3x2 Value => Matrix3x2.CreateScale((float)ScaleX, (float)ScaleY);
    }

    /// <summary>Applies its children in order.</summary>
    public class TransformGroup : Transform
    {
        public List<Transform> Children { get; } = new List<Transform>();
        internal override Matrix3x2 Value => Children.Aggregate(Matrix3x2.Identity, (matrix, t) => matrix * t.Value);
    }

    public static class VisualTreeHelper
    {
        /// <summary>
        /// The elements of the subtree under the point, in host coordinates; only paths are
        /// hit-tested here.
        /// </summary>
        public static IEnumerable<UIElement> FindElementsInHostCoordinates(Point intersectingPoint, UIElement subtree)
        {
            var hits = new List<UIElement>();
            // Only the subtree element itself is tested, and only when it is a Path. Silverlight
            // searches the whole subtree and returns every element the point hits, containers
            // included.
            if (subtree is Path path && path.Contains(intersectingPoint))
                hits.Add(path);
            return hits;
        }
    }

    public static class CompositionTarget
    {
        /// <summary>Raised once a frame.</summary>
        public static event EventHandler Rendering;

        /// <summary>
        /// Fires only when the host calls this, not on a frame clock as in Silverlight.
        /// </summary>
        internal static void OnRendering() => Rendering?.Invoke(null, EventArgs.Empty);
    }
}
