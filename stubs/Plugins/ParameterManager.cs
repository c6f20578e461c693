// Stand-in for ProjectPluginParameters ParameterManager: the project's parameters read from Resources/parameters.txt.
using System;
using System.Collections.Generic;
using System.IO;

namespace MIVEFEN.ProjectPluginParameters
{
    public class ParameterManager
    {
        static ParameterManager instance;

        public static ParameterManager Instance
        {
            get
            {
                if (instance == null)
                    instance = new ParameterManager();
                return instance;
            }
        }

        Dictionary<string, string> values = new Dictionary<string, string>();

        ParameterManager()
        {
            // "key<TAB>value" lines.
            foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "parameters.txt")))
            {
                string[] parts = line.Split('\t');
                if (parts.Length == 2)
                    values[parts[0]] = parts[1];
            }
        }

        /// <summary>
        /// The value of the key, "" for an unknown key.
        /// </summary>
        public string Get(string key)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : string.Empty;
        }
    }
}
