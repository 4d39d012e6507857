/*
 * Stores settings as name=value lines in one text file, rereading the whole file on every get and
 * rewriting it on every set, so nothing is cached and a missing file reads as empty.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Freesat_Channel_and_EPG_Scanner
{
    // The plug-in's saved settings: name=value lines in a file beside the program.
    public class Settings
    {
        public static string FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Freesat_Channel_and_EPG_Scanner.settings");

        public string GetSetting(string name, string defaultValue)
        {
            foreach (string line in Lines())
            {
                if (line.StartsWith(name + "="))
                {
                    // The first matching line wins; the value is everything after the name's own
                    // equals sign.
                    return line.Substring(name.Length + 1);
                }
            }
            return defaultValue;
        }

        public void SetSetting(string name, string value)
        {
            List<string> lines = Lines().FindAll(line => !line.StartsWith(name + "="));
            lines.Add(name + "=" + value);
            File.WriteAllLines(FileName, lines);
        }

        private List<string> Lines()
        {
            return File.Exists(FileName) ? new List<string>(File.ReadAllLines(FileName)) : new List<string>();
        }
    }
}
