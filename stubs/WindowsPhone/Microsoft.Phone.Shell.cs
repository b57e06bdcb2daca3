// Stands in for the phone's application service and app bar (Microsoft.Phone.Shell); the host
// raises the lifetime events and taps the menu items.
namespace Microsoft.Phone.Shell
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public class LaunchingEventArgs : EventArgs
    {
    }

    public class ClosingEventArgs : EventArgs
    {
    }

    public class ActivatedEventArgs : EventArgs
    {
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }

    public class PhoneApplicationService
    {
        public PhoneApplicationService()
        {
            Current = this;
        }

        public static PhoneApplicationService Current { get; private set; }

        public event EventHandler<LaunchingEventArgs> Launching;

        public event EventHandler<ClosingEventArgs> Closing;

        public event EventHandler<ActivatedEventArgs> Activated;

        public event EventHandler<DeactivatedEventArgs> Deactivated;

        /// <summary>
        /// Launch, Close, Activate, Deactivate and Tap let the host raise these events; on the
        /// phone the system raises them and these classes have no such methods.
        /// </summary>
        public void Launch()
        {
            this.Launching?.Invoke(this, new LaunchingEventArgs());
        }

        public void Close()
        {
            this.Closing?.Invoke(this, new ClosingEventArgs());
        }

        public void Activate()
        {
            this.Activated?.Invoke(this, new ActivatedEventArgs());
        }

        public void Deactivate()
        {
            this.Deactivated?.Invoke(this, new DeactivatedEventArgs());
        }
    }

    public class ApplicationBar
    {
        public IList MenuItems { get; } = new List<object>();
    }

    public class ApplicationBarMenuItem
    {
        public string Text { get; set; }

        public event EventHandler Click;

        public void Tap()
        {
            this.Click?.Invoke(this, EventArgs.Empty);
        }
    }
}
