// Shared by the managed stand-ins: the state folder (STUBS_STATE, else ./stubs-state) and its
// text files of "name=value" lines.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Stubs
{
    public static class StubState
    {
        public static string PathOf(string name)
        {
            string dir = Environment.GetEnvironmentVariable("STUBS_STATE");
            if (string.IsNullOrEmpty(dir)) dir = "stubs-state";
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }

        public static string[] Lines(string name)
        {
            string path = PathOf(name);
            try { return File.Exists(path) ? File.ReadAllLines(path) : new string[0]; }
            catch (IOException) { return new string[0]; }
        }

        public static string Get(string name, string key)
        {
            string prefix = key + "=";
            // When a key appears on several lines, the last one wins.
            string line = Lines(name).LastOrDefault(l => l.StartsWith(prefix));
            return line == null ? null : line.Substring(prefix.Length);
        }

        public static float GetFloat(string name, string key, float fallback)
        {
            float v;
            return float.TryParse(Get(name, key), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : fallback;
        }

        public static void Set(string name, string key, string value)
        {
            List<string> lines = Lines(name).Where(l => !l.StartsWith(key + "=")).ToList();
            lines.Add(key + "=" + value);
            string path = PathOf(name), tmp = path + "." + Guid.NewGuid().ToString("N");
            File.WriteAllLines(tmp, lines);
            File.Copy(tmp, path, true);
            File.Delete(tmp);
        }

        public static void SetFloat(string name, string key, float value)
        {
            Set(name, key, value.ToString("0.######", CultureInfo.InvariantCulture));
        }

        public static void Append(string name, string line)
        {
            File.AppendAllText(PathOf(name), line + "\n");
        }
    }
}
