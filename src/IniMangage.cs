using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace LogViewUI
{
    /// <summary>
    /// Keeps key=value pairs under [section] in config.ini, in the folder given to the
    /// constructor. Section and key names compare without regard to case, as ini files do on
    /// Windows; the file is UTF-8.
    /// </summary>
    public class IniMangage
    {
        private string path;

        public IniMangage(string folder)
        {
            path = Path.Combine(folder, "config.ini");
        }

        /// <summary>
        /// Value of key under [section]; "" when the file, the section or the key is absent.
        /// </summary>
        public string Reader(string section, string key)
        {
            List<string> lines = ReadLines();
            int end;
            int i = FindKey(lines, FindSection(lines, section, out end), end, key);
            if (i < 0)
            {
                return "";
            }
            return lines[i].Substring(lines[i].IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// Sets each row { key, value } of pairs under [section], creating the file and the
        /// section when absent; other sections and lines stay as they are.
        /// </summary>
        public void Write(string section, String[,] pairs)
        {
            List<string> lines = ReadLines();
            int end;
            int start = FindSection(lines, section, out end);
            if (start < 0)
            {
                lines.Add("[" + section + "]");
                start = lines.Count - 1;
                end = lines.Count;
            }
            for (int p = 0; p < pairs.GetLength(0); p++)
            {
                string entry = pairs[p, 0] + "=" + pairs[p, 1];
                int i = FindKey(lines, start, end, pairs[p, 0]);
                if (i >= 0)
                {
                    lines[i] = entry;
                }
                else
                {
                    lines.Insert(end, entry);
                    end++;
                }
            }
            File.WriteAllLines(path, lines, Encoding.UTF8);
        }

        private List<string> ReadLines()
        {
            return File.Exists(path) ? new List<string>(File.ReadAllLines(path, Encoding.UTF8)) : new List<string>();
        }

        /// <summary>
        /// Index of the [section] line, or -1; end is the index of the next section's line, or
        /// the line count.
        /// </summary>
        private static int FindSection(List<string> lines, string section, out int end)
        {
            int start = -1;
            end = lines.Count;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    if (start >= 0)
                    {
                        end = i;
                        break;
                    }
                    if (string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase))
                    {
                        start = i;
                    }
                }
            }
            return start;
        }

        /// <summary>
        /// Index of the key=value line between start and end, or -1; a start of -1 finds none.
        /// </summary>
        private static int FindKey(List<string> lines, int start, int end, string key)
        {
            for (int i = start < 0 ? end : start + 1; i < end; i++)
            {
                int eq = lines[i].IndexOf('=');
                if (eq > 0 && string.Equals(lines[i].Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
