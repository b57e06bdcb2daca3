/*
 * Drives the app as the phone would and checks what the main page, the About page and the
 * launchers show. Each test builds a new App through Start, which clears the static view model,
 * raises Launching or Activated and then navigates to the main page. The helpers find controls by
 * their x:Name and read them or set them. A second Start within one test reads the settings file
 * the first run left, and the constructor removes the store before each test. Tests share that
 * store, the console and static state, so running them in parallel would let them disturb each
 * other.
 */
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ElnoVio.Marathon.Trainer.Tests
{
    using System;
    using System.IO;
    using System.IO.IsolatedStorage;
    using System.Linq;
    using System.Windows.Controls;
    using Microsoft.Phone.Controls;
    using Microsoft.Phone.Shell;
    using PivotApp1;
    using Xunit;

    /// <summary>
    /// What the app does, each through App as the phone starts it; every test begins from an empty settings store.
    /// </summary>
    public class AppTests
    {
        public AppTests()
        {
            // Remove deletes the whole store, so no settings file from an earlier test reaches
            // this test's first App.
            IsolatedStorageFile.GetUserStoreForApplication().Remove();
        }

        [Fact]
        public void StartShowsTheSixteenWeekPlan()
        {
            App app = Start(false);
            MainPage page = Assert.IsType<MainPage>(app.RootFrame.Content);
            Assert.Same(app.RootFrame, app.RootVisual);
            // Left plus done gives the plan's total: 418 + 0 = 418 with nothing ticked.
            Assert.Equal(new[] { "Miles Left: 418", "Miles Done: 0" }, Summary(app));
            Pivot pivot = (Pivot)page.FindName("Pivot_Weeks");
            Assert.Equal(Enumerable.Range(1, 16).Select(week => "week " + week), pivot.Items.Cast<PivotItem>().Select(item => item.Header));
            Assert.Equal(new[] { "Run 3 miles.", "Run 4 miles.", "Run 3 miles.", "Run 5 miles." }, Enumerable.Range(1, 4).Select(run => Run(app, 1, run).Content));
            Assert.Equal("Run 26 miles.", Run(app, 16, 4).Content);
            Assert.Equal(new[] { "feedback", "about" }, page.ApplicationBar.MenuItems.Cast<ApplicationBarMenuItem>().Select(item => item.Text));
            // No assertion follows; setting the selected week raises SelectionChanged, and the
            // test requires only that this does not throw.
            pivot.SelectedItem = pivot.Items[2];
        }

        [Fact]
        public void TickingRunsMovesTheTotals()
        {
            App app = Start(false);
            Run(app, 1, 1).IsChecked = true;
            Run(app, 16, 4).IsChecked = true;
            // Week 1's run 1 is 3 miles and week 16's run 4 is 26 miles, so 3 + 26 = 29 done and
            // 418 − 29 = 389 left.
            Assert.Equal(new[] { "Miles Left: 389", "Miles Done: 29" }, Summary(app));
            Assert.True(App.ViewModel.Week1[0].Finished && App.ViewModel.Week16[3].Finished);
            Run(app, 16, 4).IsChecked = false;
            // Unticking the 26 miles leaves 3 done and 415 left.
            Assert.Equal(new[] { "Miles Left: 415", "Miles Done: 3" }, Summary(app));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ProgressIsThereOnTheNextRun(bool deactivated)
        {
            App app = Start(false);
            Run(app, 1, 1).IsChecked = true;
            Run(app, 1, 2).IsChecked = true;
            if (deactivated)
            {
                // A fresh Start follows, so the ticks must survive whichever lifetime event is
                // raised here.
                PhoneApplicationService.Current.Deactivate();
            }
            else
            {
                PhoneApplicationService.Current.Close();
            }

            // A deactivated app returns through Activated, a closed one through Launching.
            app = Start(deactivated);
            Assert.Equal(new bool?[] { true, true, false }, Enumerable.Range(1, 3).Select(run => Run(app, 1, run).IsChecked));
            // Runs 1 and 2 of week 1 are 3 + 4 = 7 miles, and 418 − 7 = 411.
            Assert.Equal(new[] { "Miles Left: 411", "Miles Done: 7" }, Summary(app));
            // Restoring must neither duplicate nor drop runs: every one of the 16 weeks still has
            // exactly four.
            Assert.All(Enumerable.Range(1, 16), week => Assert.Equal(4, ((ListBox)Page(app).FindName("ListBox_Week" + week)).Items.Count));
            Run(app, 2, 1).IsChecked = true;
            // Week 2's run 1 adds 3 miles: 7 + 3 = 10 done and 411 − 3 = 408 left.
            Assert.Equal(new[] { "Miles Left: 408", "Miles Done: 10" }, Summary(app));
        }

        [Fact]
        public void FeedbackOpensTheMailEditor()
        {
            App app = Start(false);
            string shown = Shown(() => Tap(app, "feedback"));
            Assert.Contains("To feedback@trainer-app.example", shown);
            Assert.Contains("Subject Marathon Trainer Feedback", shown);
        }

        [Fact]
        public void AboutShowsTheAboutPage()
        {
            App app = Start(false);
            Tap(app, "about");
            About about = Assert.IsType<About>(app.RootFrame.Content);
            Assert.Equal("feedback@trainer-app.example", ((TextBlock)about.FindName("supportEmail")).Text);
            Assert.NotEmpty(((TextBlock)about.FindName("ApplicationTitle")).Text);
            Assert.NotEmpty(((TextBlock)about.FindName("PageTitle")).Text);
        }

        [Fact]
        public void StoreButtonOpensTheAppsStorePage()
        {
            App app = Start(false);
            Tap(app, "about");
            Panel content = (Panel)((Grid)Page(app).FindName("ContentPanel")).Children[0];
            // Single throws unless the first child of ContentPanel holds exactly one Button.
            string shown = Shown(() => content.Children.OfType<Button>().Single().CompleteManipulation());
            Assert.Contains("YOUR-MARKETPLACE-APP-ID, Applications", shown);
        }

        // A new run of the app, as a new process: no model yet, then the phone's start.
        private static App Start(bool activated)
        {
            // ViewModel is static, so without this a new App would see the previous run's model,
            // as no new process would.
            App.ViewModel = null;
            // A new App replaces Application.Current, so the settings are read anew from the file
            // for this run.
            App app = new App();
            if (activated)
            {
                PhoneApplicationService.Current.Activate();
            }
            else
            {
                PhoneApplicationService.Current.Launch();
            }
            app.RootFrame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            return app;
        }

        private static PhoneApplicationPage Page(App app)
        {
            return (PhoneApplicationPage)app.RootFrame.Content;
        }

        private static string[] Summary(App app)
        {
            // The texts come back in view order, "Miles Left" before "Miles Done".
            Panel layout = (Panel)((Grid)Page(app).FindName("LayoutRoot")).Children[0];
            return layout.Children.OfType<TextBlock>().Select(text => text.Text).ToArray();
        }

        private static CheckBox Run(App app, int week, int run)
        {
            // The run number is 1-based; in the stub, Items holds the CheckBoxes built from the
            // template.
            return (CheckBox)((ListBox)Page(app).FindName("ListBox_Week" + week)).Items[run - 1];
        }

        private static void Tap(App app, string menuItem)
        {
            // Single throws if no menu item, or more than one, has this text.
            Page(app).ApplicationBar.MenuItems.Cast<ApplicationBarMenuItem>().Single(item => item.Text == menuItem).Tap();
        }

        private static string Shown(Action touch)
        {
            TextWriter console = Console.Out;
            StringWriter shown = new StringWriter();
            // The stub launchers' Show writes to the console, so redirecting it during the touch
            // captures what they would open.
            Console.SetOut(shown);
            touch();
            Console.SetOut(console);
            return shown.ToString();
        }
    }
}
