// Stands in for the phone's launchers (Microsoft.Phone.Tasks): Show prints what the phone would
// open, from the task's own fields.
namespace Microsoft.Phone.Tasks
{
    using System;

    public enum MarketplaceContentType
    {
        Applications
    }

    public class EmailComposeTask
    {
        public string To { get; set; }

        public string Subject { get; set; }

        public void Show()
        {
            Console.WriteLine("Mail editor: To " + this.To + ", Subject " + this.Subject);
        }
    }

    public class MarketplaceDetailTask
    {
        public string ContentIdentifier { get; set; }

        public MarketplaceContentType ContentType { get; set; }

        public void Show()
        {
            Console.WriteLine("Store detail page: " + this.ContentIdentifier + ", " + this.ContentType);
        }
    }
}
