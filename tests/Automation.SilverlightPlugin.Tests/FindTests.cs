/*
 * Drives the plug-in's object-finding commands against small Canvas pages: DETECT_OBJECT_NODE by a
 * click point, SEARCH_OBJECT by role, name, path and point, GET_SEARCHED_OBJECT, and a
 * TYPE_MAPPING that changes the role a class reports. Each test builds its page, opens a
 * PluginSession on it and reads the reply XML through Command.Objects. Two tests change state that
 * outlives their session: the plug-in element's offsets and the browser's scroll position. Each
 * puts that state back in a finally block, so later tests see the plug-in at the window's top
 * left.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Xml.Linq;
using Xunit;

namespace Automation.SilverlightPlugin.Tests
{
    /// <summary>
    /// Its tree role is Client until a TYPE_MAPPING entry names its full type name.
    /// </summary>
    public class FancyButton : ContentControl { }

    public class FindTests
    {
        /// <summary>
        /// A search that finds nothing answers with this node of three empty PluginObject elements.
        /// </summary>
        private const string NoObject = "<PluginObjectNode><PluginObject></PluginObject><PluginObject></PluginObject><PluginObject></PluginObject></PluginObjectNode>";

        /// <summary>
        /// ClickX and ClickY are browser-window pixels, so callers add the plug-in element's
        /// offsetLeft and offsetTop to page positions.
        /// </summary>
        private static string Detect(PluginSession session, int x, int y)
        {
            return session.Send(Command.Of("DETECT_OBJECT_NODE", Command.Props("ClickX", x.ToString(), "ClickY", y.ToString())));
        }

        [Fact]
        public void DetectReturnsControlUnderPointWithParentItemAndItemTexts()
        {
            Canvas page = Page.Root();
            Canvas panel = Page.Place(page, new Canvas { Name = "pnlForm" }, 10, 10, 500, 300);
            Page.Place(panel, new Button { Name = "btnOk", Content = "OK" }, 20, 30, 80, 24);
            // Offsets add up: the button's left edge is at 10 + 20 = 30 in the page, and at 130 in
            // the window once the plug-in sits at x 100.
            ListBox list = Page.Place(panel, new ListBox { Name = "lstNames" }, 200, 30, 120, 60);
            foreach (string name in new[] { "Alpha", "Beta", "Gamma" })
            {
                ListBoxItem item = new ListBoxItem { Content = name, Width = 120, Height = 20 };
                // Items are 20 high and stacked at tops 0, 20 and 40, so a point 25 below the
                // list's top falls on Beta.
                Canvas.SetTop(item, 20 * list.Items.Count);
                list.Items.Add(item);
            }
            // The plug-in's object element in the host page is moved here, so replies must add
            // this offset to page coordinates.
            ScriptObject plugin = HtmlPage.Document.GetElementsByTagName("object")[0];
            plugin.SetProperty("offsetLeft", 100);
            plugin.SetProperty("offsetTop", 50);
            try
            {
                using (PluginSession session = PluginSession.Start(page))
                {
                    // Click points are in the browser window: the plug-in sits at (100, 50).
                    var button = Command.Objects(Detect(session, 100 + 10 + 20 + 5, 50 + 10 + 30 + 5));
                    // Point (135, 95) lies 5 pixels inside the button's corner, and Left and Top
                    // come back in window coordinates: 100 + 10 + 20 = 130 and 50 + 10 + 30 = 90.
                    Assert.Equal(("btnOk", "PushButton", "130", "90", "80", "24"),
                        (button[0]["Name"], button[0]["Role"], button[0]["Left"], button[0]["Top"], button[0]["Width"], button[0]["Height"]));
                    // The parent reported is the page root LayoutRoot, not the pnlForm canvas
                    // between them.
                    Assert.Equal("LayoutRoot", button[1]["Name"]);

                    string reply = Detect(session, 100 + 10 + 200 + 5, 50 + 10 + 30 + 25);
                    var listNode = Command.Objects(reply);
                    Assert.Equal(("lstNames", "ListView", "LayoutRoot"), (listNode[0]["Name"], listNode[0]["Role"], listNode[1]["Name"]));
                    // The third object is the item under the point: y 115 - 50 - 10 - 30 = 25 lies
                    // inside Beta's band of 20 to 40.
                    Assert.Equal(("ListItem", "Beta"), (listNode[2]["Role"], listNode[2]["Content"]));
                    // The Item elements list every item of the list, not just the one hit.
                    Assert.Equal(new[] { "Alpha", "Beta", "Gamma" }, XElement.Parse(reply).Descendants("Item").Select(i => (string)i.Attribute("Name")));

                    // (800, 550) is page point (700, 500), outside the panel, which ends at (510,
                    // 310), yet inside the 800 by 600 root; the reply holds one empty
                    // PluginObject.
                    Assert.Equal("<PluginObjectNode><PluginObject></PluginObject></PluginObjectNode>", Detect(session, 100 + 700, 50 + 500));
                }
            }
            finally
            {
                // The element is shared by all tests, and TypeMappingGives... detects at (15, 15)
                // with no offset added.
                plugin.SetProperty("offsetLeft", 0);
                plugin.SetProperty("offsetTop", 0);
            }
        }

        [Fact]
        public void SearchFindsByPathNameWildcardLocationPopupFirstAndMissesAfterPlayWaitOrOnePass()
        {
            Canvas page = Page.Root();
            Page.Place(page, new TextBox { Name = "txtFirst", Text = "first" }, 10, 10);
            Page.Place(page, new TextBox { Name = "txtSecond", Text = "second" }, 10, 100);
            using (PluginSession session = PluginSession.Start(page))
            {
                // Only the first object's Name is compared.
                Func<string, string> found = reply => Command.Objects(reply)[0]["Name"];

                // 1|2 is txtSecond's real path, the second child of the root; the next lines send
                // wrong paths and still find it by name.
                Assert.Equal("txtSecond", found(session.Send(Command.Search("TextBox", "txtSecond", "1|2"))));
                Assert.Equal("txtSecond", found(session.Send(Command.Search("TextBox", "txtSecond", "1|9"))));
                // Path 1|1 points at txtFirst, yet the wildcard name decides.
                Assert.Equal("txtSecond", found(session.Send(Command.Search("TextBox", "txt*cond", "1|1"))));
                // Without a name, the control under the recorded point is taken before a full scan.
                Assert.Equal("txtSecond", found(session.Send(Command.Search("TextBox", null, "1|9", x: "15", y: "105"))));

                Canvas popupRoot = new Canvas();
                // This control has the same name as the page's txtSecond but a different text, so
                // Value shows which of the two was found.
                Page.Place(popupRoot, new TextBox { Name = "txtSecond", Text = "in popup" }, 5, 5);
                Popup popup = new Popup { Child = popupRoot, IsOpen = true };
                try
                {
                    // The popup's control is returned even though 1|2 is the exact path of the one
                    // on the page.
                    Assert.Equal("in popup", Command.Objects(session.Send(Command.Search("TextBox", "txtSecond", "1|2")))[0]["Value"]);
                }
                finally
                {
                    popup.IsOpen = false;
                }

                Stopwatch watch = Stopwatch.StartNew();
                // With PlayWait 1, a miss takes at least a second before the empty reply comes.
                Assert.Equal(NoObject, session.Send(Command.Search("TextBox", "txtMissing", "1|2")));
                Assert.True(watch.Elapsed >= TimeSpan.FromSeconds(1));
                // Without a PlayWait, a miss is answered after one pass.
                Assert.Equal(NoObject, session.Send(Command.Search("TextBox", "txtMissing", "1|2", null)));
            }
        }

        [Fact]
        public void SearchScrollsBrowserToControlOutsideWindowAndGetSearchedObjectDescribesIt()
        {
            Canvas page = Page.Root();
            // Top 1500 lies far below the 600-pixel root and the browser window.
            Page.Place(page, new TextBox { Name = "txtFar", Text = "far" }, 20, 1500);
            try
            {
                using (PluginSession session = PluginSession.Start(page))
                {
                    var found = Command.Objects(session.Send(Command.Search("TextBox", "txtFar", "1|1")));
                    // The search scrolled the window down by the control's page top, which is why
                    // its reported Top is 0.
                    Assert.Equal(1500.0, HtmlPage.Window.GetProperty("pageYOffset"));
                    Assert.Equal(0.0, HtmlPage.Window.GetProperty("pageXOffset"));
                    Assert.Equal(("txtFar", "0"), (found[0]["Name"], found[0]["Top"]));

                    // GET_SEARCHED_OBJECT carries no props and describes the control the last
                    // search found.
                    var searched = Command.Objects(session.Send(Command.Of("GET_SEARCHED_OBJECT")));
                    Assert.Equal(("txtFar", "far", "TextBox"), (searched[0]["Name"], searched[0]["Value"], searched[0]["Role"]));
                }
            }
            finally
            {
                // Scrolling back keeps this offset out of later tests' window coordinates.
                HtmlPage.Window.Invoke("scroll", 0, 0);
            }
        }

        [Fact]
        public void TypeMappingGivesCustomClassItsRoleInTreeAndDetection()
        {
            Canvas page = Page.Root();
            Page.Place(page, new FancyButton { Name = "btnFancy", Content = "Go" }, 10, 10, 80, 24);
            using (PluginSession session = PluginSession.Start(page))
            {
                // CREATE_AVATAR answers with the whole object tree, and the btnFancy node's Role
                // is read from it.
                Func<string> treeRole = () => Command.Objects(session.Send(Command.Of("CREATE_AVATAR"))).Single(n => n["Name"] == "btnFancy")["Role"];
                Assert.Equal("Client", treeRole());
                try
                {
                    // This uses Post, not Send, because TYPE_MAPPING gets no reply, and Post's
                    // one-second pause keeps it a separate receive.
                    session.Post(Command.Of("TYPE_MAPPING", "<Object type='PushButton' class='" + typeof(FancyButton).FullName + "'/>"));
                    Assert.Equal("PushButton", treeRole());
                    // With the offsets back at 0, point (15, 15) is 5 pixels inside btnFancy at
                    // (10, 10).
                    var detected = Command.Objects(Detect(session, 15, 15));
                    Assert.Equal(("btnFancy", "PushButton"), (detected[0]["Name"], detected[0]["Role"]));
                }
                finally
                {
                    // A TYPE_MAPPING with no Object entries is posted even when the checks above
                    // fail.
                    session.Post(Command.Of("TYPE_MAPPING"));
                }
            }
        }
    }
}
