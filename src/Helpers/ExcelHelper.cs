/*
 * Converts between Excel workbooks and ADO.NET DataSets using NPOI, with HSSF for .xls and XSSF
 * for .xlsx. When reading, ReadExcel checks the file and picks ReadXls or ReadXlsx by extension.
 * Each of those turns every sheet that has a first row into a DataTable, with string columns sized
 * from that row, filling cells through GetCellValue. When writing, the DataSetToExcel and
 * DataTableToExcel overloads check the extension and create the target directory, then hand off to
 * DataSetToXls or DataSetToXlsx. Those create one sheet per table through DataTableToSheet,
 * OutputHeader and OutputRow. All values travel as text in both directions.
 */
using IXVEVAN.Exceptions;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Data;
using System.IO;

namespace IXVEVAN.Helpers
{
    public class ExcelHelper
    {
        #region 读取Excel

        /// <summary>
        /// 从Excel文件（支持xls和xlsx）中读取数据到DataSet
        /// </summary>
        /// <param name="filename">文件名(含目录)</param>
        /// <param name="isFirstRowHeader">首行是否列头</param>
        /// <returns></returns>
        /// <exception cref="IXVEVAN.Exceptions.CustomException"></exception>
        public static DataSet ReadExcel(string filename, bool isFirstRowHeader)
        {
            var file = new FileInfo(filename);
            if (!file.Exists)
                throw new CustomException(Properties.Resources.ExcelHelper_FileIsNotExist);

            // The extension is lower-cased, so "Report.XLSX" is accepted and routed the same way
            // as ".xlsx".
            string ext = file.Extension.ToLower();
            if ((ext != ".xls") && (ext != ".xlsx"))
                throw new Exception(Properties.Resources.ExcelHelper_FileMustBeExcelFile);

            if (ext == ".xls")
                return ReadXls(filename, isFirstRowHeader);
            else
                return ReadXlsx(filename, isFirstRowHeader);
        }

        /// <summary>
        /// 从Excel文件(.xls)中读取数据到DataSet    
        /// </summary>
        /// <param name="filename">文件名(含目录)</param>
        /// <param name="isFirstRowHeader">首行是否列头</param>
        /// <returns></returns>
        public static DataSet ReadXls(string filename, bool isFirstRowHeader)
        {
            var file = new FileInfo(filename);
            if (!file.Exists)
                throw new CustomException(Properties.Resources.ExcelHelper_FileIsNotExist);

            string ext = file.Extension.ToLower();
            if (ext != ".xls")
                throw new Exception(Properties.Resources.ExcelHelper_NotExcel97);


            HSSFWorkbook workbook;
            // FileShare.ReadWrite lets the file be opened while another process holds it open for
            // writing. The using block covers only the workbook constructor, so the stream is
            // closed once the workbook has loaded into memory.
            using (FileStream fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                workbook = new HSSFWorkbook(fileStream);
            if (workbook == null)
                throw new CustomException(Properties.Resources.ExcelHelper_FileIsNotExist);

            int sheetCount = workbook.NumberOfSheets;
            DataSet ds = new DataSet();

            for (int i = 0; i < sheetCount; i++)
            {
                ISheet sheet = workbook.GetSheetAt(i);
                // LastRowNum is the zero-based index of the last row. A sheet whose last used row
                // is index 9 therefore gives rowCount 10.
                int rowCount = sheet.LastRowNum + 1;  //行数量
                IRow row = sheet.GetRow(0);
                // A sheet with no first row is skipped entirely and adds no table. Table indexes
                // in the DataSet can then fall behind sheet indexes.
                if (row == null) continue;
                // LastCellNum is one past the last cell index of the first row. For cells in A–C
                // it is 3, and every later row is read up to that width only.
                int columnCount = row.LastCellNum;   //列数量
                DataTable dt = InitDataTableColumnsWithRow(row, isFirstRowHeader);    //初始化DataTable的列后返回

                int startRow = isFirstRowHeader ? 1 : 0;
                for (int j = startRow; j < rowCount; j++)
                {
                    row = sheet.GetRow(j);
                    // Rows NPOI has no record of come back null and are dropped, so blank rows do
                    // not appear in the DataTable.
                    if (row == null) continue;
                    DataRow dr = dt.NewRow();
                    //add row value
                    for (int k = 0; k < columnCount; k++)
                    {
                        // A missing cell inside the width returns null, which GetCellValue turns
                        // into an empty string.
                        ICell cell = row.GetCell(k);
                        string strValue = GetCellValue(cell);
                        dr[k] = strValue;
                    }
                    dt.Rows.Add(dr);
                }

                ds.Tables.Add(dt); //将Sheet转换为一个DataTable，然后添加到DataSet中
            }
            return ds;
        }

        /// <summary>
        /// 从Excel文件(.xlsx)中读取数据到DataSet
        /// </summary>
        /// <param name="filename">文件名(含目录)</param>
        /// <param name="isFirstRowHeader">首行是否列头</param>
        /// <returns></returns>
        public static DataSet ReadXlsx(string filename, bool isFirstRowHeader)
        {
            var file = new FileInfo(filename);
            if (!file.Exists)
                throw new CustomException(Properties.Resources.ExcelHelper_FileIsNotExist);
            string ext = file.Extension.ToLower();
            if (ext != ".xlsx")
                throw new Exception(Properties.Resources.ExcelHelper_NotExcel2007);

            XSSFWorkbook workbook;
            using (FileStream fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                workbook = new XSSFWorkbook(fileStream);
            if (workbook == null)
                throw new CustomException(Properties.Resources.ExcelHelper_FileIsNotExist);

            int sheetCount = workbook.NumberOfSheets;   //sheet数量
            DataSet ds = new DataSet();

            for (int i = 0; i < sheetCount; i++)
            {
                ISheet sheet = workbook.GetSheetAt(i);
                if (sheet == null) continue;

                // Same reading steps as ReadXls, with one addition: a null sheet is also skipped
                // here.
                int rowCount = sheet.LastRowNum + 1;  //行数量
                IRow row = sheet.GetRow(0);
                if (row == null) continue;

                int columnCount = row.LastCellNum;   //列数量
                DataTable dt = InitDataTableColumnsWithRow(row, isFirstRowHeader);    //初始化DataTable的列后返回

                int startRow = isFirstRowHeader ? 1 : 0;  //首行列头还是内容
                for (int j = startRow; j < rowCount; j++)
                {
                    row = sheet.GetRow(j);
                    if (row == null) continue;
                    DataRow dr = dt.NewRow();
                    //add row value
                    for (int k = 0; k < columnCount; k++)
                    {
                        ICell cell = row.GetCell(k);
                        string strValue = GetCellValue(cell);
                        dr[k] = strValue;
                    }
                    dt.Rows.Add(dr);
                }

                ds.Tables.Add(dt); //将Sheet转换为一个DataTable，然后添加到DataSet中
            }

            return ds;
        }

        /// <summary>
        /// 根据第一行初始化DataTable的DataColumn（这里统一将所有的列数据类型均设置为 string ）
        /// </summary>
        /// <param name="row">行，IRow对象</param>
        /// <param name="isHeaderRow">是否为首行</param>
        /// <returns></returns>
        private static DataTable InitDataTableColumnsWithRow(IRow row, bool isHeaderRow)
        {
            DataTable dt = new DataTable();
            // The first row's width fixes the column count for the whole table. If later rows have
            // cells beyond that width, those cells are ignored by the readers.
            short count = row.LastCellNum; //列数量
            for (int i = 0; i < count; i++)
            {
                // In header mode the cell text becomes the column name. Two header cells with the
                // same text make Columns.Add throw DuplicateNameException. Otherwise the names
                // follow position, for example Column0, Column1, Column2 for a three-cell row.
                string columnName = isHeaderRow ? GetCellValue(row.GetCell(i)) : "Column" + i;
                dt.Columns.Add(columnName);
            }
            return dt;
        }

        /// <summary>
        /// 读内容（注意：单元格的内容格式化为 string 类型）
        /// </summary>
        /// <param name="cell">单元格</param>
        /// <returns></returns>
        private static string GetCellValue(ICell cell)
        {
            if (cell == null)
                return "";

            string str = "";

            // 公式单元格按其计算结果的类型读取
            switch (cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType)
            {
                case CellType.String:  //STRING
                    str = cell.StringCellValue;
                    break;
                case CellType.Numeric:
                    // Numbers use double.ToString with the current culture, so a cell holding 3.5
                    // gives "3.5", or "3,5" under a comma-decimal culture. Date cells are stored
                    // as numbers and come back as their serial value.
                    str = cell.NumericCellValue.ToString();
                    break;
                case CellType.Formula:
                    break;
                case CellType.Blank:
                    break;
                case CellType.Unknown:
                    str = cell.StringCellValue;
                    break;
                case CellType.Boolean:
                    bool b = cell.BooleanCellValue;
                    // Booleans become "True" or "False".
                    str = b.ToString();
                    break;
                case CellType.Error:
                    byte errorValue = cell.ErrorCellValue;
                    // Error cells give the numeric error code as text, not the error label shown
                    // in Excel.
                    str = errorValue.ToString();
                    break;
                default:
                    break;
            }



            return str;
        }
        #endregion
        #region 生成Excel

        /// <summary>
        /// 将DataSet保存为Excel文件(.xls或.xlsx)
        /// </summary>
        /// <param name="path">目录路径</param>
        /// <param name="ds">DataSet</param>
        /// <param name="ext">扩展名(.xls或.xlsx)</param>
        /// <param name="isAddHeader">是否添加列头</param>
        public static void DataSetToExcel(string path, DataSet ds, string ext = ".xls", bool isAddHeader = true)
        {
            // Only .xls and .xlsx are accepted, in any letter case. Any other extension throws
            // before the directory is touched.
            ext = ext.ToLower();
            if (ext != ".xls" && ext != ".xlsx")
                throw new CustomException(Properties.Resources.ExcelHelper_InvalidExt);

            DirectoryInfo directoryInfo = new DirectoryInfo(path);
            // The target directory is created if it is missing, so the writers below can open
            // their file stream directly.
            if (!directoryInfo.Exists)
                directoryInfo.Create();

            if (ext == ".xls")
                DataSetToXls(path, ds, isAddHeader);
            else
                DataSetToXlsx(path, ds, isAddHeader);
        }

        /// <summary>
        ///  将DataTable保存为Excel文件(.xls或.xlsx)
        /// </summary>
        /// <param name="path">目录路径</param>
        /// <param name="dt">DataTable(如果DataTable有名称,那么将会用此名称作为Sheet的名称)</param>
        /// <param name="ext">>扩展名(.xls或.xlsx)</param>
        /// <param name="isAddHeader">是否添加列头</param>
        public static void DataTableToExcel(string path, DataTable dt, string ext = ".xls", bool isAddHeader = true)
        {
            DataSet ds = new DataSet();
            // A DataTable can belong to only one DataSet, and adding one that already belongs
            // elsewhere throws. A table that is already in a DataSet is therefore copied, while a
            // free-standing table is added as is.
            ds.Tables.Add(dt.DataSet == null ? dt : dt.Copy());
            DataSetToExcel(path, ds, ext, isAddHeader);
        }

        /// <summary>
        /// 将DataSet保存为Excel文件(.xls或.xlsx)
        /// </summary>
        /// <param name="path">目录路径</param>
        /// <param name="filename">文件名</param>
        /// <param name="ds">DataSet</param>
        /// <param name="ext">扩展名(.xls或.xlsx)</param>
        /// <param name="isAddHeader">是否添加列头</param>
        public static void DataSetToExcel(string path, string filename, DataSet ds, string ext = ".xls", bool isAddHeader = true)
        {
            ext = ext.ToLower();
            if (ext != ".xls" && ext != ".xlsx")
                throw new CustomException(Properties.Resources.ExcelHelper_InvalidExt);

            DirectoryInfo directoryInfo = new DirectoryInfo(path);
            if (!directoryInfo.Exists)
                directoryInfo.Create();

            if (ext == ".xls")
                DataSetToXls(path, filename, ds, isAddHeader);
            else
                DataSetToXlsx(path, filename, ds, isAddHeader);
        }

        /// <summary>
        /// 将DataTable保存为Excel文件(.xls或.xlsx)
        /// </summary>
        /// <param name="path">目录路径</param>
        /// <param name="filename">文件名</param>
        /// <param name="dt">DataTable(如果DataTable有名称,那么将会用此名称作为Sheet的名称)</param>
        /// <param name="ext">扩展名(.xls或.xlsx)</param>
        /// <param name="isAddHeader">是否添加列头</param>
        public static void DataTableToExcel(string path, string filename, DataTable dt, string ext = ".xls", bool isAddHeader = true)
        {
            DataSet ds = new DataSet();
            ds.Tables.Add(dt.DataSet == null ? dt : dt.Copy());
            DataSetToExcel(path, filename, ds, ext, isAddHeader);
        }

        /// <summary>
        /// 将DataSet保存为Excel文件(.xls)
        /// </summary>
        /// <param name="path">目录路径</param>
        /// <param name="ds">DataSet</param>
        /// <param name="isAddHeader">是否添加列头</param>
        public static void DataSetToXls(string path, DataSet ds, bool isAddHeader = true)
        {
            // With no file name given, the Windows file time of the current moment is used as the
            // name. It counts 100-nanosecond ticks, so two calls in quick succession still get
            // different names in practice.
            string filename = DateTime.Now.ToFileTime().ToString();
            DataSetToXls(path, filename, ds, isAddHeader);
        }

        /// <summary>
        /// 将DataSet保存为Excel文件(.xls)
        /// </summary>
        /// <param name="path">目录路径</param>
        /// <param name="filename">文件名</param>
        /// <param name="ds">DataSet</param>
        /// <param name="isAddHeader">是否添加列头</param>
        public static void DataSetToXls(string path, string filename, DataSet ds, bool isAddHeader = true)
        {
            HSSFWorkbook workbook = new HSSFWorkbook();  //创建对象，如果要创建03之前的xls文件，则调用此创建方式
            int sheetindex = 1;
            foreach (DataTable dt in ds.Tables) //将DataSet中的每个DataTable作为一个Sheet
            {
                // Only unnamed tables take the counter, so tables named "", "Data" and "" become
                // sheets Sheet1, Data and Sheet2.
                string sheetName = string.IsNullOrEmpty(dt.TableName) ? "Sheet" + sheetindex++ : dt.TableName;
                ISheet sheet = workbook.CreateSheet(sheetName);  //创建sheet
                DataTableToSheet(sheet, dt, isAddHeader);   //将DataTable中的数据添加到sheet中
            }

            filename += ".xls";
            // The path is joined with a backslash and the extension is appended, so passing path
            // "C:\out" and filename "r1" writes C:\out\r1.xls.
            if (!path.EndsWith(@"\"))
                path += @"\";
            filename = path + filename;
            // FileMode.Create replaces any existing file with the same name.
            FileStream fileStream = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
            workbook.Write(fileStream);
            workbook = null;
            fileStream.Close();
            fileStream.Dispose();
        }

        /// <summary>
        /// 将DataSet保存为Excel文件(.xlsx)
        /// </summary>
        /// <param name="path">目录路径</param>
        /// <param name="ds">DataSet</param>
        /// <param name="isAddHeader">是否添加列头</param>
        public static void DataSetToXlsx(string path, DataSet ds, bool isAddHeader = true)
        {
            string filename = DateTime.Now.ToFileTime().ToString();
            DataSetToXlsx(path, filename, ds, isAddHeader);
        }
        /// <summary>
        /// 将DataSet保存为Excel文件(.xlsx)
        /// </summary>
        /// <param name="path">目录路径</param>
        /// <param name="filename">文件名</param>
        /// <param name="ds">DataSet</param>
        /// <param name="isAddHeader">是否添加列头</param>
        public static void DataSetToXlsx(string path, string filename, DataSet ds, bool isAddHeader = true)
        {
            XSSFWorkbook workbook = new XSSFWorkbook(); //如果要创建03版以后的xlsx文件，则调用此创建方式
            int sheetindex = 1;
            foreach (DataTable dt in ds.Tables)  //将DataSet中的每个DataTable作为一个Sheet
            {
                string sheetName = string.IsNullOrEmpty(dt.TableName) ? "Sheet" + sheetindex++ : dt.TableName;
                ISheet sheet = workbook.CreateSheet(sheetName);
                DataTableToSheet(sheet, dt, isAddHeader); //将DataTable中的数据添加到sheet中
            }

            filename += ".xlsx";
            if (!path.EndsWith(@"\"))
                path += @"\";
            filename = path + filename;
            // The workbook is first written into memory and then copied to the file as one byte
            // array, so the file is opened only once the full content exists.
            MemoryStream MStream = new MemoryStream();
            workbook.Write(MStream);
            byte[] content = MStream.ToArray();

            FileStream fileStream = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.None);
            fileStream.Write(content, 0, content.Length);
            workbook = null;
            MStream.Close();
            fileStream.Close();
            MStream.Dispose();
            fileStream.Dispose();
        }

        /// <summary>
        /// 将DataTable中的数据添加到Sheet中
        /// </summary>
        /// <param name="sheet">Sheet对象</param>
        /// <param name="dt">DataTable</param>
        /// <param name="isAddHeader">是否添加列头</param>
        private static void DataTableToSheet(ISheet sheet, DataTable dt, bool isAddHeader)
        {
            // The header, if requested, takes row 0 and data rows start at row 1. Without a
            // header, data starts at row 0.
            int rowindex = 0; //行索引
            if (isAddHeader)
            {
                OutputHeader(sheet, dt);
                rowindex++;
            }
            foreach (DataRow dr in dt.Rows)
            {
                OutputRow(sheet, dr, dt, rowindex++);
            }
        }

        /// <summary>
        /// 添加 Excel 的头行，类似于
        /// Exam   English   Math   Physics
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="dt"></param>
        private static void OutputHeader(ISheet sheet, DataTable dt)
        {
            int columnindex = 0; //列索引
            // Column names are written in the DataTable's column order, one cell per column
            // starting at column 0.
            IRow headerRow = sheet.CreateRow(0); //创建Sheet行，即Excel行
            foreach (DataColumn dtcolumn in dt.Columns) //遍历输出列头
            {
                string columnName = dtcolumn.ColumnName;
                ICell cell = headerRow.CreateCell(columnindex++); //创建Excel行中的列
                cell.SetCellValue(columnName);  //为列赋值
            }
        }

        /// <summary>
        /// 添加Excel内容，类似于：
        /// 1 90 23 56
        /// 2 93 73 78
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="dr"></param>
        /// <param name="dt"></param>
        /// <param name="rowIndex"></param>
        private static void OutputRow(ISheet sheet, DataRow dr, DataTable dt, int rowIndex)
        {
            IRow row = sheet.CreateRow(rowIndex);
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                ICell cell = row.CreateCell(i);
                // Every value is written as a string cell, so numbers become text in the workbook.
                // DBNull.ToString gives an empty string, so null values appear as empty cells.
                string value = dr[i].ToString();
                cell.SetCellValue(value);
            }
        }
        #endregion
    }
}
