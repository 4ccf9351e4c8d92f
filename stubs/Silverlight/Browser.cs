// Stand-in for Silverlight's bridge to the browser page (System.Windows.Browser): the window and
// the document are script objects whose properties are kept as set. A new page has what a
// browser gives, with the plug-in's <object> element in the body.
using System.Collections.Generic;

namespace System.Windows.Browser
{
    /// <summary>
    /// Imitates Silverlight's browser bridge. Unlike Silverlight, whose script objects read and
    /// write the live page, this stub keeps properties in a dictionary and builds a fixed page of
    /// html, body and one &lt;object&gt; element, so an unset property reads as null.
    /// </summary>
    public class ScriptObject
    {
        private readonly Dictionary<string, object> _properties = new Dictionary<string, object>();

        public object GetProperty(string name)
        {
            object value;
            return _properties.TryGetValue(name, out value) ? value : null;
        }

        /// <summary>Numbers are kept as doubles, as scripts give them.</summary>
        public void SetProperty(string name, object value)
        {
            if (value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint
                || value is long || value is ulong || value is float || value is decimal)
                value = Convert.ToDouble(value);
            _properties[name] = value;
        }

        public virtual object Invoke(string name, params object[] args)
        {
            throw new InvalidOperationException("The script object has no method " + name + ".");
        }
    }

    public class HtmlObject : ScriptObject { }

    public class HtmlElement : HtmlObject
    {
        internal readonly string TagName;
        internal readonly List<HtmlElement> Children = new List<HtmlElement>();

        internal HtmlElement(string tagName, HtmlElement parent)
        {
            TagName = tagName;
            Parent = parent;
            if (parent != null) parent.Children.Add(this);
        }

        public string Id { get { return Convert.ToString(GetProperty("id")); } }
        public HtmlElement Parent { get; private set; }
    }

    public sealed class ScriptObjectCollection
    {
        private readonly List<ScriptObject> _items;
        internal ScriptObjectCollection(List<ScriptObject> items) { _items = items; }

        public int Count { get { return _items.Count; } }
        public ScriptObject this[int index] { get { return _items[index]; } }
    }

    public sealed class HtmlDocument : HtmlObject
    {
        internal HtmlDocument()
        {
            DocumentElement = new HtmlElement("html", null);
            DocumentElement.SetProperty("scrollLeft", 0);
            DocumentElement.SetProperty("scrollTop", 0);
            Body = new HtmlElement("body", DocumentElement);
            Body.SetProperty("scrollLeft", 0);
            Body.SetProperty("scrollTop", 0);
            Body.SetProperty("offsetLeft", 0);
            Body.SetProperty("offsetTop", 0);
            HtmlElement plugin = new HtmlElement("object", Body);
            plugin.SetProperty("id", "silverlightControl");
            plugin.SetProperty("type", "application/x-silverlight-2");
            plugin.SetProperty("offsetLeft", 0);
            plugin.SetProperty("offsetTop", 0);
            plugin.SetProperty("offsetParent", Body);
        }

        public HtmlElement DocumentElement { get; private set; }
        public HtmlElement Body { get; private set; }

        public ScriptObjectCollection GetElementsByTagName(string tagName)
        {
            List<ScriptObject> found = new List<ScriptObject>();
            Find(DocumentElement, tagName, found);
            return new ScriptObjectCollection(found);
        }

        private static void Find(HtmlElement element, string tagName, List<ScriptObject> found)
        {
            if (string.Equals(element.TagName, tagName, StringComparison.OrdinalIgnoreCase)) found.Add(element);
            foreach (HtmlElement child in element.Children) Find(child, tagName, found);
        }
    }

    public sealed class HtmlWindow : HtmlObject
    {
        internal HtmlWindow()
        {
            SetProperty("pageXOffset", 0);
            SetProperty("pageYOffset", 0);
            SetProperty("innerWidth", 1024);
            SetProperty("innerHeight", 768);
        }

        /// <summary>scroll and scrollTo move the page to the given offsets.</summary>
        public override object Invoke(string name, params object[] args)
        {
            // Only scroll and scrollTo are handled here, by storing the page offsets; Silverlight
            // passes any name on to the window's script function of that name.
            if (name != "scroll" && name != "scrollTo") return base.Invoke(name, args);
            SetProperty("pageXOffset", Convert.ToDouble(args[0]));
            SetProperty("pageYOffset", Convert.ToDouble(args[1]));
            return null;
        }

        public HtmlWindow Navigate(Uri navigateToUri, string target)
        {
            // Instead of navigating the browser as Silverlight does, this stub only records the
            // address under location and prints it.
            SetProperty("location", navigateToUri.ToString());
            Console.WriteLine("Navigate: " + navigateToUri + (string.IsNullOrEmpty(target) ? string.Empty : " (" + target + ")"));
            return this;
        }
    }

    public static class HtmlPage
    {
        private static readonly HtmlWindow _window = new HtmlWindow();
        private static readonly HtmlDocument _document = new HtmlDocument();

        public static HtmlWindow Window { get { return _window; } }
        public static HtmlDocument Document { get { return _document; } }
    }
}

namespace System.Windows.Automation.Provider
{
    public interface IInvokeProvider
    {
        void Invoke();
    }
}

namespace System.Windows.Automation.Peers
{
    using System.Windows.Automation.Provider;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;

    public abstract class ButtonBaseAutomationPeer
    {
        private readonly ButtonBase _owner;
        protected ButtonBaseAutomationPeer(ButtonBase owner) { _owner = owner; }

        /// <summary>Invoking the peer raises the control's Click.</summary>
        internal void InvokeOwner() { _owner.RaiseClick(); }
    }

    public class ButtonAutomationPeer : ButtonBaseAutomationPeer, IInvokeProvider
    {
        public ButtonAutomationPeer(Button owner) : base(owner) { }
        void IInvokeProvider.Invoke() { InvokeOwner(); }
    }

    public class HyperlinkButtonAutomationPeer : ButtonBaseAutomationPeer, IInvokeProvider
    {
        public HyperlinkButtonAutomationPeer(HyperlinkButton owner) : base(owner) { }
        void IInvokeProvider.Invoke() { InvokeOwner(); }
    }
}
