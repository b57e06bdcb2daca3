// The start, standing in for the phone: it creates App, raises Launching, navigates the root frame
// to /MainPage.xaml, makes the user's touches named on the command line, prints what RootVisual
// shows as plain text and raises Closing. The touches: "check W N" and "uncheck W N" (week W's
// run N), "swipe W", a menu item's text ("feedback", "about") and "store" (the About page's
// button); "activate" and "deactivate" put Activated and Deactivated in place of Launching and
// Closing.
namespace PhoneHost
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using Microsoft.Phone.Controls;
    using Microsoft.Phone.Shell;
    using PivotApp1;

    public static class Program
    {
        public static void Main(string[] args)
        {
            App app = new App();
            PhoneApplicationService service = PhoneApplicationService.Current;
            if (args.Contains("activate"))
            {
                service.Activate();
            }
            else
            {
                service.Launch();
            }
            app.RootFrame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));

            for (int i = 0; i < args.Length; i++)
            {
                PhoneApplicationPage page = (PhoneApplicationPage)app.RootFrame.Content;
                switch (args[i])
                {
                    case "check":
                    case "uncheck":
                        ListBox week = (ListBox)page.FindName("ListBox_Week" + args[i + 1]);
                        ((CheckBox)week.Items[int.Parse(args[i + 2]) - 1]).IsChecked = args[i] == "check";
                        i += 2;
                        break;
                    case "swipe":
                        Pivot pivot = (Pivot)page.FindName("Pivot_Weeks");
                        pivot.SelectedItem = pivot.Items[int.Parse(args[++i]) - 1];
                        break;
                    case "store":
                        Panel content = (Panel)((Grid)page.FindName("ContentPanel")).Children[0];
                        content.Children.OfType<Button>().Single().CompleteManipulation();
                        break;
                    default:
                        page.ApplicationBar?.MenuItems.Cast<ApplicationBarMenuItem>().FirstOrDefault(item => item.Text == args[i])?.Tap();
                        break;
                }
            }

            Print(app.RootVisual, "");
            if (args.Contains("deactivate"))
            {
                service.Deactivate();
            }
            else
            {
                service.Close();
            }
        }

        // Prints the element's own text, then the elements inside it a level deeper, then a page's menu.
        private static void Print(FrameworkElement element, string indent)
        {
            object text = element switch
            {
                TextBlock block => block.Text,
                CheckBox box => (box.IsChecked == true ? "[x] " : "[ ] ") + box.Content,
                Button button => "[" + button.Content + "]",
                Pivot pivot => pivot.Title,
                PivotItem item => item.Header,
                _ => null,
            };
            if (text != null)
            {
                Console.WriteLine(indent + text);
                indent += "  ";
            }
            foreach (FrameworkElement child in element.LogicalChildren)
            {
                Print(child, indent);
            }
            if (element is PhoneApplicationPage page && page.ApplicationBar != null)
            {
                foreach (ApplicationBarMenuItem item in page.ApplicationBar.MenuItems)
                {
                    Console.WriteLine(indent + item.Text);
                }
            }
        }
    }
}
