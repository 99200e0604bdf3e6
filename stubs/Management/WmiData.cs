// Stand-in for the WMI repository: instances are read from the plain data file named by the
// environment variable WMI_DATA_FILE. A line "[Class]" starts an instance of that class, each
// "Name=Value" line after it gives one of its properties.
// With no file every class has no instances.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Management
{
    internal static class WmiData
    {
        /// <summary>
        /// Answers "select * from Class" and "select A, B from Class": the instances of the class
        /// with all properties, or with only the named ones.
        /// </summary>
        internal static List<ManagementObject> Select(string query)
        {
            Match match = Regex.Match(query, @"^\s*select\s+(.+?)\s+from\s+(\w+)\s*$", RegexOptions.IgnoreCase);
            if (!match.Success)
                throw new NotSupportedException("only \"select ... from Class\" is answered here: " + query);
            string className = match.Groups[2].Value;
            string selected = match.Groups[1].Value.Trim();
            List<string> names = new List<string>();
            foreach (string name in selected.Split(','))
                names.Add(name.Trim());

            List<ManagementObject> result = new List<ManagementObject>();
            ManagementObject current = null;
            string path = Environment.GetEnvironmentVariable("WMI_DATA_FILE");
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return result;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.Length == 0)
                    continue;
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    string lineClass = line.Substring(1, line.Length - 2).Trim();
                    current = null;
                    if (string.Equals(lineClass, className, StringComparison.OrdinalIgnoreCase))
                    {
                        current = new ManagementObject(lineClass);
                        result.Add(current);
                    }
                    continue;
                }
                int equals = line.IndexOf('=');
                if (current == null || equals < 0)
                    continue;
                string property = line.Substring(0, equals).Trim();
                if (selected == "*" || names.Exists(n => string.Equals(n, property, StringComparison.OrdinalIgnoreCase)))
                    current.Properties.Set(property, line.Substring(equals + 1).Trim());
            }
            return result;
        }
    }
}
