/*
 * Builds a polygon sprite from either a point list or an existing Path, then gives it a physics
 * body. The two short constructors chain into the full one, where a supplied Path replaces the
 * points. The outline is thinned and sized to its bounding box, then turned into vertices centred
 * on that box for a polygon body and geometry. The body is placed at the box centre and Update
 * moves the control there. The drawn Path is added to the control's canvas last, and SetDebug
 * shows or hides a centre marker and an outline box.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Mathematics;


namespace PolygonDemo
{
    public partial class ucPolygon : SpriteBase
    {
        /// <summary>
        /// Path drawn inside RootCanvas: either the supplied one moved into it, or one built from
        /// the vertices.
        /// </summary>
        Path _pathObject;

        public ucPolygon(PhysicsSimulator physicsSim, Canvas parentCanvas, Path path, string name) : this(physicsSim, parentCanvas, null, path, name) { }

        public ucPolygon(PhysicsSimulator physicsSim, Canvas parentCanvas, List<Point> points, string name) : this(physicsSim, parentCanvas, points, null, name) { }

        public ucPolygon(PhysicsSimulator physicsSim, Canvas parentCanvas, List<Point> points, Path path, string name) : base(physicsSim)
        {
            InitializeComponent();

            // Map control objects
            base.RootCanvas = base.FindName("parentCanvas") as Canvas;
            // Both transforms must be found before BodyObject is assigned, since its setter writes
            // to them.
            RotationTransform = RootCanvas.FindName("rotateSprite") as RotateTransform;
            TranslationTransform = RootCanvas.FindName("translateTransform") as TranslateTransform;

            // A supplied Path wins, and any point list passed alongside it is replaced by points
            // read from the path.
            if (path != null)
                points = Utils.GetPointsForPath(parentCanvas, path);

            // With no points the control is left without a body, and Update returns early for it.
            if (points.Count == 0)
                return;

            // Simplify the outline a little.
            const int maxDistance = 5;
            // Walks backwards from the last point, which is kept, so that removing an entry never
            // shifts the indices still to be visited.
            Point prevPoint = points[points.Count - 1];
            for (int i = points.Count - 2; i >= 0 ; i--)
            {
                // Thinning stops once fewer than 10 points remain, so outlines of 9 points or
                // fewer pass through untouched.
                if (points.Count < 10)
                    break;

                // Points closer than 5 units to the last kept point are dropped.
                if (Utils.DistanceBetweenTwoPoints(prevPoint, points[i]) < maxDistance)
                {
                    points.RemoveAt(i);
                    continue;
                }

                // The anchor moves only to kept points, so a run of close points is measured
                // against the same anchor.
                prevPoint = points[i];
            }


            // Only point lists are closed, by repeating the first point; this happens after
            // thinning, so the copy is never dropped.
            if(path == null)
            {
                // close the outline
                Point closingPoint = new Point(points[0].X, points[0].Y);
                points.Add(closingPoint);
            }

            double width, height, minX, minY;
            // The code below treats width and height as the outline's extent and minX, minY as its
            // top-left corner.
            Utils.GetPointDimensions(points, out width, out height, out minX, out minY);

            // Set local sprite dimentions
            base.Width = width;
            base.Height = height;

            // Set container dimensions
            RootCanvas.SetValue(Canvas.WidthProperty, width);
            RootCanvas.SetValue(Canvas.HeightProperty, height);

            // remove any previous path object
            if(_pathObject != null)
            {
                RootCanvas.Children.Remove(_pathObject);
                _pathObject = null;
            }

            // Create a physics body for this object from the vertices bounding it
            Vertices v = new Vertices();
            double x0 = base.Width / 2;
            double y0 = base.Height / 2;
            foreach (Point point in points)
            {
                double xPoint = point.X - minX;
                double yPoint = point.Y - minY;

                xPoint -= x0;
                yPoint -= y0;

                v.Add(new Vector2((float)xPoint, (float)yPoint));
            }

            float density = (float)(this.getWidth * this.getHeight) * 0.0001f;

            // The body gets a mass of 0.5 and the vertices' moment of inertia, and assigning it
            // also aligns the transforms to the size set above.
            BodyObject = BodyFactory.Instance.CreateBody(physicsSim, 0.5f, v.GetMomentOfInertia());
            Geom geom = GeomFactory.Instance.CreatePolygonGeom(physicsSim, BodyObject, v, 0);
            geom.FrictionCoefficient = 5f;
            geom.Tag = "polygon";
            BodyObject.Enabled = true;
            BodyObject.ClearForce();
            BodyObject.ClearTorque();


            // The body starts at the box centre in parent-canvas coordinates, (60, 40) for the box
            // above. Update writes that to Left and Top, and the half-size translation puts the
            // control's corner back at (10, 20).
            Vector2 pos = new Vector2((float)minX, (float)minY);
            pos.X += (float)this.getWidth / 2;
            pos.Y += (float)this.getHeight / 2;
            BodyObject.Position = pos;
            this.Update();

            if(path != null)
            {
                _pathObject = path;
                // The path is detached from the parent canvas before it is added to RootCanvas
                // below, because an element can have only one parent.
                parentCanvas.Children.Remove(_pathObject);

                // The negative half-size offset and the positive half-size translation cancel, so
                // the path keeps its own coordinates inside RootCanvas.
                _pathObject.SetValue(Canvas.LeftProperty, -(width/2));
                _pathObject.SetValue(Canvas.TopProperty, -(height/2));

                TranslateTransform transform = new TranslateTransform();
                transform.X = width / 2;
                transform.Y = height / 2;
                _pathObject.RenderTransform = transform;

            }
            else
            {
                _pathObject = Utils.CreatePathFromVertices(v, this.getWidth, this.getHeight);
            }
            RootCanvas.Children.Add(_pathObject);

        }


        public void SetDebug(bool debug)
        {
            Ellipse center = this.RootCanvas.FindName("ellipseCenter") as Ellipse;
            Rectangle r = this.RootCanvas.FindName("rectoutline") as Rectangle;

            if (debug)
            {
                double x0 = base.Width / 2;
                double y0 = base.Height / 2;
                center.SetValue(Canvas.LeftProperty, x0 - 5);
                center.SetValue(Canvas.TopProperty, y0 - 5);
                // A z-index of 1000 draws the marker above the path, which is added without one.
                center.SetValue(Canvas.ZIndexProperty, 1000);
                // The outline rectangle covers the control's whole box from its top-left corner.
                r.SetValue(Canvas.LeftProperty, 0.0);
                r.SetValue(Canvas.TopProperty, 0.0);
                r.Width = base.Width;
                r.Height = base.Height;
                center.Visibility = Visibility.Visible;
                r.Visibility = Visibility.Visible;
            }
            else
            {
                // Turning debug off collapses both elements without moving them.
                center.Visibility = Visibility.Collapsed;
                r.Visibility = Visibility.Collapsed;
            }
        }

    }
}
