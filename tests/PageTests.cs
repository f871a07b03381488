/*
 * Runs the app through its Startup handler and then through the page's own mouse, key and frame
 * raisers, checking what ends up on the LayoutRoot canvas. Each test builds a fresh App and Page.
 * The Rendering event is static, so one frame reaches every page that has subscribed to it.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using PolygonDemo;
using Xunit;

// Every page steps on the one static Rendering event, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The jobs, driven through the page's events as the host raises them.</summary>
public class PageTests
{
    private readonly Page _page;
    private readonly Canvas _layoutRoot;

    public PageTests()
    {
        var app = new App();
        app.OnStartup();
        _page = (Page)app.RootVisual;
        _layoutRoot = (Canvas)_page.Content;
    }

    /// <summary>
    /// Takes x,y pairs. The first pair is the press, each later pair is a move, and the release
    /// repeats the last pair, so a single pair is a click with no move.
    /// </summary>
    private void Drag(params double[] xy)
    {
        _page.OnMouseLeftButtonDown(new Point(xy[0], xy[1]));
        for (int i = 2; i < xy.Length; i += 2)
            _page.OnMouseMove(new Point(xy[i], xy[i + 1]));
        _page.OnMouseLeftButtonUp(new Point(xy[xy.Length - 2], xy[xy.Length - 1]));
    }

    /// <summary>
    /// Counts only polygons placed directly on LayoutRoot, which is where AddPolygon puts each one.
    /// </summary>
    private ucPolygon[] Polygons => _layoutRoot.Children.OfType<ucPolygon>().ToArray();

    [Fact]
    public void DrawnShapeShowsItsStrokeThenBecomesAPolygonAtItsCentre()
    {
        _page.OnMouseLeftButtonDown(new Point(100, 100));
        _page.OnMouseMove(new Point(200, 100));
        _page.OnMouseMove(new Point(200, 150));
        Assert.Single(_layoutRoot.Children.OfType<Path>());

        _page.OnMouseMove(new Point(100, 150));
        _page.OnMouseLeftButtonUp(new Point(100, 150));

        Assert.Empty(_layoutRoot.Children.OfType<Path>());
        ucPolygon polygon = Assert.Single(Polygons);
        // The stroke spans x 100 to 200 and y 100 to 150, so the polygon is 100 by 50 and its
        // Left/Top is the centre, (150, 125).
        Assert.Equal((100.0, 50.0), (polygon.Width, polygon.Height));
        Assert.Equal((150.0, 125.0), ((double)polygon.GetValue(Canvas.LeftProperty), (double)polygon.GetValue(Canvas.TopProperty)));
    }

    [Fact]
    public void FramesMakeAPolygonFall()
    {
        Drag(100, 100, 200, 100, 200, 150, 100, 150);

        // With gravity 200 and steps of 1/60 s, the velocity reaches 200*30/60 = 100 after 30
        // frames, and the drop is 200*(1+2+...+30)/3600 ≈ 25.8. Gravity has no X part, so Left
        // stays 150 while Top passes 140 from 125.
        for (int i = 0; i < 30; i++)
            CompositionTarget.OnRendering();

        Assert.Equal(150.0, (double)Polygons[0].GetValue(Canvas.LeftProperty));
        Assert.True((double)Polygons[0].GetValue(Canvas.TopProperty) > 140);
    }

    [Fact]
    public void ClicksAndStraightStrokesMakeNothing()
    {
        // A click, a horizontal stroke and a vertical stroke all count as straight lines, so
        // neither a polygon nor a leftover stroke Path remains.
        Drag(300, 300);
        Drag(300, 300, 400, 300);
        Drag(300, 300, 300, 400);

        Assert.Empty(_layoutRoot.Children);
    }

    [Fact]
    public void LetterKeyMakesAPolygonFromTheLettersOutline()
    {
        _page.OnKeyDown(Key.W);

        ucPolygon polygon = Assert.Single(Polygons);
        Assert.NotNull(polygon.BodyObject);
        Assert.Equal("pathW", Assert.Single(polygon.RootCanvas.Children.OfType<Path>()).Name);
        Assert.InRange(polygon.Width, 34, 36);
        Assert.InRange(polygon.Height, 38, 40);
    }

    [Fact]
    public void SpaceTogglesTheDebugViewOfEveryPolygonAndNewOnesFollowIt()
    {
        Drag(100, 100, 200, 100, 200, 150);
        _page.OnKeyDown(Key.Space);
        // This polygon is made after the toggle, so it takes the debug state through AddPolygon.
        Drag(300, 100, 400, 100, 400, 150);

        Assert.All(Polygons, p => Assert.Equal(Visibility.Visible, ((UIElement)p.RootCanvas.FindName("ellipseCenter")).Visibility));
        _page.OnKeyDown(Key.Space);
        Assert.All(Polygons, p => Assert.Equal(Visibility.Collapsed, ((UIElement)p.RootCanvas.FindName("rectoutline")).Visibility));
    }
}
