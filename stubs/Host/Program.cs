// Stand-in for the Silverlight browser plug-in, and no more: it creates App, raises Startup, then
// reads one command a line from standard input (down/move/up X Y, key K, frames N, show) and
// raises the matching events on the root visual. At the end of input it raises Exit. An
// exception that App leaves unhandled is printed and ends the host with exit code 1.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

var app = new PolygonDemo.App();
Run(app.OnStartup);
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
        continue;
    Point At() => new Point(double.Parse(words[1], CultureInfo.InvariantCulture), double.Parse(words[2], CultureInfo.InvariantCulture));
    Run(() =>
    {
        switch (words[0])
        {
            case "down": app.RootVisual.OnMouseLeftButtonDown(At()); break;
            case "move": app.RootVisual.OnMouseMove(At()); break;
            case "up": app.RootVisual.OnMouseLeftButtonUp(At()); break;
            case "key": app.RootVisual.OnKeyDown(Enum.Parse<Key>(words[1])); break;
            case "frames": for (int i = int.Parse(words[1]); i > 0; i--) CompositionTarget.OnRendering(); break;
            case "show": Show(app.RootVisual, ""); break;
            default: Console.Error.WriteLine("unknown command: " + line); break;
        }
    });
}
Run(app.OnExit);

void Run(Action action)
{
    try
    {
        action();
    }
    catch (Exception exception)
    {
        if (!app.OnUnhandledException())
        {
            Console.Error.WriteLine(exception);
            Environment.Exit(1);
        }
    }
}

static void Show(UIElement element, string indent)
{
    var framework = (FrameworkElement)element;
    FormattableString text = $"{indent}{element.GetType().Name}{(framework.Name == null ? "" : " " + framework.Name)} at {element.GetValue(Canvas.LeftProperty):0.#},{element.GetValue(Canvas.TopProperty):0.#} size {framework.Width:0.#}x{framework.Height:0.#}{(element.Visibility == Visibility.Collapsed ? " Collapsed" : "")}";
    Console.WriteLine(text.ToString(CultureInfo.InvariantCulture));
    if (element is UserControl control && control.Content != null)
        Show(control.Content, indent + "  ");
    if (element is Canvas canvas)
        foreach (UIElement child in canvas.Children)
            Show(child, indent + "  ");
}
