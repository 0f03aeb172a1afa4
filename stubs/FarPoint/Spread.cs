// FarPoint Spread 대역 (stand-in): 상용 FarPoint Spread 대신 Common 이 호출하는 멤버만 둔다.
// SaveExcel 은 NPOI(HSSF)로 실제 .xls 를 쓴다.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using FarPoint.Win.Spread.Model;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace FarPoint.Win.Spread
{
    /// <summary>
    /// 엑셀 저장시 머리글 포함 방식
    /// </summary>
    public enum IncludeHeaders
    {
        ColumnHeadersCustomOnly
    }

    /// <summary>
    /// 스프레드
    /// </summary>
    public class FpSpread
    {
        public SheetView ActiveSheet { get; set; } = new SheetView();

        /// <summary>
        /// 활성 시트를 .xls 로 저장한다: 첫 행은 컬럼 Tag, 다음은 값이 있는 행.
        /// </summary>
        public bool SaveExcel(string rsFileName, IncludeHeaders riHeaders)
        {
            SheetView sheet = ActiveSheet;
            HSSFWorkbook book = new HSSFWorkbook();
            ISheet xlsSheet = book.CreateSheet("Sheet1");

            IRow header = xlsSheet.CreateRow(0);
            for (int i = 0; i < sheet.ColumnCount; i++)
            {
                // The header row takes each column's Tag, whereas FarPoint Spread's export writes
                // the column header text; Spread itself never shows Tag, which holds user data.
                header.CreateCell(i).SetCellValue(Convert.ToString(sheet.Columns.Get(i).Tag));
            }

            int iXlsRow = 1;
            foreach (int iRow in sheet.Models.GetRows())
            {
                IRow row = xlsSheet.CreateRow(iXlsRow++);
                for (int i = 0; i < sheet.ColumnCount; i++)
                {
                    row.CreateCell(i).SetCellValue(Convert.ToString(sheet.Models.GetValue(iRow, i)));
                }
            }

            using (FileStream fs = new FileStream(rsFileName, FileMode.Create))
            {
                book.Write(fs);
            }
            return true;
        }
    }

    /// <summary>
    /// 시트
    /// </summary>
    public class SheetView
    {
        internal readonly DefaultSheetDataModel Models = new DefaultSheetDataModel();

        public SheetView()
        {
            Cells = new Cells(Models);
        }

        public Cells Cells { get; private set; }

        public Columns Columns { get; } = new Columns();

        public int ColumnCount
        {
            get { return Columns.Count; }
            set { Columns.SetCount(value); }
        }

        /// <summary>
        /// Here Protect is only a stored flag; in FarPoint Spread it keeps users from editing
        /// locked cells.
        /// </summary>
        public bool Protect { get; set; }
    }

    public class Cells
    {
        private readonly DefaultSheetDataModel mModel;

        internal Cells(DefaultSheetDataModel rModel)
        {
            mModel = rModel;
        }

        public Cell this[int riRow, int riCol]
        {
            get { return new Cell(mModel, riRow, riCol); }
        }
    }

    public class Cell
    {
        private readonly DefaultSheetDataModel mModel;
        private readonly int miRow;
        private readonly int miCol;

        internal Cell(DefaultSheetDataModel rModel, int riRow, int riCol)
        {
            mModel = rModel;
            miRow = riRow;
            miCol = riCol;
        }

        public object Value
        {
            get { return mModel.GetValue(miRow, miCol); }
            set { mModel.SetValue(miRow, miCol, value); }
        }
    }

    public class Columns
    {
        private readonly List<Column> mList = new List<Column>();

        public int Count
        {
            get { return mList.Count; }
        }

        internal void SetCount(int riCount)
        {
            while (mList.Count < riCount) mList.Add(new Column(mList.Count));
            if (mList.Count > riCount) mList.RemoveRange(riCount, mList.Count - riCount);
        }

        public Column Get(int riIndex)
        {
            return mList[riIndex];
        }

        /// <summary>
        /// Tag 가 rsColID 인 컬럼 (없으면 null)
        /// </summary>
        public Column this[string rsColID]
        {
            get { return mList.Find(c => rsColID.Equals(c.Tag)); }
        }
    }

    public class Column
    {
        internal Column(int riIndex)
        {
            Index = riIndex;
        }

        public int Index { get; private set; }

        public object Tag { get; set; }
    }
}

namespace FarPoint.Win.Spread.Model
{
    /// <summary>
    /// 셀 값 저장소 (값이 있는 셀만)
    /// </summary>
    public class DefaultSheetDataModel
    {
        private readonly SortedDictionary<int, Dictionary<int, object>> mRows = new SortedDictionary<int, Dictionary<int, object>>();

        public object GetValue(int riRow, int riCol)
        {
            Dictionary<int, object> row;
            object value;
            return mRows.TryGetValue(riRow, out row) && row.TryGetValue(riCol, out value) ? value : null;
        }

        public void SetValue(int riRow, int riCol, object value)
        {
            Dictionary<int, object> row;
            if (!mRows.TryGetValue(riRow, out row)) mRows[riRow] = row = new Dictionary<int, object>();
            row[riCol] = value;
        }

        internal IEnumerable<int> GetRows()
        {
            return mRows.Where(r => r.Value.Values.Any(v => v != null)).Select(r => r.Key);
        }
    }
}
