/*
 * Windows form for factory-test settings and reports. It keeps the test parameters in a
 * spreadsheet in the project folder and copies them into PubData.FactoryParam when saved.
 * LoadConfigData must run first: it sets the project path, reads or builds the parameter workbook
 * that SaveConfigData later rewrites, and loads the report template. loadTemplate finds labelled
 * cells in the template and links each one to a grid row. generateReport fills one copy of the
 * template per row of the shared test-data table, saves the selected copies and writes their paths
 * back into the data file. Printing then reads those saved paths.
 */
using System;
using System.IO;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Spire.Xls;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using FenvoVel;
using DevExpress.XtraEditors;

namespace QuanoDex
{
    public class FactoryTest : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// A template cell holding one editable report item, linked to the grid row that shows its
        /// value.
        /// </summary>
        public class Item
        {
            /// <summary>
            /// Row in mItemDataTable whose "value" column holds the cell's current text; edits in
            /// the grid land here because the grid is bound to that table.
            /// </summary>
            public DataRow dr;
            /// <summary>
            /// Zero-based indexes into the template sheet's Rows and Columns arrays, pointing at
            /// the value cell next to the label.
            /// </summary>
            public int row, col;
        }

        /// <summary>
        /// Twelve header names for the parameter file. Their order matches the cell order that
        /// SaveConfigData writes to row 1 and LoadConfigData reads back.
        /// </summary>
        private static String[] mFieldHead = new String[] { "量程上限", "量程下限", "测试点1", "测试点2",
            "测试点3", "测试点4", "测试点5", "量程迁移", "PV调零", "压力测试", "精度要求", "模板" };

        /// <summary>
        /// Labels searched for in the template. They must appear there in this same order, because
        /// loadTemplate only compares a cell with the next unmatched label.
        /// </summary>
        private static String[] mItemName = new string[] { "产品型号：", "绝缘电阻：", "精度等级：", "绝缘强度：", "检测温度：", "外观：",
            "工作温度：", "工作湿度：", "计量器具：", "计量器具等级：", "编号：", "证书编号：", "参考依据：", "检验人员", "审核人员" };

        /// <summary>
        /// Appended directly to the project path, so that path must end with a directory separator.
        /// </summary>
        private static String mFileName = "factory_test_param.xlsx";

        /// <summary>
        /// Set only by LoadConfigData; SaveConfigData reads its first sheet and needs it to exist.
        /// </summary>
        private IWorkbook mWorkbookParam;                // 出厂配置文件操作
        private Workbook mWorkbookTemplate;           // 出厂报告模板文件操作
        /// <summary>
        /// Null until loadTemplate succeeds; saving the template and generating reports both write
        /// into it.
        /// </summary>
        private Worksheet mSheetTemplate = null;      // 模板首工作表
        private DataTable mItemDataTable = null;      // 报告条目
        /// <summary>
        /// Holds 50 slots, more than the 15 labels loadTemplate can match; mItemCount tells how
        /// many are filled.
        /// </summary>
        private Item[] mItems = null;
        private int mItemCount;
        private String mPrjPath = null;                // 工程文件路径
        private String mTestReportPath;

        private DataGridView mTestDataList = null;   // 主窗口中试验数据列表指针
        /// <summary>
        /// Table shared with the caller. Its column order must match the data spreadsheet's
        /// columns, because LoadTestReport fills it by position.
        /// </summary>
        private DataTable mTestDataTable = null;      // 试验数据列表

        public System.Windows.Forms.Panel factoryPanel;
        public DevExpress.XtraBars.Navigation.TabPane factoryTabpage;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPage2;
        private System.Windows.Forms.CheckBox factoryPVzero;
        private System.Windows.Forms.TextBox factoryTestP5;
        private System.Windows.Forms.TextBox factoryTestP4;
        private System.Windows.Forms.TextBox factoryTestP3;
        private System.Windows.Forms.TextBox factoryTestP2;
        private System.Windows.Forms.TextBox factoryTestP1;
        public System.Windows.Forms.Label factoryTitle;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPage3;
        private System.Windows.Forms.DataGridView factoryTemplateItem;
        private DevExpress.XtraEditors.SimpleButton factoryTemplateSelect;
        private System.Windows.Forms.TextBox factoryTemplatePath;
        private System.Windows.Forms.Label label27;
        private DevExpress.XtraEditors.SimpleButton factoryTemplateGen;
        private DevExpress.XtraEditors.SimpleButton factoryTemplateSave;
        private System.Windows.Forms.DataGridViewTextBoxColumn name;
        private System.Windows.Forms.DataGridViewTextBoxColumn value;
        private DevExpress.XtraEditors.SimpleButton factoryTemplateLoad;
        private DevExpress.XtraEditors.SimpleButton factoryTemplatePrint;
        private System.Windows.Forms.CheckBox factoryPressTest;
        private System.Windows.Forms.TextBox factoryTestA5;
        private System.Windows.Forms.TextBox factoryTestA4;
        private System.Windows.Forms.TextBox factoryTestA3;
        private System.Windows.Forms.TextBox factoryTestA2;
        private System.Windows.Forms.TextBox factoryTestA1;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox factoryNewLRV;
        private System.Windows.Forms.TextBox factoryNewURV;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.CheckBox factoryReRange;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.ComboBox factoryDeviation;
        private System.Windows.Forms.Label label1;
        private System.ComponentModel.IContainer components = null;

        public FactoryTest(DataGridView dataList, DataTable dataTable)
        {
            // The tab pane is centred here for the starting size and again in the Resize handler.
            InitializeComponent();
            // 设置标签居中
            if (this.Width > factoryTabpage.Width)
            {
                factoryTabpage.Left = (this.Width - factoryTabpage.Width) / 2;
            }
            else
            {
                factoryTabpage.Left = 0;
            }
            // Index 3 of the accuracy list is 0.5 (%FS).
            factoryDeviation.SelectedIndex = 3;

            mTestDataList = dataList;
            mTestDataTable = dataTable;

            // 报告生成部分
            mWorkbookTemplate = new Workbook();
            // mItems is allocated once and reused; each template load overwrites it from slot 0.
            mItems = new Item[50];
            mItemCount = 0;

            // Two string columns, "name" and "value", matching the DataPropertyName of the two
            // grid columns built in InitializeComponent.
            mItemDataTable = new DataTable();
            // 设置表格
            mItemDataTable.Columns.Add("name", System.Type.GetType("System.String"));
            mItemDataTable.Columns.Add("value", System.Type.GetType("System.String"));

            factoryTemplateItem.DataSource = mItemDataTable;
            // Column 0 holds the label, so it is right-aligned to sit next to its value.
            factoryTemplateItem.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        }

        private void FactoryTest_Resize(object sender, EventArgs e)
        {
            // Fills the client area below the title label. For example, a 336-pixel-high form with
            // a 22-pixel title gives the panel a height of 314.
            factoryPanel.Left = 0;
            factoryPanel.Width = this.Width;
            factoryPanel.Top = factoryTitle.Height;
            factoryPanel.Height = this.Height - factoryTitle.Height;
            // 设置标签居中
            if (this.Width > factoryTabpage.Width)
            {
                factoryTabpage.Left = (this.Width - factoryTabpage.Width) / 2;
            }
            else
            {
                factoryTabpage.Left = 0;
            }
        }

        //加载配置数据
        public void LoadConfigData(String path)
        {
            // Example: a path of "proj\" gives "proj\factory_test_param.xlsx".
            String strFile = path + mFileName;
            ISheet worksheet = null;
            IRow rowField = null, rowData = null;
            int i, cellIndex = 0;

            // Kept as the starting folder for the template and data file dialogs.
            mPrjPath = path;
            // 读取参数文件
            try
            {
                if (File.Exists(strFile))
                {
                    // The stream is closed as soon as NPOI has read it, so the file is not held
                    // open while the form stays up.
                    FileStream file = new FileStream(strFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    mWorkbookParam = new XSSFWorkbook(file);
                    file.Close();

                    worksheet = mWorkbookParam.GetSheetAt(0);
                    // Row 0 holds the headers and row 1 the values. A file with no row 1 leaves
                    // the controls and the template path unchanged.
                    if (worksheet.LastRowNum >= 1)
                    {
                        rowData = worksheet.GetRow(1);
                        // Setting the URV and LRV text fires their TextChanged handlers, which
                        // spread even test points. The P1–P5 values stored in the file are
                        // assigned afterwards, so they replace the computed points.
                        factoryNewURV.Text = rowData.GetCell(cellIndex++).ToString();
                        factoryNewLRV.Text = rowData.GetCell(cellIndex++).ToString();
                        factoryTestP1.Text = rowData.GetCell(cellIndex++).ToString();
                        factoryTestP2.Text = rowData.GetCell(cellIndex++).ToString();
                        factoryTestP3.Text = rowData.GetCell(cellIndex++).ToString();
                        factoryTestP4.Text = rowData.GetCell(cellIndex++).ToString();
                        factoryTestP5.Text = rowData.GetCell(cellIndex++).ToString();
                        // Cells 7 to 9 must hold boolean cells; SaveConfigData writes them with
                        // SetCellValue(bool).
                        factoryReRange.Checked = rowData.GetCell(cellIndex++).BooleanCellValue;
                        factoryPVzero.Checked = rowData.GetCell(cellIndex++).BooleanCellValue;
                        factoryPressTest.Checked = rowData.GetCell(cellIndex++).BooleanCellValue;
                        // The selection is cleared first, then the stored accuracy text is applied
                        // to the drop-down list.
                        factoryDeviation.SelectedItem = null;
                        factoryDeviation.Text = rowData.GetCell(cellIndex++).ToString();

                        // The template path is not read from cell 11; the default template in the
                        // project folder is used each time.
                        factoryTemplatePath.Text = path + "report_template.xlsx";
                    }
                }
                else
                {
                    // 创建带标题行的配置文件 
                    mWorkbookParam = new XSSFWorkbook();
                    // A new file exists only in memory here, with a header row and an empty value
                    // row. It reaches disk only when SaveConfigData runs.
                    worksheet = mWorkbookParam.CreateSheet("参数");
                    rowField = worksheet.CreateRow(0);
                    rowData = worksheet.CreateRow(1);
                    for (i = 0; i < mFieldHead.Length; i++)
                    {
                        rowField.CreateCell(i).SetCellValue(mFieldHead[i]);
                        rowData.CreateCell(i).SetCellValue("");
                    }
                    factoryDeviation.SelectedIndex = 3;
                    // Both branches point at the default template, which is loaded next;
                    // loadTemplate returns quietly if that file does not exist.
                    factoryTemplatePath.Text = path + "report_template.xlsx";
                }

                // 加载默认模板
                loadTemplate(factoryTemplatePath.Text);
            }
            catch (Exception ex)
            {
                // Any read error is only logged, so the form keeps whatever values its controls
                // already had.
                Log.Write("test load config fail: " + ex.Message, MsgType.Information);
            }

        }

        // 保存配置数据，在更改设置后调用
        public bool SaveConfigData(String path)
        {
            // Each control's text is written into row 1 in the mFieldHead order and parsed into
            // PubData.FactoryParam. Then the whole workbook is written to path plus mFileName. It
            // returns true only when the file write completes; any exception is shown in a message
            // box and false is returned.
            ISheet worksheet = null;
            IRow rowField = null, rowData = null;
            Common comm = new Common();
            bool bResult = false;
            int i, cellIndex = 0;

            try
            {
                worksheet = mWorkbookParam.GetSheetAt(0);
                rowField = worksheet.GetRow(0);
                if (worksheet.LastRowNum >= 1)
                {
                    rowData = worksheet.GetRow(1);
                }
                else
                {
                    rowData = worksheet.CreateRow(1);
                }

                // 写入字段头
                for (i = 0; i < mFieldHead.Length; i++)
                {
                    rowField.GetCell(i).SetCellValue(mFieldHead[i]);
                }

                rowData.GetCell(cellIndex++).SetCellValue(factoryNewURV.Text);
                // When TryParse fails, newURV is set to 0, so text that is not a number becomes a
                // zero range limit.
                float.TryParse(factoryNewURV.Text, out PubData.FactoryParam.newURV);

                rowData.GetCell(cellIndex++).SetCellValue(factoryNewLRV.Text);
                float.TryParse(factoryNewLRV.Text, out PubData.FactoryParam.newLRV);

                rowData.GetCell(cellIndex++).SetCellValue(factoryTestP1.Text);
                float.TryParse(factoryTestP1.Text, out PubData.FactoryParam.testPoint[0]);

                rowData.GetCell(cellIndex++).SetCellValue(factoryTestP2.Text);
                float.TryParse(factoryTestP2.Text, out PubData.FactoryParam.testPoint[1]);

                rowData.GetCell(cellIndex++).SetCellValue(factoryTestP3.Text);
                float.TryParse(factoryTestP3.Text, out PubData.FactoryParam.testPoint[2]);

                rowData.GetCell(cellIndex++).SetCellValue(factoryTestP4.Text);
                float.TryParse(factoryTestP4.Text, out PubData.FactoryParam.testPoint[3]);

                rowData.GetCell(cellIndex++).SetCellValue(factoryTestP5.Text);
                float.TryParse(factoryTestP5.Text, out PubData.FactoryParam.testPoint[4]);

                // 更新化整后的点数据
                float.TryParse(factoryTestA1.Text, out PubData.FactoryParam.current[0]);
                // The mA values go only into PubData; they are not saved in the parameter file.
                float.TryParse(factoryTestA2.Text, out PubData.FactoryParam.current[1]);
                float.TryParse(factoryTestA3.Text, out PubData.FactoryParam.current[2]);
                float.TryParse(factoryTestA4.Text, out PubData.FactoryParam.current[3]);
                float.TryParse(factoryTestA5.Text, out PubData.FactoryParam.current[4]);

                // Cell positions 7, 8 and 9 hold the three check boxes in the same order that
                // LoadConfigData reads them.
                rowData.GetCell(cellIndex++).SetCellValue(factoryReRange.Checked);
                PubData.FactoryParam.reRange = factoryReRange.Checked;

                rowData.GetCell(cellIndex++).SetCellValue(factoryPVzero.Checked);
                PubData.FactoryParam.pvZero = factoryPVzero.Checked;

                rowData.GetCell(cellIndex++).SetCellValue(factoryPressTest.Checked);
                PubData.FactoryParam.pressTest = factoryPressTest.Checked;

                rowData.GetCell(cellIndex++).SetCellValue(factoryDeviation.Text);
                // The accuracy is the displayed text, in %FS.
                float.TryParse(factoryDeviation.Text, out PubData.FactoryParam.requiredAccuracy);
                // Turns percent into a fraction. For example, "0.5" %FS becomes 0.005.
                PubData.FactoryParam.requiredAccuracy /= 100;

                // Cell 11 stores the template path, even though LoadConfigData does not read it
                // back.
                rowData.GetCell(cellIndex++).SetCellValue(factoryTemplatePath.Text);
                PubData.FactoryParam.templatePath = factoryTemplatePath.Text;

                // FileMode.Create truncates any existing file, so the whole workbook, including
                // the header row, is rewritten each time.
                FileStream file = new FileStream(path + mFileName, FileMode.Create);
                mWorkbookParam.Write(file);
                file.Close();
                bResult = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            return bResult;
        }

        // 由装置实例指针调用，设置控件
        public void ChangeControlsStatus(bool status)
        {
            // Only the test-option inputs are switched; the template page controls stay as they
            // are. UpdateTestPresData sets Enabled to true on the P and A boxes, so a later range
            // edit turns them back on.
            factoryNewURV.Enabled = status;
            factoryNewLRV.Enabled = status;
            factoryTestP1.Enabled = status;
            factoryTestP2.Enabled = status;
            factoryTestP3.Enabled = status;
            factoryTestP4.Enabled = status;
            factoryTestP5.Enabled = status;
            factoryTestA1.Enabled = status;
            factoryTestA2.Enabled = status;
            factoryTestA3.Enabled = status;
            factoryTestA4.Enabled = status;
            factoryTestA5.Enabled = status;

            factoryReRange.Enabled = status;
            factoryPVzero.Enabled = status;
            factoryPressTest.Enabled = status;
            factoryDeviation.Enabled = status;
        }

        public void SetSelectedPage(int page)
        {
            // Page 0 is the test options page and page 1 is the report template page, in the order
            // InitializeComponent adds them.
            factoryTabpage.SelectedPageIndex = page;
        }

        // 根据参数更新测试数据，pointNum 应该等于 FACTORY_TEST_POINT_NUM
        private void UpdateTestPresData(int pointNum, Single fUpper, Single fLower)
        {
            // Both arrays hold five boxes, so pointNum must not exceed 5.
            TextBox[] testBox = new TextBox[] { factoryTestP1, factoryTestP2, factoryTestP3, factoryTestP4, factoryTestP5 };
            TextBox[] mATextBox = new TextBox[] { factoryTestA1, factoryTestA2, factoryTestA3, factoryTestA4, factoryTestA5 };
            Single fStep, pres;
            int i = 0;

            // Spreads pointNum points evenly from lower to upper. For example, 0 to 100 with 5
            // points gives a step of 25 and the points 0, 25, 50, 75 and 100.
            fStep = (fUpper - fLower) / (pointNum - 1);
            for (i = 0; i < pointNum; i++)
            {
                pres = fLower + i * fStep;
                testBox[i].Enabled = true;
                // Setting this text fires factoryTestP_TextChanged, which fills the matching mA
                // box for the new pressure.
                testBox[i].Text = pres.ToString(PubData.Check.cpcAccuracy);
                mATextBox[i].Enabled = true;
            }
        }

        private void factoryNewURV_TextChanged(object sender, EventArgs e)
        {
            Single fUpper, fLower;
            // Both limits are re-read because either edit changes every test point. Text that does
            // not parse counts as 0.
            float.TryParse(factoryNewURV.Text, out fUpper);
            float.TryParse(factoryNewLRV.Text, out fLower);

            UpdateTestPresData(PubData.FACTORY_TEST_POINT_NUM, fUpper, fLower);
        }

        private void factoryNewLRV_TextChanged(object sender, EventArgs e)
        {
            Single fUpper, fLower;
            float.TryParse(factoryNewURV.Text, out fUpper);
            float.TryParse(factoryNewLRV.Text, out fLower);

            // Same recalculation as the URV handler, triggered by the lower limit.
            UpdateTestPresData(PubData.FACTORY_TEST_POINT_NUM, fUpper, fLower);
        }

        // 当设定压力值改变时，更改电流显示
        private void factoryTestP_TextChanged(object sender, EventArgs e)
        {
            // The sender is matched by control name to find its index, which then selects the mA
            // box to update.
            string[] strCmpPresName = new string[] { "factoryTestP1", "factoryTestP2"
                , "factoryTestP3", "factoryTestP4", "factoryTestP5" };

            TextBox[] testPresBox = new TextBox[] { factoryTestP1, factoryTestP2
                , factoryTestP3, factoryTestP4, factoryTestP5 };

            TextBox[] mATextBox = new TextBox[] { factoryTestA1, factoryTestA2
                , factoryTestA3, factoryTestA4, factoryTestA5 };

            TextBox textBoxSender = (TextBox)sender;
            Single fUpper, fLower, pres;

            float.TryParse(factoryNewURV.Text, out fUpper);
            float.TryParse(factoryNewLRV.Text, out fLower);

            for (int i = 0; i < strCmpPresName.Length; i++)
            {
                if (textBoxSender.Name.Equals(strCmpPresName[i]))
                {
                    float.TryParse(testPresBox[i].Text, out pres);
                    // Maps pressure linearly onto 4–20 mA. For example, lower 0, upper 100 and
                    // pressure 25 give 4 + 16 × 0.25 = "8.000". Equal limits make the float
                    // division give infinity or NaN, and that text is displayed.
                    mATextBox[i].Text = (4 + 16 * ((pres - fLower) / (fUpper - fLower))).ToString("F3");
                    break;
                }
            }
        }

        //加载报告数据表模板
        //获取单元格的合并的情况
        private Int32 excelColumnsCount(CellRange mergeArea)
        {
            // An unmerged cell counts as one column. A merged cell counts as its whole width,
            // taken from the column count of its merge area.
            Int32 colSpan = 1;
            // For example, a cell merged across three columns returns 3, so the caller moves past
            // the whole merged block.
            if (mergeArea != null)
            {
                colSpan = mergeArea.ColumnCount;
            }
            return colSpan;
        }

        // 加载出厂模板文件
        private void loadTemplate(String path)
        {
            // Scans the first sheet row by row. Each time a cell contains the next expected label,
            // it records the cell after it as an item. The grid rows and mItems are rebuilt from
            // scratch. It stops once all labels are found or the sheet ends, and any exception is
            // logged.
            DataRow dr = null;
            string cellValue;

            // A missing file leaves the previous template, items and grid contents in place.
            if (!File.Exists(path))
            {
                return;
            }
            try
            {
                mWorkbookTemplate.LoadFromFile(path);
                mSheetTemplate = mWorkbookTemplate.Worksheets[0];
                // The count and the grid rows are reset together, so slot i of mItems stays paired
                // with grid row i.
                mItemCount = 0;
                mItemDataTable.Rows.Clear();

                for (int row = 0; row < mSheetTemplate.Rows.Length; row++)
                {
                    // The column index is advanced inside the loop by the width of each cell's
                    // merge area rather than by one.
                    for (int col = 0; col < mSheetTemplate.Columns.Length; )
                    {
                        cellValue = mSheetTemplate.Rows[row].Columns[col].Value;
                        // 去除合并单元格后格式变化
                        col += excelColumnsCount(mSheetTemplate.Rows[row].Columns[col].MergeArea);

                        if (mItemCount < mItemName.Length)
                        {
                            // Only the next label is tested. A label found out of order is
                            // skipped, and every later label is then never matched.
                            if (cellValue.Contains(mItemName[mItemCount]))
                            {
                                dr = mItemDataTable.NewRow();
                                mItems[mItemCount] = new Item();
                                mItems[mItemCount].dr = dr;
                                mItems[mItemCount].row = row;
                                mItems[mItemCount].col = col;

                                dr["name"] = mItemName[mItemCount];
                                // Worked example: a label at column 0 merged over 2 columns moves
                                // col to 2. The value is read from column 2; if that cell spans 3
                                // columns, scanning resumes at column 5.
                                dr["value"] = mSheetTemplate.Rows[row].Columns[col].Value;
                                mItemDataTable.Rows.Add(dr);
                                mItemCount++;

                                // 去除合并单元格后格式变化
                                col += excelColumnsCount(mSheetTemplate.Rows[row].Columns[col].MergeArea);

                                // 超过条目数量退出循环
                                if (mItemCount >= mItemName.Length)
                                {
                                    // Returns as soon as all 15 labels are matched, without
                                    // scanning the rest of the sheet.
                                    return;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure part way through keeps the items matched so far.
                Log.Write("test load template fail: " + ex.Message, MsgType.Information);
            }
        }

        public void SetReportPath(String filePath)
        {
            // This is the data spreadsheet that generateReport reopens and writes report paths
            // into.
            mTestReportPath = filePath;
        }

        // 选择模板文件
        private void factoryTemplateSelect_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.InitialDirectory = mPrjPath;
            openFileDialog.Filter = "文件|*.xlsx";
            openFileDialog.RestoreDirectory = true;
            openFileDialog.FilterIndex = 1;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The wait dialog covers the template load, which can take a while for a large
                // workbook.
                WaitDlg waitDlg = new WaitDlg("加载模板...");
                waitDlg.Wait_Start(waitDlg);
                // The path box is read-only, so this dialog is the only shown way to change it.
                factoryTemplatePath.Text = openFileDialog.FileName;
                loadTemplate(factoryTemplatePath.Text);
                waitDlg.Wait_End();
            }
        }

        // 保存模板到文件
        private void factoryTemplateSave_Click(object sender, EventArgs e)
        {
            // The file is only checked for existence; the template saved is the one already held
            // in memory.
            if (!File.Exists(factoryTemplatePath.Text))
            {
                MessageBox.Show("模板不存在，请重新选择。");
                return;
            }

            WaitDlg waitDlg = new WaitDlg("保存模板...");
            waitDlg.Wait_Start(waitDlg);
            try
            {
                // Copies each edited grid value back into its recorded cell before the file is
                // written.
                for (int i = 0; i < mItemCount; i++)
                {
                    mSheetTemplate.Rows[mItems[i].row].Columns[mItems[i].col].Value = mItems[i].dr["value"].ToString();
                }
                mWorkbookTemplate.SaveToFile(factoryTemplatePath.Text);
                waitDlg.Wait_End();
                MessageBox.Show("保存成功。");
            }
            catch
            {
                // The failure message assumes the file is locked, but any exception lands here.
                waitDlg.Wait_End();
                MessageBox.Show("保存失败，请检查文件是否处于打开状态。");
            }
        }

        //生成报告
        private bool generateReport(String templatePath)
        {
            // Writes the grid values into the template and saves it. It then loads one copy per
            // test-data row, finds marker labels on the first copy's sheet and writes each row's
            // data into the same cell positions on its own copy. Selected copies are saved into a
            // "-Report" folder, and their paths are written into both the data table and the data
            // file. It returns false and logs if anything throws.
            bool result = false;
            Workbook[] workbook;
            Worksheet[] worksheet;
            DataRow dr;
            int i, j, posLeft;
            float fErrMax;
            WaitDlg waitDlg;

            waitDlg = new WaitDlg("生成报告...");
            waitDlg.Wait_Start(waitDlg);
            try
            {
                String date, subPath, subFile, reportPath;
                IWorkbook workbookName;
                ISheet worksheetName;
                IRow row;
                FileStream file;

                for (i = 0; i < mItemCount; i++)
                {
                    mSheetTemplate.Rows[mItems[i].row].Columns[mItems[i].col].Value = mItems[i].dr["value"].ToString();
                }
                // The template is saved first, so every copy loaded below includes the current
                // grid edits.
                mWorkbookTemplate.SaveToFile(templatePath);

                // A copy is made for every row, selected or not; the selection filter is applied
                // only when saving.
                workbook = new Workbook[mTestDataTable.Rows.Count];
                worksheet = new Worksheet[mTestDataTable.Rows.Count];
                for (i = 0; i < mTestDataTable.Rows.Count; i++)
                {
                    workbook[i] = new Workbook();
                    workbook[i].LoadFromFile(templatePath);
                    worksheet[i] = workbook[i].Worksheets[0];
                }

                // Marker positions come from copy 0 and are reused for every copy, since all
                // copies share one layout.
                for (i = 0; i < worksheet[0].Rows.Length; i++)
                {
                    for (int j1 = 0; j1 < worksheet[0].Columns.Length; )
                    {
                        string sEdit = worksheet[0].Rows[i].Columns[j1].Value;
                        // The column is moved past the label's merge block, so the data goes into
                        // the cell to its right.
                        if (sEdit.Contains("产品编号"))
                        {
                            //去除合并单元格后格式变化
                            j1 += excelColumnsCount(worksheet[0].Rows[i].Columns[j1].MergeArea);

                            for (j = 0; j < worksheet.Length; j++)
                            {
                                dr = mTestDataTable.Rows[j];
                                // The serial is prefixed with an apostrophe before being written.
                                worksheet[j].Rows[i].Columns[j1].Value = "'" + dr["deviceSN"].ToString();
                            }

                        }
                        else if (sEdit.Contains("工作量程"))
                        {
                            //去除合并单元格后格式变化
                            j1 += excelColumnsCount(worksheet[0].Rows[i].Columns[j1].MergeArea);

                            for (j = 0; j < worksheet.Length; j++)
                            {
                                dr = mTestDataTable.Rows[j];
                                // For example, LRV 0 and URV 100 give "'0~100KPa".
                                worksheet[j].Rows[i].Columns[j1].Value = "'" + dr["testLRV"].ToString()
                                    + "~" + dr["testURV"].ToString() + "KPa";
                            }

                        }
                        else if (sEdit.Contains("检测值"))
                        {
                            //去除合并单元格后格式变化
                            i += 2;
                            // The data grid starts two rows below the marker row. Each test point
                            // takes one row, and its seven values run rightward from the marker's
                            // column, with each step moving past a merge block.
                            posLeft = j1;
                            for (j = 0; j < worksheet.Length; j++)
                            {
                                dr = mTestDataTable.Rows[j];
                                j1 = posLeft;

                                fErrMax = 0;
                                for (int k = 0; k < PubData.FACTORY_TEST_POINT_NUM; k++)
                                {
                                    j1 = posLeft;
                                    // Data columns are named by point number, so point k reads
                                    // "P1", "A1" and so on through "diff1".
                                    worksheet[j].Rows[i + k].Columns[j1].Value = dr["P" + (k + 1)].ToString();

                                    j1 += excelColumnsCount(worksheet[j].Rows[i + k].Columns[j1].MergeArea);
                                    worksheet[j].Rows[i + k].Columns[j1].Value = dr["A" + (k + 1)].ToString();

                                    j1 += excelColumnsCount(worksheet[j].Rows[i + k].Columns[j1].MergeArea);
                                    worksheet[j].Rows[i + k].Columns[j1].Value = dr["U_A" + (k + 1)].ToString();

                                    j1 += excelColumnsCount(worksheet[j].Rows[i + k].Columns[j1].MergeArea);
                                    worksheet[j].Rows[i + k].Columns[j1].Value = dr["D_A" + (k + 1)].ToString();

                                    j1 += excelColumnsCount(worksheet[j].Rows[i + k].Columns[j1].MergeArea);
                                    worksheet[j].Rows[i + k].Columns[j1].Value = dr["err" + (k + 1)].ToString();

                                    j1 += excelColumnsCount(worksheet[j].Rows[i + k].Columns[j1].MergeArea);
                                    worksheet[j].Rows[i + k].Columns[j1].Value = dr["diff" + (k + 1)].ToString();

                                    j1 += excelColumnsCount(worksheet[j].Rows[i + k].Columns[j1].MergeArea);
                                    float fErr;
                                    float.TryParse(dr["err" + (k + 1)].ToString(), out fErr);
                                    // The seventh value is err divided by 16, to five decimals.
                                    // For example, err 0.08 gives "0.00500".
                                    worksheet[j].Rows[i + k].Columns[j1].Value = (fErr / 16d).ToString("F5");
                                    // 误差是用每个点的固定误差来计算的 -- 与上级讨论确定
                                    if (Math.Abs(fErr) > fErrMax)
                                    {
                                        fErrMax = Math.Abs(fErr);
                                    }

                                }

                                // 设置坐标刻度
                                if (worksheet[j].Charts.Count > 0)
                                {
                                    // The first chart's value axis is fixed at ±0.005, with major
                                    // and minor ticks every 0.0025.
                                    worksheet[j].Charts[0].PrimaryValueAxis.MinValue = -0.005;
                                    worksheet[j].Charts[0].PrimaryValueAxis.MaxValue = 0.005;
                                    worksheet[j].Charts[0].PrimaryValueAxis.MajorUnit = 0.0025;
                                    worksheet[j].Charts[0].PrimaryValueAxis.MinorUnit = 0.0025;
                                }
                            }
                        }
                        else if (sEdit.Contains("最大误差"))
                        {
                            //去除合并单元格后格式变化
                            j1 += excelColumnsCount(worksheet[0].Rows[i].Columns[j1].MergeArea);

                            for (j = 0; j < worksheet.Length; j++)
                            {
                                dr = mTestDataTable.Rows[j];
                                // Copies the row's maxErr text unchanged.
                                worksheet[j].Rows[i].Columns[j1].Value = dr["maxErr"].ToString();
                            }
                        }
                        else if (sEdit.Contains("最大回差"))
                        {
                            //去除合并单元格后格式变化
                            j1 += excelColumnsCount(worksheet[0].Rows[i].Columns[j1].MergeArea);

                            for (j = 0; j < worksheet.Length; j++)
                            {
                                dr = mTestDataTable.Rows[j];
                                worksheet[j].Rows[i].Columns[j1].Value = dr["maxDiff"].ToString();
                            }

                        }
                        else if (sEdit.Contains("检测日期"))
                        {
                            //去除合并单元格后格式变化
                            j1 += excelColumnsCount(worksheet[0].Rows[i].Columns[j1].MergeArea);
                            for (j = 0; j < worksheet.Length; j++)
                            {
                                dr = mTestDataTable.Rows[j];
                                // Every copy gets today's date in invariant yyyy-MM-dd form.
                                worksheet[j].Rows[i].Columns[j1].Value = DateTime.Now.ToString("yyyy-MM-dd",
                                     System.Globalization.DateTimeFormatInfo.InvariantInfo);
                            }
                        }
                        else
                        {
                            //去除合并单元格后格式变化
                            j1 += excelColumnsCount(worksheet[0].Rows[i].Columns[j1].MergeArea);
                        }
                    }
                }

                // 生成报告子目录
                date = DateTime.Now.ToString("yyyy-MM-dd", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                // Splits the data file path at its last backslash. For example, "dir\run.xlsx"
                // gives "dir\" and "run.xlsx".
                subPath = mTestReportPath.Substring(0, mTestReportPath.LastIndexOf("\\") + 1);
                subFile = mTestReportPath.Substring(mTestReportPath.LastIndexOf("\\") + 1);

                // 加载检测数据文件
                using (file = new FileStream(mTestReportPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    // The data file is read into memory and the stream is closed, so it can be
                    // overwritten further down.
                    workbookName = new XSSFWorkbook(file);
                }

                // 提取工作表
                worksheetName = workbookName.GetSheetAt(0);

                // 保存出厂报告
                for (i = 0; i < worksheet.Length; i++)
                {
                    // Sheet row i+1 matches table row i, because sheet row 0 is the header.
                    row = worksheetName.GetRow(i + 1);
                    dr = mTestDataTable.Rows[i];
                    // Only rows whose t_select text is exactly "True" get a report file.
                    if (dr["t_select"].ToString() != "True") // 没有验证的跳过
                    {
                        continue;
                    }

                    if (dr["deviceSN"].ToString() == "")
                    {
                        // Without a serial the file is named by the 1-based row number. For
                        // example, row index 2 gives "dir\run-Report\3.xlsx"; with serial S1 it
                        // would be "dir\run-Report\S1.xlsx".
                        reportPath = subPath + subFile.Substring(0, subFile.LastIndexOf("."))
                            + "-Report\\" + (i + 1) + ".xlsx";
                    }
                    else
                    {
                        reportPath = subPath + subFile.Substring(0, subFile.LastIndexOf("."))
                            + "-Report\\" + dr["deviceSN"].ToString() + ".xlsx";
                    }


                    // Creates the "-Report" folder if it is not there yet.
                    Directory.CreateDirectory(reportPath.Substring(0, reportPath.LastIndexOf("\\")));
                    dr["report"] = reportPath;
                    // The report path goes into the cell for the table's last column, so the
                    // "report" column is expected to be last.
                    row.Cells[mTestDataTable.Columns.Count - 1].SetCellValue(reportPath);

                    workbook[i].SaveToFile(reportPath);
                }

                // 将路径保存文件
                using (file = new FileStream(mTestReportPath, FileMode.Create))
                {
                    // The data file is rewritten with the report paths added.
                    workbookName.Write(file);
                }
                result = true;
            }
            catch (Exception ex)
            {
                result = false;
                Log.Write("generate report fail: " + ex.Message, MsgType.Information);
            }
            // The wait dialog is closed on both the success and failure paths.
            waitDlg.Wait_End();
            return result;
        }

        //生成出厂报告
        private void factoryTemplateGen_Click(object sender, EventArgs e)
        {
            DataRow dr;
            bool bNeedGen = false;

            // Three checks run before generating: there is data, at least one row is ready, and
            // the template file exists.
            if (mTestDataTable.Rows.Count <= 0)
            {
                MessageBox.Show("没有测试数据需要生成报告。");
                return;
            }

            for (int i = 0; i < mTestDataTable.Rows.Count; i++)
            {
                dr = mTestDataTable.Rows[i];
                if (dr["t_select"].ToString() != "True") // 没有验证的跳过
                {
                    continue;
                }
                // A selected row counts as ready only when both maxErr and maxDiff are filled in.
                if (dr["maxErr"].ToString() != "" && dr["maxDiff"].ToString() != "")
                {
                    // 只要有一条要检测，就继续检测
                    bNeedGen = true;
                }
            }
            // 如果没有综合数据，就直接返回
            if (!bNeedGen)
            {
                MessageBox.Show("没有需要生成报告的项目，或测试未完成。");
                return;
            }

            if (!File.Exists(factoryTemplatePath.Text))
            {
                MessageBox.Show("请先选择报告模板。");
                return;
            }

            // The button is disabled while the report runs, so it cannot be started twice.
            factoryTemplateGen.Enabled = false;
            if (generateReport(factoryTemplatePath.Text))
            {
                MessageBox.Show("出厂报告已生成。");
            }
            else
            {
                MessageBox.Show("生成报告失败。");
            }
            factoryTemplateGen.Enabled = true;
        }

        // 加载数据报告文档
        private void LoadTestReport(String filePath)
        {
            // Replaces the shared test-data table with the first sheet of the chosen file and
            // remembers that file as the report path.
            IWorkbook workbook;
            ISheet worksheet;
            IRow row;
            DataRow dr;

            WaitDlg waitDlg;

            waitDlg = new WaitDlg("加载数据...");
            waitDlg.Wait_Start(waitDlg);
            try
            {
                // 加载检测数据文件
                using (FileStream file = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    workbook = new XSSFWorkbook(file);
                }

                // Existing rows are cleared before reading, so a failure part way through leaves a
                // partly filled table.
                mTestDataTable.Rows.Clear();
                // 提取工作表
                worksheet = workbook.GetSheetAt(0);
                // Row 0 is treated as the header and skipped.
                for (int i = 1; i <= worksheet.LastRowNum; i++)
                {
                    dr = mTestDataTable.NewRow();
                    row = worksheet.GetRow(i);
                    for (int j = 0; j < (int)(row.LastCellNum); j++)
                    {
                        // Cells are copied by position as text into column j. The sheet's columns
                        // must line up with the table's columns.
                        dr[j] = row.GetCell(j).ToString();
                    }
                    mTestDataTable.Rows.Add(dr);
                }
                // From now on, generateReport writes report paths back into this file.
                mTestReportPath = filePath;
                waitDlg.Wait_End();
            }
            catch (Exception ex)
            {
                waitDlg.Wait_End();
                MessageBox.Show("加载数据异常：" + ex.ToString());
            }
        }

        private void factoryTemplateLoad_Click(object sender, EventArgs e)
        {
            // The dialog opens in the project folder, the same as the template picker.
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.InitialDirectory = mPrjPath;
            openFileDialog.Filter = "文件|*.xlsx";
            openFileDialog.RestoreDirectory = true;
            openFileDialog.FilterIndex = 1;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                LoadTestReport(openFileDialog.FileName);
            }
        }

        private void factoryTemplatePrint_Click(object sender, EventArgs e)
        {
            DataRow dr;
            // Opens one print dialog, then prints the saved report for every table row using those
            // settings. The selection flag is not checked here; rows whose report file is missing
            // are reported and skipped.
            PrintDialog dialog = new PrintDialog();
            dialog.AllowPrintToFile = true;
            dialog.AllowCurrentPage = true;
            dialog.AllowSomePages = true;
            dialog.AllowSelection = true;
            dialog.PrinterSettings.Duplex = System.Drawing.Printing.Duplex.Simplex;          //单双面打印。也可以设置为Horizontal/Verical
            // The dialog starts with pages 0 to 1 preset and the SomePages range selected.
            dialog.PrinterSettings.FromPage = 0;     //起始页码
            dialog.PrinterSettings.ToPage = 1;       //终止页码
            dialog.PrinterSettings.PrintRange = System.Drawing.Printing.PrintRange.SomePages; //打印模式，此处为打印部分页码
            dialog.PrinterSettings.Copies = 1;        // 打印份数

            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            WaitDlg waitDlg;

            waitDlg = new WaitDlg("启动打印...");
            waitDlg.Wait_Start(waitDlg);

            Workbook workBook = new Workbook();
            // The wait box goes when a report fails to load or print, too.
            try
            {
                // One Workbook object is reused, with each report loaded into it in turn.
                for (int i = 0; i < mTestDataTable.Rows.Count; i++)
                {
                    waitDlg.Wait_UpdateTitle("打印" + (i + 1).ToString() + "/" + mTestDataTable.Rows.Count.ToString());
                    dr = mTestDataTable.Rows[i];
                    // Rows with no "report" value also fail this check and are reported and
                    // skipped.
                    if (!File.Exists(dr["report"].ToString()))
                    {
                        MessageBox.Show("文件[" + dr["report"].ToString() + "]不存在。");
                        continue;
                    }

                    workBook.LoadFromFile(dr["report"].ToString());
                    //Sheet
                    Worksheet worksheet = workBook.Worksheets[0];
                    //设置打印格式
                    worksheet.PageSetup.FitToPagesWide = 1;
                    // Each report is scaled to fit a single page in both width and height.
                    worksheet.PageSetup.FitToPagesTall = 1;
                    worksheet.PageSetup.TopMargin = 0.5;
                    worksheet.PageSetup.BottomMargin = 1;
                    worksheet.PageSetup.LeftMargin = 0;
                    worksheet.PageSetup.RightMargin = 0.6;

                    // Sheet设置打印对象为PrintDialog
                    workBook.PrintDialog = dialog;
                    //使用printController 属性设置其值为StandardPrintController，StandardPrintController 指定在打印一个文档时不向用户显示任何用户界面
                    workBook.PrintDocument.PrintController = new System.Drawing.Printing.StandardPrintController();
                    //调用Sheet.PrintDocument.Print()方法打印Excel表
                    workBook.PrintDocument.Print();
                    // Copies the printer name from the dialog's document settings into the
                    // dialog's own settings before the next file prints.
                    dialog.PrinterSettings.PrinterName = dialog.Document.PrinterSettings.PrinterName;
                }
            }
            finally
            {
                waitDlg.Wait_End();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Standard designer cleanup; components holds designer-created components, if there
            // are any.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds two pages: test options, with range, test-point, mA, check-box and accuracy
        /// controls, and the report template page, with the template grid and buttons. It also
        /// wires the range and P1–P5 TextChanged events, the button clicks and the form's Resize
        /// event. The mA boxes have no handler, the PV zero box is hidden and the pressure-test box
        /// starts checked. The accuracy list is read-only, with eight values from 0.2 to 1.0 %FS.
        /// In the grid, the name column is read-only and the value column can be edited.
        /// </summary>
        private void InitializeComponent()
        {
            this.factoryPanel = new System.Windows.Forms.Panel();
            this.factoryTabpage = new DevExpress.XtraBars.Navigation.TabPane();
            this.tabNavigationPage2 = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.label16 = new System.Windows.Forms.Label();
            this.factoryDeviation = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.factoryNewLRV = new System.Windows.Forms.TextBox();
            this.factoryNewURV = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.factoryReRange = new System.Windows.Forms.CheckBox();
            this.label33 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.factoryTestA5 = new System.Windows.Forms.TextBox();
            this.factoryTestA4 = new System.Windows.Forms.TextBox();
            this.factoryTestA3 = new System.Windows.Forms.TextBox();
            this.factoryTestA2 = new System.Windows.Forms.TextBox();
            this.factoryTestA1 = new System.Windows.Forms.TextBox();
            this.factoryPressTest = new System.Windows.Forms.CheckBox();
            this.factoryPVzero = new System.Windows.Forms.CheckBox();
            this.factoryTestP5 = new System.Windows.Forms.TextBox();
            this.factoryTestP4 = new System.Windows.Forms.TextBox();
            this.factoryTestP3 = new System.Windows.Forms.TextBox();
            this.factoryTestP2 = new System.Windows.Forms.TextBox();
            this.factoryTestP1 = new System.Windows.Forms.TextBox();
            this.tabNavigationPage3 = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.factoryTemplatePrint = new DevExpress.XtraEditors.SimpleButton();
            this.factoryTemplateLoad = new DevExpress.XtraEditors.SimpleButton();
            this.factoryTemplateGen = new DevExpress.XtraEditors.SimpleButton();
            this.factoryTemplateSave = new DevExpress.XtraEditors.SimpleButton();
            this.factoryTemplateSelect = new DevExpress.XtraEditors.SimpleButton();
            this.factoryTemplatePath = new System.Windows.Forms.TextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.factoryTemplateItem = new System.Windows.Forms.DataGridView();
            this.name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.factoryTitle = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.factoryPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.factoryTabpage)).BeginInit();
            this.factoryTabpage.SuspendLayout();
            this.tabNavigationPage2.SuspendLayout();
            this.tabNavigationPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.factoryTemplateItem)).BeginInit();
            this.SuspendLayout();
            // 
            // factoryPanel
            // 
            this.factoryPanel.AutoScroll = true;
            this.factoryPanel.Controls.Add(this.factoryTabpage);
            this.factoryPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.factoryPanel.Location = new System.Drawing.Point(0, 22);
            this.factoryPanel.Name = "factoryPanel";
            this.factoryPanel.Size = new System.Drawing.Size(859, 314);
            this.factoryPanel.TabIndex = 15;
            // 
            // factoryTabpage
            // 
            this.factoryTabpage.AllowResize = false;
            this.factoryTabpage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.factoryTabpage.Controls.Add(this.tabNavigationPage2);
            this.factoryTabpage.Controls.Add(this.tabNavigationPage3);
            this.factoryTabpage.Location = new System.Drawing.Point(7, 3);
            this.factoryTabpage.Name = "factoryTabpage";
            this.factoryTabpage.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.tabNavigationPage2,
            this.tabNavigationPage3});
            this.factoryTabpage.RegularSize = new System.Drawing.Size(844, 308);
            this.factoryTabpage.SelectedPage = this.tabNavigationPage2;
            this.factoryTabpage.Size = new System.Drawing.Size(844, 308);
            this.factoryTabpage.TabIndex = 12;
            // 
            // tabNavigationPage2
            // 
            this.tabNavigationPage2.Caption = "测试选项";
            this.tabNavigationPage2.Controls.Add(this.label1);
            this.tabNavigationPage2.Controls.Add(this.label16);
            this.tabNavigationPage2.Controls.Add(this.factoryDeviation);
            this.tabNavigationPage2.Controls.Add(this.label7);
            this.tabNavigationPage2.Controls.Add(this.label8);
            this.tabNavigationPage2.Controls.Add(this.factoryNewLRV);
            this.tabNavigationPage2.Controls.Add(this.factoryNewURV);
            this.tabNavigationPage2.Controls.Add(this.label9);
            this.tabNavigationPage2.Controls.Add(this.label10);
            this.tabNavigationPage2.Controls.Add(this.factoryReRange);
            this.tabNavigationPage2.Controls.Add(this.label33);
            this.tabNavigationPage2.Controls.Add(this.label32);
            this.tabNavigationPage2.Controls.Add(this.factoryTestA5);
            this.tabNavigationPage2.Controls.Add(this.factoryTestA4);
            this.tabNavigationPage2.Controls.Add(this.factoryTestA3);
            this.tabNavigationPage2.Controls.Add(this.factoryTestA2);
            this.tabNavigationPage2.Controls.Add(this.factoryTestA1);
            this.tabNavigationPage2.Controls.Add(this.factoryPressTest);
            this.tabNavigationPage2.Controls.Add(this.factoryPVzero);
            this.tabNavigationPage2.Controls.Add(this.factoryTestP5);
            this.tabNavigationPage2.Controls.Add(this.factoryTestP4);
            this.tabNavigationPage2.Controls.Add(this.factoryTestP3);
            this.tabNavigationPage2.Controls.Add(this.factoryTestP2);
            this.tabNavigationPage2.Controls.Add(this.factoryTestP1);
            this.tabNavigationPage2.Name = "tabNavigationPage2";
            this.tabNavigationPage2.Size = new System.Drawing.Size(826, 262);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(616, 142);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(67, 14);
            this.label16.TabIndex = 296;
            this.label16.Text = "精度要求：";
            // 
            // factoryDeviation
            // 
            this.factoryDeviation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.factoryDeviation.FormattingEnabled = true;
            this.factoryDeviation.Items.AddRange(new object[] {
            "0.2",
            "0.3",
            "0.4",
            "0.5",
            "0.6",
            "0.7",
            "0.8",
            "1.0"});
            this.factoryDeviation.Location = new System.Drawing.Point(687, 138);
            this.factoryDeviation.Name = "factoryDeviation";
            this.factoryDeviation.Size = new System.Drawing.Size(61, 22);
            this.factoryDeviation.TabIndex = 295;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(324, 66);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(26, 14);
            this.label7.TabIndex = 294;
            this.label7.Text = "kPa";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(324, 31);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(26, 14);
            this.label8.TabIndex = 293;
            this.label8.Text = "kPa";
            // 
            // factoryNewLRV
            // 
            this.factoryNewLRV.Location = new System.Drawing.Point(241, 27);
            this.factoryNewLRV.Name = "factoryNewLRV";
            this.factoryNewLRV.Size = new System.Drawing.Size(79, 22);
            this.factoryNewLRV.TabIndex = 292;
            this.factoryNewLRV.TextChanged += new System.EventHandler(this.factoryNewLRV_TextChanged);
            // 
            // factoryNewURV
            // 
            this.factoryNewURV.Location = new System.Drawing.Point(241, 62);
            this.factoryNewURV.Name = "factoryNewURV";
            this.factoryNewURV.Size = new System.Drawing.Size(79, 22);
            this.factoryNewURV.TabIndex = 291;
            this.factoryNewURV.TextChanged += new System.EventHandler(this.factoryNewURV_TextChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(169, 66);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(67, 14);
            this.label9.TabIndex = 290;
            this.label9.Text = "量程上限：";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(169, 31);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(67, 14);
            this.label10.TabIndex = 289;
            this.label10.Text = "量程下限：";
            // 
            // factoryReRange
            // 
            this.factoryReRange.AutoSize = true;
            this.factoryReRange.Location = new System.Drawing.Point(175, 201);
            this.factoryReRange.Name = "factoryReRange";
            this.factoryReRange.Size = new System.Drawing.Size(216, 18);
            this.factoryReRange.TabIndex = 288;
            this.factoryReRange.Text = "量程迁移(按上面输入量程重新设定)";
            this.factoryReRange.UseVisualStyleBackColor = true;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(562, 114);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(25, 14);
            this.label33.TabIndex = 281;
            this.label33.Text = "mA";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(562, 142);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(26, 14);
            this.label32.TabIndex = 280;
            this.label32.Text = "kPa";
            // 
            // factoryTestA5
            // 
            this.factoryTestA5.Location = new System.Drawing.Point(484, 110);
            this.factoryTestA5.Name = "factoryTestA5";
            this.factoryTestA5.Size = new System.Drawing.Size(72, 22);
            this.factoryTestA5.TabIndex = 279;
            // 
            // factoryTestA4
            // 
            this.factoryTestA4.Location = new System.Drawing.Point(406, 110);
            this.factoryTestA4.Name = "factoryTestA4";
            this.factoryTestA4.Size = new System.Drawing.Size(72, 22);
            this.factoryTestA4.TabIndex = 278;
            // 
            // factoryTestA3
            // 
            this.factoryTestA3.Location = new System.Drawing.Point(328, 110);
            this.factoryTestA3.Name = "factoryTestA3";
            this.factoryTestA3.Size = new System.Drawing.Size(72, 22);
            this.factoryTestA3.TabIndex = 277;
            // 
            // factoryTestA2
            // 
            this.factoryTestA2.Location = new System.Drawing.Point(250, 110);
            this.factoryTestA2.Name = "factoryTestA2";
            this.factoryTestA2.Size = new System.Drawing.Size(72, 22);
            this.factoryTestA2.TabIndex = 276;
            // 
            // factoryTestA1
            // 
            this.factoryTestA1.Location = new System.Drawing.Point(172, 110);
            this.factoryTestA1.Name = "factoryTestA1";
            this.factoryTestA1.Size = new System.Drawing.Size(72, 22);
            this.factoryTestA1.TabIndex = 275;
            // 
            // factoryPressTest
            // 
            this.factoryPressTest.AutoSize = true;
            this.factoryPressTest.Checked = true;
            this.factoryPressTest.CheckState = System.Windows.Forms.CheckState.Checked;
            this.factoryPressTest.Location = new System.Drawing.Point(404, 201);
            this.factoryPressTest.Name = "factoryPressTest";
            this.factoryPressTest.Size = new System.Drawing.Size(74, 18);
            this.factoryPressTest.TabIndex = 274;
            this.factoryPressTest.Text = "压力测试";
            this.factoryPressTest.UseVisualStyleBackColor = true;
            // 
            // factoryPVzero
            // 
            this.factoryPVzero.AutoSize = true;
            this.factoryPVzero.Location = new System.Drawing.Point(687, 214);
            this.factoryPVzero.Name = "factoryPVzero";
            this.factoryPVzero.Size = new System.Drawing.Size(65, 18);
            this.factoryPVzero.TabIndex = 251;
            this.factoryPVzero.Text = "PV调零";
            this.factoryPVzero.UseVisualStyleBackColor = true;
            this.factoryPVzero.Visible = false;
            // 
            // factoryTestP5
            // 
            this.factoryTestP5.Location = new System.Drawing.Point(484, 138);
            this.factoryTestP5.Name = "factoryTestP5";
            this.factoryTestP5.Size = new System.Drawing.Size(72, 22);
            this.factoryTestP5.TabIndex = 246;
            this.factoryTestP5.TextChanged += new System.EventHandler(this.factoryTestP_TextChanged);
            // 
            // factoryTestP4
            // 
            this.factoryTestP4.Location = new System.Drawing.Point(406, 138);
            this.factoryTestP4.Name = "factoryTestP4";
            this.factoryTestP4.Size = new System.Drawing.Size(72, 22);
            this.factoryTestP4.TabIndex = 245;
            this.factoryTestP4.TextChanged += new System.EventHandler(this.factoryTestP_TextChanged);
            // 
            // factoryTestP3
            // 
            this.factoryTestP3.Location = new System.Drawing.Point(328, 138);
            this.factoryTestP3.Name = "factoryTestP3";
            this.factoryTestP3.Size = new System.Drawing.Size(72, 22);
            this.factoryTestP3.TabIndex = 244;
            this.factoryTestP3.TextChanged += new System.EventHandler(this.factoryTestP_TextChanged);
            // 
            // factoryTestP2
            // 
            this.factoryTestP2.Location = new System.Drawing.Point(250, 138);
            this.factoryTestP2.Name = "factoryTestP2";
            this.factoryTestP2.Size = new System.Drawing.Size(72, 22);
            this.factoryTestP2.TabIndex = 243;
            this.factoryTestP2.TextChanged += new System.EventHandler(this.factoryTestP_TextChanged);
            // 
            // factoryTestP1
            // 
            this.factoryTestP1.Location = new System.Drawing.Point(172, 138);
            this.factoryTestP1.Name = "factoryTestP1";
            this.factoryTestP1.Size = new System.Drawing.Size(72, 22);
            this.factoryTestP1.TabIndex = 242;
            this.factoryTestP1.TextChanged += new System.EventHandler(this.factoryTestP_TextChanged);
            // 
            // tabNavigationPage3
            // 
            this.tabNavigationPage3.Caption = "报告模板";
            this.tabNavigationPage3.Controls.Add(this.factoryTemplatePrint);
            this.tabNavigationPage3.Controls.Add(this.factoryTemplateLoad);
            this.tabNavigationPage3.Controls.Add(this.factoryTemplateGen);
            this.tabNavigationPage3.Controls.Add(this.factoryTemplateSave);
            this.tabNavigationPage3.Controls.Add(this.factoryTemplateSelect);
            this.tabNavigationPage3.Controls.Add(this.factoryTemplatePath);
            this.tabNavigationPage3.Controls.Add(this.label27);
            this.tabNavigationPage3.Controls.Add(this.factoryTemplateItem);
            this.tabNavigationPage3.Name = "tabNavigationPage3";
            this.tabNavigationPage3.Size = new System.Drawing.Size(826, 262);
            // 
            // factoryTemplatePrint
            // 
            this.factoryTemplatePrint.Location = new System.Drawing.Point(713, 156);
            this.factoryTemplatePrint.Name = "factoryTemplatePrint";
            this.factoryTemplatePrint.Size = new System.Drawing.Size(76, 33);
            this.factoryTemplatePrint.TabIndex = 239;
            this.factoryTemplatePrint.TabStop = false;
            this.factoryTemplatePrint.Text = "打印报告";
            this.factoryTemplatePrint.Click += new System.EventHandler(this.factoryTemplatePrint_Click);
            // 
            // factoryTemplateLoad
            // 
            this.factoryTemplateLoad.Location = new System.Drawing.Point(452, 156);
            this.factoryTemplateLoad.Name = "factoryTemplateLoad";
            this.factoryTemplateLoad.Size = new System.Drawing.Size(76, 33);
            this.factoryTemplateLoad.TabIndex = 238;
            this.factoryTemplateLoad.TabStop = false;
            this.factoryTemplateLoad.Text = "加载数据";
            this.factoryTemplateLoad.Click += new System.EventHandler(this.factoryTemplateLoad_Click);
            // 
            // factoryTemplateGen
            // 
            this.factoryTemplateGen.Location = new System.Drawing.Point(584, 156);
            this.factoryTemplateGen.Name = "factoryTemplateGen";
            this.factoryTemplateGen.Size = new System.Drawing.Size(76, 33);
            this.factoryTemplateGen.TabIndex = 237;
            this.factoryTemplateGen.TabStop = false;
            this.factoryTemplateGen.Text = "生成报告";
            this.factoryTemplateGen.Click += new System.EventHandler(this.factoryTemplateGen_Click);
            // 
            // factoryTemplateSave
            // 
            this.factoryTemplateSave.Location = new System.Drawing.Point(584, 75);
            this.factoryTemplateSave.Name = "factoryTemplateSave";
            this.factoryTemplateSave.Size = new System.Drawing.Size(76, 33);
            this.factoryTemplateSave.TabIndex = 236;
            this.factoryTemplateSave.TabStop = false;
            this.factoryTemplateSave.Text = "保存模板";
            this.factoryTemplateSave.Click += new System.EventHandler(this.factoryTemplateSave_Click);
            // 
            // factoryTemplateSelect
            // 
            this.factoryTemplateSelect.Location = new System.Drawing.Point(776, 27);
            this.factoryTemplateSelect.Name = "factoryTemplateSelect";
            this.factoryTemplateSelect.Size = new System.Drawing.Size(44, 24);
            this.factoryTemplateSelect.TabIndex = 235;
            this.factoryTemplateSelect.TabStop = false;
            this.factoryTemplateSelect.Text = "...";
            this.factoryTemplateSelect.Click += new System.EventHandler(this.factoryTemplateSelect_Click);
            // 
            // factoryTemplatePath
            // 
            this.factoryTemplatePath.Location = new System.Drawing.Point(452, 28);
            this.factoryTemplatePath.Name = "factoryTemplatePath";
            this.factoryTemplatePath.ReadOnly = true;
            this.factoryTemplatePath.Size = new System.Drawing.Size(317, 22);
            this.factoryTemplatePath.TabIndex = 234;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(407, 32);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(43, 14);
            this.label27.TabIndex = 233;
            this.label27.Text = "模板：";
            // 
            // factoryTemplateItem
            // 
            this.factoryTemplateItem.AllowUserToAddRows = false;
            this.factoryTemplateItem.AllowUserToDeleteRows = false;
            this.factoryTemplateItem.AllowUserToResizeRows = false;
            this.factoryTemplateItem.BackgroundColor = System.Drawing.Color.White;
            this.factoryTemplateItem.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.factoryTemplateItem.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.factoryTemplateItem.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.name,
            this.value});
            this.factoryTemplateItem.Dock = System.Windows.Forms.DockStyle.Left;
            this.factoryTemplateItem.GridColor = System.Drawing.SystemColors.ActiveCaption;
            this.factoryTemplateItem.Location = new System.Drawing.Point(0, 0);
            this.factoryTemplateItem.MultiSelect = false;
            this.factoryTemplateItem.Name = "factoryTemplateItem";
            this.factoryTemplateItem.RowHeadersVisible = false;
            this.factoryTemplateItem.RowHeadersWidth = 50;
            this.factoryTemplateItem.RowTemplate.Height = 23;
            this.factoryTemplateItem.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.factoryTemplateItem.Size = new System.Drawing.Size(401, 262);
            this.factoryTemplateItem.TabIndex = 193;
            this.factoryTemplateItem.TabStop = false;
            // 
            // name
            // 
            this.name.DataPropertyName = "name";
            this.name.HeaderText = "";
            this.name.Name = "name";
            this.name.ReadOnly = true;
            this.name.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.name.Width = 120;
            // 
            // value
            // 
            this.value.DataPropertyName = "value";
            this.value.HeaderText = "点击单元格编辑";
            this.value.Name = "value";
            this.value.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.value.Width = 250;
            // 
            // factoryTitle
            // 
            this.factoryTitle.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.factoryTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.factoryTitle.Location = new System.Drawing.Point(0, 0);
            this.factoryTitle.Name = "factoryTitle";
            this.factoryTitle.Size = new System.Drawing.Size(859, 22);
            this.factoryTitle.TabIndex = 14;
            this.factoryTitle.Text = "出厂配置";
            this.factoryTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(751, 142);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 14);
            this.label1.TabIndex = 297;
            this.label1.Text = "%FS";
            // 
            // FactoryTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(859, 336);
            this.Controls.Add(this.factoryPanel);
            this.Controls.Add(this.factoryTitle);
            this.Name = "FactoryTest";
            this.Text = "出厂配置";
            this.Resize += new System.EventHandler(this.FactoryTest_Resize);
            this.factoryPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.factoryTabpage)).EndInit();
            this.factoryTabpage.ResumeLayout(false);
            this.tabNavigationPage2.ResumeLayout(false);
            this.tabNavigationPage2.PerformLayout();
            this.tabNavigationPage3.ResumeLayout(false);
            this.tabNavigationPage3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.factoryTemplateItem)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
