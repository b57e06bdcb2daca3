// Stands in for the phone's pages, frame and pivot (Microsoft.Phone.Controls).
namespace Microsoft.Phone.Controls
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Navigation;
    using Microsoft.Phone.Shell;

    /// <summary>
    /// Unlike the phone's asynchronous navigation, Navigate shows the page and raises Navigated and
    /// then Loaded before it returns.
    /// </summary>
    public class PhoneApplicationPage : ContentControl
    {
        public NavigationService NavigationService { get; internal set; }

        public ApplicationBar ApplicationBar { get; set; }
    }

    public class PhoneApplicationFrame : ContentControl
    {
        private readonly NavigationService navigationService;

        public PhoneApplicationFrame()
        {
            this.navigationService = new NavigationService(this);
        }

        public event EventHandler<NavigationEventArgs> Navigated;

        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        /// <summary>
        /// Shows the page of the class that the view /X.xaml in the running app's assembly names.
        /// </summary>
        public bool Navigate(Uri source)
        {
            Assembly assembly = Application.Current.GetType().Assembly;
            using (Stream view = assembly.GetManifestResourceStream(source.OriginalString.TrimStart('/')))
            {
                if (view == null)
                {
                    this.NavigationFailed?.Invoke(this, new NavigationFailedEventArgs());
                    return false;
                }
                PhoneApplicationPage page = (PhoneApplicationPage)Activator.CreateInstance(assembly.GetType(XamlLoader.ClassOf(view)));
                page.NavigationService = this.navigationService;
                this.Content = page;
                this.Navigated?.Invoke(this, new NavigationEventArgs());
                page.RaiseLoaded();
                return true;
            }
        }
    }

    public class Pivot : ItemsControl
    {
        private object selectedItem;

        public object Title { get; set; }

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        /// <summary>
        /// A swipe sets it to another item.
        /// </summary>
        public object SelectedItem
        {
            get { return this.selectedItem; }
            set
            {
                this.selectedItem = value;
                // SelectionChanged is raised on every set, even of the same item, and its
                // arguments carry no added or removed items, unlike the phone's Pivot.
                this.SelectionChanged?.Invoke(this, new SelectionChangedEventArgs());
            }
        }
    }

    public class PivotItem : ContentControl
    {
        public object Header { get; set; }
    }
}
