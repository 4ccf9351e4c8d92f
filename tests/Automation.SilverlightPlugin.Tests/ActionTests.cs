/*
 * Checks the plug-in's actions against live Silverlight controls. Each test adds controls to a
 * Bench under a role name such as "TextBox" or "Table", then plays actions on them by control
 * name. It then checks the reported outcome (Result and Values from Play, a single string from
 * Get, or the success-and-reason pair from Outcome) and the controls' own state afterwards. Person
 * supplies the grid's records, and Item builds list items that carry their own names. Every Bench
 * lives only inside its test's using block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Xunit;

namespace Automation.SilverlightPlugin.Tests
{
    /// <summary>
    /// Record for the grid test: Name and Age go to text columns and Active to a check-box column,
    /// so a false Active appears as an "Unchecked" cell that SetCellByText can find.
    /// </summary>
    public class Person
    {
        public string Name { get; set; }
        public int Age { get; set; }
        public bool Active { get; set; }
    }

    public class ActionTests
    {
        /// <summary>
        /// Wraps the text in a named ListBoxItem, so actions that report item names (ItemName,
        /// GetChildrenName, GetItemObject) get "itemAlpha" and the like, while the text is still
        /// the item's content.
        /// </summary>
        private static ListBoxItem Item(string name, string text)
        {
            return new ListBoxItem { Name = name, Content = text };
        }

        [Fact]
        public void TextActionsSetAppendAndGetAndRefuseReadOnlyOrDisabled()
        {
            using (Bench bench = new Bench())
            {
                TextBox text = bench.Add("TextBox", new TextBox { Name = "txtName" });
                PasswordBox password = bench.Add("PasswordBox", new PasswordBox { Name = "pwdSecret" });
                RichTextBox rich = bench.Add("Document", new RichTextBox { Name = "rtbNotes" });
                // Replaces the empty document's selection, so the document holds "Hello" before
                // AppendText extends it to "Hello world".
                rich.Selection.Text = "Hello";
                bench.Add("StaticText", new TextBlock { Name = "lblTitle", Text = "Title" });
                bench.Add("TextBox", new TextBox { Name = "txtLocked", Text = "fixed", IsReadOnly = true });
                bench.Add("TextBox", new TextBox { Name = "txtOff", IsEnabled = false });

                Assert.True(bench.Play("txtName", "SetText", "Ada").Result);
                Assert.Equal(new[] { "Ada" }, bench.Play("txtName", "GetValue").Values);
                Assert.True(bench.Play("txtName", "AppendText", " L").Result);
                Assert.Equal("Ada L", text.Text);
                Assert.True(bench.Play("pwdSecret", "SetText", "s3cret").Result);
                // GetValue on a PasswordBox gives back the password itself, the same string the
                // control now holds.
                Assert.Equal(("s3cret", "s3cret"), (password.Password, bench.Play("pwdSecret", "GetValue").Values.Single()));
                Assert.True(bench.Play("rtbNotes", "AppendText", " world").Result);
                Assert.Equal(new[] { "Hello world" }, bench.Play("rtbNotes", "GetValue").Values);
                // Typing over the selected text leaves only the caret selected.
                rich.Selection.Text = "!";
                // SetText must replace the whole document and not only the caret selection, since
                // the expected value is "Bye" alone.
                Assert.True(bench.Play("rtbNotes", "SetText", "Bye").Result);
                Assert.Equal(new[] { "Bye" }, bench.Play("rtbNotes", "GetValue").Values);
                // A TextBlock label cannot be edited, but GetValue still reads its Text.
                Assert.Equal(new[] { "Title" }, bench.Play("lblTitle", "GetValue").Values);

                // Read-only and disabled text boxes fail with the same reason, ReadOnlyObject, and
                // the refused SetText leaves "fixed" in place.
                Assert.Equal((false, "ReadOnlyObject"), bench.Outcome("txtLocked", "SetText", "x"));
                Assert.Equal((false, "ReadOnlyObject"), bench.Outcome("txtOff", "AppendText", "x"));
                Assert.Equal(new[] { "fixed" }, bench.Play("txtLocked", "GetValue").Values);
            }
        }

        [Fact]
        public void ClickRunsButtonAndHyperlinkHandlersOrNavigatesToTheLinkAddress()
        {
            using (Bench bench = new Bench())
            {
                List<string> clicked = new List<string>();
                Button button = bench.Add("PushButton", new Button { Name = "btnOk", Content = "OK" });
                button.Click += (sender, e) => clicked.Add("btnOk");
                HyperlinkButton local = bench.Add("Link", new HyperlinkButton { Name = "lnkHelp", Content = "Help" });
                local.Click += (sender, e) => clicked.Add("lnkHelp");
                // This link has a NavigateUri and no Click handler, so its click is expected to
                // show up as the window's location rather than in the clicked list.
                bench.Add("Link", new HyperlinkButton { Name = "lnkHome", Content = "Home", NavigateUri = new Uri("http://localhost/home") });

                Assert.True(bench.Play("btnOk", "Click").Result);
                Assert.True(bench.Play("lnkHelp", "Click").Result);
                Assert.True(bench.Play("lnkHome", "Click").Result);

                // Only the two handlers ran, in the order they were played; the click on lnkHome
                // went to the link address instead.
                Assert.Equal(new[] { "btnOk", "lnkHelp" }, clicked);
                Assert.Equal("http://localhost/home", HtmlPage.Window.GetProperty("location"));
            }
        }

        [Fact]
        public void CheckUncheckToggleSelectAndStatusIncludingTheThreeStateCycle()
        {
            using (Bench bench = new Bench())
            {
                CheckBox check = bench.Add("CheckBox", new CheckBox { Name = "chkAgree" });
                bench.Add("CheckBox", new CheckBox { Name = "chkMaybe", IsThreeState = true });
                RadioButton radio = bench.Add("RadioButton", new RadioButton { Name = "rdoYes" });
                bench.Add("ToggleButton", new ToggleButton { Name = "tglBold", IsChecked = true });

                Assert.True(bench.Play("chkAgree", "Check").Result);
                Assert.Equal(new[] { "Checked" }, bench.Play("chkAgree", "GetStatus").Values);
                Assert.True(bench.Play("chkAgree", "UnCheck").Result);
                Assert.Equal(false, check.IsChecked);
                Assert.True(bench.Play("chkAgree", "Toggle").Result);
                Assert.Equal(true, check.IsChecked);

                // A three-state box that starts unchecked moves through checked, indeterminate and
                // back to unchecked. Status is read after each Toggle, giving the three words in
                // that order.
                List<string> cycle = new List<string>();
                for (int i = 0; i < 3; i++)
                {
                    Assert.True(bench.Play("chkMaybe", "Toggle").Result);
                    cycle.Add(bench.Play("chkMaybe", "GetStatus").Values.Single());
                }
                Assert.Equal(new[] { "Checked", "Intermideate", "Unchecked" }, cycle);

                // Radio buttons report Selected or Deselected, not the Checked or Unchecked words
                // of check boxes.
                Assert.Equal(new[] { "Deselected" }, bench.Play("rdoYes", "GetStatus").Values);
                Assert.True(bench.Play("rdoYes", "Select").Result);
                Assert.Equal((true, "Selected"), (radio.IsChecked.Value, bench.Get("rdoYes", "GetStatus")));
                // tglBold starts checked, so a single Toggle leaves it unchecked.
                Assert.True(bench.Play("tglBold", "Toggle").Result);
                Assert.Equal(new[] { "Unchecked" }, bench.Play("tglBold", "GetStatus").Values);
            }
        }

        [Fact]
        public void ListActionsOnComboListBoxesAndTabs()
        {
            using (Bench bench = new Bench())
            {
                ComboBox combo = bench.Add("ComboBox", new ComboBox { Name = "cmbColor" });
                foreach (string color in new[] { "Red", "Green", "Blue" }) combo.Items.Add(color);
                ListBox single = bench.Add("ListView", new ListBox { Name = "lstOne" });
                foreach (string name in new[] { "Alpha", "Beta", "Gamma" }) single.Items.Add(name);
                ListBox multiple = bench.Add("ListView", new ListBox { Name = "lstMany", SelectionMode = SelectionMode.Multiple });
                foreach (string name in new[] { "Alpha", "Beta", "Gamma" }) multiple.Items.Add(Item("item" + name, name));
                TabControl tabs = bench.Add("PageTab", new TabControl { Name = "tabMain" });
                tabs.Items.Add(new TabItem { Header = "Home" });
                tabs.Items.Add(new TabItem { Header = "Admin", IsEnabled = false });
                tabs.Items.Add(new TabItem { Header = "Help" });

                // Indexes given to and reported by these actions count from 1. On Red, Green and
                // Blue, index "2" selects Green and GetSelectedIndex reports "2".
                Assert.Equal(new[] { "3" }, bench.Play("cmbColor", "GetTotalItems").Values);
                Assert.True(bench.Play("cmbColor", "SelectItemByIndex", "2").Result);
                Assert.Equal(("2", "Green"), (bench.Get("cmbColor", "GetSelectedIndex"), bench.Get("cmbColor", "GetSelectedText")));
                Assert.True(bench.Play("cmbColor", "SelectItemByText", "Blue").Result);
                Assert.Equal("Blue", combo.SelectedItem);
                // Expand opens the combo box's drop-down list.
                Assert.True(bench.Play("cmbColor", "Expand").Result);
                Assert.True(combo.IsDropDownOpen);

                Assert.True(bench.Play("lstOne", "SelectItemByText", "Beta").Result);
                // lstOne allows a single selection, so picking index 3 replaces the earlier Beta
                // and leaves Gamma as the one selected item.
                Assert.True(bench.Play("lstOne", "SelectItemByIndex", "3").Result);
                Assert.Equal(("3", "Gamma"), (bench.Get("lstOne", "GetSelectedIndex"), bench.Get("lstOne", "GetSelectedText")));

                // In multiple mode each pick adds to the selection: picks 1 and 3 are reported as
                // two values for the indexes and two for the texts, which come from the
                // ListBoxItems' content.
                Assert.True(bench.Play("lstMany", "SelectItemByIndex", "1").Result);
                Assert.True(bench.Play("lstMany", "SelectItemByIndex", "3").Result);
                Assert.Equal(new[] { "1", "3" }, bench.Play("lstMany", "GetSelectedIndex").Values);
                Assert.Equal(new[] { "Alpha", "Gamma" }, bench.Play("lstMany", "GetSelectedText").Values);

                Assert.Equal(new[] { "3" }, bench.Play("tabMain", "GetTotalItems").Values);
                // Index 2 is the disabled Admin tab, so selecting it fails. Help is still reported
                // as index 3, so the disabled tab keeps its place in the numbering.
                Assert.False(bench.Play("tabMain", "SelectItemByIndex", "2").Result);
                Assert.True(bench.Play("tabMain", "SelectItemByText", "Help").Result);
                Assert.Equal(("3", "Help"), (bench.Get("tabMain", "GetSelectedIndex"), bench.Get("tabMain", "GetSelectedText")));
            }
        }

        [Fact]
        public void TreeActionsNumberExpandedNodesDepthFirst()
        {
            using (Bench bench = new Bench())
            {
                // The assertions below expect Page.Tree to give four visible nodes: b.txt third,
                // Music fourth and the second top-level item, and Music collapsed.
                TreeView tree = bench.Add("TreeView", Page.Tree(new TreeView { Name = "treeFiles" }, header => new TreeViewItem { Header = header }));
                TreeViewItem music = (TreeViewItem)tree.Items[1];

                // Only visible nodes are counted, depth first. Music's child is left out of the
                // total of 4 while Music is collapsed.
                Assert.Equal(new[] { "4" }, bench.Play("treeFiles", "GetTotalItems").Values);
                Assert.True(bench.Play("treeFiles", "SelectItemByIndex", "3").Result);
                Assert.Equal(("3", "b.txt"), (bench.Get("treeFiles", "GetSelectedIndex"), bench.Get("treeFiles", "GetSelectedText")));
                // Selecting a node by text also expands it, as music.IsExpanded confirms, and that
                // changes the numbering of the nodes after it.
                Assert.True(bench.Play("treeFiles", "SelectItemByText", "Music").Result);
                Assert.Equal(new[] { "4" }, bench.Play("treeFiles", "GetSelectedIndex").Values);
                Assert.Same(music, tree.SelectedItem);
                Assert.True(music.IsExpanded);
                // song.mp3 is 5 now, and 6 is past the end.
                Assert.False(bench.Play("treeFiles", "SelectItemByIndex", "6").Result);
            }
        }

        [Fact]
        public void GridActionsReadWriteFindAndExtractCells()
        {
            using (Bench bench = new Bench())
            {
                DataGrid grid = bench.Add("Table", new DataGrid { Name = "gridPeople" });
                grid.Columns.Add(new DataGridTextColumn { Header = "Name", Binding = new Binding("Name") });
                grid.Columns.Add(new DataGridTextColumn { Header = "Age", Binding = new Binding("Age") });
                grid.Columns.Add(new DataGridCheckBoxColumn { Header = "Active", Binding = new Binding("Active") });
                grid.ItemsSource = new List<Person>
                {
                    new Person { Name = "Ada", Age = 36, Active = true },
                    new Person { Name = "Alan", Age = 41 },
                };

                Assert.Equal(new[] { "2" }, bench.Play("gridPeople", "GetTotalRows").Values);
                Assert.Equal(new[] { "3" }, bench.Play("gridPeople", "GetTotalColumns").Values);
                // Cells are addressed as "row,column", counting from 1: "2,2" is Alan's age, 41.
                // The address is passed after a null text argument.
                Assert.Equal(new[] { "41" }, bench.Play("gridPeople", "GetCellByIndex", null, "2,2").Values);
                // Replaces Alan's name. GetCellByText then finds "Grace" and reports its address,
                // "2,1".
                Assert.True(bench.Play("gridPeople", "SetCellByIndex", "Grace", "2,1").Result);
                Assert.Equal(new[] { "2,1" }, bench.Play("gridPeople", "GetCellByText", "Grace").Values);
                // Only Alan's Active cell reads "Unchecked" (Ada's is checked), so that cell
                // becomes "Checked", as the read of "2,3" confirms.
                Assert.True(bench.Play("gridPeople", "SetCellByText", "Checked", "Unchecked").Result);
                Assert.Equal(new[] { "Checked" }, bench.Play("gridPeople", "GetCellByIndex", null, "2,3").Values);

                // The extract starts with the column headers and then has one row per record.
                // Check-box cells become the words Checked or Unchecked, and both earlier edits
                // show up.
                Assert.Equal(new[]
                {
                    new List<string> { "Name", "Age", "Active" },
                    new List<string> { "Ada", "36", "Checked" },
                    new List<string> { "Grace", "41", "Checked" },
                }, Command.Table(bench.Send("gridPeople", "ExtractToCSV")));
            }
        }

        [Fact]
        public void DateActionsOnCalendarAndDatePickerCloseTheCalendarPopup()
        {
            using (Bench bench = new Bench())
            {
                Calendar calendar = bench.Add("Calendar", new Calendar { Name = "calTrip" });
                DatePicker picker = bench.Add("DatePicker", new DatePicker { Name = "dtpBirth", IsDropDownOpen = true });

                // A calendar in the open popup is closed once its date is set.
                Calendar popupCalendar = new Calendar { Name = "calPopup" };
                bench.Known("Calendar", popupCalendar, "1");
                Popup popup = new Popup { Child = popupCalendar, IsOpen = true };
                // The finally closes the popup even when an assertion fails, so the open popup
                // does not outlive the test.
                try
                {
                    // Dates are written month/day/year: "01/02/2025" is 2 January 2025. Setting
                    // the popup calendar's date also closes the popup.
                    Assert.True(bench.Play("calPopup", "SetDate", "01/02/2025").Result);
                    Assert.Equal((new DateTime(2025, 1, 2), false), (popupCalendar.SelectedDate.Value, popup.IsOpen));
                }
                finally
                {
                    popup.IsOpen = false;
                }

                Assert.True(bench.Play("calTrip", "SetDate", "12/25/2024").Result);
                Assert.Equal(new DateTime(2024, 12, 25), calendar.SelectedDate);
                // SetMonth and SetYear keep the day and the other part of the date: 25 Dec 2024
                // becomes 25 Mar 2024, then 25 Mar 2030. The displayed date moves to the same day.
                Assert.True(bench.Play("calTrip", "SetMonth", "3").Result);
                Assert.True(bench.Play("calTrip", "SetYear", "2030").Result);
                Assert.Equal((new DateTime(2030, 3, 25), new DateTime(2030, 3, 25)), (calendar.SelectedDate.Value, calendar.DisplayDate));
                // Month 13 is out of range, so the action fails.
                Assert.False(bench.Play("calTrip", "SetMonth", "13").Result);
                // SetDateRange sets DisplayDateStart and DisplayDateEnd from its two dates.
                Assert.True(bench.Play("calTrip", "SetDateRange", "01/01/2024", "12/31/2024").Result);
                Assert.Equal((new DateTime(2024, 1, 1), new DateTime(2024, 12, 31)), (calendar.DisplayDateStart.Value, calendar.DisplayDateEnd.Value));

                // The picker was built with its drop-down open, and setting the date closes it.
                Assert.True(bench.Play("dtpBirth", "SetDate", "07/04/1990").Result);
                Assert.False(picker.IsDropDownOpen);
                // A month abbreviation also works: "Feb" turns 4 July 1990 into 4 February 1990.
                Assert.True(bench.Play("dtpBirth", "SetMonth", "Feb").Result);
                Assert.Equal(new DateTime(1990, 2, 4), picker.SelectedDate);
                Assert.True(bench.Play("dtpBirth", "SetYear", "1991").Result);
                Assert.Equal(new DateTime(1991, 2, 4), picker.SelectedDate);
                Assert.True(bench.Play("dtpBirth", "SetDateRange", "01/01/1950", "12/31/2000").Result);
                Assert.Equal(new DateTime(2000, 12, 31), picker.DisplayDateEnd);

            }
        }

        [Fact]
        public void SetPositionMovesSliderAndScrollsTheViewerOfAScrollBar()
        {
            using (Bench bench = new Bench())
            {
                Slider slider = bench.Add("Slider", new Slider { Name = "sldVolume" });
                ScrollViewer viewer = bench.Add("Client", new ScrollViewer { Name = "svDocument" });
                Canvas content = new Canvas();
                viewer.Content = content;
                content.Children.Add(new ScrollBar { Name = "sbDown", Maximum = 100, Orientation = Orientation.Vertical });
                content.Children.Add(new ScrollBar { Name = "sbAcross", Maximum = 100, Orientation = Orientation.Horizontal });
                // These two scroll bars sit inside the viewer's content, so they are registered
                // through Known with the argument strings shown instead of through Add.
                bench.Known("ScrollBar", (FrameworkElement)content.Children[0], "1|2|1|1");
                bench.Known("ScrollBar", (FrameworkElement)content.Children[1], "1|2|1|2");

                Assert.True(bench.Play("sldVolume", "SetPosition", "7").Result);
                Assert.Equal(7, slider.Value);
                // Each scroll bar's position is expected on the enclosing ScrollViewer: the
                // vertical bar sets VerticalOffset to 40, and the horizontal bar sets
                // HorizontalOffset to 25.
                Assert.True(bench.Play("sbDown", "SetPosition", "40").Result);
                Assert.True(bench.Play("sbAcross", "SetPosition", "25").Result);
                Assert.Equal((40.0, 25.0), (viewer.VerticalOffset, viewer.HorizontalOffset));
            }
        }

        [Fact]
        public void PropertyActionsNameFixedExtraAndItemPropertiesChildrenAndItemObject()
        {
            using (Bench bench = new Bench())
            {
                ListBox list = bench.Add("ListView", new ListBox { Name = "lstNames" });
                list.Items.Add(Item("itemAlpha", "Alpha"));
                list.Items.Add(Item("itemBeta", "Beta"));
                // Selecting Beta gives the item properties below a selected item to describe.
                list.SelectedIndex = 1;
                bench.Add("TextBox", new TextBox { Name = "txtCity", Text = "Oslo", IsEnabled = false });

                Assert.Equal("lstNames", bench.Get("lstNames", "GetName"));
                // Role gives back the role the control was added under, here ListView.
                Assert.Equal(("lstNames", "ListView"), (bench.Get("lstNames", "GetProperty", "Name"), bench.Get("lstNames", "GetProperty", "Role")));
                // ItemName and "Item Content" describe the selected item: itemBeta and its
                // content, Beta.
                Assert.Equal("itemBeta", bench.Get("lstNames", "GetProperty", "ItemName"));
                Assert.Equal("Beta", bench.Get("lstNames", "GetProperty", "Item Content"));
                // Property values come back as strings, so a disabled box's IsEnabled reads
                // "False".
                Assert.Equal("False", bench.Get("txtCity", "GetProperty", "IsEnabled"));
                // An unknown property name fails with the reason None.
                Assert.Equal((false, "None"), bench.Outcome("txtCity", "GetProperty", "NoSuchProperty"));
                // Children names are joined with "|", starting with the list's own name and then
                // each item's name. Children values hold only the item contents.
                Assert.Equal("lstNames|itemAlpha|itemBeta", bench.Get("lstNames", "GetChildrenName"));
                Assert.Equal("Alpha|Beta", bench.Get("lstNames", "GetChildrenValue"));

                // GetItemObject describes the selected item as a record whose Name, Role and
                // Content can be read by key; its role is ListItem.
                var item = Command.Objects(bench.Send("lstNames", "GetItemObject"));
                Assert.Equal(("itemBeta", "ListItem", "Beta"), (item[0]["Name"], item[0]["Role"], item[0]["Content"]));
            }
        }

        [Fact]
        public void DisabledTabsKeepTheirPlaceAndLinksAndReadOnlyDocumentsReportTheirStates()
        {
            using (Bench bench = new Bench())
            {
                TabControl tabs = bench.Add("PageTab", new TabControl { Name = "tabMain" });
                tabs.Items.Add(new TabItem { Header = "X", IsEnabled = false });
                tabs.Items.Add(new TabItem { Header = "Y" });
                tabs.Items.Add(new TabItem { Header = "X" });
                tabs.SelectedIndex = 1;
                bench.Add("Link", new HyperlinkButton { Name = "lnkHome", Content = "Home" });
                bench.Add("Document", new RichTextBox { Name = "rtbLocked", IsReadOnly = true });

                // Two tabs are headed X and the first is disabled, so selecting by text is
                // expected to pick the third. It ends at SelectedIndex 2, counting from 0.
                Assert.True(bench.Play("tabMain", "SelectItemByText", "X").Result);
                Assert.Equal(2, tabs.SelectedIndex);
                // This link has no NavigateUri but still reports the Linked state.
                Assert.Equal("Linked", bench.Get("lnkHome", "GetProperty", "States"));
                // A read-only document reports the ReadOnly state and refuses AppendText with the
                // same ReadOnlyObject reason as read-only text boxes.
                Assert.Equal("ReadOnly", bench.Get("rtbLocked", "GetProperty", "States"));
                Assert.Equal((false, "ReadOnlyObject"), bench.Outcome("rtbLocked", "AppendText", "x"));
            }
        }
    }
}
