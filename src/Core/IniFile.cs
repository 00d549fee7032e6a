using System;
using System.IO;
using System.Text;

namespace PrineVik.Core
{
    /// <summary>
    /// Reads an ini file in the system's ANSI code page, as the Win32 ini calls do: [Section]
    /// lines, then key=value lines. A missing file, section or key gives the default.
    /// </summary>
    public class IniFile
    {
        private readonly string path;

        public IniFile(string path)
        {
            this.path = path;
        }

        public string ReadString(string section, string key, string defaultValue)
        {
            if (!File.Exists(path)) return defaultValue;
            string current = null;
            foreach (string rawLine in File.ReadAllLines(path, Encoding.Default))
            {
                string line = rawLine.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    current = line.Substring(1, line.Length - 2).Trim();
                    continue;
                }
                int equals = line.IndexOf('=');
                if (equals > 0 && string.Equals(current, section, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(line.Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    return line.Substring(equals + 1).Trim();
            }
            return defaultValue;
        }
    }
}
