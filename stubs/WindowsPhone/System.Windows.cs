// Stands in for the phone's Silverlight runtime (System.Windows): the application, the element
// with its DataContext, bindings and names, and the loading of a view onto its component. No
// rendering, layout, styles or checks the phone makes.
namespace System.Windows
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.IO.IsolatedStorage;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Input;
    using System.Xml.Linq;

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedEventArgs : EventArgs
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
    }

    public class Application
    {
        internal IsolatedStorageSettings settings;

        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public SilverlightHost Host { get; } = new SilverlightHost();

        public FrameworkElement RootVisual { get; set; }

        public List<object> ApplicationLifetimeObjects { get; } = new List<object>();

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        /// <summary>
        /// Builds the view named after ";component/", read from the component's assembly, onto the component.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string path = resourceLocator.OriginalString;
            using (Stream view = component.GetType().Assembly.GetManifestResourceStream(path.Substring(path.IndexOf(";component/") + 11)))
            {
                XamlLoader.Build(XElement.Load(view), component, component);
            }
        }
    }

    public class SilverlightHost
    {
        public Settings Settings { get; } = new Settings();
    }

    public class Settings
    {
        public bool EnableFrameRateCounter { get; set; }
    }

    public class FrameworkElement
    {
        internal readonly Dictionary<string, object> names = new Dictionary<string, object>();
        internal readonly List<Binding> bindings = new List<Binding>();
        private object dataContext;
        private bool hasDataContext;

        public FrameworkElement Parent { get; internal set; }

        public Dictionary<object, object> Resources { get; } = new Dictionary<object, object>();

        /// <summary>
        /// Inherited from the parent until set; setting it updates the bindings here and below.
        /// </summary>
        public object DataContext
        {
            get { return this.hasDataContext ? this.dataContext : this.Parent?.DataContext; }
            set
            {
                this.dataContext = value;
                this.hasDataContext = true;
                this.Refresh();
            }
        }

        /// <summary>
        /// The elements inside this one, in the view's order.
        /// </summary>
        public virtual IEnumerable<FrameworkElement> LogicalChildren
        {
            get { return Enumerable.Empty<FrameworkElement>(); }
        }

        public event RoutedEventHandler Loaded;

        public event EventHandler<ManipulationCompletedEventArgs> ManipulationCompleted;

        public object FindName(string name)
        {
            object element;
            this.names.TryGetValue(name, out element);
            return element;
        }

        /// <summary>
        /// The host's part: a touch gesture on this element completes.
        /// </summary>
        public void CompleteManipulation()
        {
            this.ManipulationCompleted?.Invoke(this, new ManipulationCompletedEventArgs());
        }

        internal void RaiseLoaded()
        {
            this.Loaded?.Invoke(this, new RoutedEventArgs());
        }

        // Tells the bindings on this element that one of its properties has a new value.
        protected void OnPropertyChanged(string property)
        {
            foreach (Binding binding in this.bindings)
            {
                binding.TargetChanged(property);
            }
        }

        private void Refresh()
        {
            foreach (Binding binding in this.bindings)
            {
                binding.Update();
            }
            // A child with a DataContext of its own keeps it.
            foreach (FrameworkElement child in this.LogicalChildren.Where(child => !child.hasDataContext))
            {
                child.Refresh();
            }
        }
    }

    public class DataTemplate
    {
        internal XElement content;
        internal object component;

        public FrameworkElement LoadContent()
        {
            return (FrameworkElement)XamlLoader.Build(this.content, null, this.component);
        }
    }

    /// <summary>
    /// {Binding Path} or {Binding Path, Mode=TwoWay}: the dotted path is followed from the target's
    /// DataContext, a source's PropertyChanged updates the target, and TwoWay writes the target's new
    /// value back to the source.
    /// </summary>
    internal class Binding
    {
        private readonly FrameworkElement target;
        private readonly PropertyInfo property;
        private readonly string[] path;
        private readonly bool twoWay;
        private readonly List<INotifyPropertyChanged> sources = new List<INotifyPropertyChanged>();
        private object owner;
        private bool updating;

        internal Binding(FrameworkElement target, PropertyInfo property, string path, bool twoWay)
        {
            this.target = target;
            this.property = property;
            this.path = path.Split('.');
            this.twoWay = twoWay;
        }

        internal void Update()
        {
            foreach (INotifyPropertyChanged source in this.sources)
            {
                source.PropertyChanged -= this.Source_PropertyChanged;
            }
            this.sources.Clear();
            this.owner = null;
            object value = this.target.DataContext;
            for (int step = 0; step < this.path.Length && value != null; step++)
            {
                if (value is INotifyPropertyChanged source)
                {
                    source.PropertyChanged += this.Source_PropertyChanged;
                    this.sources.Add(source);
                }
                if (step == this.path.Length - 1)
                {
                    this.owner = value;
                }
                value = value.GetType().GetProperty(this.path[step]).GetValue(value);
            }
            this.updating = true;
            this.property.SetValue(this.target, value);
            this.updating = false;
        }

        internal void TargetChanged(string name)
        {
            if (this.twoWay && !this.updating && this.owner != null && name == this.property.Name)
            {
                this.owner.GetType().GetProperty(this.path[this.path.Length - 1]).SetValue(this.owner, this.property.GetValue(this.target));
            }
        }

        private void Source_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (Array.IndexOf(this.path, e.PropertyName) >= 0)
            {
                this.Update();
            }
        }
    }
}
