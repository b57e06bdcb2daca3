// Stands in for the phone's XAML reader: builds a view onto its component. Elements by their
// type's name; x:Name elements for FindName; an attribute naming an event joins it to the
// component's method of that name; other attributes set properties; child elements go to
// Children, Items or Content; Owner.Property elements fill that property; x:Key resources,
// {StaticResource key} and {Binding Path[, Mode=TwoWay]}.
namespace System.Windows
{
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Linq;

    internal static class XamlLoader
    {
        private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        private static readonly Dictionary<string, Type> Types = typeof(XamlLoader).Assembly.GetExportedTypes().ToDictionary(type => type.Name);

        /// <summary>
        /// The class that the view names in x:Class.
        /// </summary>
        internal static string ClassOf(Stream view)
        {
            return (string)XElement.Load(view).Attribute(X + "Class");
        }

        /// <summary>
        /// Builds the element onto the target, a new object of the element's type when there is
        /// none. Names, handlers and resources are the component's.
        /// </summary>
        internal static object Build(XElement element, object target, object component)
        {
            target = target ?? Activator.CreateInstance(Types[element.Name.LocalName]);
            FrameworkElement scope = component as FrameworkElement;
            if (target is DataTemplate template)
            {
                // The template's element is built anew for each item.
                template.content = element.Elements().Single();
                template.component = component;
                return template;
            }

            foreach (XAttribute attribute in element.Attributes())
            {
                string text = attribute.Value;
                EventInfo handler = target.GetType().GetEvent(attribute.Name.LocalName);
                PropertyInfo property = target.GetType().GetProperty(attribute.Name.LocalName);
                if (attribute.Name == X + "Name")
                {
                    scope.names[text] = target;
                }
                else if (attribute.IsNamespaceDeclaration || attribute.Name.Namespace == X)
                {
                    continue;
                }
                else if (handler != null)
                {
                    handler.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, component, text));
                }
                else if (text.StartsWith("{Binding "))
                {
                    string[] parts = text.Substring(9, text.Length - 10).Split(',');
                    ((FrameworkElement)target).bindings.Add(new Binding((FrameworkElement)target, property, parts[0].Trim(), parts.Length > 1 && parts[1].Trim() == "Mode=TwoWay"));
                }
                else if (text.StartsWith("{StaticResource "))
                {
                    property.SetValue(target, scope.Resources[text.Substring(16, text.Length - 17)]);
                }
                else
                {
                    property.SetValue(target, property.PropertyType.IsAssignableFrom(typeof(string)) ? text : TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(text));
                }
            }

            Type type = target.GetType();
            foreach (XElement child in element.Elements())
            {
                string[] name = child.Name.LocalName.Split('.');
                if (name.Length == 2)
                {
                    foreach (XElement item in child.Elements())
                    {
                        Add(target, type.GetProperty(name[1]), item, component);
                    }
                }
                else
                {
                    Add(target, type.GetProperty("Children") ?? type.GetProperty("Items") ?? type.GetProperty("Content"), child, component);
                }
            }
            return target;
        }

        // A dictionary takes the child under its x:Key, a list takes it as one more, else it is the value.
        private static void Add(object target, PropertyInfo property, XElement element, object component)
        {
            object child = Build(element, null, component);
            object value = property.GetValue(target);
            if (value is IDictionary dictionary)
            {
                dictionary[(string)element.Attribute(X + "Key")] = child;
            }
            else if (value is IList list)
            {
                list.Add(child);
            }
            else
            {
                property.SetValue(target, child);
            }
        }
    }
}
