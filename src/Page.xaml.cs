using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Mathematics;

namespace PolygonDemo
{
    /// <summary>
    /// The demo's page: strokes drawn with the mouse and letters typed on the keyboard become
    /// polygons that fall.
    /// </summary>
    public partial class Page : UserControl
    {
        private PhysicsSimulator _physicsSimulator = new PhysicsSimulator(new Vector2(0, 200));
        private List<ucPolygon> _polygons = new List<ucPolygon>();
        private List<Point> _points;
        private Path _stroke;
        private bool _debug;

        public Page()
        {
            InitializeComponent();

            this.MouseLeftButtonDown += this.Page_MouseLeftButtonDown;
            this.MouseMove += this.Page_MouseMove;
            this.MouseLeftButtonUp += this.Page_MouseLeftButtonUp;
            this.KeyDown += this.Page_KeyDown;
            CompositionTarget.Rendering += this.CompositionTarget_Rendering;
        }

        /// <summary>
        /// Steps the physics by a fixed 1/60 second each frame and moves the polygons to their
        /// bodies.
        /// </summary>
        private void CompositionTarget_Rendering(object sender, EventArgs e)
        {
            _physicsSimulator.Update(1f / 60);
            foreach (ucPolygon polygon in _polygons)
                polygon.Update();
        }

        private void Page_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _points = new List<Point> { e.GetPosition(LayoutRoot) };
        }

        /// <summary>
        /// While the button is down each move extends the stroke, which is shown in place of the
        /// previous one.
        /// </summary>
        private void Page_MouseMove(object sender, MouseEventArgs e)
        {
            if (_points == null)
                return;

            _points.Add(e.GetPosition(LayoutRoot));
            LayoutRoot.Children.Remove(_stroke);
            _stroke = Utils.CreatePathFromPoints(_points, "stroke");
            LayoutRoot.Children.Add(_stroke);
        }

        /// <summary>
        /// The stroke goes, and a polygon is made of it unless its points are a straight line; a
        /// click is a single point and counts as one.
        /// </summary>
        private void Page_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_points == null)
                return;

            LayoutRoot.Children.Remove(_stroke);
            _stroke = null;
            if (!Utils.IsStraightLine(_points))
                AddPolygon(new ucPolygon(_physicsSimulator, LayoutRoot, _points, "polygon" + _polygons.Count));
            _points = null;
        }

        /// <summary>
        /// Space toggles the debug view; a letter key drops that letter's outline as a polygon.
        /// </summary>
        private void Page_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                _debug = !_debug;
                foreach (ucPolygon polygon in _polygons)
                    polygon.SetDebug(_debug);
                return;
            }

            Path path = new ucAlphabet().GetPathByName("path" + e.Key);
            if (path == null)
                return;

            // Each letter starts near the top, at its own place along the page.
            path.SetValue(Canvas.LeftProperty, 10.0 + 30 * (e.Key - Key.A));
            path.SetValue(Canvas.TopProperty, 20.0);
            LayoutRoot.Children.Add(path);
            AddPolygon(new ucPolygon(_physicsSimulator, LayoutRoot, path, "letter" + e.Key));
        }

        private void AddPolygon(ucPolygon polygon)
        {
            polygon.SetDebug(_debug);
            _polygons.Add(polygon);
            LayoutRoot.Children.Add(polygon);
        }
    }
}
