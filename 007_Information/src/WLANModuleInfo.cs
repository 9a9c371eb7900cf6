/*
 * Identifies the installed wireless module by matching vendor and device identifiers from an XML
 * table against the PnP IDs of the machine's network adapters. The constructor loads the table,
 * then takes the display name of the first entry found on an adapter, running a fresh WMI adapter
 * query per entry. Name stays null if the table is empty or unreadable, and becomes an empty
 * string if nothing matches.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Management;
using System.Xml;
using System.Windows.Forms;

namespace Information
{
    class WLANModuleInfo
    {
        /// <summary>
        /// Built once from the executable's folder, so the file must sit in its UserControl
        /// subfolder.
        /// </summary>
        private static string MODULE_XML = Application.StartupPath + "\\UserControl\\module.xml";

        public string Name { get; private set; }

        public WLANModuleInfo()
        {
            List<WLANModule> wlanModuleList = LoadXMLData();
            if (wlanModuleList.Count > 0)
                Name = FindWlanModuleName(wlanModuleList);
        }

        private System.Collections.Generic.List<WLANModule> LoadXMLData()
        {
            System.Xml.XmlDocument xmlDoc = new XmlDocument();
            System.Collections.Generic.List<WLANModule> wlanModuleList = new System.Collections.Generic.List<WLANModule>();
            // Any failure, such as a missing file, a missing Modules node or a child lacking DEV,
            // VEN or DisplayName, shows a message box and keeps the entries read so far.
            try
            {
                xmlDoc.Load(MODULE_XML);

                XmlNode root = xmlDoc.SelectSingleNode("/root/Modules");

                foreach (XmlNode node in root.ChildNodes)
                {
                    string DEV = node.Attributes["DEV"].Value;
                    string VEN = node.Attributes["VEN"].Value;
                    string DisplayName = node.Attributes["DisplayName"].Value;

                    WLANModule item = new WLANModule()
                    {
                        DEV = DEV,
                        VEN = VEN,
                        DisplayName = DisplayName
                    };
                    
                    wlanModuleList.Add(item);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            return wlanModuleList;
        }

        /// <summary>
        /// Entries are tried in file order, so earlier ones win when several are present.
        /// </summary>
        private string FindWlanModuleName(List<WLANModule> wlanModuleList)
        {
            string wlanModuleName = string.Empty;
            foreach (WLANModule item in wlanModuleList)
            {
                if (IsWLANModulePresent(item.VEN, item.DEV))
                {
                    wlanModuleName = item.DisplayName;
                    break;
                }
            }
            return wlanModuleName;
        }

        private bool IsWLANModulePresent(string VEN, string DEV)
        {
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * from Win32_NetworkAdapter");

            foreach (ManagementObject adapter in searcher.Get())
            {
                if (adapter.Properties["PNPDeviceID"].Value != null)
                {
                    // Plain substring checks, but both identifiers must occur in the same
                    // adapter's ID.
                    if (adapter.Properties["PNPDeviceID"].Value.ToString().Contains(VEN) && adapter.Properties["PNPDeviceID"].Value.ToString().Contains(DEV))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public class WLANModule
        {
            public string VEN { get; set; }
            public string DEV { get; set; }
            public string DisplayName { get; set; }
        }
    }
}
