// Stands in for the phone's page navigation (System.Windows.Navigation).
namespace System.Windows.Navigation
{
    using Microsoft.Phone.Controls;

    public class NavigationService
    {
        private readonly PhoneApplicationFrame frame;

        internal NavigationService(PhoneApplicationFrame frame)
        {
            this.frame = frame;
        }

        public bool Navigate(Uri source)
        {
            // Navigates synchronously through the frame, unlike the phone's asynchronous
            // navigation.
            return this.frame.Navigate(source);
        }
    }

    public class NavigationEventArgs : EventArgs
    {
    }

    public class NavigationFailedEventArgs : EventArgs
    {
    }
}
