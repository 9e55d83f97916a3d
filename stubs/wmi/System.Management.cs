// Stand-in for System.Management (WMI, a Windows service), built into CalriRix.dll only off
// Windows; the README names it. It has just the members that SystemInfo and Utils call, and
// serves instances from an XML data file: the file that CALRIRIX_WMI_DATA names, else wmi.xml
// beside the program. Under its root element, each element is one instance, named by its class;
// each child is one property, converted to the .NET type that its type attribute names (a string
// where it has none). A property that the instance lacks holds null.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace System.Management
{
    public class ManagementClass
    {
        private string className;

        public ManagementClass(string path)
        {
            this.className = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            string file = Environment.GetEnvironmentVariable("CALRIRIX_WMI_DATA")
                ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "wmi.xml");
            XmlDocument xml = new XmlDocument();
            xml.Load(file);
            List<ManagementObject> instances = new List<ManagementObject>();
            foreach (XmlElement instance in xml.DocumentElement.SelectNodes(this.className))
            {
                instances.Add(new ManagementObject(instance));
            }
            return new ManagementObjectCollection(instances);
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private List<ManagementObject> instances;

        internal ManagementObjectCollection(List<ManagementObject> instances)
        {
            this.instances = instances;
        }

        public IEnumerator GetEnumerator()
        {
            return this.instances.GetEnumerator();
        }
    }

    public class ManagementObject
    {
        private XmlElement instance;

        internal ManagementObject(XmlElement instance)
        {
            this.instance = instance;
        }

        public PropertyDataCollection Properties
        {
            get { return new PropertyDataCollection(this.instance); }
        }
    }

    public class PropertyDataCollection
    {
        private XmlElement instance;

        internal PropertyDataCollection(XmlElement instance)
        {
            this.instance = instance;
        }

        public PropertyData this[string propertyName]
        {
            get { return new PropertyData(this.instance[propertyName]); }
        }
    }

    public class PropertyData
    {
        private object value;

        internal PropertyData(XmlElement property)
        {
            if (property != null)
            {
                string type = property.GetAttribute("type");
                this.value = type == "" ? property.InnerText
                    : Convert.ChangeType(property.InnerText, Type.GetType(type, true), CultureInfo.InvariantCulture);
            }
        }

        public object Value
        {
            get { return this.value; }
        }
    }
}
