using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows;
using FarseerGames.FarseerPhysics.Collisions;
using System.Collections.Generic;
using System;
using System.Windows.Controls;

namespace PolygonDemo
{
    /// <summary>
    /// Static helpers that turn point lists and physics vertices into Silverlight Path shapes and
    /// measure point sets.
    /// </summary>
    public class Utils
    {
        /// <summary>
        /// Quite a straight forward one. Given a list of Point(s), it creates a Path element. 
        /// Adds an internal LineSegment as enumerating through the list of points. 
        /// </summary>
        /// <param name="points">The list of points to create the path from.</param>
        /// <param name="name">A name for the path (not used).</param>
        /// <returns>A Path element representing the Point(s) in the input list.</returns>
        public static Path CreatePathFromPoints(List<Point> points, string name)
        {
            Path path = new Path();
            path.Stroke = new SolidColorBrush(Colors.Magenta);
            path.StrokeThickness = 1;
            path.Fill = new SolidColorBrush(Colors.Transparent);

            PathGeometry pthGeometry = new PathGeometry();
            PathFigureCollection pthFigureCol = new PathFigureCollection();
            pthGeometry.Figures = pthFigureCol;

            PathFigure pthFigure = new PathFigure();
            // Throws if the list is empty. The first point is both the figure start and the first
            // segment, so it adds a zero-length segment. The figure is left open, with no closing
            // segment back to the start.
            pthFigure.StartPoint = new Point(points[0].X, points[0].Y);

            pthFigure.Segments = new PathSegmentCollection();
            pthGeometry.Figures.Add(pthFigure);

            foreach (Point pt in points)
            {
                LineSegment lnSegment = new LineSegment();
                lnSegment.Point = new Point(pt.X, pt.Y);

                pthFigure.Segments.Add(lnSegment);
            }
            path.Data = pthGeometry;

            return path;
        }

        /// <summary>
        /// Give a list of points that define some shape, returns the MAX Width, Height and the minimum
        /// X and Y values that make up this shape. This is used to help draw and size the points that
        /// represent the body.
        /// </summary>
        /// <param name="points">List of Points to parse for dimensions</param>
        /// <param name="width">OUT - width of the polygon described by the point list</param>
        /// <param name="height">OUT - height of the polygon described by the point list</param>
        /// <param name="minX">OUT - smallest X value</param>
        /// <param name="minY">OUT - smallest Y value</param>
        public static void GetPointDimensions(List<Point> points, out double width, out double height, out double minX, out double minY)
        {
            // Starting values sit at the Int32 extremes, so any real coordinate replaces them. For
            // an empty list the outputs stay at those extremes and width and height come out
            // negative.
            minX = minY = Int32.MaxValue;
            double maxX = Int32.MinValue;
            double maxY = Int32.MinValue;

            foreach (Point pt in points)
            {
                if (pt.X < minX)
                    minX = pt.X;
                if (pt.Y < minY)
                    minY = pt.Y;

                if (pt.X > maxX)
                    maxX = pt.X;
                if (pt.Y > maxY)
                    maxY = pt.Y;
            }

            // For example, points (2,5) and (6,1) give minX 2, minY 1, width 4 and height 4.
            width = maxX - minX;
            height = maxY - minY;
        }

        /// <summary>
        /// Creates a Path object from the given Vertices.
        /// </summary>
        /// <param name="vertices">Vertices to create the polygon from.</param>
        /// <param name="width">Width to give to the polygon.</param>
        /// <param name="height">Height to give to the polygon.</param>
        /// <returns>A Path element representing the Vertices passed in. Drawn as given 
        /// width and height.</returns>
        public static Path CreatePathFromVertices(Vertices vertices, double width, double height)
        {
            Path path = new Path();
            path.Stroke = new SolidColorBrush(Color.FromArgb(255, 108, 76, 76));
            path.StrokeThickness = 4;
            // Only the start cap is rounded. The end cap keeps its default.
            path.StrokeStartLineCap = PenLineCap.Round;
            path.Fill = new SolidColorBrush(Color.FromArgb(255, 171, 147, 106));

            PathGeometry pthGeometry = new PathGeometry();
            PathFigureCollection pthFigureCol = new PathFigureCollection();
            pthGeometry.Figures = pthFigureCol;

            PathFigure pthFigure = new PathFigure();
            // Like CreatePathFromPoints, this needs at least one vertex, and vertex 0 is repeated
            // as the first segment.
            pthFigure.StartPoint = new Point(vertices[0].X, vertices[0].Y);

            pthFigure.Segments = new PathSegmentCollection();
            pthGeometry.Figures.Add(pthFigure);

            foreach (FarseerGames.FarseerPhysics.Mathematics.Vector2 vect in vertices)
            {
                LineSegment lnSegment = new LineSegment();
                lnSegment.Point = new Point(vect.X, vect.Y);

                pthFigure.Segments.Add(lnSegment);
            }

            // The vertices are taken to be centred on the origin. Shifting by half the width and
            // height moves them into the element's positive space. A 100 by 60 shape moves by (50,
            // 30).
            TranslateTransform trans = new TranslateTransform();
            trans.X = width / 2;
            trans.Y = height / 2;

            path.RenderTransform = trans;

            path.Data = pthGeometry;

            return path;
        }

        /// <summary>
        /// Helper method to return distance between two points.
        /// </summary>
        /// <param name="pt1">First Point.</param>
        /// <param name="pt2">Second Point.</param>
        /// <returns>The distance between the two points.</returns>
        public static double DistanceBetweenTwoPoints(Point pt1, Point pt2)
        {
            double xDist = pt2.X - pt1.X;
            double yDist = pt2.Y - pt1.Y;

            // This is the Euclidean distance. Points (0,0) and (3,4) give 5.
            return Math.Sqrt((xDist * xDist) + (yDist * yDist));
        }

        /// <summary>
        /// Works out if a given list of points describes a straight line, be it
        /// vertically, or horizontally.
        /// </summary>
        /// <param name="points">List of points to check.</param>
        /// <returns>If TRUE, then all of the points describe a straight vertical,
        /// or horizontal line.</returns>
        public static bool IsStraightLine(List<Point> points)
        {
            bool isVertical = true, isHorizontal = true;

            // Every point is compared with the first point, because prevX and prevY are never
            // updated. An empty list throws here. A single point counts as both vertical and
            // horizontal.
            double prevX = points[0].X; 
            double prevY = points[0].Y;

            foreach (Point pt in points)
            {
                if (pt.X != prevX)
                    isVertical = false;

                if(pt.Y != prevY)
                    isHorizontal = false;
            }

            // This is true only for axis-aligned lines. Diagonal collinear points return false.
            return isHorizontal || isVertical;
        }

        /// <summary>
        /// Returns all of the points in a Path element as a list of Point(s);
        /// </summary>
        /// <param name="cnvContainer">The external canvas for the Path element.</param>
        /// <param name="path">The path element to find the points for.</param>
        /// <returns>The list of points on the perimeter that describe the given
        /// path.</returns>
        public static List<Point> GetPointsForPath(Canvas cnvContainer, Path path)
        {
            List<System.Windows.Point> points = new List<System.Windows.Point>();
            // Canvas.Left and Canvas.Top are truncated to whole numbers here and then ceiled, so
            // the scan always starts on an integer pixel grid.
            double left = Convert.ToInt32(path.GetValue(Canvas.LeftProperty));
            double top = Convert.ToInt32(path.GetValue(Canvas.TopProperty));
            double width = path.Width;
            double height = path.Height;
            double currentZoom = 1;
            double currentZoomY = 1;

            // Round off values
            left = Math.Ceiling(left);
            top = Math.Ceiling(top);
            width = Math.Floor(width);
            height = Math.Floor(height);

            // Check for scale transforms
            if (cnvContainer.RenderTransform != null)
            {
                // Only ScaleTransforms are used, alone or in a group. If the group holds several,
                // the last one's factors win, and the bounds are multiplied by each one in turn.
                TransformGroup grp = cnvContainer.RenderTransform as TransformGroup;
                IEnumerable<Transform> transforms = grp != null ? grp.Children : new[] { cnvContainer.RenderTransform };
                foreach (Transform t in transforms)
                {
                    if (t is ScaleTransform)
                    {
                        ScaleTransform scale = t as ScaleTransform;
                        currentZoom = scale.ScaleX;
                        currentZoomY = scale.ScaleY;

                        // Scale the dimensions as well
                        top *= currentZoomY;
                        height *= currentZoomY;

                        left *= currentZoom;
                        width *= currentZoom;
                    }
                }
            }

            // Start from the top
            for (double y = top; y < top + height; y++)
            {
                for (double x = left; x < left + width; x++)
                {
                    Point pt = new Point(x, y);
                    // Hit-testing is done against the live visual tree, so the path must already
                    // be rendered in the canvas for any point to be found.
                    List<UIElement> elements = VisualTreeHelper.FindElementsInHostCoordinates(pt, path) as List<UIElement>;

                    if (elements.Contains(path))
                    {
                        // This is a point so account for the SCALE
                        Point pointPerimeter = new Point(x / currentZoom, y / currentZoomY);
                        points.Add(pointPerimeter);
                        // Only the first hit per row or column is kept, which gives one outline
                        // point per scan line.
                        break;
                    }
                }
            }

            // Far right
            double rightMargin = points.Count > 0 ? points[points.Count - 1].X * currentZoom + 1.0 : left;
            for (double x = rightMargin; x < left + width; x++)
            {
                for (double y = top + height; y > top; y--)
                {
                    Point pt = new Point(x, y);
                    List<UIElement> elements = VisualTreeHelper.FindElementsInHostCoordinates(pt, path) as List<UIElement>;

                    if (elements.Contains(path))
                    {
                        // This is a point so account for the SCALE
                        Point pointPerimeter = new Point(x / currentZoom, y / currentZoomY);
                        points.Add(pointPerimeter);
                        break;
                    }
                }
            }

            // Bottom of path
            double bottomMargin = points.Count > 0 ? points[points.Count - 1].Y * currentZoomY + 1.0 : top + height;
            for (double y = bottomMargin; y > top; y--)
            {
                for (double x = left + width; x > left; x--)
                {
                    Point pt = new Point(x, y);
                    List<UIElement> elements = VisualTreeHelper.FindElementsInHostCoordinates(pt, path) as List<UIElement>;

                    if (elements.Contains(path))
                    {
                        // This is a point so account for the SCALE
                        Point pointPerimeter = new Point(x / currentZoom, y / currentZoomY);
                        points.Add(pointPerimeter);
                        break;
                    }
                }
            }

            // Pass 4 walks columns leftward from just left of the last point and scans each from
            // the top, giving the upper edge back toward the start.
            double nextLeftMargin = points.Count > 0 ? points[points.Count - 1].X * currentZoom - 1.0 : left + width;
            for (double x = nextLeftMargin; x > left; x--)
            {
                for (double y = top; y < top + height; y++)
                {
                    Point pt = new Point(x, y);
                    List<UIElement> elements = VisualTreeHelper.FindElementsInHostCoordinates(pt, path) as List<UIElement>;

                    if (elements.Contains(path))
                    {
                        // This is a point so account for the SCALE
                        Point pointPerimeter = new Point(x / currentZoom, y / currentZoomY);
                        points.Add(pointPerimeter);
                        break;
                    }
                }
            }

            return points;
        }


    }
}
