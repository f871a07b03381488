// Stand-in for Silverlight's System.Windows assemblies, which do not exist off the browser
// plug-in: only the types and members that PolygonDemo calls, under Silverlight's names. Nothing
// is drawn. The internal On* methods let the host stand-in raise the plug-in's events.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Xml.Linq;

namespace System.Windows
{
    public record struct Point(double X, double Y);

    public record struct Rect(double X, double Y, double Width, double Height)
    {
        public Rect(Point point1, Point point2)
            : this(Math.Min(point1.X, point2.X), Math.Min(point1.Y, point2.Y), Math.Abs(point2.X - point1.X), Math.Abs(point2.Y - point1.Y)) { }
    }

    public enum Visibility { Visible, Collapsed }

    public sealed class DependencyProperty
    {
        internal readonly Type PropertyType;
        internal readonly object DefaultValue;

        internal DependencyProperty(Type propertyType, object defaultValue)
        {
            PropertyType = propertyType;
            DefaultValue = defaultValue;
        }
    }

    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> _values = new Dictionary<DependencyProperty, object>();

        public object GetValue(DependencyProperty dp) => _values.TryGetValue(dp, out object value) ? value : dp.DefaultValue;

        /// <summary>
        /// Any value is stored without a type check, whereas Silverlight throws ArgumentException
        /// when the value does not suit the property's type.
        /// </summary>
        public void SetValue(DependencyProperty dp, object value) => _values[dp] = value;
    }

    public class UIElement : DependencyObject
    {
        public Visibility Visibility { get; set; }
        public Transform RenderTransform { get; set; }
        public DependencyObject Parent { get; internal set; }

        public event EventHandler<MouseButtonEventArgs> MouseLeftButtonDown;
        public event EventHandler<MouseButtonEventArgs> MouseLeftButtonUp;
        public event EventHandler<MouseEventArgs> MouseMove;
        public event EventHandler<KeyEventArgs> KeyDown;

        /// <summary>
        /// Each event is raised on this element alone; unlike Silverlight's routed events, nothing
        /// bubbles up to the parents.
        /// </summary>
        internal void OnMouseLeftButtonDown(Point position) => MouseLeftButtonDown?.Invoke(this, new MouseButtonEventArgs(position));
        internal void OnMouseLeftButtonUp(Point position) => MouseLeftButtonUp?.Invoke(this, new MouseButtonEventArgs(position));
        internal void OnMouseMove(Point position) => MouseMove?.Invoke(this, new MouseEventArgs(position));
        internal void OnKeyDown(Key key) => KeyDown?.Invoke(this, new KeyEventArgs(key));

        /// <summary>
        /// Maps the element's own coordinates to the host's: its RenderTransform, then its
        /// Canvas.Left/Top offset, then the same for each element above it.
        /// </summary>
        internal Matrix3x2 ToHost()
        {
            Matrix3x2 matrix = (RenderTransform?.Value ?? Matrix3x2.Identity) * Matrix3x2.CreateTranslation(
                (float)Convert.ToDouble(GetValue(Canvas.LeftProperty)), (float)Convert.ToDouble(GetValue(Canvas.TopProperty)));
            return Parent is UIElement parent ? matrix * parent.ToHost() : matrix;
        }

        internal Point FromHost(Point hostPoint)
        {
            Matrix3x2.Invert(ToHost(), out Matrix3x2 inverse);
            Vector2 local = Vector2.Transform(new Vector2((float)hostPoint.X, (float)hostPoint.Y), inverse);
            return new Point(local.X, local.Y);
        }
    }

    public class FrameworkElement : UIElement
    {
        public static readonly DependencyProperty WidthProperty = new DependencyProperty(typeof(double), double.NaN);
        public static readonly DependencyProperty HeightProperty = new DependencyProperty(typeof(double), double.NaN);

        /// <summary>The x:Name scope of a loaded .xaml, kept by its root element.</summary>
        internal Dictionary<string, object> NameScope;

        public string Name { get; set; }
        public double Width { get => (double)GetValue(WidthProperty); set => SetValue(WidthProperty, value); }
        public double Height { get => (double)GetValue(HeightProperty); set => SetValue(HeightProperty, value); }

        /// <summary>Looks the name up in the name scope of the nearest element at or above this one that has one.</summary>
        public object FindName(string name)
        {
            for (FrameworkElement element = this; element != null; element = element.Parent as FrameworkElement)
                if (element.NameScope != null)
                    return element.NameScope.GetValueOrDefault(name);
            return null;
        }
    }

    public class StartupEventArgs : EventArgs { }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }

    public class Application
    {
        public event EventHandler<StartupEventArgs> Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public UIElement RootVisual { get; set; }

        internal void OnStartup() => Startup?.Invoke(this, new StartupEventArgs());
        internal void OnExit() => Exit?.Invoke(this, EventArgs.Empty);

        /// <summary>Returns whether a handler marked the exception handled.</summary>
        internal bool OnUnhandledException()
        {
            var args = new ApplicationUnhandledExceptionEventArgs();
            UnhandledException?.Invoke(this, args);
            return args.Handled;
        }

        /// <summary>
        /// Reads the .xaml that the URI names after "component/", embedded in the component's
        /// assembly, into the component: the root element is the component itself.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string file = resourceLocator.OriginalString;
            using Stream stream = component.GetType().Assembly.GetManifestResourceStream(file.Substring(file.IndexOf("component/") + 10));
            var scope = new Dictionary<string, object>();
            if (component is FrameworkElement element)
                element.NameScope = scope;
            Xaml.Fill(component, XElement.Load(stream), scope);
        }
    }

    internal static class Xaml
    {
        internal static void Fill(object target, XElement element, Dictionary<string, object> scope)
        {
            foreach (XAttribute attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name.LocalName != "Class"))
            {
                string name = attribute.Name.LocalName;
                if (name == "Name")
                {
                    scope[attribute.Value] = target;
                    if (target is FrameworkElement named)
                        named.Name = attribute.Value;
                }
                else if (name.Contains('.'))
                {
                    // An attached property such as Canvas.Left.
                    string[] parts = name.Split('.');
                    var dp = (DependencyProperty)FindType(parts[0]).GetField(parts[1] + "Property").GetValue(null);
                    ((DependencyObject)target).SetValue(dp, Parse(attribute.Value, dp.PropertyType));
                }
                else
                {
                    var property = target.GetType().GetProperty(name);
                    property.SetValue(target, Parse(attribute.Value, property.PropertyType));
                }
            }
            foreach (XElement child in element.Elements())
            {
                string name = child.Name.LocalName;
                if (name.Contains('.'))
                {
                    // A property element such as <Canvas.RenderTransform>; an empty one sets nothing.
                    foreach (XElement value in child.Elements())
                        target.GetType().GetProperty(name.Split('.')[1]).SetValue(target, Create(value, scope));
                    continue;
                }
                object content = Create(child, scope);
                switch (target)
                {
                    case Canvas canvas: canvas.Children.Add((UIElement)content); break;
                    case UserControl control: control.Content = (UIElement)content; break;
                    case TransformGroup group: group.Children.Add((Transform)content); break;
                }
            }
        }

        private static object Create(XElement element, Dictionary<string, object> scope)
        {
            object created = Activator.CreateInstance(FindType(element.Name.LocalName));
            Fill(created, element, scope);
            return created;
        }

        /// <summary>
        /// Names are matched by simple name among the public types of the assembly holding this
        /// code, ignoring the XML namespace, and no match throws from First. Silverlight resolves
        /// names through their xmlns mapping.
        /// </summary>
        private static Type FindType(string name) => typeof(Xaml).Assembly.GetTypes().First(t => t.IsPublic && t.Name == name);

        private static object Parse(string text, Type type)
        {
            if (type == typeof(double))
                return double.Parse(text, CultureInfo.InvariantCulture);
            if (type == typeof(int))
                return int.Parse(text, CultureInfo.InvariantCulture);
            if (type.IsEnum)
                return Enum.Parse(type, text);
            if (type == typeof(Brush))
                return new SolidColorBrush((Color)typeof(Colors).GetProperty(text).GetValue(null));
            if (type == typeof(Geometry))
                return ParsePathMarkup(text);
            return text;
        }

        /// <summary>Path markup of straight lines: M x,y L x,y ... Z, one figure for each M.</summary>
        private static PathGeometry ParsePathMarkup(string markup)
        {
            var geometry = new PathGeometry { Figures = new PathFigureCollection() };
            List<string> tokens = Regex.Matches(markup, @"[A-Za-z]|[-+]?[\d.]+").Select(m => m.Value).ToList();
            PathFigure figure = null;
            char command = 'M';
            for (int i = 0; i < tokens.Count;)
            {
                // Every command letter other than upper-case M, including Z, H, V, C and the
                // lower-case relative forms, is taken here as an absolute line command, which
                // Silverlight does not do. For example, "M 0,0 L 10,0 10,10 Z" gives one figure
                // from (0,0) with segments to (10,0) and (10,10). Z adds no closing segment, and
                // Contains closes each figure anyway.
                if (char.IsLetter(tokens[i][0]))
                {
                    command = tokens[i++][0];
                    continue;
                }
                var point = new Point(double.Parse(tokens[i++], CultureInfo.InvariantCulture), double.Parse(tokens[i++], CultureInfo.InvariantCulture));
                if (command == 'M')
                {
                    geometry.Figures.Add(figure = new PathFigure { StartPoint = point, Segments = new PathSegmentCollection() });
                    command = 'L';
                }
                else
                    figure.Segments.Add(new LineSegment { Point = point });
            }
            return geometry;
        }
    }
}

namespace System.Windows.Input
{
    /// <summary>
    /// Only Space and the letters exist here. Silverlight's Key has many more members and other
    /// numeric values, though A to Z run in sequence in both, which keeps e.Key - Key.A meaningful.
    /// </summary>
    public enum Key { Space, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

    public class KeyEventArgs : EventArgs
    {
        internal KeyEventArgs(Key key) { Key = key; }

        public Key Key { get; }
    }

    public class MouseEventArgs : EventArgs
    {
        private readonly Point _hostPosition;

        internal MouseEventArgs(Point hostPosition) { _hostPosition = hostPosition; }

        /// <summary>The pointer in the element's coordinates, or the host's for null.</summary>
        public Point GetPosition(UIElement relativeTo) => relativeTo == null ? _hostPosition : relativeTo.FromHost(_hostPosition);
    }

    public class MouseButtonEventArgs : MouseEventArgs
    {
        internal MouseButtonEventArgs(Point hostPosition) : base(hostPosition) { }
    }
}

// The project imports these namespaces but calls nothing in them.
namespace System.Windows.Ink { internal class StrokeCollection { } }
namespace System.Windows.Media.Animation { internal class Storyboard { } }
namespace System.Windows.Documents { internal class Run { } }
