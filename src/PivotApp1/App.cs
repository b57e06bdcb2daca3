namespace PivotApp1
{
    using System;
    using System.Diagnostics;
    using System.Resources;
    using System.Windows;
    using System.Windows.Markup;
    using System.Windows.Navigation;
    using Microsoft.Phone.Controls;
    using Microsoft.Phone.Shell;
    using System.IO.IsolatedStorage;

    public class App : Application
    {
        /// <summary>
        /// A static ViewModel used by the views to bind against.
        /// </summary>
        /// <returns>The MainViewModel object.</returns>
        private static MainViewModel viewModel = null;
        public static MainViewModel ViewModel
        {
            get
            {
                // Delay creation of the view model until necessary
                if (viewModel == null)
                    viewModel = new MainViewModel();

                return viewModel;
            }
            set {
                viewModel = value;
            }
        }
        
        /// <summary>
        /// Provides easy access to the root frame of the Phone Application.
        /// </summary>
        /// <returns>The root frame of the Phone Application.</returns>
        public PhoneApplicationFrame RootFrame { get; private set; }

        private bool _contentLoaded;

        /// <summary>
        /// Constructor for the Application object.
        /// </summary>
        public App()
        {
            // Global handler for uncaught exceptions.
            UnhandledException += Application_UnhandledException;
 
            // Standard Silverlight initialization
            InitializeComponent();

            // Phone-specific initialization
            InitializePhoneApplication();

            // Show graphics profiling information while debugging.
            if (Debugger.IsAttached)
            {
                // Display the current frame rate counters.
                Application.Current.Host.Settings.EnableFrameRateCounter = true;
            }


        }

        // Code to execute when the application is launching (eg, from Start)
        // This code will not execute when the application is reactivated
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
            LoadSettings();
            // LoadSettings runs first so that a restored model is not filled a second time.
            if (!ViewModel.IsDataLoaded)
            {
                ViewModel.LoadData();
            }
            else
            {
                // A restored model has no day handlers, so they are attached again here.
                ViewModel.setupDayNotifier();
            }
            
        }

        // Code to execute when the application is activated (brought to foreground)
        // This code will not execute when the application is first launched
        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
            // Activation reads storage again, the same way as launching, and takes whatever was
            // saved on deactivation.
            LoadSettings();
            
            if (!ViewModel.IsDataLoaded)
            {
                ViewModel.LoadData();
            }else
            {
                ViewModel.setupDayNotifier();
            }
            
        }

        // Code to execute when the application is deactivated (sent to background)
        // This code will not execute when the application is closing
        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
            SaveSettings();
        }

        // Code to execute when the application is closing (eg, user hit Back)
        // This code will not execute when the application is deactivated
        private void Application_Closing(object sender, ClosingEventArgs e)
        {
            SaveSettings();
        }

        // Code to execute if a navigation fails
        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                // A navigation has failed; break into the debugger
                Debugger.Break();
            }
        }

        // Code to execute on Unhandled Exceptions
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                // An unhandled exception has occurred; break into the debugger
                Debugger.Break();
            }
        }


        private void LoadSettings()
        {
            try
            {
                IsolatedStorageSettings appSettings = IsolatedStorageSettings.ApplicationSettings;

                MainViewModel settingData;

                // The model is read under the same key that SaveSettings writes. A missing key
                // leaves the current ViewModel as it is.
                bool valueRetrieved = appSettings.TryGetValue<MainViewModel>("v1Model",out settingData);
                if (valueRetrieved)
                {
                    // This replaces the model instance. MainPage set its DataContext to the
                    // earlier instance in its constructor, so a page built before this point still
                    // shows the old model.
                    ViewModel = settingData;
                }
            }
            catch (Exception ex)
            {

            }

        }
        private void SaveSettings()
        {
            
            IsolatedStorageSettings appSettings = IsolatedStorageSettings.ApplicationSettings;
            
            if (ViewModel != null)
            {
                try
                {

                    // This stores the backing field, which the null check above ensures is set. It
                    // is serialized with DataContract when Save runs.
                    appSettings["v1Model"] = viewModel;
                    
                    // Save writes to isolated storage. Any failure is caught and dropped, so that
                    // session's progress is not kept.
                    appSettings.Save();
                }
                catch (Exception ex)
                {

                }
            }


        }

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;

            Application.LoadComponent(this, new Uri("/ElnoVio.Marathon.Trainer;component/App.xaml", UriKind.Relative));
        }

        #region Phone application initialization

        // Avoid double-initialization
        private bool phoneApplicationInitialized = false;

        // Do not add any additional code to this method
        /// <summary>
        /// Initializes the Phone Application.
        /// </summary>
        private void InitializePhoneApplication()
        {
            // Without this guard, a second call would make a new frame and add the Navigated
            // handler again.
            if (phoneApplicationInitialized)
                return;

            // Create the frame but don't set it as RootVisual yet; this allows the splash
            // screen to remain active until the application is ready to render.
            RootFrame = new PhoneApplicationFrame();
            // The frame becomes RootVisual only after the first navigation, so the splash screen
            // stays up until then.
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            // Handle navigation failures
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            phoneApplicationInitialized = true;
        }

        // Do not add any additional code to this method
        /// <summary>
        /// Completes the Phone Application initialization.
        /// </summary>
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // Set the root visual to allow the application to render
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // Remove this handler since it is no longer needed
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }



        #endregion
    }
}
