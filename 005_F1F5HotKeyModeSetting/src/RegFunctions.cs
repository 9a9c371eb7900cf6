/*
 * Helpers for reading and writing values under subkeys of a given registry key, plus the subkey
 * paths the program uses. Each helper catches its own exceptions and returns a fallback instead of
 * throwing: false for writes and checks, and null, -1 or false for reads. All but
 * ReadRegistry_Boolean also show a message box. The read helpers open the subkey for writing and
 * create it when it is absent, so a read can add an empty subkey.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace F1_F5_HotKeyModeSetting
{
    enum DeviceType
    {
        DLT_M8110,
        DLT_V6210,
        DLT_V4108,
        UNKNOWN
    }
    enum FunctionKeyType
    {
        NONE,
        VK_CODE,
        PROGRAM,
        TEXT,
        CAMERA
    }
    static class RegFunctions
    {
        /// <summary>
        /// Every path below begins with this root; the Texts, Programs and Parameters paths nest
        /// one level under FrontKeys or NetworkStatus.
        /// </summary>
        public static string rootRegKey = "SOFTWARE\\Advantech\\ConfigTool";
        public static string mainRegKey = "SOFTWARE\\Advantech\\ConfigTool\\CommonSetting";
        public static string frontKeys = "SOFTWARE\\Advantech\\ConfigTool\\FrontKeys";
        public static string frontKeysTexts = "SOFTWARE\\Advantech\\ConfigTool\\FrontKeys\\Texts";
        public static string frontKeysPrograms = "SOFTWARE\\Advantech\\ConfigTool\\FrontKeys\\Programs";
        public static string frontKeysParameters = "SOFTWARE\\Advantech\\ConfigTool\\FrontKeys\\Parameters";
        public static string networkStatus = "SOFTWARE\\Advantech\\ConfigTool\\NetworkStatus";
        public static string networkStatusPrograms = "SOFTWARE\\Advantech\\ConfigTool\\NetworkStatus\\Programs";

        //Create a new subkey
        public static bool CreateRegistryKey(RegistryKey parentKey, String subKey)
        {
            try
            {
                // CreateSubKey opens the subkey when it already exists, so this also returns true
                // for an existing key.
                RegistryKey key = parentKey.CreateSubKey(subKey, RegistryKeyPermissionCheck.ReadWriteSubTree);

                // A null result is turned into an exception so that the catch below reports it and
                // returns false.
                if (key == null)
                {
                    throw new Exception("The registry key could not be generated!");
                }
                key.Close();
                return true;
            }
            catch (Exception)
            {
                MessageBox.Show("Function: CreateRegistryKey!");
                return false;
            }
        }

        public static bool IsRegistryKeyExist(RegistryKey parentKey, string subKey)
        {
            try
            {
                // The opened key is only tested for null, then closed.
                RegistryKey key = parentKey.OpenSubKey(subKey);
                if (key == null)
                {
                    return false;
                }
                else
                {
                    key.Close();
                    return true;
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Function: CheckRegistryMainKey!");
                return false;
            }
        }

        //Write a value type of string
        public static bool WriteRegistry_String(RegistryKey parentKey, string subKey, string valueName, string value)
        {
            try
            {
                // Opened writable because SetValue needs write access; a missing subkey is
                // created, and the using block closes whichever key was obtained.
                RegistryKey key = parentKey.OpenSubKey(subKey, true);
                if (key == null) key = parentKey.CreateSubKey(subKey);
                using (key)
                    key.SetValue(valueName, value);
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Function: WriteRegistry_String!" + ex.ToString());
                return false;
            }
        }

        //Write the value of the type of DWORD
        public static bool WriteRegistry_Dword(RegistryKey parentKey, string subKey, string valueName, int value)
        {
            try
            {
                // An int passed to SetValue is stored as a DWORD value.
                RegistryKey key = parentKey.OpenSubKey(subKey, true);
                if (key == null) key = parentKey.CreateSubKey(subKey);
                using (key)
                    key.SetValue(valueName, value);
                return true;
            }
            catch (Exception)
            {
                MessageBox.Show("Function: WriteRegistry_Dword!");
                return false;
            }
        }

        //Read String Type Value
        public static string ReadRegistry_String(RegistryKey parentKey, string subKey, string valueName)
        {
            try
            {
                RegistryKey key = parentKey.OpenSubKey(subKey, true);
                if (key == null) key = parentKey.CreateSubKey(subKey);
                string str;
                using (key)
                    str = (string)key.GetValue(valueName);
                // A missing value gives an empty string, while any exception, including a
                // non-string value failing the cast, gives null, so callers can tell the two cases
                // apart.
                if (str == null)
                {
                    str = string.Empty;
                    return str;
                }
                return str;
            }
            catch (Exception)
            {
                MessageBox.Show("Function: ReadRegistry_String!");
                return null;
            }
        }

        //Read the Value of DWORD type
        public static int ReadRegistry_Dword(RegistryKey parentKey, string subKey, string valueName)
        {
            try
            {
                RegistryKey key = parentKey.OpenSubKey(subKey, true);
                if (key == null) key = parentKey.CreateSubKey(subKey);
                int value;
                // A missing value reads as 0. A stored string such as "12" converts to 12, while
                // text that is not a number throws and yields -1.
                using (key)
                    value = Convert.ToInt32(key.GetValue(valueName, 0));
                return value;
            }
            catch (Exception)
            {
                MessageBox.Show("Function: ReadRegistry_Dword!");
                return -1;
            }
        }

        public static bool ReadRegistry_Boolean(RegistryKey parentKey, string subKey, string valueName)
        {
            try
            {
                RegistryKey key = parentKey.OpenSubKey(subKey, true);
                if (key == null) key = parentKey.CreateSubKey(subKey);
                string str;
                // A missing value reads as "false". Boolean.Parse accepts "true" or "false" in any
                // letter case; anything else, or a non-string value, falls to the catch and
                // returns false without a message.
                using (key)
                    str = (string)key.GetValue(valueName, "false");
                bool value = Boolean.Parse(str);
                return value;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
