// Stand-in for Silverlight's System.Windows core types (the runtime that loads the plug-in into
// the browser page). Elements keep their place as Canvas.Left/Top relative to their visual
// parent and their size as Width/Height: there is no layout engine and no rendering.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Threading;

namespace System.Windows
{
    /// <summary>
    /// Imitates Silverlight's core types with no layout engine. Transforms and hit tests here work
    /// only from summed Canvas offsets and Width by Height boxes, taking no account of margins,
    /// alignment or render transforms as Silverlight's do.
    /// </summary>
    public struct Point
    {
        public Point(double x, double y) { X = x; Y = y; }
        public double X { get; set; }
        public double Y { get; set; }
    }

    public enum Visibility { Visible, Collapsed }

    public enum MessageBoxResult { None, OK, Cancel, Yes, No }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedEventArgs : EventArgs { }

    public sealed class PropertyPath
    {
        public PropertyPath(string path) { Path = path; }
        public string Path { get; private set; }
    }

    public static class MessageBox
    {
        /// <summary>
        /// Prints the text and answers OK at once, where Silverlight shows a modal box and waits
        /// for the user.
        /// </summary>
        public static MessageBoxResult Show(string messageText)
        {
            Console.WriteLine(messageText);
            return MessageBoxResult.OK;
        }
    }

    public class DependencyObject { }

    public class UIElement : DependencyObject
    {
        internal UIElement VisualParent;
        internal double Left;
        internal double Top;

        /// <summary>The element's visual children, in order; none unless a subclass shows some.</summary>
        internal virtual List<UIElement> VisualChildren() { return new List<UIElement>(); }

        internal T Adopt<T>(T child) where T : UIElement
        {
            if (child != null) child.VisualParent = this;
            return child;
        }

        /// <summary>Shows content as an element: an element stands for itself, anything else as the text of a TextBlock.</summary>
        internal UIElement Present(object content, ref TextBlock text, string memberPath = null)
        {
            if (content == null) return null;
            UIElement element = content as UIElement;
            if (element != null) return Adopt(element);
            if (text == null) text = Adopt(new TextBlock());
            object shown = string.IsNullOrEmpty(memberPath) ? content : content.GetType().GetProperty(memberPath).GetValue(content, null);
            text.Text = Convert.ToString(shown);
            return text;
        }

        internal UIElement VisualRoot()
        {
            UIElement root = this;
            while (root.VisualParent != null) root = root.VisualParent;
            return root;
        }

        /// <summary>Place in host coordinates: the Canvas offsets summed up to the visual root.</summary>
        internal Point HostPosition()
        {
            double x = 0, y = 0;
            for (UIElement e = this; e != null; e = e.VisualParent) { x += e.Left; y += e.Top; }
            return new Point(x, y);
        }

        public GeneralTransform TransformToVisual(UIElement visual)
        {
            Point from = HostPosition();
            Point to = visual == null ? new Point() : visual.HostPosition();
            return new OffsetTransform(from.X - to.X, from.Y - to.Y);
        }

        /// <summary>
        /// Empty in this stub; Silverlight runs a layout pass here.
        /// </summary>
        public void UpdateLayout() { }
    }

    public class FrameworkElement : UIElement
    {
        /// <summary>The items control that generated or holds this element as an item container, and its item.</summary>
        internal ItemsControl ItemsOwner;
        internal object Item;
        internal bool SelectedFlag;

        public FrameworkElement() { Width = double.NaN; Height = double.NaN; }

        public string Name { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        /// <summary>
        /// Taken from Width, or 0 when Width is unset; in Silverlight the actual size comes from
        /// layout, so an element with no Width can still have one.
        /// </summary>
        public double ActualWidth { get { return double.IsNaN(Width) ? 0 : Width; } }
        public double ActualHeight { get { return double.IsNaN(Height) ? 0 : Height; } }
    }

    public abstract class PresentationFrameworkCollection<T> : Collection<T> { }

    public class Window : DependencyObject { }

    public class Application
    {
        public Application() { Current = this; }

        public static Application Current { get; private set; }
        public UIElement RootVisual { get; set; }

        /// <summary>An application that runs in the browser has no main window.</summary>
        public Window MainWindow { get { return null; } }
    }

    public class Deployment : DependencyObject
    {
        private static readonly Deployment _current = new Deployment();
        private readonly Dispatcher _dispatcher = new Dispatcher();

        public static Deployment Current { get { return _current; } }
        public Dispatcher Dispatcher { get { return _dispatcher; } }
    }

    public class AssemblyPart : DependencyObject
    {
        public Assembly Load(Stream assemblyStream)
        {
            MemoryStream buffer = new MemoryStream();
            assemblyStream.CopyTo(buffer);
            return Assembly.Load(buffer.ToArray());
        }
    }
}

namespace System.Windows.Data
{
    public class Binding
    {
        public Binding(string path) { Path = new PropertyPath(path); }
        public PropertyPath Path { get; set; }
    }
}

namespace System.Windows.Threading
{
    using System.Collections.Concurrent;
    using System.Threading;

    /// <summary>Runs what it is given one at a time, in order, on a thread of its own.</summary>
    public class Dispatcher
    {
        private readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();

        internal Dispatcher()
        {
            // Actions run on this thread of their own, not on the thread that built the elements;
            // Silverlight's dispatcher runs them on the UI thread.
            Thread thread = new Thread(Run);
            thread.IsBackground = true;
            thread.Name = "Dispatcher";
            thread.Start();
        }

        private void Run()
        {
            foreach (Action action in _queue.GetConsumingEnumerable())
            {
                try { action(); }
                catch (Exception ex) { Console.Error.WriteLine(ex); }
            }
        }

        public DispatcherOperation BeginInvoke(Action a)
        {
            _queue.Add(a);
            return new DispatcherOperation();
        }
    }

    public sealed class DispatcherOperation { internal DispatcherOperation() { } }
}

namespace System.Windows.Input
{
    public static class FocusManager
    {
        internal static UIElement Focused;

        /// <summary>The control last given focus, while it is still on the page or in an open popup.</summary>
        public static object GetFocusedElement()
        {
            if (Focused == null) return null;
            UIElement root = Focused.VisualRoot();
            if (Application.Current != null && root == Application.Current.RootVisual) return Focused;
            foreach (Popup popup in Popup.Open)
                if (popup.Child == root) return Focused;
            return null;
        }
    }
}

namespace System.Windows.Media
{
    public abstract class GeneralTransform : DependencyObject
    {
        public abstract Point Transform(Point point);
    }

    internal sealed class OffsetTransform : GeneralTransform
    {
        private readonly double _x, _y;
        internal OffsetTransform(double x, double y) { _x = x; _y = y; }
        public override Point Transform(Point point) { return new Point(point.X + _x, point.Y + _y); }
    }

    public static class VisualTreeHelper
    {
        public static int GetChildrenCount(DependencyObject reference)
        {
            return Element(reference).VisualChildren().Count;
        }

        public static DependencyObject GetChild(DependencyObject reference, int childIndex)
        {
            return Element(reference).VisualChildren()[childIndex];
        }

        public static DependencyObject GetParent(DependencyObject reference)
        {
            return Element(reference).VisualParent;
        }

        public static IEnumerable<Popup> GetOpenPopups()
        {
            return new List<Popup>(Popup.Open);
        }

        /// <summary>The elements of subtree whose box holds the point, topmost (later and deeper) first.</summary>
        public static IEnumerable<UIElement> FindElementsInHostCoordinates(Point intersectingPoint, UIElement subtree)
        {
            if (subtree == null) throw new ArgumentNullException("subtree");
            List<UIElement> hits = new List<UIElement>();
            Collect(subtree, intersectingPoint, hits);
            hits.Reverse();
            return hits;
        }

        private static void Collect(UIElement element, Point point, List<UIElement> hits)
        {
            FrameworkElement framework = element as FrameworkElement;
            if (framework != null)
            {
                Point place = element.HostPosition();
                if (point.X >= place.X && point.X < place.X + framework.ActualWidth && point.Y >= place.Y && point.Y < place.Y + framework.ActualHeight)
                    hits.Add(element);
            }
            foreach (UIElement child in element.VisualChildren())
                Collect(child, point, hits);
        }

        private static UIElement Element(DependencyObject reference)
        {
            if (reference == null) throw new ArgumentNullException("reference");
            UIElement element = reference as UIElement;
            if (element == null) throw new InvalidOperationException("Reference is not a valid visual DependencyObject.");
            return element;
        }
    }
}
