// Stand-in for the Silverlight runtime and its browser plug-in, which no registry serves: it holds
// only what src/*.cs and the start use, draws nothing, and prints the page's text and points.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Xml.Linq;
using static System.FormattableString;

namespace System.Windows
{
    public struct Point { public double X, Y; }
    public delegate void StartupEventHandler(object sender, StartupEventArgs e);
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);
    public class StartupEventArgs : EventArgs { }
    public class RoutedEventArgs : EventArgs { }
    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; set; }
        public bool Handled { get; set; }
    }

    public class Deployment
    {
        public static Deployment Current { get; } = new Deployment();
        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }

    public class Application
    {
        public event StartupEventHandler Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;
        public UserControl RootVisual { get; set; }

        // Reads the embedded XAML that the uri names: makes each element, registers its x:Name,
        // joins each event attribute to the component's method and sets each string property.
        public static void LoadComponent(object component, Uri uri)
        {
            var name = uri.OriginalString.Split("component/")[1];
            var root = XDocument.Load(component.GetType().Assembly.GetManifestResourceStream(name)).Root;
            foreach (var e in root.DescendantsAndSelf())
            {
                var item = e == root ? component : Activator.CreateInstance(
                    typeof(Application).Assembly.GetTypes().First(t => t.Name == e.Name.LocalName));
                var type = item.GetType();
                foreach (var a in e.Attributes())
                {
                    var key = a.Name.LocalName;
                    var ev = type.GetEvent(key);
                    var property = type.GetProperty(key);
                    if (key == "Name")
                        ((UserControl)component).Names[a.Value] = item;
                    else if (ev != null)
                        ev.AddEventHandler(item, Delegate.CreateDelegate(ev.EventHandlerType, component, a.Value));
                    else if (property?.PropertyType == typeof(string))
                        property.SetValue(item, a.Value);
                }
            }
        }

        // The plug-in's part: runs one piece of work, hands what it throws to UnhandledException
        // (rethrown unless handled), then runs what was queued on the dispatcher.
        public void Run(Action work)
        {
            try { work(); }
            catch (Exception x)
            {
                var args = new ApplicationUnhandledExceptionEventArgs { ExceptionObject = x };
                UnhandledException?.Invoke(this, args);
                if (!args.Handled) throw;
            }
            var queue = Deployment.Current.Dispatcher.Queue;
            while (queue.Count > 0) queue.Dequeue()();
        }

        public void Start() => Run(() => Startup?.Invoke(this, new StartupEventArgs()));

        public bool Click(string name)
        {
            if (RootVisual?.FindName(name) is not Button button) return false;
            Run(button.OnClick);
            return true;
        }

        // The start: one click a line naming a button, the page printed after each.
        public static void Main()
        {
            var app = new SilverlightApplication1.App();
            app.Start();
            app.Show();
            for (string line; (line = Console.ReadLine()) != null;)
                if (app.Click(line)) app.Show();
                else Console.WriteLine($"no button named '{line}'");
            app.Exit?.Invoke(app, EventArgs.Empty);
        }

        private void Show()
        {
            foreach (var (name, item) in RootVisual?.Names ?? [])
                if (item is TextBlock text) Console.WriteLine($"{name}: {text.Text}");
                else if (item is Polyline line)
                    Console.WriteLine(name + ":" + string.Concat(line.Points.Select(p => Invariant($" {p.X:0.#},{p.Y:0.#}"))));
        }
    }
}

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        internal Queue<Action> Queue { get; } = new Queue<Action>();
        public void BeginInvoke(Action work) => Queue.Enqueue(work);
    }
}

namespace System.Windows.Controls
{
    public class UserControl
    {
        internal Dictionary<string, object> Names { get; } = new Dictionary<string, object>();
        public object FindName(string name) => Names.GetValueOrDefault(name);
    }
    public class Grid { }
    public class Canvas { }
    public class TextBlock { public string Text { get; set; } }
    public class Button
    {
        public event RoutedEventHandler Click;
        internal void OnClick() => Click?.Invoke(this, new RoutedEventArgs());
    }
}

namespace System.Windows.Shapes
{
    public class Polyline { public List<Point> Points { get; } = new List<Point>(); }
}

namespace System.Windows.Browser
{
    public static class HtmlPage { public static HtmlWindow Window { get; } = new HtmlWindow(); }
    // The browser's window is not here: a script goes to standard error.
    public class HtmlWindow
    {
        public object Eval(string code)
        {
            Console.Error.WriteLine(code);
            return null;
        }
    }
}
