// The host's part: a Silverlight application with a small page that loads the plug-in.
using System;
using System.Threading;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Data;
using Automation.SilverlightPlugin;

namespace Example
{
    /// <summary>
    /// Builds a small Silverlight page and then starts the plug-in's client socket. Main lays out a
    /// named text box, button, check box, combo box and data grid on a Canvas, and fills the grid
    /// with three Person rows. It then moves the page's &lt;object&gt; element and makes the Canvas
    /// the application's root visual before calling InitializeClientSocket. Finally it blocks
    /// forever so the process stays up.
    /// </summary>
    public class Person
    {
        public string Name { get; set; }
        public int Age { get; set; }
        public bool Active { get; set; }
    }

    public static class Program
    {
        public static void Main()
        {
            // Each element gets an explicit Width and Height because in these stubs an unsized
            // element has an ActualWidth and ActualHeight of 0, so a hit test at any point would
            // never find it.
            Canvas page = new Canvas { Name = "LayoutRoot", Width = 640, Height = 480 };
            Place(page, new TextBox { Name = "txtName", Width = 160, Height = 24 }, 20, 20);

            Button button = new Button { Name = "btnSubmit", Content = "Submit", Width = 80, Height = 24 };
            button.Click += (sender, e) => Console.WriteLine("btnSubmit clicked");
            Place(page, button, 200, 20);

            Place(page, new CheckBox { Name = "chkAgree", Content = "I agree", Width = 100, Height = 20 }, 20, 60);

            ComboBox combo = new ComboBox { Name = "cmbColor", Width = 120, Height = 24 };
            foreach (string color in new[] { "Red", "Green", "Blue" }) combo.Items.Add(color);
            Place(page, combo, 20, 100);

            DataGrid grid = new DataGrid { Name = "gridPeople", Width = 300, Height = 120 };
            // The binding paths must name Person properties exactly, since the stub columns read
            // values by reflection on Path; the Active column also needs a bool, as its cells cast
            // the value to bool?.
            grid.Columns.Add(new DataGridTextColumn { Header = "Name", Binding = new Binding("Name") });
            grid.Columns.Add(new DataGridTextColumn { Header = "Age", Binding = new Binding("Age") });
            grid.Columns.Add(new DataGridCheckBoxColumn { Header = "Active", Binding = new Binding("Active") });
            grid.ItemsSource = new[]
            {
                new Person { Name = "Ada", Age = 36, Active = true },
                new Person { Name = "Alan", Age = 41, Active = false },
                new Person { Name = "Grace", Age = 85, Active = true },
            };
            Place(page, grid, 20, 140);

            // The plug-in's <object> element sits in the browser page's body, past its margin.
            ScriptObject plugin = HtmlPage.Document.GetElementsByTagName("object")[0];
            plugin.SetProperty("offsetLeft", 8);
            plugin.SetProperty("offsetTop", 8);

            new Application().RootVisual = page;
            InjectPlugin.InitializeClientSocket();
            Console.WriteLine("Example page is up; the plug-in connects to 127.0.0.1:4530.");
            // The stub Dispatcher runs on a background thread, which would not keep the process
            // alive after Main returns.
            Thread.Sleep(Timeout.Infinite);
        }

        private static void Place(Canvas page, FrameworkElement element, double left, double top)
        {
            Canvas.SetLeft(element, left);
            Canvas.SetTop(element, top);
            page.Children.Add(element);
        }
    }
}
