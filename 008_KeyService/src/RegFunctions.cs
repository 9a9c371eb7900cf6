/*
 * Wraps Microsoft.Win32 registry access for the configuration keys. Each call takes a parent key
 * chosen by the caller and a subkey path relative to it. Every writer and reader opens the subkey
 * writable and creates it when missing, so even a read can create keys. Errors are caught rather
 * than thrown. Most helpers show a message box and return false, null or -1, while
 * ReadRegistry_Boolean just returns false.
 */
using System;
using Microsoft.Win32;
using System.Windows.Forms;

namespace Key_Service
{
    static class RegFunctions
    {
        /// <summary>
        /// Relative paths, all nested under rootRegKey; they resolve beneath whatever RegistryKey
        /// is passed as parentKey, such as a hive root.
        /// </summary>
        public static string rootRegKey = @"SOFTWARE\Advantech\ConfigTool";
        public static string mainRegKey = @"SOFTWARE\Advantech\ConfigTool\CommonSetting";
        public static string frontKeys = @"SOFTWARE\Advantech\ConfigTool\FrontKeys";
        public static string frontKeysTexts = @"SOFTWARE\Advantech\ConfigTool\FrontKeys\Texts";
        public static string frontKeysPrograms = @"SOFTWARE\Advantech\ConfigTool\FrontKeys\Programs";
        public static string frontKeysParameters = @"SOFTWARE\Advantech\ConfigTool\FrontKeys\Parameters";
        public static string networkStatus = @"SOFTWARE\Advantech\ConfigTool\NetworkStatus";
        public static string networkStatusPrograms = @"SOFTWARE\Advantech\ConfigTool\NetworkStatus\Programs";


        /// <summary>
        /// Creates the subkey, or opens it if it already exists, then closes it at once. A null
        /// result is turned into an exception, so it takes the same message-box path and false
        /// return as any other error.
        /// </summary>
        public static bool CreateRegistryKey(RegistryKey parentKey, string subKey)
        {
            try
            {
                RegistryKey newKey = parentKey.CreateSubKey(subKey, RegistryKeyPermissionCheck.ReadWriteSubTree);

                if (newKey == null)
                {
                    throw new Exception("The registry key could not be generated!");
                }

                newKey.Close();
                return true;
            }
            catch (Exception)
            {
                MessageBox.Show("Function: CreateRegistryKey!");
                return false;
            }
        }

        /// <summary>
        /// 檢查登錄檔內是否存在指定子目錄
        /// </summary>
        public static bool IsRegistryKeyExist(RegistryKey parentKey, string subKey)
        {
            try
            {
                // Only whether the opened key is null matters; it is closed straight away.
                RegistryKey tempKey = parentKey.OpenSubKey(subKey);
                if (tempKey == null)
                {
                    return false;
                }

                tempKey.Close();
                return true;
            }
            catch (Exception)
            {
                MessageBox.Show("Function: CheckRegistryMainKey!");
                return false;
            }
        }


        /// <summary>
        /// 寫入字串值至登錄檔
        /// </summary>
        public static bool WriteRegistry_String(RegistryKey parentKey, string subKey, string valueName, string value)
        {
            try
            {
                // Opens the key for writing and falls back to CreateSubKey, so the whole missing
                // subkey path exists before the value is set.
                RegistryKey myKey = parentKey.OpenSubKey(subKey, true);
                if (myKey == null)
                    myKey = parentKey.CreateSubKey(subKey);

                // The using block closes the key whichever way it was obtained.
                using (myKey)
                    myKey.SetValue(valueName, value);
                return true;
            }
            catch (Exception e)
            {
                // Unlike the other helpers, this message includes the exception text.
                MessageBox.Show("Function: WriteRegistry_String!"+e.ToString());
                return false;
            }
        }


        /// <summary>
        /// 寫入32位元整數值至登錄檔
        /// </summary>
        public static bool WriteRegistry_Dword(RegistryKey parentKey, string subKey, string valueName, int value)
        {
            try
            {
                RegistryKey myKey = parentKey.OpenSubKey(subKey, true);
                if (myKey == null)
                    myKey = parentKey.CreateSubKey(subKey);

                // An int passed to SetValue is stored as a DWORD value.
                using (myKey)
                    myKey.SetValue(valueName, value);
                return true;
            }
            catch (Exception)
            {
                MessageBox.Show("Function: WriteRegistry_Dword!");
                return false;
            }
        }


        /// <summary>
        /// 讀取登錄檔字串型態
        /// </summary>
        public static string ReadRegistry_String(RegistryKey parentKey, string subKey, string valueName)
        {
            try
            {
                RegistryKey myKey = parentKey.OpenSubKey(subKey, true);
                if (myKey == null)
                    myKey = parentKey.CreateSubKey(subKey);

                string str;
                using (myKey)
                    str = (string)myKey.GetValue(valueName);
                // A missing value reads as an empty string, while null means an error. A value
                // that is not a string fails the cast and also gives null.
                if (str == null)
                {
                    str = string.Empty;
                    return str;
                }
                else
                {
                    return str;
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Function: ReadRegistry_String!");
                return null;
            }
        }


        /// <summary>
        /// 讀取登錄檔Data型態(整數型態)
        /// </summary>
        public static int ReadRegistry_Dword(RegistryKey parentKey, string subKey, string valueName)
        {
            try
            {
                RegistryKey myKey = parentKey.OpenSubKey(subKey, true);

                if (myKey == null)
                    myKey = parentKey.CreateSubKey(subKey);

                int value;
                using (myKey)
                    value = Convert.ToInt32(myKey.GetValue(valueName, 0));
                return value;
            }
            catch (Exception)
            {
                MessageBox.Show("Function: ReadRegistry_Dword!");
                return -1;
            }
        }


        /// <summary>
        /// 讀取登錄檔Data型態(布林值型態)
        /// </summary>
        public static bool ReadRegistry_Boolean(RegistryKey parentKey, string subKey, string valueName)
        {
            try
            {
                RegistryKey myKey = parentKey.OpenSubKey(subKey, true);
                if (myKey == null)
                    myKey = parentKey.CreateSubKey(subKey);

                string temp;
                using (myKey)
                    temp = (string)myKey.GetValue(valueName, "false");
                return bool.Parse(temp);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
