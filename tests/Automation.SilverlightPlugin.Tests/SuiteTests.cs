/*
 * Runs the list, tab, tree and grid actions of PLAY_OBJECT_ACTION against controls from
 * third-party Silverlight suites: Telerik, ComponentOne, ComponentArt and ComponentWays. Each test
 * fills a Bench, whose Add stacks the controls and gives the n-th one path 1|n. The order of Add
 * calls therefore fixes the paths sent, and the session starts at the first command. ListActions
 * and TreeActions hold checks shared by suites, and People and Columns give every grid the same
 * three records. Indexes in commands and replies count from 1, while the controls' own
 * SelectedIndex counts from 0.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;
using C1.Silverlight;
using C1.Silverlight.DataGrid;
using ComponentArt.Silverlight.UI.Navigation;
using ComponentWays.Windows.Controls;
using Telerik.Windows.Controls;
using Xunit;
using ArtComboBox = ComponentArt.Silverlight.UI.Input.ComboBox;
using ArtComboBoxItem = ComponentArt.Silverlight.UI.Input.ComboBoxItem;
using ArtDataGrid = ComponentArt.Silverlight.UI.Data.DataGrid;
using ArtDataGridColumn = ComponentArt.Silverlight.UI.Data.DataGridColumn;
using ArtTreeView = ComponentArt.Silverlight.UI.Navigation.TreeView;

namespace Automation.SilverlightPlugin.Tests
{
    public class City
    {
        /// <summary>
        /// City items are bound with no DisplayMemberPath; their text in the checks below is Name,
        /// which ToString also returns.
        /// </summary>
        public string Name { get; set; }
        public override string ToString() { return Name; }
    }

    public class SuiteTests
    {
        /// <summary>
        /// Three records in a fixed order, because the grid checks use their places: Alan is row 2,
        /// Grace is row 3, and Age is column 2.
        /// </summary>
        private static List<Person> People()
        {
            return new List<Person>
            {
                new Person { Name = "Ada", Age = 36 },
                new Person { Name = "Alan", Age = 41 },
                new Person { Name = "Grace", Age = 85 },
            };
        }

        /// <summary>
        /// Works for any DataGrid subclass, such as C1DataGrid and XamlDataGrid, and returns the
        /// same grid so it can go straight into Bench.Add.
        /// </summary>
        private static T Columns<T>(T grid) where T : DataGrid
        {
            grid.Columns.Add(new DataGridTextColumn { Header = "Name", Binding = new Binding("Name") });
            grid.Columns.Add(new DataGridTextColumn { Header = "Age", Binding = new Binding("Age") });
            grid.ItemsSource = People();
            return grid;
        }

        /// <summary>
        /// Expects a three-item list whose items two and three have the texts second and third.
        /// Index 2 must select the second item, and selecting third by text must move the index to
        /// 3.
        /// </summary>
        private static void ListActions(Bench bench, string list, string second, string third)
        {
            Assert.Equal("3", bench.Get(list, "GetTotalItems"));
            Assert.True(bench.Play(list, "SelectItemByIndex", "2").Result);
            Assert.Equal(("2", second), (bench.Get(list, "GetSelectedIndex"), bench.Get(list, "GetSelectedText")));
            Assert.True(bench.Play(list, "SelectItemByText", third).Result);
            Assert.Equal(("3", third), (bench.Get(list, "GetSelectedIndex"), bench.Get(list, "GetSelectedText")));
        }

        /// <summary>
        /// Expects the Page.Tree layout, where only visible nodes are counted: Docs 1, a.txt 2,
        /// b.txt 3 and Music 4, so index 3 is b.txt.
        /// </summary>
        private static void TreeActions(Bench bench, string tree)
        {
            Assert.Equal("4", bench.Get(tree, "GetTotalItems"));
            Assert.True(bench.Play(tree, "SelectItemByIndex", "3").Result);
            Assert.Equal(("3", "b.txt"), (bench.Get(tree, "GetSelectedIndex"), bench.Get(tree, "GetSelectedText")));
            Assert.True(bench.Play(tree, "SelectItemByText", "Music").Result);
            Assert.Equal(("4", "Music"), (bench.Get(tree, "GetSelectedIndex"), bench.Get(tree, "GetSelectedText")));
            // Music is open now: song.mp3 is 5, and 6 is past the end.
            Assert.False(bench.Play(tree, "SelectItemByIndex", "6").Result);
            // No node has the text none, so the action must report failure.
            Assert.False(bench.Play(tree, "SelectItemByText", "none").Result);
        }

        [Fact]
        public void TelerikListsAndTreeSelectAndReport()
        {
            using (Bench bench = new Bench())
            {
                // In this order the Add calls give paths 1|1, 1|2 and 1|3, and each role given
                // here is sent with every command to that control.
                RadComboBox combo = bench.Add("ComboBox", new RadComboBox { Name = "radColor" });
                // The combo holds plain strings, while the list below holds RadListBoxItem objects
                // with Content.
                foreach (string color in new[] { "Red", "Green", "Blue" }) combo.Items.Add(color);
                RadListBox list = bench.Add("ListView", new RadListBox { Name = "radNames" });
                foreach (string name in new[] { "Alpha", "Beta", "Gamma" }) list.Items.Add(new RadListBoxItem { Content = name });
                // Page.Tree takes a factory, so the tree is built from Telerik's own item type.
                bench.Add("TreeView", Page.Tree(new RadTreeView { Name = "radFiles" }, header => new RadTreeViewItem { Header = header }));

                ListActions(bench, "radColor", "Green", "Blue");
                ListActions(bench, "radNames", "Beta", "Gamma");
                TreeActions(bench, "radFiles");
            }
        }

        [Fact]
        public void TelerikItemsWithoutTextFallBackToTheirSourceEvenOnlyEnumerableOrDisplayMember()
        {
            using (Bench bench = new Bench())
            {
                // These items come from ItemsSource and are City objects, not items with text
                // content.
                RadComboBox cities = bench.Add("ComboBox", new RadComboBox { Name = "radCity" });
                cities.ItemsSource = new List<City> { new City { Name = "Oslo" }, new City { Name = "Rome" } };
                // DisplayMemberPath names the Person property that gives each item its text.
                RadListBox people = bench.Add("ListView", new RadListBox { Name = "radPeople", DisplayMemberPath = "Name" });
                people.ItemsSource = People();

                Assert.True(bench.Play("radCity", "SelectItemByText", "Rome").Result);
                // Rome is item 2 in command terms, and the control's SelectedIndex, which counts
                // from 0, is 1.
                Assert.Equal(1, cities.SelectedIndex);
                Assert.Equal("Rome", bench.Get("radCity", "GetSelectedText"));
                Assert.True(bench.Play("radPeople", "SelectItemByText", "Grace").Result);
                // Grace is the third record, so SelectedIndex is 2.
                Assert.Equal(2, people.SelectedIndex);

                // A source that is only enumerable is read too, and its texts are escaped in the reply.
                RadComboBox towns = bench.Add("ComboBox", new RadComboBox { Name = "radTown" });
                // Where turns the list into a plain IEnumerable with no count or indexer. radTown
                // is added after the session started, as path 1|3, on the same page the plug-in
                // was started with.
                towns.ItemsSource = new List<City> { new City { Name = "Oslo" }, new City { Name = "St. John's" } }.Where(city => true);
                Assert.True(bench.Play("radTown", "SelectItemByText", "Oslo").Result);
                // The search reply lists the source's texts as Item Name attributes, and
                // XElement.Parse must read back St. John's with its apostrophe intact.
                Assert.Equal(new[] { "Oslo", "St. John's" }, XElement.Parse(bench.Search("radTown")).Descendants("Item").Select(i => (string)i.Attribute("Name")));
            }
        }

        [Fact]
        public void ComponentOneListsTreeAndGridReadWriteAndExtract()
        {
            using (Bench bench = new Bench())
            {
                C1ComboBox combo = bench.Add("ComboBox", new C1ComboBox { Name = "c1Color" });
                foreach (string color in new[] { "Red", "Green", "Blue" }) combo.Items.Add(color);
                C1ListBox list = bench.Add("ListView", new C1ListBox { Name = "c1Names" });
                foreach (string name in new[] { "Alpha", "Beta", "Gamma" }) list.Items.Add(new ListBoxItem { Content = name });
                // The tabs of a C1TabControl go through the same ListActions checks under the
                // PageTab role.
                C1TabControl tabs = bench.Add("PageTab", new C1TabControl { Name = "c1Tabs" });
                foreach (string header in new[] { "Home", "Admin", "Help" }) tabs.Items.Add(new TabItem { Header = header });
                bench.Add("TreeView", Page.Tree(new C1TreeView { Name = "c1Files" }, header => new C1TreeViewItem { Header = header }));
                // The grid is the fifth control added, so its path is 1|5.
                bench.Add("Table", Columns(new C1DataGrid { Name = "c1People" }));

                ListActions(bench, "c1Color", "Green", "Blue");
                ListActions(bench, "c1Names", "Beta", "Gamma");
                ListActions(bench, "c1Tabs", "Admin", "Help");
                TreeActions(bench, "c1Files");

                Assert.Equal("3", bench.Get("c1People", "GetTotalRows"));
                // GetCellByIndex takes the cell as row,column in the second value: 2,2 is Alan's
                // Age, 41.
                Assert.Equal("41", bench.Get("c1People", "GetCellByIndex", null, "2,2"));
                // SetCellByIndex writes the first value into the cell named by the second, so Alan
                // becomes Bob.
                Assert.True(bench.Play("c1People", "SetCellByIndex", "Bob", "2,1").Result);
                // GetCellByText answers with the row,column of the cell holding the text.
                Assert.Equal("2,1", bench.Get("c1People", "GetCellByText", "Bob"));
                // For SetCellByText, the first value is the new text and the second is the text to
                // find.
                Assert.True(bench.Play("c1People", "SetCellByText", "Gracie", "Grace").Result);
                // The extracted table starts with the headings and then holds every record, with
                // both edits above.
                Assert.Equal(new[]
                {
                    new List<string> { "Name", "Age" },
                    new List<string> { "Ada", "36" },
                    new List<string> { "Bob", "41" },
                    new List<string> { "Gracie", "85" },
                }, Command.Table(bench.Send("c1People", "ExtractToCSV")));
            }
        }

        [Fact]
        public void ComponentArtTabStripComboBoxTreeAndPagedGrid()
        {
            using (Bench bench = new Bench())
            {
                TabStrip strip = bench.Add("PageTab", new TabStrip { Name = "caTabs" });
                // Home starts selected, and Admin is disabled; help is kept so the selection can
                // be checked on the control itself.
                strip.Items.Add(new TabStripTab { Text = "Home", IsSelected = true });
                strip.Items.Add(new TabStripTab { Text = "Admin", IsEnabled = false });
                TabStripTab help = new TabStripTab { Text = "Help" };
                strip.Items.Add(help);
                ArtComboBox combo = bench.Add("ComboBox", new ArtComboBox { Name = "caColor" });
                foreach (string color in new[] { "Red", "Green", "Blue" }) combo.Items.Add(new ArtComboBoxItem { Text = color });
                // The footer starts collapsed, so the grid shows all records until the paging
                // check below turns it on.
                ArtDataGrid grid = bench.Add("Table", new ArtDataGrid { Name = "caPeople", VerticalScrollBarVisibility = ScrollBarVisibility.Visible, FooterVisibility = Visibility.Collapsed });
                grid.Columns.Add(new ArtDataGridColumn { Header = "Name", Binding = new Binding("Name") });
                grid.Columns.Add(new ArtDataGridColumn { Header = "Age", Binding = new Binding("Age") });
                grid.ItemsSource = People();
                bench.Add("TreeView", Page.Tree(new ArtTreeView { Name = "caFiles" }, header => new TreeViewItem { Header = header }));

                TreeActions(bench, "caFiles");
                Assert.Equal(("1", "Home"), (bench.Get("caTabs", "GetSelectedIndex"), bench.Get("caTabs", "GetSelectedText")));
                // Index 3 counts the disabled Admin tab as 2.
                Assert.True(bench.Play("caTabs", "SelectItemByIndex", "3").Result);
                Assert.True(help.IsSelected);
                // HOME below matches in a different letter case, so admin does not fail on case;
                // its tab is the one built with IsEnabled false.
                Assert.False(bench.Play("caTabs", "SelectItemByText", "admin").Result);
                Assert.True(bench.Play("caTabs", "SelectItemByText", "HOME").Result);
                Assert.Equal(("1", "Home"), (bench.Get("caTabs", "GetSelectedIndex"), bench.Get("caTabs", "GetSelectedText")));

                Assert.True(bench.Play("caColor", "SelectItemByIndex", "2").Result);
                // Command index 2 is the control's SelectedIndex 1.
                Assert.Equal(1, combo.SelectedIndex);
                Assert.True(bench.Play("caColor", "SelectItemByText", "Blue").Result);
                Assert.Equal(("Blue", 2), (bench.Get("caColor", "GetSelectedText"), combo.SelectedIndex));

                Assert.Equal("3", bench.Get("caPeople", "GetTotalRows"));
                Assert.Equal("Alan", bench.Get("caPeople", "GetCellByIndex", null, "2,1"));
                // Alan becomes Bob, which the extract below shows.
                Assert.True(bench.Play("caPeople", "SetCellByIndex", "Bob", "2,1").Result);
                Assert.Equal("2,1", bench.Get("caPeople", "GetCellByText", "Bob"));
                Assert.Equal(new[]
                {
                    new List<string> { "Name", "Age" },
                    new List<string> { "Ada", "36" },
                    new List<string> { "Bob", "41" },
                    new List<string> { "Grace", "85" },
                }, Command.Table(bench.Send("caPeople", "ExtractToCSV")));

                // With a footer the grid pages: a page of PageSize records from RecordOffset on.
                grid.FooterVisibility = Visibility.Visible;
                // RecordOffset 2 skips Ada and Bob, so row 1 of the page is Grace.
                grid.PageSize = 2;
                grid.RecordOffset = 2;
                Assert.Equal("Grace", bench.Get("caPeople", "GetCellByIndex", null, "1,1"));
                // The page keeps PageSize rows: after Grace, the only record left, the second row
                // is empty.
                Assert.Equal(new[]
                {
                    new List<string> { "Name", "Age" },
                    new List<string> { "Grace", "85" },
                    new List<string> { "", "" },
                }, Command.Table(bench.Send("caPeople", "ExtractToCSV")));
            }
        }

        [Fact]
        public void ComponentWaysGridReadsFindsAndExtractsCells()
        {
            using (Bench bench = new Bench())
            {
                // Columns returns the XamlDataGrid itself, so grid is the very control the plug-in
                // reads.
                XamlDataGrid grid = bench.Add("Table", Columns(new XamlDataGrid { Name = "cwPeople" }));

                Assert.Equal("Alan", bench.Get("cwPeople", "GetCellByIndex", null, "2,1"));
                // 85 is Grace's Age, in row 3 and column 2.
                Assert.Equal("3,2", bench.Get("cwPeople", "GetCellByText", "85"));
                Assert.Equal(new[]
                {
                    new List<string> { "Name", "Age" },
                    new List<string> { "Ada", "36" },
                    new List<string> { "Alan", "41" },
                    new List<string> { "Grace", "85" },
                }, Command.Table(bench.Send("cwPeople", "ExtractToCSV")));
                // A column without a header gives an empty heading; the rows are kept.
                grid.Columns[1].Header = null;
                // Only the first row, the headings, is compared here.
                Assert.Equal(new List<string> { "Name", "" }, Command.Table(bench.Send("cwPeople", "ExtractToCSV"))[0]);
            }
        }
    }
}
