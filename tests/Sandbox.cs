/*
 * Gives each test a folder of its own under the temp path, holding a state folder, a home folder
 * and a machine folder. StartInfo points a child process at them through STUBS_STATE, HOME and
 * MONO_REGISTRY_PATH, and preloads the native library from out/native. Reg maps a key written as
 * "HKCU\…" or "HKLM\…" to the folder where Mono keeps that key's values.xml, which RegValue reads
 * and SetRegValues writes. StateValue and SetState read and write the plain-text files in the
 * state folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Tests
{
    /// <summary>
    /// A fresh folder for one run: its own copy of a program's output, its own STUBS_STATE and its
    /// own Mono registry (HKCU under HOME, HKLM under MONO_REGISTRY_PATH).
    /// </summary>
    public class Sandbox
    {
        /// <summary>
        /// Two levels above the test assembly's folder; out/ and out/native are found under it.
        /// </summary>
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", ".."));
        /// <summary>
        /// The GUID in "N" format is 32 hex digits with no dashes, so every Sandbox instance gets a
        /// distinct folder.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "tablet-tests", Guid.NewGuid().ToString("N"));
        public string State { get { return Path.Combine(Dir, "state"); } }
        public string Home { get { return Path.Combine(Dir, "home"); } }
        public string Machine { get { return Path.Combine(Dir, "machine"); } }

        /// <summary>
        /// Creating State also creates Dir, its parent.
        /// </summary>
        public Sandbox() { Directory.CreateDirectory(State); }

        /// <summary>Copies out/NAME into the sandbox and returns the copied exe's path.</summary>
        public string Copy(string name)
        {
            string from = Path.Combine(Root, "out", name), to = Path.Combine(Dir, name);
            foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                // Cutting from.Length + 1 characters drops the source folder and its separator,
                // keeping each file's relative path under the copy.
                string target = Path.Combine(to, f.Substring(from.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(f, target, true);
            }
            // Assumes the program's exe is named after its folder: Copy("Key_Service") returns
            // …/Key_Service/Key_Service.exe.
            return Path.Combine(to, name + ".exe");
        }

        public ProcessStartInfo StartInfo(string file, string args)
        {
            // The working directory is Dir, so relative paths a child opens land in the sandbox.
            var psi = new ProcessStartInfo(file, args) { UseShellExecute = false, WorkingDirectory = Dir };
            psi.EnvironmentVariables["STUBS_STATE"] = State;
            psi.EnvironmentVariables["HOME"] = Home;
            psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = Machine;
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            psi.EnvironmentVariables["LD_LIBRARY_PATH"] = Path.Combine(Root, "out", "native");
            psi.EnvironmentVariables["LD_PRELOAD"] = Path.Combine(Root, "out", "native", "libpreload.so");
            return psi;
        }

        /// <summary>Runs a copied exe under Mono to its end.</summary>
        public void Run(string exe, int timeoutMs = 60000)
        {
            using (Process p = Process.Start(StartInfo("mono", "\"" + exe + "\"")))
                if (!p.WaitForExit(timeoutMs)) { p.Kill(); throw new TimeoutException(exe); }
        }

        public string Reg(string key)
        {
            // Substring(5) drops a four-letter hive and its backslash, so keys must start with
            // HKLM or HKCU. For example, "HKCU\Software\X" maps to
            // Home/.mono/registry/CurrentUser/software/x.
            return Path.Combine(key.StartsWith("HKLM") ? Machine : Path.Combine(Home, ".mono", "registry"),
                key.StartsWith("HKLM") ? "LocalMachine" : "CurrentUser", key.Substring(5).ToLowerInvariant().Replace('\\', '/'));
        }

        /// <summary>A value of the sandbox's Mono registry, as Mono stores it: "HKCU\Software\X".</summary>
        public string RegValue(string key, string name)
        {
            string file = Path.Combine(Reg(key), "values.xml");
            // Returns null both when the key has no values.xml and when the name is absent.
            if (!File.Exists(file)) return null;
            XElement v = XDocument.Load(file).Root.Elements("value").FirstOrDefault(e => (string)e.Attribute("name") == name);
            return v == null ? null : v.Value;
        }

        /// <summary>Writes values into the sandbox's Mono registry: strings, or an int as "dword:N".</summary>
        public void SetRegValues(string key, params string[] nameValues)
        {
            Directory.CreateDirectory(Reg(key));
            var root = new XElement("values");
            // Names and values come in pairs, so an odd count throws on nameValues[i + 1]. For
            // example, "dword:2" becomes an int value with text 2, while "abc" stays a string.
            for (int i = 0; i < nameValues.Length; i += 2)
            {
                bool dword = nameValues[i + 1].StartsWith("dword:");
                root.Add(new XElement("value", new XAttribute("name", nameValues[i]), new XAttribute("type", dword ? "int" : "string"), dword ? nameValues[i + 1].Substring(6) : nameValues[i + 1]));
            }
            // Rewrites the whole values.xml, so values the key had before and that are not passed
            // in this call are lost.
            root.Save(Path.Combine(Reg(key), "values.xml"));
        }

        public string StateValue(string file, string key)
        {
            string path = Path.Combine(State, file);
            if (!File.Exists(path)) return null;
            // Matching on key + "=" keeps "B7" from matching a "B70=" line; the last match wins,
            // so "B7=00" followed by "B7=01" gives "01".
            string line = File.ReadAllLines(path).LastOrDefault(l => l.StartsWith(key + "="));
            return line == null ? null : line.Substring(key.Length + 1);
        }

        /// <summary>
        /// Overwrites the file rather than appending.
        /// </summary>
        public void SetState(string file, string text) { File.WriteAllText(Path.Combine(State, file), text); }
    }
}
