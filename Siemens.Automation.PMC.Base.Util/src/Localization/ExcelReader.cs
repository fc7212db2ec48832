using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Resources;

using Excel = Microsoft.Office.Interop.Excel; 

namespace Siemens.Automation.PMC.Base.Util.Localization
{
    /// <summary>
    /// Takes a fixed A1:Z9999 block of the first sheet. Row 1 holds headers and column 1 holds
    /// keys. Indexes are 1-based, as Excel returns them.
    /// </summary>
    class ExcelReader
    {
        //the contents of this excel (as an array)
        private Array data;

        //limiting the array
        private int columnCount;
        private int rowCount;

        /// <summary>
        /// a map containing indexes for each header (which is found in the first row)
        ///  colIndex[header]+1 is the column index in the data
        /// </summary>
        private Dictionary<string, int> colIndex = new Dictionary<string, int>(); 

        public ExcelReader(string path)
        {
            // A missing file leaves colIndex empty, so GetResList
            // returns an empty result.
            if (File.Exists(path))
            {
                readContents(path);
                fillColIndex();
            }
        }

        public Array Data
        {
            get { return data; }
        }

        public int RowCount
        {
            get { return rowCount; }
        }

        public int ColumnCount
        {
            get { return columnCount; }
        }

        public Dictionary<string, int> ColIndex
        {
            get { return colIndex; }
        }


        /// <summary>
        /// Reads the complete contents of the first worksheet of an excel file
        /// into the data array
        /// </summary>
        /// <param name="fileName">the path and name of the excel file</param>
        private void readContents(string fileName)
        {
            Excel.ApplicationClass app = new Excel.ApplicationClass();
            Excel.Workbook book = null;
            Excel.Worksheet sheet = null;
            Excel.Range range = null;
            app.Visible = false;
            app.ScreenUpdating = false;
            app.DisplayAlerts = false;



            try
            {
            //open the file
            string temp = fileName;
            // Opens read-only with links ignored, so the workbook is never changed or saved.
            book = app.Workbooks.Open(fileName, System.Reflection.Missing.Value, true, 5, "", "",
                true, Microsoft.Office.Interop.Excel.XlPlatform.xlWindows, "\t", false, false, 0, true,
                0, false);
            sheet = (Excel.Worksheet)book.Worksheets.get_Item(1);


            Excel.Range cells = sheet.Columns;
            int intCols = cells.Count;
            Console.WriteLine(intCols);

            // Only columns A to Z and rows up to 9999 are read. Anything beyond is silently
            // dropped.
            range = sheet.get_Range("A1", "Z9999");

            //getting the data
            data = (Array)range.Cells.Value2;

            columnCount = data.GetLength(1);
            rowCount    = data.GetLength(0);

            }
            finally
            {
            //clear
            range = null;
            sheet = null;
            // Close(false) discards changes and Quit ends Excel, also when an exception
            // is thrown earlier.
            if (book != null) book.Close(false, null, null);
            book = null;
            if (app != null) app.Quit();
            app = null;
            }
        }

        /// <summary>
        /// read all column headers and indexes from the excel file. 
        /// store this info in a map where header is mapped to column index
        /// </summary>
        private void fillColIndex()
        {
            colIndex = new Dictionary<string, int>(); 
            //in the first row stand the headers
            for (int c = 2; c <= columnCount; c++)
            {
                if (data.GetValue(1, c) != null)
                {
                    //  store the data key / column index -1 (because first column stands for the keys, not for actual data)
                    colIndex.Add(data.GetValue(1, c).ToString(), c - 1);
                }
            }
        }

        /// <summary>
        /// Iterate over all lines in the excel file and add them to the Dictionary
        /// If a column header equals the given column name, take these data values
        /// Data Keys are in the first column
        /// </summary>
        /// <param name="colHeader">the column header (culture code) whose values are taken</param>
        /// <returns>the keys of the first column mapped to the values of the given column</returns>
        public Dictionary<string, string> GetResList(string colHeader)
        {
            Dictionary<string, string> list = new Dictionary<string, string>();

            //search for the specified header
            if (colIndex.ContainsKey(colHeader))
            {
                int colNumber = colIndex[colHeader];

                //get all rows
                for (int r = 2; r <= rowCount; r++)
                {
                    if (data.GetValue(r, 1) != null && data.GetValue(r, colNumber + 1) != null)
                    {
                        // The first row wins for a repeated key. Later duplicates are ignored.
                        if (!list.ContainsKey(data.GetValue(r, 1).ToString()))
                        {
                            //add a line (key/string) to the list (like id   AU_LANG_EN)
                            list.Add(data.GetValue(r, 1).ToString(), data.GetValue(r, colNumber + 1).ToString());
                        }
                    }
                }
            }

            return list;
        }
    }
}
