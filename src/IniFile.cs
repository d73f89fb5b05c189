using System;
using System.Collections.Generic;
using System.IO;

namespace InstallDesigner
{
    /// <summary>
    /// Reads the values of an INI file: [Section] lines, key=value lines, and ; or # comments.
    /// Section and key names ignore case; a key seen again in a section keeps its first value.
    /// </summary>
    public class IniFile
    {
        readonly Dictionary<string, Dictionary<string, string>> _sections =
            new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        public IniFile(string path)
        {
            Dictionary<string, string> section = null;

            foreach (string rawLine in File.ReadAllLines(path))
            {
                string line = rawLine.Trim();

                if (line.Length == 0 || line[0] == ';' || line[0] == '#')
                    continue;

                if (line[0] == '[' && line.IndexOf(']') > 0)
                {
                    string name = line.Substring(1, line.IndexOf(']') - 1).Trim();
                    if (!_sections.TryGetValue(name, out section))
                    {
                        section = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        _sections.Add(name, section);
                    }
                    continue;
                }

                int equals = line.IndexOf('=');
                if (section == null || equals <= 0)
                    continue;

                string key = line.Substring(0, equals).Trim();
                string value = line.Substring(equals + 1).Trim();

                // A value in matching quotes loses them, as Windows' profile functions do.
                if (value.Length >= 2 && (value[0] == '"' || value[0] == '\'') && value[value.Length - 1] == value[0])
                    value = value.Substring(1, value.Length - 2);

                if (!section.ContainsKey(key))
                    section.Add(key, value);
            }
        }

        /// <summary>
        /// The value of key in section, or an empty string when either is missing.
        /// </summary>
        public string Read(string key, string section)
        {
            Dictionary<string, string> values;
            string value;

            if (_sections.TryGetValue(section, out values) && values.TryGetValue(key, out value))
                return value;

            return string.Empty;
        }
    }
}
