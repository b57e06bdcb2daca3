// Stands in for the phone's Silverlight controls (System.Windows.Controls): panels, texts, content
// and item controls, with no rendering or layout.
namespace System.Windows.Controls
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    /// <summary>
    /// Children or items of an element; each element added gets the owner as its parent.
    /// </summary>
    public class ElementCollection : Collection<object>
    {
        private readonly FrameworkElement owner;

        internal ElementCollection(FrameworkElement owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, object item)
        {
            if (item is FrameworkElement element)
            {
                // An element that already has a parent is simply moved here, where Silverlight
                // throws.
                element.Parent = this.owner;
            }
            base.InsertItem(index, item);
        }
    }

    public class Panel : FrameworkElement
    {
        public Panel()
        {
            this.Children = new ElementCollection(this);
        }

        public ElementCollection Children { get; private set; }

        public override IEnumerable<FrameworkElement> LogicalChildren
        {
            get { return this.Children.OfType<FrameworkElement>(); }
        }
    }

    public class Grid : Panel
    {
    }

    public class StackPanel : Panel
    {
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class ContentControl : FrameworkElement
    {
        private object content;

        public object Content
        {
            get { return this.content; }
            set
            {
                this.content = value;
                if (value is FrameworkElement element)
                {
                    element.Parent = this;
                }
            }
        }

        public override IEnumerable<FrameworkElement> LogicalChildren
        {
            get { return new[] { this.content }.OfType<FrameworkElement>(); }
        }
    }

    public class ScrollViewer : ContentControl
    {
    }

    public class Button : ContentControl
    {
    }

    public class CheckBox : ContentControl
    {
        private bool? isChecked = false;

        /// <summary>
        /// A tap sets it; only a new value is passed on to its bindings.
        /// </summary>
        public bool? IsChecked
        {
            get { return this.isChecked; }
            set
            {
                if (value != this.isChecked)
                {
                    this.isChecked = value;
                    this.OnPropertyChanged("IsChecked");
                }
            }
        }
    }

    public class ItemsControl : FrameworkElement
    {
        private IEnumerable itemsSource;

        public ItemsControl()
        {
            this.Items = new ElementCollection(this);
        }

        public ElementCollection Items { get; private set; }

        public DataTemplate ItemTemplate { get; set; }

        /// <summary>
        /// Each item is shown in Items as an element made from ItemTemplate, its DataContext the item.
        /// </summary>
        public IEnumerable ItemsSource
        {
            get { return this.itemsSource; }
            set
            {
                this.itemsSource = value;
                this.Items.Clear();
                foreach (object item in value ?? new object[0])
                {
                    // Unlike Silverlight, where Items holds the source's objects and each gets a
                    // generated container, Items here holds the element built from ItemTemplate,
                    // so a null ItemTemplate throws.
                    FrameworkElement element = this.ItemTemplate.LoadContent();
                    this.Items.Add(element);
                    element.DataContext = item;
                }
            }
        }

        public override IEnumerable<FrameworkElement> LogicalChildren
        {
            get { return this.Items.OfType<FrameworkElement>(); }
        }
    }

    public class ListBox : ItemsControl
    {
    }

    public class SelectionChangedEventArgs : RoutedEventArgs
    {
    }
}
