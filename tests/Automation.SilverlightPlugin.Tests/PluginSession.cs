using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using Automation.SilverlightPlugin;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Automation.SilverlightPlugin.Tests
{
    /// <summary>
    /// Plays the test tool's service on 127.0.0.1:4530: the page is given to a new application, the
    /// plug-in is started as a host starts it, and commands go over the connection it opens.
    /// </summary>
    internal sealed class PluginSession : IDisposable
    {
        private static readonly string[] Ends = { "</AAOABResult>", "</PluginObjectNode>", "</PluginObjectTree>" };
        private readonly TcpClient _client;
        private readonly NetworkStream _stream;
        private readonly StringBuilder _received = new StringBuilder();

        private PluginSession(TcpClient client)
        {
            _client = client;
            _stream = client.GetStream();
        }

        /// <summary>Starts the plug-in on the page; firstCommand, if given, is sent the moment the connection opens.</summary>
        public static PluginSession Open(UIElement page, string firstCommand = null)
        {
            new Application().RootVisual = page;
            TcpListener listener = new TcpListener(IPAddress.Loopback, 4530);
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            try
            {
                InjectPlugin.InitializeClientSocket();
                Task<TcpClient> accept = listener.AcceptTcpClientAsync();
                Assert.True(accept.Wait(TimeSpan.FromSeconds(10)), "the plug-in did not connect");
                PluginSession session = new PluginSession(accept.Result);
                if (firstCommand != null) session.Write(firstCommand);
                return session;
            }
            finally
            {
                listener.Stop();
            }
        }

        /// <summary>Starts the plug-in on the page and takes its registration.</summary>
        public static PluginSession Start(UIElement page)
        {
            PluginSession session = Open(page);
            Assert.Equal("Configuration:Service;SilverLight;", session.Next());
            return session;
        }

        public void Write(string message)
        {
            byte[] data = Encoding.UTF8.GetBytes(message);
            _stream.Write(data, 0, data.Length);
        }

        /// <summary>
        /// Sends a message that gets no reply. Each receive is one message to the plug-in, so the
        /// next one waits until this one has surely been taken on its own.
        /// </summary>
        public void Post(string message)
        {
            Write(message);
            System.Threading.Thread.Sleep(1000);
        }

        public string Send(string command)
        {
            Write(command);
            return Reply();
        }

        /// <summary>The next whole message, which must come.</summary>
        public string Reply()
        {
            string reply = Next();
            Assert.True(reply != null, "no reply came; received so far: [" + _received + "]");
            return reply;
        }

        /// <summary>The next whole message from the plug-in, or null when none comes in time.</summary>
        public string Next(int timeoutSeconds = 20)
        {
            DateTime until = DateTime.Now.AddSeconds(timeoutSeconds);
            byte[] buffer = new byte[65536];
            while (true)
            {
                string message = Take();
                if (message != null) return message;
                int wait = (int)(until - DateTime.Now).TotalMilliseconds;
                if (wait <= 0) return null;
                _client.ReceiveTimeout = wait;
                try
                {
                    int read = _stream.Read(buffer, 0, buffer.Length);
                    if (read == 0) return null;
                    _received.Append(Encoding.UTF8.GetString(buffer, 0, read));
                }
                catch (System.IO.IOException)
                {
                    return null;
                }
            }
        }

        private string Take()
        {
            string text = _received.ToString();
            int length = 0;
            foreach (string plain in new[] { "Configuration:Service;SilverLight;", "PING:WORKING" })
                if (text.StartsWith(plain)) length = plain.Length;
            if (text.StartsWith("<"))
                foreach (string end in Ends)
                {
                    string start = "<" + end.Substring(2, end.Length - 3);
                    int at = text.IndexOf(end);
                    if (text.StartsWith(start) && at >= 0) length = at + end.Length;
                }
            if (length == 0) return null;
            _received.Remove(0, length);
            return text.Substring(0, length);
        }

        public void Dispose()
        {
            _client.Dispose();
        }
    }

    /// <summary>Each control goes straight under the page root, so the n-th one added has the path 1|n.</summary>
    internal sealed class Bench : IDisposable
    {
        private readonly Canvas _page = Page.Root();
        private readonly Dictionary<string, (string Role, string Path)> _controls = new Dictionary<string, (string, string)>();
        private PluginSession _session;

        public T Add<T>(string role, T control) where T : FrameworkElement
        {
            Page.Place(_page, control, 10, 10 + 30 * _controls.Count);
            _controls[control.Name] = (role, "1|" + (_controls.Count + 1));
            return control;
        }

        /// <summary>A control that is not on the page but elsewhere, at the given path.</summary>
        public void Known(string role, FrameworkElement control, string path)
        {
            _controls[control.Name] = (role, path);
        }

        public (bool Result, string Error, List<string> Values) Play(string name, string action, string value1 = null, string value2 = null)
        {
            return Command.Result(Send(name, action, value1, value2));
        }

        /// <summary>The values of the reply, joined by "|".</summary>
        public string Get(string name, string action, string value1 = null, string value2 = null)
        {
            return string.Join("|", Play(name, action, value1, value2).Values);
        }

        /// <summary>Result and Error of the reply.</summary>
        public (bool, string) Outcome(string name, string action, string value1 = null)
        {
            var reply = Play(name, action, value1);
            return (reply.Result, reply.Error);
        }

        public string Send(string name, string action, string value1 = null, string value2 = null)
        {
            if (_session == null) _session = PluginSession.Start(_page);
            var control = _controls[name];
            return _session.Send(Command.Play(control.Role, name, control.Path, action, value1, value2));
        }

        public string Search(string name)
        {
            if (_session == null) _session = PluginSession.Start(_page);
            var control = _controls[name];
            return _session.Send(Command.Search(control.Role, name, control.Path));
        }

        public void Dispose()
        {
            if (_session != null) _session.Dispose();
        }
    }


    internal static class Page
    {
        public static T Place<T>(Panel parent, T element, double left, double top, double width = 100, double height = 20) where T : FrameworkElement
        {
            Canvas.SetLeft(element, left);
            Canvas.SetTop(element, top);
            element.Width = width;
            element.Height = height;
            parent.Children.Add(element);
            return element;
        }

        /// <summary>Docs (expanded: a.txt, b.txt) then Music (collapsed: song.mp3): a.txt is 2, b.txt 3, Music 4.</summary>
        public static T Tree<T>(T tree, System.Func<string, TreeViewItem> node) where T : TreeView
        {
            TreeViewItem docs = node("Docs");
            docs.IsExpanded = true;
            docs.Items.Add(node("a.txt"));
            docs.Items.Add(node("b.txt"));
            tree.Items.Add(docs);
            TreeViewItem music = node("Music");
            music.Items.Add(node("song.mp3"));
            tree.Items.Add(music);
            return tree;
        }

        public static Canvas Root()
        {
            return new Canvas { Name = "LayoutRoot", Width = 800, Height = 600 };
        }
    }

    /// <summary>Builds commands the way the test tool sends them, and reads the replies.</summary>
    internal static class Command
    {
        public static string Props(params string[] nameValues)
        {
            StringBuilder props = new StringBuilder();
            for (int i = 0; i + 1 < nameValues.Length; i += 2)
                if (nameValues[i + 1] != null)
                    props.Append("<Prop Nam='" + nameValues[i] + "' Val='" + nameValues[i + 1] + "'/>");
            return props.ToString();
        }

        public static string Of(string type, string props = "")
        {
            return "<PluginCommand Typ='" + type + "'>" + props + "</PluginCommand>";
        }

        public static string Play(string role, string name, string path, string action, string value1 = null, string value2 = null)
        {
            return Of("PLAY_OBJECT_ACTION", Props("Role", role, "Name", name, "Path", path, "PlayWait", "1",
                "ActionToPlay", action, "PlayValue1", value1, "PlayValue2", value2));
        }

        public static string Search(string role, string name, string path, string wait = "1", string x = null, string y = null)
        {
            return Of("SEARCH_OBJECT", Props("Role", role, "Name", name, "Path", path, "PlayWait", wait, "X", x, "Y", y));
        }

        /// <summary>Result, Error and the values of an AAOABResult reply.</summary>
        public static (bool Result, string Error, List<string> Values) Result(string reply)
        {
            XElement root = XElement.Parse(reply);
            return ((string)root.Attribute("Result") == "True", (string)root.Attribute("Error"),
                root.Descendants("Val").Select(v => v.Value).ToList());
        }

        /// <summary>The table of an ExtractToCSV reply, row by row.</summary>
        public static List<List<string>> Table(string reply)
        {
            return XElement.Parse(reply).Element("Table").Elements("Row").Select(r => r.Elements().Select(c => c.Value).ToList()).ToList();
        }

        /// <summary>The Prop values of each PluginObject (or, in a tree, of each node), in order.</summary>
        public static List<Dictionary<string, string>> Objects(string reply)
        {
            return XElement.Parse(reply).DescendantsAndSelf().Where(e => e.Name == "PluginObject" || e.Name == "RootNode" || e.Name == "Chld")
                .Select(o => o.Elements("Prop").GroupBy(p => (string)p.Attribute("Nam")).ToDictionary(g => g.Key, g => (string)g.First().Attribute("Val")))
                .ToList();
        }
    }
}
