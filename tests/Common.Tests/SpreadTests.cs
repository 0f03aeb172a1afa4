/*
 * Checks the Spread helpers against FpSpread. The tests read a cell by its column Tag and save the
 * active sheet to .xls, reading it back with NPOI. They also turn DataRows or a DataTable into
 * tables shaped by the sheet's tags. MakeSpread sets the column count first, because Columns.Get
 * indexes into the list that ColumnCount fills.
 */
using System;
using System.Data;
using System.IO;
using FarPoint.Win.Spread;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace Common.Tests
{
    public class SpreadTests
    {
        private static FpSpread MakeSpread(params string[] rsTags)
        {
            FpSpread spd = new FpSpread();
            spd.ActiveSheet.ColumnCount = rsTags.Length;
            for (int i = 0; i < rsTags.Length; i++)
            {
                spd.ActiveSheet.Columns.Get(i).Tag = rsTags[i];
            }
            return spd;
        }

        [Fact]
        public void CellIsReadByColumnTag()
        {
            SheetView sheet = MakeSpread("PTNO", "NAME").ActiveSheet;
            sheet.Cells[0, 1].Value = "홍길동";

            Assert.Equal("홍길동", CommonFunctions.getText(0, "NAME", sheet));
            // Row 1 was never set; getText must throw exactly Exception, since Assert.Throws
            // rejects subclasses.
            Assert.Throws<Exception>(() => CommonFunctions.getText(1, "NAME", sheet));
        }

        [Fact]
        public void SpreadIsSavedAsExcel()
        {
            FpSpread spd = MakeSpread("PTNO", "NAME");
            spd.ActiveSheet.Protect = true;
            spd.ActiveSheet.Cells[0, 0].Value = "123";
            spd.ActiveSheet.Cells[0, 1].Value = "홍길동";
            string ssDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

            // ssDir does not exist yet, so saveSpreadToExcel must create it; the name drops the
            // space from the title and adds 14 digits.
            string ssFile = CommonFunctions.saveSpreadToExcel(spd, ssDir, "검사 결과");

            Assert.Matches(@"검사결과\d{14}\.xls$", ssFile);
            // Saving must also clear Protect on the sheet.
            Assert.False(spd.ActiveSheet.Protect);
            using (FileStream fs = File.OpenRead(ssFile))
            {
                ISheet xls = new HSSFWorkbook(fs).GetSheetAt(0);
                Assert.Equal("PTNO", xls.GetRow(0).GetCell(0).StringCellValue);
                Assert.Equal("NAME", xls.GetRow(0).GetCell(1).StringCellValue);
                Assert.Equal("123", xls.GetRow(1).GetCell(0).StringCellValue);
                Assert.Equal("홍길동", xls.GetRow(1).GetCell(1).StringCellValue);
                // LastRowNum is zero-based: header row 0 plus one data row gives 1.
                Assert.Equal(1, xls.LastRowNum);
            }
            // A spread without a sheet gives an empty path and no file.
            Assert.Equal("", CommonFunctions.saveSpreadToExcel(new FpSpread { ActiveSheet = null }, ssDir, "x"));
            File.Delete(ssFile);
            // A non-recursive delete needs an empty folder, so the call with no sheet must leave
            // no file there.
            Directory.Delete(ssDir);
        }

        [Fact]
        public void SelectedRowsBecomeTable()
        {
            DataTable src = new DataTable();
            src.Columns.Add("ID", typeof(int));
            src.Columns.Add("NAME");
            src.Rows.Add(1, "가");
            src.Rows.Add(2, "나");
            src.Rows.Add(3, "다");

            DataTable dt = CommonFunctions.ChangeToDataTable(new DataTable(), src.Select("ID > 1"));

            // The copy keeps the source schema, so ID stays int, and the second selected row is ID
            // 3.
            Assert.Equal(typeof(int), dt.Columns["ID"].DataType);
            Assert.Equal(2, dt.Rows.Count);
            Assert.Equal(3, dt.Rows[1]["ID"]);
            Assert.Equal("다", dt.Rows[1]["NAME"]);
            // An empty row array gives a table with no columns.
            Assert.Empty(CommonFunctions.ChangeToDataTable(new DataTable(), new DataRow[0]).Columns);
        }

        [Fact]
        public void TableIsShapedBySheetTags()
        {
            DataTable src = new DataTable();
            src.Columns.Add("PTNO");
            src.Columns.Add("DEPT");
            src.Rows.Add(" 123 ", "IM");
            SheetView sheet = MakeSpread("PTNO", "", "NAME", null).ActiveSheet;

            DataTable dt = CommonFunctions.ChangeToDataTable(src, sheet);

            // Columns follow the sheet tags; a blank or null tag becomes the column's index, here
            // 1 and 3.
            Assert.Equal(new[] { "PTNO", "1", "NAME", "3" }, new[] { dt.Columns[0].ColumnName, dt.Columns[1].ColumnName, dt.Columns[2].ColumnName, dt.Columns[3].ColumnName });
            // PTNO comes back trimmed; tags not found in src, and the unnamed columns, get empty
            // strings.
            Assert.Equal(new object[] { "123", "", "", "" }, dt.Rows[0].ItemArray);

            sheet.Columns.Get(1).Tag = "DEPT";
            // With column 1 now tagged DEPT, ChangeMoveDataTable fills it with IM from src.
            dt = CommonFunctions.ChangeMoveDataTable(src, sheet);

            Assert.Equal("DEPT", dt.Columns[1].ColumnName);
            Assert.Equal(new object[] { "123", "IM", "", "" }, dt.Rows[0].ItemArray);
        }
    }
}
