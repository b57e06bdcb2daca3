/*
 * Code-behind for the main pivot page, which shows the training plan week by week. The constructor
 * loads the markup and sets DataContext to App.ViewModel as it stands at construction, so bindings
 * in the markup resolve against that instance. On Loaded the page fills the plan if it is still
 * empty. The menu handlers open a feedback email draft or navigate to the About page.
 */
namespace PivotApp1
{
    using System;
    using System.Windows;
    using Microsoft.Phone.Controls;
    
    
    public class MainPage : Microsoft.Phone.Controls.PhoneApplicationPage
    {
        
        internal System.Windows.Controls.ScrollViewer scroll;
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal Microsoft.Phone.Controls.Pivot Pivot_Weeks;
        
        internal System.Windows.Controls.ListBox ListBox_Week1;
        
        internal System.Windows.Controls.ListBox ListBox_Week2;
        
        internal System.Windows.Controls.ListBox ListBox_Week3;
        
        internal System.Windows.Controls.ListBox ListBox_Week4;
        
        internal System.Windows.Controls.ListBox ListBox_Week5;
        
        internal System.Windows.Controls.ListBox ListBox_Week6;
        
        internal System.Windows.Controls.ListBox ListBox_Week7;
        
        internal System.Windows.Controls.ListBox ListBox_Week8;
        
        internal System.Windows.Controls.ListBox ListBox_Week9;
        
        internal System.Windows.Controls.ListBox ListBox_Week10;
        
        internal System.Windows.Controls.ListBox ListBox_Week11;
        
        internal System.Windows.Controls.ListBox ListBox_Week12;
        
        internal System.Windows.Controls.ListBox ListBox_Week13;
        
        internal System.Windows.Controls.ListBox ListBox_Week14;
        
        internal System.Windows.Controls.ListBox ListBox_Week15;
        
        internal System.Windows.Controls.ListBox ListBox_Week16;
        
        private bool _contentLoaded;

        /// <summary>
        /// Constructor
        /// </summary>
        public MainPage()
        {
            // Must run first: the named control fields stay null until it has loaded the markup.
            this.InitializeComponent();

            // Set the data context of the page to the view model
            this.DataContext = App.ViewModel;
            this.Loaded += new RoutedEventHandler(this.MainPage_Loaded);
        }

        // Load data for the ViewModel Items
        private void MainPage_Loaded(object sender, RoutedEventArgs e)
        {
            // App's launch and activation handlers check the same flag, so LoadData runs only
            // while this model is still empty; a second call would add every week's days again.
            if (!App.ViewModel.IsDataLoaded)
            {
                App.ViewModel.LoadData();
            }
            
        }

        private void Pivot_Weeks_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // A null sender returns early; otherwise the casts assume a Pivot whose items are
            // PivotItem objects, and they throw if not.
            if (sender == null)
            {
                return;
            }
            PivotItem selection = (PivotItem)(((Pivot)sender).SelectedItem);
            if (selection != null)
            {   
                var selectedData = selection.DataContext; 
            }
            
        }

        private void Feedback_Click(object sender, EventArgs e)
        {
            // Opens the phone's email composer with the recipient and subject filled in; the user
            // still writes and sends the message.
            Microsoft.Phone.Tasks.EmailComposeTask emailComposeTask = new Microsoft.Phone.Tasks.EmailComposeTask();
        
            emailComposeTask.To = "feedback@trainer-app.example";
            emailComposeTask.Subject = "Marathon Trainer Feedback";         
            emailComposeTask.Show();        
        }
        
        private void About_Click(object sender, EventArgs e)
        {
            NavigationService.Navigate(new Uri("/About.xaml", UriKind.Relative));
        }

        /// <summary>
        /// Each FindName cast throws if the named element has another type, and it gives null if
        /// the name is absent.
        /// </summary>
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;

            Application.LoadComponent(this, new Uri("/ElnoVio.Marathon.Trainer;component/MainPage.xaml", UriKind.Relative));

            this.scroll = (System.Windows.Controls.ScrollViewer)this.FindName("scroll");
            this.LayoutRoot = (System.Windows.Controls.Grid)this.FindName("LayoutRoot");
            this.Pivot_Weeks = (Microsoft.Phone.Controls.Pivot)this.FindName("Pivot_Weeks");
            this.ListBox_Week1 = (System.Windows.Controls.ListBox)this.FindName("ListBox_Week1");
            this.ListBox_Week2 = (System.Windows.Controls.ListBox)this.FindName("ListBox_Week2");
            this.ListBox_Week3 = (System.Windows.Controls.ListBox)this.FindName("ListBox_Week3");
            this.ListBox_Week4 = (System.Windows.Controls.ListBox)this.FindName("ListBox_Week4");
            this.ListBox_Week5 = (System.Windows.Controls.ListBox)this.FindName("ListBox_Week5");
            this.ListBox_Week6 = (System.Windows.Controls.ListBox)this.FindName("ListBox_Week6");
            this.ListBox_Week7 = (System.Windows.Controls.ListBox)this.FindName("ListBox_Week7");
            this.ListBox_Week8 = (System.Windows.Controls.ListBox)this.FindName("ListBox_Week8");
            this.ListBox_Week9 = (System.Windows.Controls.ListBox)this.FindName("ListBox_Week9");
            this.ListBox_Week10 = (System.Windows.Controls.ListBox)this.FindName("ListBox_Week10");
            this.ListBox_Week11 = (System.Windows.Controls.ListBox)this.FindName("ListBox_Week11");
            this.ListBox_Week12 = (System.Windows.Controls.ListBox)this.FindName("ListBox_Week12");
            this.ListBox_Week13 = (System.Windows.Controls.ListBox)this.FindName("ListBox_Week13");
            this.ListBox_Week14 = (System.Windows.Controls.ListBox)this.FindName("ListBox_Week14");
            this.ListBox_Week15 = (System.Windows.Controls.ListBox)this.FindName("ListBox_Week15");
            this.ListBox_Week16 = (System.Windows.Controls.ListBox)this.FindName("ListBox_Week16");
        }
    }
}
