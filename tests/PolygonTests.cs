/*
 * Checks polygon physics and layout, letter-outline lookup and path-to-point conversion on a few
 * fixed shapes. Each test builds its own simulator and canvas, so tests share no state, and the
 * polygon tests rely on the constructor placing the body and drawing the outline before any
 * update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Mathematics;
using PolygonDemo;
using Xunit;

/// <summary>The rules under the jobs: ucPolygon, SpriteBase, ucAlphabet and Utils.</summary>
public class PolygonTests
{
    /// <summary>
    /// A box 100 wide and 50 tall from (100,100) to (200,150), so its centre is (150,125) and its
    /// bounds are Rect(100,100,100,50).
    /// </summary>
    private static ucPolygon Rectangle() => new ucPolygon(new PhysicsSimulator(new Vector2(0, 200)), new Canvas(),
        new List<Point> { new Point(100, 100), new Point(200, 100), new Point(200, 150), new Point(100, 150) }, "rectangle");

    [Fact]
    public void BodyStartsAtTheShapesCentreAndUpdateMovesAndTurnsTheControl()
    {
        ucPolygon polygon = Rectangle();
        Assert.Equal((150f, 125f), (polygon.BodyObject.Position.X, polygon.BodyObject.Position.Y));

        // Setting the body by hand and calling Update shows the control follows it: Left and Top
        // take the body's X and Y, and pi/2 radians reads back as 90 degrees.
        polygon.BodyObject.Position = new Vector2(300, 400);
        polygon.BodyObject.Rotation = (float)Math.PI / 2;
        polygon.Update();

        Assert.Equal((300.0, 400.0), ((double)polygon.GetValue(Canvas.LeftProperty), (double)polygon.GetValue(Canvas.TopProperty)));
        Assert.Equal(90, polygon.RotationTransform.Angle, 3);
    }

    [Fact]
    public void BoundsAreTheDrawnBox()
    {
        Assert.Equal(new Rect(100, 100, 100, 50), Rectangle().GetBounds());
    }

    [Fact]
    public void ThinningDropsNearPointsButKeepsTheCornersAndTheLastPoint()
    {
        // A square from (100,100) to (200,200), drawn every 20 units with one point 2 after 160,
        // back through its top-left corner and on to (103,100).
        var points = new List<Point>();
        for (int x = 100; x <= 200; x += 20) points.Add(new Point(x, 100));
        points.Insert(4, new Point(162, 100));
        for (int y = 120; y <= 200; y += 20) points.Add(new Point(200, y));
        for (int x = 180; x >= 100; x -= 20) points.Add(new Point(x, 200));
        for (int y = 180; y >= 100; y -= 20) points.Add(new Point(100, y));
        points.Add(new Point(103, 100));

        var polygon = new ucPolygon(new PhysicsSimulator(new Vector2(0, 200)), new Canvas(), points, "square");

        // The outline is expected as one Path whose first figure holds line segments, with points
        // given relative to the square's centre (150,150).
        var figure = ((PathGeometry)polygon.RootCanvas.Children.OfType<Path>().Single().Data).Figures[0];
        var vertices = figure.Segments.Cast<LineSegment>().Select(s => s.Point).ToList();
        // Each expected vertex is a drawn point less (150,150): (100,100) gives (-50,-50), the
        // closing (103,100) gives (-47,-50), and of 160 and 162 only 162 stays, as (12,-50).
        Assert.Contains(new Point(-50, -50), vertices);
        Assert.Contains(new Point(-47, -50), vertices);
        Assert.Contains(new Point(-50, 50), vertices);
        Assert.Contains(new Point(12, -50), vertices);
        Assert.DoesNotContain(new Point(10, -50), vertices);
    }

    [Fact]
    public void AlphabetGivesItsPathsByNameAndNullForOthers()
    {
        var alphabet = new ucAlphabet();

        Assert.Equal("pathQ", alphabet.GetPathByName("pathQ").Name);
        // "path1" is not among the letter paths, so the lookup gives null.
        Assert.Null(alphabet.GetPathByName("path1"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void PathInAScaledContainerGivesTheSameOutline(bool grouped)
    {
        var scale = new ScaleTransform { ScaleX = 2, ScaleY = 2 };
        var container = new Canvas { RenderTransform = grouped ? new TransformGroup { Children = { scale } } : scale };
        Path u = new ucAlphabet().GetPathByName("pathU");
        u.SetValue(Canvas.LeftProperty, 10.0);
        u.SetValue(Canvas.TopProperty, 20.0);
        container.Children.Add(u);

        // The points come out in the container's unscaled units, offset by the path's Left and
        // Top, whether the scale stands alone or sits in a group: the cavity floor is at 20+32=52
        // and runs from 10+8=18 to 10+22=32.
        List<Point> points = Utils.GetPointsForPath(container, u);

        // The floor of the U's cavity lies 32 below its top, between 8 and 22 across.
        Assert.Contains(points, p => p.Y == 52 && p.X > 18 && p.X < 32);
        Assert.InRange(points.Max(p => p.X) - points.Min(p => p.X), 29, 30);
    }
}
