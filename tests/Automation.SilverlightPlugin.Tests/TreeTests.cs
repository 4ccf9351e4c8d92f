/*
 * Builds a page with a button nested inside Grid, StackPanel and Border, a text box placed
 * directly on the page, and a check box in an open popup. It then starts a plugin session on the
 * page, sends CREATE_AVATAR and inspects the returned nodes.
 */
using System.Linq;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Xunit;

namespace Automation.SilverlightPlugin.Tests
{
    public class TreeTests
    {
        [Fact]
        public void TreeListsPageAndOpenPopupLeavingLayoutTypesOutButCountingThemInPaths()
        {
            Canvas page = Page.Root();
            Grid layout = Page.Place(page, new Grid(), 0, 0, 400, 300);
            StackPanel stack = new StackPanel();
            layout.Children.Add(stack);
            Border border = new Border();
            stack.Children.Add(border);
            border.Child = new Button { Name = "btnOk", Content = "OK", Width = 50, Height = 20 };
            Page.Place(page, new TextBox { Name = "txtName", Text = "Ada" }, 10, 320);

            Canvas popupRoot = new Canvas { Name = "popupRoot" };
            Page.Place(popupRoot, new CheckBox { Name = "chkPopup", IsChecked = true }, 5, 5);
            Popup popup = new Popup { Child = popupRoot, IsOpen = true };
            try
            {
                using (PluginSession session = PluginSession.Start(page))
                {
                    var nodes = Command.Objects(session.Send(Command.Of("CREATE_AVATAR")));

                    // Only the last dot-separated part of Class is compared, so
                    // namespace-qualified class names still match.
                    Assert.DoesNotContain(nodes, n => new[] { "Grid", "StackPanel", "Border" }.Contains(n["Class"].Split('.').Last()));
                    var button = nodes.Single(n => n["Name"] == "btnOk");
                    // The button's Path has five segments, so the hidden Grid, StackPanel and
                    // Border still each add a level.
                    Assert.Equal(("PushButton", "1|1|1|1|1", "OK"), (button["Role"], button["Path"], button["Content"]));
                    var text = nodes.Single(n => n["Name"] == "txtName");
                    Assert.Equal(("TextBox", "1|2", "Ada"), (text["Role"], text["Path"], text["Value"]));
                    var check = nodes.Single(n => n["Name"] == "chkPopup");
                    // The popup's check box gets a short path of its own rather than one under the
                    // page's paths.
                    Assert.Equal(("CheckBox", "1|1", "Checked"), (check["Role"], check["Path"], check["States"]));
                }
            }
            finally
            {
                // Closing the popup in finally keeps it from staying open after a failed
                // assertion.
                popup.IsOpen = false;
            }
        }
    }
}
