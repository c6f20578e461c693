// Stand-in for GoogleDriveAccess TSVData: a parsed sheet, one Row (column name -> cell) per line.
using System.Collections.Generic;

namespace MIVEFEN.GoogleDriveAccess
{
    public class TSVData : List<TSVData.Row>
    {
        /// <summary>
        /// Cells by column name; an unknown column throws KeyNotFoundException.
        /// </summary>
        public class Row : Dictionary<string, string>
        {
        }
    }
}
