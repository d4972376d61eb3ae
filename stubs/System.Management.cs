// Stand-in for Windows' WMI (System.Management), which Mono does not implement. It is built into
// the program only where the build is not on Windows, and holds only what MainForm calls. It
// answers "Win32_OperatingSystem" with one instance whose "BuildNumber" is taken from the
// environment variable IMAGEACQUISITION_WINDOWS_BUILD, or a current Windows 10 build where that
// is unset. Any other class has no instance.
using System;
using System.Collections;
using System.Collections.Generic;

namespace System.Management
{
    public class ManagementClass
    {
        public const string BUILD_VARIABLE = "IMAGEACQUISITION_WINDOWS_BUILD";
        public const string DEFAULT_BUILD = "19045";

        private readonly string class_name;

        public ManagementClass(string path)
        {
            class_name = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            List<ManagementObject> instances = new List<ManagementObject>();
            if (class_name == "Win32_OperatingSystem")
            {
                ManagementObject os = new ManagementObject();
                os.properties["BuildNumber"] = Environment.GetEnvironmentVariable(BUILD_VARIABLE) ?? DEFAULT_BUILD;
                instances.Add(os);
            }
            return new ManagementObjectCollection(instances);
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> instances;

        internal ManagementObjectCollection(List<ManagementObject> list)
        {
            instances = list;
        }

        public IEnumerator GetEnumerator()
        {
            return instances.GetEnumerator();
        }
    }

    public class ManagementObject
    {
        internal readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public object this[string name]
        {
            get { return properties[name]; }
        }
    }
}
