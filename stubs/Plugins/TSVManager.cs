// Stand-in for GoogleDriveAccess TSVManager: reads the sheets shipped in Resources/Sheets instead of downloading them.
using System;
using System.IO;

namespace MIVEFEN.GoogleDriveAccess
{
    public class TSVManager
    {
        static TSVManager instance;

        public static TSVManager Instance
        {
            get
            {
                if (instance == null)
                    instance = new TSVManager();
                return instance;
            }
        }

        /// <summary>
        /// Reads Resources/Sheets/<fileName>.tsv: the first line names the columns, each following
        /// non-empty line is a row; missing cells are empty.
        /// </summary>
        public TSVData LoadTSV(string fileName)
        {
            string path = Path.Combine(AppContext.BaseDirectory, "Resources", "Sheets", fileName + ".tsv");
            if (!File.Exists(path))
                throw new FileNotFoundException("No sheet " + fileName, path);

            string[] lines = File.ReadAllLines(path);
            string[] columns = lines[0].Split('\t');
            TSVData data = new TSVData();
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i].Trim().Length == 0)
                    continue;

                string[] cells = lines[i].Split('\t');
                TSVData.Row row = new TSVData.Row();
                for (int c = 0; c < columns.Length; c++)
                    row[columns[c]] = c < cells.Length ? cells[c] : string.Empty;
                data.Add(row);
            }
            return data;
        }
    }
}
