// Stand-in for WMI (System.Management), which only Windows has: serves the two classes that
// CheckInfo reads, answered from this machine's own network adapters and block devices.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;

namespace System.Management
{
    public class ManagementClass
    {
        private readonly String name;

        public ManagementClass(String name) { this.name = name; }

        /// <summary>
        /// IPEnabled here only means the adapter is up, while in WMI it means TCP/IP is bound and
        /// enabled on the adapter.
        /// </summary>
        public ManagementObjectCollection GetInstances() => name switch
        {
            "Win32_NetworkAdapterConfiguration" => new(NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Select(n => new ManagementObject
                {
                    ["IPEnabled"] = n.OperationalStatus == OperationalStatus.Up,
                    ["MacAddress"] = BitConverter.ToString(n.GetPhysicalAddress().GetAddressBytes()).Replace('-', ':'),
                })),
            "Win32_PhysicalMedia" => new(Directory.GetFileSystemEntries("/sys/block").Order(StringComparer.Ordinal)
                .Select(d => new[] { "serial", "device/serial" }.Select(f => Path.Combine(d, f)).FirstOrDefault(File.Exists))
                .Select(f => f == null ? null : File.ReadAllText(f))
                .Where(s => !String.IsNullOrWhiteSpace(s))
                .Select(s => new ManagementObject { ["SerialNumber"] = s })),
            _ => throw new NotSupportedException(name),
        };
    }

    public class ManagementObjectCollection(IEnumerable<ManagementObject> items) : List<ManagementObject>(items);

    public class PropertyData
    {
        public Object Value { get; set; }
    }

    public class ManagementObject
    {
        public Dictionary<String, PropertyData> Properties { get; } = new();

        public Object this[String name]
        {
            // An unknown property name throws KeyNotFoundException here, where WMI throws
            // ManagementException.
            get => Properties[name].Value;
            set => Properties[name] = new PropertyData { Value = value };
        }
    }
}
