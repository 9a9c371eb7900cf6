/*
 * Wraps the Win32 private-profile functions to read and write string values in one INI file whose
 * path is set at construction. Each call passes that path again, so no file handle or other state
 * is kept between calls.
 */
using System.IO;
using System.Text;
using System.Runtime.InteropServices;

namespace FactoryDefaultAP
{
    public class IniFile
    {
        public string path;

        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// INIFile Constructor.
        /// </summary>
        public IniFile(string INIPath)
        {
            path = INIPath;
        }

        /// <summary>
        /// Write value to INI
        /// </summary>
        public void IniWriteValue(string Section, string Key, string Value)
        {
            WritePrivateProfileString(Section, Key, Value, this.path);
        }

        /// <summary>
        /// Read Data Value From the Ini File
        /// </summary>
        public string IniReadValue(string Section, string Key)
        {
            // Values longer than the 255-character buffer come back truncated. A missing section,
            // key or file yields the empty default string, which callers then fail to parse.
            StringBuilder temp = new StringBuilder(255);
            GetPrivateProfileString(Section, Key, "", temp, 255, this.path);
            return temp.ToString();
        }
    }

}
