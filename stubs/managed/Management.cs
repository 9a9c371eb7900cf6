// Stand-in for System.Management (WMI), whose Mono build throws NotImplementedException: the
// instances are the elements of STUBS_STATE/wmi.xml, each named by its class, its attributes its
// properties. Answers "select * (or a, b) from Class [where Prop like 'x%']" without regard to
// case. Win32_OperatingSystem has one instance even when the file lists none; its Win32Shutdown
// appends "Win32Shutdown Flags=<n>" to STUBS_STATE/shutdown and shuts nothing down.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Stubs;

namespace System.Management
{
    public class PropertyData
    {
        internal PropertyData(string name, object value) { Name = name; Value = value; }
        public string Name { get; private set; }
        public object Value { get; set; }
    }

    public class PropertyDataCollection
    {
        readonly Dictionary<string, PropertyData> items = new Dictionary<string, PropertyData>(StringComparer.OrdinalIgnoreCase);

        public PropertyData this[string name]
        {
            get
            {
                PropertyData p;
                // An unknown property name is added with a null value instead of throwing
                // ManagementException as System.Management does, so any name can be read or set.
                if (!items.TryGetValue(name, out p)) items[name] = p = new PropertyData(name, null);
                return p;
            }
        }
    }

    public class ManagementBaseObject
    {
        readonly PropertyDataCollection properties = new PropertyDataCollection();
        internal string ClassName;

        public PropertyDataCollection Properties { get { return properties; } }

        public object this[string name]
        {
            get { return properties[name].Value; }
            set { properties[name].Value = value; }
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
        public ManagementBaseObject InvokeMethod(string methodName, ManagementBaseObject inParameters, InvokeMethodOptions options)
        {
            // Every method name succeeds with ReturnValue 0; only Win32Shutdown on
            // Win32_OperatingSystem leaves a trace, and nothing is run, unlike WMI.
            if (string.Equals(ClassName, "Win32_OperatingSystem", StringComparison.OrdinalIgnoreCase) && methodName == "Win32Shutdown")
                StubState.Append("shutdown", "Win32Shutdown Flags=" + inParameters["Flags"]);
            var result = new ManagementBaseObject();
            result["ReturnValue"] = 0u;
            return result;
        }

        /// <summary>The instances of a class in STUBS_STATE/wmi.xml.</summary>
        internal static List<ManagementObject> Instances(string className)
        {
            var list = new List<ManagementObject>();
            string path = StubState.PathOf("wmi.xml");
            if (File.Exists(path))
                foreach (XElement e in XDocument.Load(path).Root.Elements())
                    if (string.Equals(e.Name.LocalName, className, StringComparison.OrdinalIgnoreCase))
                    {
                        var o = new ManagementObject { ClassName = e.Name.LocalName };
                        foreach (XAttribute a in e.Attributes()) o[a.Name.LocalName] = a.Value;
                        list.Add(o);
                    }
            if (list.Count == 0 && string.Equals(className, "Win32_OperatingSystem", StringComparison.OrdinalIgnoreCase))
                list.Add(new ManagementObject { ClassName = "Win32_OperatingSystem" });
            return list;
        }
    }

    public class InvokeMethodOptions { }

    public class ManagementObjectCollection : IEnumerable
    {
        readonly List<ManagementObject> items;
        internal ManagementObjectCollection(List<ManagementObject> items) { this.items = items; }
        public int Count { get { return items.Count; } }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class ConnectionOptions
    {
        public bool EnablePrivileges { get; set; }
    }

    public class ManagementScope
    {
        readonly ConnectionOptions options = new ConnectionOptions();
        public ConnectionOptions Options { get { return options; } }
    }

    public class ManagementObjectSearcher
    {
        static readonly Regex Query = new Regex(
            @"^\s*select\s+(?<props>.+?)\s+from\s+(?<cls>\w+)(\s+where\s+(?<prop>\w+)\s+like\s+'(?<pattern>[^']*)')?\s*$",
            RegexOptions.IgnoreCase);
        readonly string query;

        public ManagementObjectSearcher(string queryString) { query = queryString; }

        /// <summary>
        /// scope is ignored; every query reads the same state file.
        /// </summary>
        public ManagementObjectSearcher(string scope, string queryString) : this(queryString) { }

        public ManagementObjectCollection Get()
        {
            Match m = Query.Match(query);
            if (!m.Success) throw new ManagementException("Invalid query");
            IEnumerable<ManagementObject> found = ManagementObject.Instances(m.Groups["cls"].Value);
            if (m.Groups["prop"].Success)
            {
                string like = "^" + Regex.Escape(m.Groups["pattern"].Value).Replace("%", ".*").Replace("_", ".") + "$";
                found = found.Where(o => o[m.Groups["prop"].Value] != null &&
                    Regex.IsMatch(o[m.Groups["prop"].Value].ToString(), like, RegexOptions.IgnoreCase));
            }
            string props = m.Groups["props"].Value.Trim();
            if (props != "*")
            {
                string[] wanted = props.Split(',').Select(p => p.Trim()).ToArray();
                found = found.Select(o =>
                {
                    var copy = new ManagementObject { ClassName = o.ClassName };
                    foreach (string p in wanted) copy[p] = o[p];
                    return copy;
                });
            }
            return new ManagementObjectCollection(found.ToList());
        }
    }

    public class ManagementClass : ManagementObject
    {
        readonly ManagementScope scope = new ManagementScope();

        public ManagementClass(string path) { ClassName = path; }

        public ManagementScope Scope { get { return scope; } }

        /// <summary>
        /// Does nothing here, where System.Management binds the object to WMI.
        /// </summary>
        public void Get() { }

        /// <summary>
        /// Returns an empty object for any method name, so the parameters are not checked against
        /// the method's signature.
        /// </summary>
        public ManagementBaseObject GetMethodParameters(string methodName) { return new ManagementBaseObject(); }

        public ManagementObjectCollection GetInstances() { return new ManagementObjectCollection(Instances(ClassName)); }
    }

    public class ManagementException : Exception
    {
        public ManagementException(string message) : base(message) { }
    }
}
