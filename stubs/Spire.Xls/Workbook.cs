// Replacement for the Spire.Xls calls of FactoryTest.cs (report template, generate, print): the
// workbook, its sheets and cell ranges over an NPOI XSSFWorkbook. Cell values are read and
// written, merge areas come from the sheet's merged regions, the chart axis values from the
// sheet's charts, the page setup goes to NPOI's print setup, and PrintDocument prints the used
// cells of the first sheet as a grid of text.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NPOI.OpenXmlFormats.Dml.Chart;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace Spire.Xls
{
    public class Workbook
    {
        private XSSFWorkbook mBook = new XSSFWorkbook();
        private SheetPrintDocument mPrintDocument;

        public Workbook()
        {
            mBook.CreateSheet("Sheet1");
        }

        public IReadOnlyList<Worksheet> Worksheets
        {
            get { return Enumerable.Range(0, mBook.NumberOfSheets).Select(i => new Worksheet(mBook.GetSheetAt(i))).ToList(); }
        }

        /// <summary>The dialog whose printer settings the print document uses.</summary>
        public PrintDialog PrintDialog { get; set; }

        public PrintDocument PrintDocument
        {
            get
            {
                if (mPrintDocument == null)
                    mPrintDocument = new SheetPrintDocument(this);
                if (PrintDialog != null)
                {
                    mPrintDocument.PrinterSettings = PrintDialog.PrinterSettings;
                    PrintDialog.Document = mPrintDocument;
                }
                return mPrintDocument;
            }
        }

        public void LoadFromFile(string fileName)
        {
            using (FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                mBook = new XSSFWorkbook(file);
            }
        }

        public void SaveToFile(string fileName)
        {
            using (FileStream file = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                mBook.Write(file, true);
            }
        }

        /// <summary>Prints the used cells of the first sheet, one page.</summary>
        private class SheetPrintDocument : PrintDocument
        {
            private readonly Workbook mOwner;

            public SheetPrintDocument(Workbook owner) { mOwner = owner; }

            protected override void OnPrintPage(PrintPageEventArgs e)
            {
                base.OnPrintPage(e);
                Worksheet sheet = mOwner.Worksheets[0];
                CellRange[] rowRanges = sheet.Rows;
                int rows = rowRanges.Length, cols = sheet.Columns.Length;
                if (rows == 0 || cols == 0)
                    return;

                // The page is drawn on a 300 dpi bitmap first: Mono's printer graphics drop text
                // that is laid out in a rectangle, and offset text drawn at a point.
                Rectangle area = e.MarginBounds;
                float cellW = (float)area.Width / cols, cellH = Math.Min(20f, (float)area.Height / rows);
                using (Bitmap page = new Bitmap(area.Width * 3, area.Height * 3))
                using (Graphics graphics = Graphics.FromImage(page))
                using (Font font = new Font(System.Drawing.FontFamily.GenericSansSerif, Math.Max(4f, cellH * 0.45f), FontStyle.Regular, GraphicsUnit.Pixel))
                {
                    graphics.Clear(Color.White);
                    graphics.ScaleTransform(3, 3);
                    for (int r = 0; r < rows; r++)
                    {
                        for (int c = 0; c < cols; c++)
                        {
                            RectangleF cell = new RectangleF(c * cellW, r * cellH, cellW, cellH);
                            graphics.DrawRectangle(Pens.Gray, cell.X, cell.Y, cell.Width, cell.Height);
                            graphics.DrawString(rowRanges[r].Columns[c].Value, font, Brushes.Black, cell);
                        }
                    }
                    e.Graphics.DrawImage(page, area);
                }
                e.HasMorePages = false;
            }
        }
    }

    public class Worksheet
    {
        private readonly ISheet mSheet;

        internal Worksheet(ISheet sheet) { mSheet = sheet; }

        private int ColumnCount
        {
            get
            {
                int count = 0;
                for (int r = 0; r <= mSheet.LastRowNum; r++)
                    count = Math.Max(count, mSheet.GetRow(r)?.LastCellNum ?? 0);
                return count;
            }
        }

        /// <summary>Each used row from row 1, as a range over the used columns.</summary>
        public CellRange[] Rows
        {
            get
            {
                int rows = mSheet.PhysicalNumberOfRows == 0 ? 0 : mSheet.LastRowNum + 1, cols = ColumnCount;
                return Enumerable.Range(0, rows).Select(r => new CellRange(mSheet, r, 0, r, Math.Max(cols - 1, 0))).ToArray();
            }
        }

        /// <summary>Each used column from column A, as a range over the used rows.</summary>
        public CellRange[] Columns
        {
            get
            {
                int rows = mSheet.LastRowNum + 1;
                return Enumerable.Range(0, ColumnCount).Select(c => new CellRange(mSheet, 0, c, rows - 1, c)).ToArray();
            }
        }

        public IReadOnlyList<Chart> Charts
        {
            get
            {
                XSSFDrawing drawing = (mSheet as XSSFSheet)?.GetDrawingPatriarch();
                return drawing == null ? new List<Chart>() : drawing.GetCharts().Select(c => new Chart(c)).ToList();
            }
        }

        public PageSetup PageSetup { get { return new PageSetup(mSheet); } }
    }

    public class CellRange
    {
        private readonly ISheet mSheet;
        private readonly int mRow, mCol, mLastRow, mLastCol;

        internal CellRange(ISheet sheet, int row, int col, int lastRow, int lastCol)
        {
            mSheet = sheet;
            mRow = row;
            mCol = col;
            mLastRow = lastRow;
            mLastCol = lastCol;
        }

        public int ColumnCount { get { return mLastCol - mCol + 1; } }

        /// <summary>The cells of the range's first row, one range per column.</summary>
        public CellRange[] Columns
        {
            get { return Enumerable.Range(mCol, mLastCol - mCol + 1).Select(c => new CellRange(mSheet, mRow, c, mRow, c)).ToArray(); }
        }

        /// <summary>The merged region holding the first cell, or null when it is not merged.</summary>
        public CellRange MergeArea
        {
            get
            {
                foreach (CellRangeAddress region in mSheet.MergedRegions)
                {
                    if (region.IsInRange(mRow, mCol))
                        return new CellRange(mSheet, region.FirstRow, region.FirstColumn, region.LastRow, region.LastColumn);
                }
                return null;
            }
        }

        /// <summary>
        /// The first cell as text ("" when blank). Set: a leading ' keeps the rest as text, a
        /// number becomes a numeric cell, anything else a text cell.
        /// </summary>
        public string Value
        {
            get
            {
                ICell cell = mSheet.GetRow(mRow)?.GetCell(mCol);
                if (cell == null)
                    return "";
                CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
                switch (type)
                {
                    case CellType.Numeric: return cell.NumericCellValue.ToString(CultureInfo.InvariantCulture);
                    case CellType.Boolean: return cell.BooleanCellValue ? "TRUE" : "FALSE";
                    case CellType.String: return cell.StringCellValue;
                    default: return "";
                }
            }
            set
            {
                IRow row = mSheet.GetRow(mRow) ?? mSheet.CreateRow(mRow);
                ICell cell = row.GetCell(mCol) ?? row.CreateCell(mCol);
                if (value != null && value.StartsWith("'"))
                    cell.SetCellValue(value.Substring(1));
                else if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out double number))
                    cell.SetCellValue(number);
                else
                    cell.SetCellValue(value);
            }
        }
    }

    public class Chart
    {
        private readonly XSSFChart mChart;

        internal Chart(XSSFChart chart) { mChart = chart; }

        public ValueAxis PrimaryValueAxis
        {
            get
            {
                List<CT_ValAx> axes = mChart.GetCTChart().plotArea.valAx;
                return new ValueAxis(axes != null && axes.Count > 0 ? axes[0] : mChart.GetCTChart().plotArea.AddNewValAx());
            }
        }
    }

    /// <summary>The scale of a chart's value axis.</summary>
    public class ValueAxis
    {
        private readonly CT_ValAx mAxis;

        internal ValueAxis(CT_ValAx axis)
        {
            mAxis = axis;
            if (mAxis.scaling == null)
                mAxis.AddNewScaling();
        }

        public double MinValue
        {
            get { return mAxis.scaling.min?.val ?? 0; }
            set { (mAxis.scaling.min ?? mAxis.scaling.AddNewMin()).val = value; }
        }

        public double MaxValue
        {
            get { return mAxis.scaling.max?.val ?? 0; }
            set { (mAxis.scaling.max ?? mAxis.scaling.AddNewMax()).val = value; }
        }

        public double MajorUnit
        {
            get { return mAxis.majorUnit?.val ?? 0; }
            set { mAxis.majorUnit = new CT_AxisUnit { val = value }; }
        }

        public double MinorUnit
        {
            get { return mAxis.minorUnit?.val ?? 0; }
            set { mAxis.minorUnit = new CT_AxisUnit { val = value }; }
        }
    }

    /// <summary>Fit to pages and margins (inches), onto the sheet's print setup.</summary>
    public class PageSetup
    {
        private readonly ISheet mSheet;

        internal PageSetup(ISheet sheet) { mSheet = sheet; }

        public int FitToPagesWide
        {
            get { return mSheet.PrintSetup.FitWidth; }
            set { mSheet.FitToPage = true; mSheet.PrintSetup.FitWidth = (short)value; }
        }

        public int FitToPagesTall
        {
            get { return mSheet.PrintSetup.FitHeight; }
            set { mSheet.FitToPage = true; mSheet.PrintSetup.FitHeight = (short)value; }
        }

        public double TopMargin { get { return mSheet.GetMargin(MarginType.TopMargin); } set { mSheet.SetMargin(MarginType.TopMargin, value); } }
        public double BottomMargin { get { return mSheet.GetMargin(MarginType.BottomMargin); } set { mSheet.SetMargin(MarginType.BottomMargin, value); } }
        public double LeftMargin { get { return mSheet.GetMargin(MarginType.LeftMargin); } set { mSheet.SetMargin(MarginType.LeftMargin, value); } }
        public double RightMargin { get { return mSheet.GetMargin(MarginType.RightMargin); } set { mSheet.SetMargin(MarginType.RightMargin, value); } }
    }
}
