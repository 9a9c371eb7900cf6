/*
 * Reads and writes single values in an INI file at a fixed path through the Windows profile-string
 * functions in kernel32.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace RalriTia
{
	public class IniFile
	{
		public string path;

		public IniFile(string INIPath)
		{
			this.path = INIPath;
		}

		public void IniWriteValue(string Section, string Key, string Value)
		{
			IniFile.WritePrivateProfileString(Section, Key, Value, this.path);
		}

		public string IniReadValue(string Section, string Key)
		{
			StringBuilder stringBuilder = new StringBuilder(255);
			// Reads at most 255 characters into the buffer, so longer values come back cut short,
			// and a missing section or key returns the empty default.
			IniFile.GetPrivateProfileString(Section, Key, "", stringBuilder, 255, this.path);
			return stringBuilder.ToString();
		}

		[DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
		private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

		[DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
		private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);
	}
}
