/*
 * Converts zero-based column indexes to spreadsheet-style letters and writes a DataTable to text
 * files. The tab-delimited export streams each row and leaves DBNull cells empty, while the CSV
 * export builds the whole text in memory and writes it at once. Both write a header line of column
 * names, then one line per row, and overwrite any existing file.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Text;

namespace Garnelia.Common
{
    /// <summary>
    /// DataTable Tool
    /// Kumpulan methods untuk me-manipulasi DataTable
    /// </summary>
    public static class MSExcelTool
    {
        #region Excel Functions

        #region regex method
        private static readonly char[] CHARS =
            new char[] {'A', 'B', 'C', 'D','E',
                        'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U',
                        'V', 'W', 'X', 'Y', 'Z'};

        /// <summary>
        /// Bijective base-26 conversion, e.g. 0 → "A", 25 → "Z", 26 → "A"+"A" = "AA", 701 → "Z"+"Z"
        /// = "ZZ", 702 → "AA"+"A" = "AAA". A negative index throws IndexOutOfRangeException, since
        /// -1 / 26 is 0 and -1 % 26 is -1.
        /// </summary>
        public static string ColumnNameFromIndex(int index)
        {
            int cindex = (index / 26);
            if (cindex > 0)
                return ColumnNameFromIndex(cindex - 1) + CHARS[index % 26];
            else
                return CHARS[index % 26].ToString();
        }
        #endregion

        #region export

        public static void ExportKeTabDelimitedTXT(this DataTable dt, string strFilePath)
        {
            StreamWriter sw = null;
            try
            {
                // Passing false opens the file for overwrite, so an existing file is replaced
                // rather than appended to.
                sw = new StreamWriter(strFilePath, false);

                // First we will write the headers.
                int iColCount = dt.Columns.Count;
                for (int i = 0; i < iColCount; i++)
                {
                    sw.Write(dt.Columns[i]);
                    if (i < iColCount - 1)
                    {
                        sw.Write("\t");
                    }
                }
                // Writing NewLine explicitly ends the header line with the environment's line
                // terminator.
                sw.Write(sw.NewLine);

                // Now write all the rows.
                foreach (DataRow dr in dt.Rows)
                {
                    for (int i = 0; i < iColCount; i++)
                    {
                        // A DBNull cell writes nothing, but the tab after it still goes out, so
                        // later values stay in their columns.
                        if (!Convert.IsDBNull(dr[i]))
                        {
                            sw.Write(dr[i].ToString());
                        }
                        if (i < iColCount - 1)
                        {
                            sw.Write("\t");
                        }
                    }
                    sw.Write(sw.NewLine);
                }
                sw.Close();
            }
            catch (Exception)
            {
                // The writer is closed before rethrowing, so the file handle is released even when
                // writing fails partway.
                if (sw != null) sw.Close();
                throw;
            }
        }

        public static void ExportKeCommaSeperatedCSV(this DataTable dt, string strFilePath)
        {
            // Save to a comma separated CSV file
            var sb = new StringBuilder();

            var columnNames = dt.Columns.Cast<DataColumn>().
                                Select(column => column.ColumnName);
            sb.AppendLine(string.Join(",", columnNames));

            foreach (DataRow row in dt.Rows)
            {
                // ItemArray gives the row's values in column order; DBNull stringifies to an empty
                // field.
                var fields = row.ItemArray.Select(field => field.ToString());
                sb.AppendLine(string.Join(",", fields));
            }
            // File.WriteAllText replaces any existing file and writes UTF-8 without a byte order
            // mark.
            File.WriteAllText(strFilePath, sb.ToString());
        }

        #endregion
        #endregion
    }

}
