using System.Collections.Generic;

namespace Siemens.Automation.PMC.Business.CsvExportImport
{
    /// <summary>
    /// Read access to an imported CSV file by row and column index.
    /// </summary>
    public interface ICsvImporter
    {
        /// <summary>
        /// 获取文件通用头
        /// </summary>
        CsvCommonHeader CommonHeader { get; }

        /// <summary>
        /// 获取总行数
        /// </summary>
        int RowCount { get; }

        /// <summary>
        /// 根据行列号获取单元格的值
        /// </summary>
        /// <param name="rowIndex">行索引</param>
        /// <param name="columnIndex">列索引</param>
        /// <returns>单元格的值</returns>
        string GetCellValue(int rowIndex, int columnIndex);

        /// <summary>
        /// 获取行数据
        /// </summary>
        /// <param name="rowIndex">行索引</param>
        /// <returns>行数据</returns>
        string[] GetRow(int rowIndex);

        /// <summary>
        /// 获取多行数据
        /// </summary>
        /// <param name="rowIndexStart">开始行号</param>
        /// <param name="rowIndexEnd">结束行号</param>
        /// <returns>多行数据</returns>
        List<string[]> GetRows(int rowIndexStart, int rowIndexEnd);

        /// <summary>
        /// Reports whether the given value occurs in the file.
        /// </summary>
        bool Contains(string value);
    }
}
