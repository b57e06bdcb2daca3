/*
 * Code-behind for the About page: it loads the page layout from About.xaml, looks up its named
 * elements once, and opens the app's Marketplace details page when a touch gesture on a button
 * completes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;

namespace ElnoVio.Marathon.Trainer
{
    public class About : PhoneApplicationPage
    {
        internal Grid LayoutRoot;

        internal StackPanel TitlePanel;

        internal TextBlock ApplicationTitle;

        internal TextBlock PageTitle;

        internal Grid ContentPanel;

        internal TextBlock supportEmail;

        private bool _contentLoaded;

        public About()
        {
            InitializeComponent();
        }

        private void Button_ManipulationCompleted(object sender, ManipulationCompletedEventArgs e)
        {
            MarketplaceDetailTask task = new MarketplaceDetailTask();
            task.ContentIdentifier = "YOUR-MARKETPLACE-APP-ID";
            task.ContentType = MarketplaceContentType.Applications;
            task.Show();
        }

        /// <summary>
        /// The _contentLoaded guard makes repeat calls return early, so the markup loads and the
        /// fields are looked up only once.
        /// </summary>
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;

            Application.LoadComponent(this, new Uri("/ElnoVio.Marathon.Trainer;component/About.xaml", UriKind.Relative));

            LayoutRoot = (Grid)FindName("LayoutRoot");
            TitlePanel = (StackPanel)FindName("TitlePanel");
            ApplicationTitle = (TextBlock)FindName("ApplicationTitle");
            PageTitle = (TextBlock)FindName("PageTitle");
            ContentPanel = (Grid)FindName("ContentPanel");
            supportEmail = (TextBlock)FindName("supportEmail");
        }
    }
}
