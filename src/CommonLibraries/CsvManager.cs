using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CommonLibraries
{
    public static class MyFileIO
    {
        /// <summary>
        /// Reads a table from a text file, one row a line, cells separated by tabs or commas and
        /// trimmed. A blank line is kept as a row with one empty cell, so row numbers follow the file.
        /// </summary>
        public class CsvManager
        {
            private List<string[]> rows;

            public CsvManager(string path)
            {
                rows = File.ReadAllLines(path)
                    .Select(line => line.Split('\t', ',').Select(cell => cell.Trim()).ToArray())
                    .ToList();
            }

            public int MaxRow
            {
                get { return rows.Count; }
            }

            public List<string[]> StringList
            {
                get { return rows; }
            }

            /// <summary>
            /// A cell past the end of its row reads as an empty string.
            /// </summary>
            public string ReadString(int row, int column)
            {
                return column < rows[row].Length ? rows[row][column] : string.Empty;
            }
        }
    }
}
