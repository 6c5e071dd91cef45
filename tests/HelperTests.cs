/*
 * Exercises the helper classes against real files and data. It covers Excel export and import in
 * both .xls and .xlsx, XML, JSON and binary serialization, enum listing with resource texts,
 * language switching, the CRC, reshaping channel readings into per-channel lists and rows, and
 * removing event handlers. Each test gets its own temporary directory, created in the constructor
 * and deleted with its contents in Dispose. xUnit builds a new instance for every test, so files
 * never carry over between tests. The language test restores Chinese in a finally block because
 * the resource language is shared by all tests.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using IXVEVAN.Enums;
using IXVEVAN.Exceptions;
using IXVEVAN.Helpers;
using IXVEVAN.Models.CommModels;
using IXVEVAN.MultiLang;
using IXVEVAN.Properties;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

namespace IXVEVAN.Tests
{
    public class HelperTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID name per instance keeps one test's files apart from any other run or
        /// leftover in the temp folder.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public HelperTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            // The true argument deletes the files inside as well; without it a non-empty directory
            // would throw.
            Directory.Delete(_dir, true);
        }

        #region ExcelHelper

        [Fact]
        public void DataTableToExcel_ReadExcel_RoundTripsXlsAndXlsx()
        {
            // Columns added without a type hold strings, so "25.10" and "-3.50" must come back
            // with their trailing zeros.
            var table = new DataTable("Data");
            table.Columns.Add("Number");
            table.Columns.Add("Value");
            table.Rows.Add("1", "25.10");
            table.Rows.Add("2", "-3.50");

            foreach (var ext in new[] { ".xls", ".xlsx" })
            {
                // A copy is passed each time, so the second format is written from the same table
                // even if the first call changed the one it was given.
                ExcelHelper.DataTableToExcel(_dir, "book", table.Copy(), ext);
                var read = ExcelHelper.ReadExcel(Path.Combine(_dir, "book" + ext), true).Tables[0];

                Assert.Equal(new[] { "Number", "Value" }, read.Columns.Cast<DataColumn>().Select(x => x.ColumnName));
                // Cast<string> would throw on any cell not read as a string, so this also checks
                // that every cell comes back as text.
                Assert.Equal(new[] { "1", "25.10", "2", "-3.50" }, read.Rows.Cast<DataRow>().SelectMany(x => x.ItemArray).Cast<string>());
            }
            // .xlsx 只写入已用的字节：文件以 zip 的目录结束记录收尾
            var xlsx = File.ReadAllBytes(Path.Combine(_dir, "book.xlsx"));
            // With no archive comment the end-of-central-directory record is the last 22 bytes, so
            // its signature must start exactly 22 bytes from the end. Any padding after it would
            // move it.
            Assert.Equal(new byte[] { 0x50, 0x4B, 0x05, 0x06 }, xlsx.Skip(xlsx.Length - 22).Take(4));
        }

        [Fact]
        public void ReadExcel_SkipsEmptySheetAndBlankRows_KeepsGappedColumnsAndFormulaValues()
        {
            foreach (var ext in new[] { ".xls", ".xlsx" })
            {
                // Built with NPOI directly to get an empty first sheet, no header at column B, a
                // number as a header and a missing row at index 2.
                IWorkbook workbook = ext == ".xls" ? (IWorkbook)new HSSFWorkbook() : new XSSFWorkbook();
                workbook.CreateSheet("Empty");
                var sheet = workbook.CreateSheet("Data");
                var header = sheet.CreateRow(0);
                header.CreateCell(0).SetCellValue("Number");
                header.CreateCell(2).SetCellValue(5);
                foreach (var r in new[] { 1, 3 })
                {
                    var row = sheet.CreateRow(r);
                    row.CreateCell(0).SetCellValue(r);
                    // Row index 1 is Excel row 2, so its formula is A2*2 = 1*2 = 2. Row index 3
                    // gives A4*2 = 3*2 = 6.
                    row.CreateCell(2).SetCellFormula("A" + (r + 1) + "*2");
                }
                // EvaluateAll computes the formulas and stores their results in the cells before
                // writing, so the file carries 2 and 6.
                workbook.GetCreationHelper().CreateFormulaEvaluator().EvaluateAll();
                var file = Path.Combine(_dir, "sheet" + ext);
                using (var stream = File.Create(file))
                {
                    workbook.Write(stream);
                }

                var read = ExcelHelper.ReadExcel(file, true);

                // The sheet named Empty has no rows, so only Data yields a table.
                Assert.Single(read.Tables);
                var table = read.Tables[0];
                // The header missing at index 1 comes back as Column1, and the numeric header 5 as
                // the text "5".
                Assert.Equal(new[] { "Number", "Column1", "5" }, table.Columns.Cast<DataColumn>().Select(x => x.ColumnName));
                // Row index 2, never created, is dropped rather than read as blank. Column B reads
                // as "" in both rows, since a DBNull would make the cast to string throw.
                Assert.Equal(new[] { "1", "", "2", "3", "", "6" }, table.Rows.Cast<DataRow>().SelectMany(x => x.ItemArray).Cast<string>());
            }
        }

        [Fact]
        public void ExcelHelper_RejectsWrongExtensionAndMissingFile_WithResourceMessage()
        {
            // Assert.Throws wants exactly CustomException carrying the resource text, not a system
            // exception such as FileNotFoundException.
            var ext = Assert.Throws<CustomException>(() => ExcelHelper.DataTableToExcel(_dir, "book", new DataTable(), ".csv"));
            Assert.Equal(Resources.ExcelHelper_InvalidExt, ext.Message);
            var missing = Assert.Throws<CustomException>(() => ExcelHelper.ReadExcel(Path.Combine(_dir, "none.xls"), true));
            Assert.Equal(Resources.ExcelHelper_FileIsNotExist, missing.Message);
        }

        #endregion

        #region SerializerHelper

        [Fact]
        public void SerializerHelper_XmlJsonBinary_ReadBackWhatWasWritten()
        {
            var model = new ChannelModel
            {
                Number = 7,
                DateTime = new DateTime(2024, 3, 5, 14, 7, 9),
                ChannelId = 3,
                ChannelName = "003",
                IsSelected = false,
                Value = 25.1m
            };
            var file = Path.Combine(_dir, "model");

            // All three formats write to the same path, so each read must come straight after its
            // own write; reordering would read another format's bytes.
            SerializerHelper.XmlSerialize(file, model);
            var xml = SerializerHelper.XmlDeserialize<ChannelModel>(file);
            SerializerHelper.JsonSerialize(file, model);
            var json = SerializerHelper.JsonDeserialize<ChannelModel>(file);
            SerializerHelper.BinarySerialize(file, model);
            var binary = SerializerHelper.BinaryDeserialize<ChannelModel>(file);

            foreach (var read in new[] { xml, json, binary })
            {
                // Assert.Equal on object arrays compares the boxed types too. ChannelId is
                // therefore given as (short)3, since an int 3 would not equal it, and 25.1m must
                // stay decimal.
                Assert.Equal(new object[] { 7, model.DateTime, (short)3, "003", false, 25.1m },
                    new object[] { read.Number, read.DateTime, read.ChannelId, read.ChannelName, read.IsSelected, read.Value });
            }
            // 二进制文件中不属于本程序的类型不被读取
            SerializerHelper.BinarySerialize(file, new ForeignModel { Text = "x" });
            // Writing must succeed before this line, so the SerializationException can only come
            // from BinaryDeserialize refusing the type, even with object as the target.
            Assert.Throws<SerializationException>(() => SerializerHelper.BinaryDeserialize<object>(file));
        }

        /// <summary>
        /// Public and [Serializable] so the binary writer accepts it; it exists only to be refused
        /// on reading.
        /// </summary>
        [Serializable]
        public class ForeignModel
        {
            public string Text;
        }

        #endregion

        #region EnumHelper、MultiLangGloble

        [Fact]
        public void GetEnums_YlineGridTypes_GivesAxisValuesWithTheirTexts()
        {
            var items = EnumHelper.GetEnums(typeof(YlineGridTypes));

            // GetEnums must give exactly this order, with the negatives after 1400, not sorted by
            // value.
            Assert.Equal(new[] { 0, 30, 50, 100, 200, 300, 500, 800, 1000, 1400, -200, -100, -60, -30 }, items.Select(x => x.Value));
            // These members carry no separate text: for 30 both Text and ResourceValue are "30",
            // and for -200 both are "-200".
            Assert.All(items, x => Assert.Equal(x.Value.ToString(), x.Text));
            Assert.All(items, x => Assert.Equal(x.Value.ToString(), x.ResourceValue));
        }

        public enum ByteBasedTypes : byte
        {
            First = 1,
            Second = 200
        }

        [Fact]
        public void GetEnums_AcceptsEnumsNotBasedOnInt()
        {
            // A boxed byte-backed enum cannot be unboxed straight to int, so this checks that
            // GetEnums converts the underlying value. 200 also shows it is read unsigned, since a
            // signed byte would give -56.
            Assert.Equal(new[] { 1, 200 }, EnumHelper.GetEnums(typeof(ByteBasedTypes)).Select(x => x.Value));
        }

        [Fact]
        public void ChangeLanguage_SwitchesTextsToEnglishAndBackToChinese()
        {
            try
            {
                // ChangeLanguage takes the description text of the LangTypes member, so the text
                // is looked up with GetEnumDescriptionByValue rather than passing the member.
                MultiLangGloble.ChangeLanguage(EnumHelper.GetEnumDescriptionByValue((int)LangTypes.English, typeof(LangTypes)));
                Assert.Equal("Start", MultiLangGloble.GetString("MainWindow_Measure_StartButton"));
                // Last() takes the last member GetEnums returns, the Fahrenheit unit here; its
                // ResourceValue follows the switched language.
                Assert.Equal("Fahrenheit (°F)", EnumHelper.GetEnums(typeof(UnitTypes)).Last().ResourceValue);
            }
            finally
            {
                // Restoring Chinese in finally keeps a failed assertion from leaving English
                // behind for later tests, which share the resource language and run one at a time.
                MultiLangGloble.ChangeLanguage(EnumHelper.GetEnumDescriptionByValue((int)LangTypes.ChineseSimplified, typeof(LangTypes)));
            }
            // Checked after the finally block to prove that switching back works too.
            Assert.Equal("开始", MultiLangGloble.GetString("MainWindow_Measure_StartButton"));
            Assert.Equal("华氏度(°F)", EnumHelper.GetEnums(typeof(UnitTypes)).Last().ResourceValue);
        }

        #endregion

        #region UtilHelper

        [Fact]
        public void CRC16_Of123456789_Is374B_LowByteFirst()
        {
            // "123456789" is the usual CRC check input. Its Modbus CRC-16 is 0x4B37, sent low byte
            // first as 0x37, 0x4B.
            Assert.Equal(new byte[] { 0x37, 0x4B }, UtilHelper.CRC16(Encoding.ASCII.GetBytes("123456789")));
        }

        private static CurrentDataModel Readings(decimal channel2Value)
        {
            var model = new CurrentDataModel();
            var time = new DateTime(2024, 3, 5, 14, 7, 0);
            // Numbers arrive out of order (12, 10, 11) for both channels. Channel 1's value equals
            // its number, each time is 14:07:00 plus that many seconds, and channel 2 holds the
            // given value throughout.
            foreach (var number in new[] { 12, 10, 11 })
            {
                model.DataList.Add(new ChannelModel { ChannelId = 1, Number = number, DateTime = time.AddSeconds(number), Value = number });
                model.DataList.Add(new ChannelModel { ChannelId = 2, Number = number, DateTime = time.AddSeconds(number), Value = channel2Value });
            }
            return model;
        }

        [Fact]
        public void GetDicChannelData_GetDataList_ShapeReadingsIntoRowsByNumber()
        {
            var model = Readings(20.5m);

            var dic = UtilHelper.GetDicChannelData(model);
            var rows = UtilHelper.GetDataList(model.DataList);

            Assert.Equal(new[] { 1, 2 }, dic.Keys);
            // Per channel, readings come out ordered by value 10, 11, 12 and renumbered 1, 2, 3,
            // replacing the original numbers.
            Assert.Equal(new[] { 1, 2, 3 }, dic[1].Select(x => x.Number));
            Assert.Equal(new decimal[] { 10, 11, 12 }, dic[1].Select(x => x.Value));
            // Rows keep the input order 12, 10, 11 but take the rank as Number. 12 is the third
            // smallest, so its row is 3. Value1 comes from channel 1 and Value2 from channel 2.
            Assert.Equal(new[] { 3, 1, 2 }, rows.Select(x => x.Number));
            Assert.Equal(new decimal[] { 12, 10, 11 }, rows.Select(x => x.Value1));
            Assert.All(rows, x => Assert.Equal(20.5m, x.Value2));
            // Time is the reading's DateTime as hours:minutes:seconds; 14:07:00 plus 12 seconds
            // gives 14:07:12.
            Assert.Equal(new[] { "14:07:12", "14:07:10", "14:07:11" }, rows.Select(x => x.Time));
        }

        [Fact]
        public void CurrentDataModel_Clone_KeepsDeviceAndUnitTypes()
        {
            var model = Readings(20.5m);
            model.DeviceType = 5;
            model.UnitType = 3;

            var clone = model.Clone();

            // A clone that copied only DataList would leave both at their defaults, which this
            // catches.
            Assert.Equal(new[] { 5, 3 }, new[] { clone.DeviceType, clone.UnitType });
            Assert.Equal(model.DataList.Select(x => x.Value), clone.DataList.Select(x => x.Value));
        }

        [Fact]
        public void GetDicChannelDataSm_DropsChannelHolding19999()
        {
            var dic = UtilHelper.GetDicChannelDataSm(Readings(19999m));

            // Every channel 2 reading is 19999, and the channel is missing from the keys
            // altogether, not kept with an empty list. Channel 1 is still renumbered 1 to 3.
            Assert.Equal(new[] { 1 }, dic.Keys);
            Assert.Equal(new[] { 1, 2, 3 }, dic[1].Select(x => x.Number));
        }

        private class EventSource
        {
            public event Action Changed;

            public bool Raise()
            {
                // Invoking an event with no handlers would throw NullReferenceException; the false
                // result lets the test see that no handler remains.
                if (Changed == null) return false;
                Changed();
                return true;
            }
        }

        [Fact]
        public void ClearAllEvents_RemovesEveryHandler()
        {
            var source = new EventSource();
            source.Changed += () => { };

            UtilHelper.ClearAllEvents(source);

            // Raise returns false only when Changed is null, so this passes only if ClearAllEvents
            // set the event's delegate to null.
            Assert.False(source.Raise());
        }

        #endregion
    }
}
