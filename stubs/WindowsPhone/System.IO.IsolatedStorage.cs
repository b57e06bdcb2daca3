// Stands in for the phone's application settings (System.IO.IsolatedStorage): one file in the
// application's isolated store, each value written with DataContractSerializer under its type.
namespace System.IO.IsolatedStorage
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Windows;
    using System.Xml;
    using System.Xml.Linq;

    /// <summary>
    /// Unlike the phone's class, it has no Add, Remove, Contains, Keys or Count, and values are
    /// written to the file only when Save runs.
    /// </summary>
    public sealed class IsolatedStorageSettings
    {
        private const string FileName = "ApplicationSettings.xml";
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        private IsolatedStorageSettings()
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (store.FileExists(FileName))
                {
                    using (Stream stream = store.OpenFile(FileName, FileMode.Open))
                    {
                        foreach (XElement value in XElement.Load(stream).Elements())
                        {
                            DataContractSerializer serializer = new DataContractSerializer(Type.GetType((string)value.Attribute("type"), true));
                            this.values[(string)value.Attribute("key")] = serializer.ReadObject(value.Elements().Single().CreateReader());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The settings of the running app: read when a newly created Application first asks for
        /// them, and kept for that run.
        /// </summary>
        public static IsolatedStorageSettings ApplicationSettings
        {
            // It is held by the Application, so each new Application reads the file again, whereas
            // the phone keeps one instance for the whole process.
            get { return Application.Current.settings ?? (Application.Current.settings = new IsolatedStorageSettings()); }
        }

        public object this[string key]
        {
            get { return this.values[key]; }
            set { this.values[key] = value; }
        }

        public bool TryGetValue<T>(string key, out T value)
        {
            object stored;
            bool found = this.values.TryGetValue(key, out stored);
            value = found ? (T)stored : default(T);
            return found;
        }

        public void Save()
        {
            XElement settings = new XElement("settings");
            foreach (KeyValuePair<string, object> pair in this.values)
            {
                XDocument value = new XDocument();
                using (XmlWriter writer = value.CreateWriter())
                {
                    new DataContractSerializer(pair.Value.GetType()).WriteObject(writer, pair.Value);
                }
                settings.Add(new XElement("value", new XAttribute("key", pair.Key), new XAttribute("type", pair.Value.GetType().AssemblyQualifiedName), value.Root));
            }
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            using (Stream stream = store.CreateFile(FileName))
            {
                settings.Save(stream);
            }
        }
    }
}
