/*
 * Lists, creates, opens and deletes projects kept as rows of the "项目" sheet in projects.xlsx, each
 * with a folder of the same name under the startup directory. The workbook is loaded once into
 * mIWorkbook, changed in memory and written back whole after each create or delete, while
 * mProjects mirrors sheet rows 1 onward for the grid. InitializeComponent must run before
 * projectInit, which needs the grid and text boxes. Callers read bSelected and the mCurPrj fields
 * after the form closes.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraEditors;
using NPOI.XSSF.UserModel;

namespace QuanoDex
{
    // 项目
    public class Project : XtraForm
    {
        private DataTable mProjects;
		/// <summary>
		/// Project folders are built from this directory plus the project name, so the name is also
		/// a folder name.
		/// </summary>
		private static string mRunDir = Application.StartupPath + "\\";
        /// <summary>
        /// Opened as given, so it resolves against the process's current directory, not mRunDir.
        /// </summary>
        private static string mFileName = "projects.xlsx";
        /// <summary>
        /// Kept in memory between saves, and written back in full on each change.
        /// </summary>
        private NPOI.SS.UserModel.IWorkbook mIWorkbook;

        private DataGridView projectList;
        private SimpleButton btnCreate;
        private SimpleButton btnOpen;
        private SimpleButton btnDelete;
        private Label label1;
        private Label label2;
        private TextBox prjName;
        private TextBox prjDesc;
        private SimpleButton btnPath;
        private Panel panel1;
        private DataGridViewTextBoxColumn name;
        private DataGridViewTextBoxColumn path;
        private DataGridViewTextBoxColumn createTime;

        /// <summary>
        /// Read by the caller after closing; together with the three strings below it names the
        /// project to use.
        /// </summary>
        public bool bSelected = false;
        public string mCurPrjName = "";
        public string mCurPrjDesc = "";
        public string mCurPrjPath = "";

        private System.ComponentModel.IContainer components = null;

        public Project()
        {
            InitializeComponent();
            projectInit();
        }

        /// <summary>
        /// Sets bSelected on every close, including the window's close box, so the caller then gets
        /// whichever project was last made current.
        /// </summary>
        private void Project_FormClosing(object sender, FormClosingEventArgs e)
        {
            bSelected = true;
            e.Cancel = false;
        }

        // 列表初始化
        private void projectInit()
        {
            this.mProjects = new DataTable();
            // These column names must match the grid columns' DataPropertyName values in
            // InitializeComponent for the binding to fill them.
            this.mProjects.Columns.Add("项目名称", System.Type.GetType("System.String"));
            this.mProjects.Columns.Add("描述", System.Type.GetType("System.String"));
            this.mProjects.Columns.Add("创建时间", System.Type.GetType("System.String"));
            this.projectList.DataSource = this.mProjects;

            if (File.Exists(mFileName))
            {
                // The stream is closed after loading; later writes use the in-memory workbook.
                using (FileStream fsRead = new FileStream(mFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    this.mIWorkbook = new NPOI.XSSF.UserModel.XSSFWorkbook(fsRead);
                }
            }
            else
            {
                // 新建文件
                this.mIWorkbook = new NPOI.XSSF.UserModel.XSSFWorkbook();
                // Row 0 holds headings, so project data always starts at sheet row 1.
                NPOI.SS.UserModel.ISheet sheet = this.mIWorkbook.CreateSheet("项目");
                NPOI.SS.UserModel.IRow row1 = sheet.CreateRow(0);
                row1.CreateCell(0).SetCellValue("项目名称");
                row1.CreateCell(1).SetCellValue("描述");
                row1.CreateCell(2).SetCellValue("创建时间");
                using (FileStream fsWrite = new FileStream(mFileName, FileMode.Create))
                {
                    mIWorkbook.Write(fsWrite);
                }
            }

            NPOI.SS.UserModel.ISheet sheet2 = this.mIWorkbook.GetSheet("项目");
            // Only the heading row is present, so a default project is created, which also creates
            // its folder.
            if (sheet2.LastRowNum < 1)
            {
                mCurPrjName = "默认";
                mCurPrjDesc = "";
                CreateProject(prjDesc.Text, mCurPrjName);
            }
            else
            {
                // With projects present, the first sheet row becomes current until the user picks
                // another.
                NPOI.SS.UserModel.IRow row2 = sheet2.GetRow(1);
                mCurPrjName = row2.GetCell(0).ToString();
                mCurPrjDesc = row2.GetCell(1).ToString();
            }

            // 列项目
            this.mProjects.Rows.Clear(); // 清空表格内容
            // The table is cleared and rebuilt from the sheet, so a default row that CreateProject
            // has just added is not listed twice.
            for (int i = 1; i <= sheet2.LastRowNum; ++i)
            {
                DataRow dr = this.mProjects.NewRow();

                NPOI.SS.UserModel.IRow row = sheet2.GetRow(i);
                dr[0] = row.GetCell(0).ToString();
                dr[1] = row.GetCell(1).ToString();
                dr[2] = row.GetCell(2).ToString();

                this.mProjects.Rows.Add(dr);
            }

            // Example: with a startup directory C:\app and project 默认, this gives C:\app\默认\.
            mCurPrjPath = mRunDir + this.mCurPrjName + "\\";
        }

        // 创建新的项目, 成功返回true
        private bool CreateProject(String desc, String name)
        {
            bool result = false;

            NPOI.SS.UserModel.ISheet sheet = null;
            NPOI.SS.UserModel.IRow row = null;
            // Stored as text in the local time format, not as a date cell.
            DateTime currentTime = DateTime.Now.ToLocalTime();
            // A name already in the list is refused: two entries would share one folder.
            foreach (DataRow listed in this.mProjects.Rows)
            {
                // The check is against the in-memory table, which mirrors the sheet.
                if (listed[0].ToString() == name)
                    return false;
            }
            try
            {
                sheet = this.mIWorkbook.GetSheet("项目");
                // With only the heading row, LastRowNum is 0, so the first project goes to row 1.
                row = sheet.CreateRow(sheet.LastRowNum + 1);
                row.CreateCell(0).SetCellValue(name);
                row.CreateCell(1).SetCellValue(desc);
                row.CreateCell(2).SetCellValue(currentTime.ToString());

                // FileMode.Create truncates the file before the whole workbook is written.
                using (FileStream fsWrite = new FileStream(mFileName, FileMode.Create))
                {
                    mIWorkbook.Write(fsWrite);
                }

                DataRow dr = this.mProjects.NewRow();
                dr[0] = name;
                dr[1] = desc;
                dr[2] = currentTime.ToString();
                this.mProjects.Rows.Add(dr);

                // A folder that already exists is kept as it is, and no templates are copied into
                // it.
                if (!Directory.Exists(mRunDir + name))
                {
                    Directory.CreateDirectory(mRunDir + name);

                    // 新建项目时自动复制一份默认值过去
                    FileInfo fi = new FileInfo(mRunDir + "默认\\device_param.xlsx");
                    // Each template from the 默认 folder is copied only if it exists, and with
                    // overwrite false.
                    if (fi.Exists)
                        fi.CopyTo(mRunDir + name + "\\device_param.xlsx", false);
                    fi = new FileInfo(mRunDir + "默认\\calib_param.xlsx");
                    if (fi.Exists)
                        fi.CopyTo(mRunDir + name + "\\calib_param.xlsx", false);
                    fi = new FileInfo(mRunDir + "默认\\factory_test_param.xlsx");
                    if (fi.Exists)
                        fi.CopyTo(mRunDir + name + "\\factory_test_param.xlsx", false);
                    fi = new FileInfo(mRunDir + "默认\\report_template.xlsx");
                    if (fi.Exists)
                        fi.CopyTo(mRunDir + name + "\\report_template.xlsx", false);
                }

                result = true;
            }
            catch
            {
                // The failed project leaves neither the sheet nor the list.
                if (row != null)
                    sheet.RemoveRow(row);
                // Counts down so that RemoveAt does not shift a row that is still to be checked.
                for (int i = this.mProjects.Rows.Count - 1; i >= 0; i--)
                {
                    if (this.mProjects.Rows[i][0].ToString() == name)
                        this.mProjects.Rows.RemoveAt(i);
                }
                result = false;
            }

            return result;
        }

        // 创建项目
        private void btnCreate_Click(object sender, EventArgs e)
        {
            // Only the empty string is refused; a name of spaces passes on to CreateProject.
            if (this.prjName.Text == "")
            {
                MessageBox.Show("[项目名称]不能为空.", "提示");
                return;
            }
            if (!CreateProject(this.prjDesc.Text, this.prjName.Text))
            {
                MessageBox.Show("创建失败, 请检查项目名称是否重复.", "提示");
            }

            // Both fields are cleared whether creation succeeded or not.
            this.prjName.Text = "";
            this.prjDesc.Text = "";
        }

        // 打开项目
        private void btnOpen_Click(object sender, EventArgs e)
        {
            // The values come from CurrentRow, which MultiSelect off and full-row selection keep
            // on the selected row.
            if (projectList.SelectedRows.Count > 0)
            {
                mCurPrjName = projectList.CurrentRow.Cells[0].Value.ToString();
                mCurPrjDesc = projectList.CurrentRow.Cells[1].Value.ToString();
                mCurPrjPath = mRunDir + mCurPrjName + "\\";
                bSelected = true;
                this.Close();
            }
        }

        // 删除项目
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (projectList.CurrentRow == null)
                return;

            // 项目总数大于1
            if (this.mProjects.Rows.Count == 1)
            {
                // At least one project must remain, since the form falls back to the first table
                // row.
                MessageBox.Show("最后一个项目, 不能删除.", "提示");
                return;
            }
            
            string prjName = projectList.CurrentRow.Cells[0].Value.ToString();
            // The name is taken before anything is removed, because it is needed later for the
            // folder and the current-project check.
            if (DialogResult.Yes != MessageBox.Show("确定删除项目【" + prjName + "】吗？(注：删除项目时将一起删除该项目下的所有文件)",
                "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                return;

            // 先移动xlsx文件中的内容
            NPOI.SS.UserModel.ISheet sheet = this.mIWorkbook.GetSheet("项目");
            // The project's place in the table, which keeps the sheet's order even when the grid is
            // sorted.
            int index = this.mProjects.Rows.IndexOf(((DataRowView)projectList.CurrentRow.DataBoundItem).Row);
            // Table row i sits on sheet row i + 1 because sheet row 0 holds the headings. Shifting
            // the rows below it up by one writes over the deleted project's row; for table row 2
            // that moves sheet rows 4..LastRowNum to 3..LastRowNum-1.
            if (index + 1 >= sheet.LastRowNum)
            {
                // This branch is taken when the deleted project sits on the sheet's last row, so
                // the range passed is the single row just below it.
                sheet.ShiftRows(index + 2, index + 2, -1);
            }
            else
            {
                sheet.ShiftRows(index + 2, sheet.LastRowNum, -1);
            }
            // 写入文件
            using (FileStream fsWrite = new FileStream(mFileName, FileMode.Create))
            {
                // The sheet is saved before the folder is deleted and before the table row is
                // removed.
                mIWorkbook.Write(fsWrite);
            }

            // 删除文件夹
            if (Directory.Exists(mRunDir + prjName))
            {
                // Deletes the folder recursively, with every file in it.
                Directory.Delete(mRunDir + prjName, true);
            }

            // 再删除表格中该项
            this.mProjects.Rows.RemoveAt(index);
            // After a delete, selection moves back to the first row.
            if (projectList.Rows.Count > 0)
            {
                projectList.Rows[0].Selected = true;
            }
            projectList.Refresh();

            if (prjName.Equals(this.mCurPrjName))
            {
                // Row 0 exists here because the table held at least two rows before the delete.
                DataRow row = this.mProjects.Rows[0];
                this.mCurPrjName = row["项目名称"].ToString();
                this.mCurPrjDesc = row["描述"].ToString();
                this.mCurPrjPath = mRunDir + this.mCurPrjName + "\\";
            }
        }

        private void projectList_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 for a double-click on the column header.
            if (e.RowIndex < 0)
                return;
            mCurPrjName = projectList.CurrentRow.Cells[0].Value.ToString();
            mCurPrjDesc = projectList.CurrentRow.Cells[1].Value.ToString();
            mCurPrjPath = mRunDir + mCurPrjName + "\\";
            bSelected = true;
            this.Close();
        }

        private void btnPath_Click(object sender, EventArgs e)
        {
            // Starts browsing at the application directory.
            FolderBrowserDialog folderDlg = new FolderBrowserDialog();
            folderDlg.Description = "请选择项目路径";
            folderDlg.SelectedPath = Application.StartupPath;
            if (folderDlg.ShowDialog() == DialogResult.OK)
            {
                // The chosen folder with a trailing backslash goes into the description field; the
                // button is created hidden.
                this.prjDesc.Text = folderDlg.SelectedPath.Trim() + "\\";
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Disposes components only when called with disposing set.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the form's controls and layout; the three grid columns bind by DataPropertyName
        /// to the table columns made in projectInit.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Project));
            this.projectList = new DataGridView();
            this.name = new DataGridViewTextBoxColumn();
            this.path = new DataGridViewTextBoxColumn();
            this.createTime = new DataGridViewTextBoxColumn();
            this.btnCreate = new SimpleButton();
            this.btnOpen = new SimpleButton();
            this.btnDelete = new SimpleButton();
            this.label1 = new Label();
            this.label2 = new Label();
            this.prjName = new TextBox();
            this.prjDesc = new TextBox();
            this.btnPath = new SimpleButton();
            this.panel1 = new Panel();
            ((System.ComponentModel.ISupportInitialize)(this.projectList)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // projectList
            // 
            this.projectList.AllowUserToAddRows = false;
            this.projectList.AllowUserToResizeRows = false;
            this.projectList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.projectList.BackgroundColor = SystemColors.Control;
            this.projectList.BorderStyle = BorderStyle.Fixed3D;
            this.projectList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.projectList.Columns.AddRange(new DataGridViewColumn[] {
            this.name,
            this.path,
            this.createTime});
            this.projectList.GridColor = SystemColors.ActiveCaption;
            this.projectList.Location = new Point(3, 3);
            this.projectList.MultiSelect = false;
            this.projectList.Name = "projectList";
            this.projectList.ReadOnly = true;
            this.projectList.RowHeadersVisible = false;
            this.projectList.RowTemplate.Height = 23;
            this.projectList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.projectList.Size = new Size(978, 274);
            this.projectList.TabIndex = 0;
            this.projectList.TabStop = false;
            this.projectList.CellDoubleClick += new DataGridViewCellEventHandler(this.projectList_CellDoubleClick);
            // 
            // name
            // 
            this.name.DataPropertyName = "项目名称";
            this.name.HeaderText = "项目名称";
            this.name.Name = "name";
            this.name.ReadOnly = true;
            this.name.Width = 300;
            // 
            // path
            // 
            this.path.DataPropertyName = "描述";
            this.path.HeaderText = "描述";
            this.path.Name = "path";
            this.path.ReadOnly = true;
            this.path.Width = 400;
            // 
            // createTime
            // 
            this.createTime.DataPropertyName = "创建时间";
            this.createTime.HeaderText = "创建时间";
            this.createTime.Name = "createTime";
            this.createTime.ReadOnly = true;
            this.createTime.Width = 150;
            // 
            // btnCreate
            // 
            this.btnCreate.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnCreate.Appearance.Font = new Font("Tahoma", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnCreate.Appearance.Options.UseFont = true;
            this.btnCreate.Location = new Point(682, 284);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new Size(60, 35);
            this.btnCreate.TabIndex = 1;
            this.btnCreate.Text = "创 建";
            this.btnCreate.Click += new EventHandler(this.btnCreate_Click);
            // 
            // btnOpen
            // 
            this.btnOpen.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnOpen.Appearance.Font = new Font("Tahoma", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnOpen.Appearance.Options.UseFont = true;
            this.btnOpen.Location = new Point(778, 284);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new Size(60, 35);
            this.btnOpen.TabIndex = 2;
            this.btnOpen.Text = "选 择";
            this.btnOpen.Click += new EventHandler(this.btnOpen_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnDelete.Appearance.Font = new Font("Tahoma", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnDelete.Appearance.ForeColor = Color.Red;
            this.btnDelete.Appearance.Options.UseFont = true;
            this.btnDelete.Appearance.Options.UseForeColor = true;
            this.btnDelete.Location = new Point(874, 284);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(60, 35);
            this.btnDelete.TabIndex = 3;
            this.btnDelete.Text = "删 除";
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(37, 295);
            this.label1.Name = "label1";
            this.label1.Size = new Size(63, 14);
            this.label1.TabIndex = 4;
            this.label1.Text = "项目名称: ";
            // 
            // label2
            // 
            this.label2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(283, 295);
            this.label2.Name = "label2";
            this.label2.Size = new Size(39, 14);
            this.label2.TabIndex = 5;
            this.label2.Text = "描述: ";
            // 
            // prjName
            // 
            this.prjName.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.prjName.Location = new Point(100, 292);
            this.prjName.Name = "prjName";
            this.prjName.Size = new Size(171, 22);
            this.prjName.TabIndex = 6;
            // 
            // prjDesc
            // 
            this.prjDesc.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.prjDesc.Location = new Point(323, 292);
            this.prjDesc.Name = "prjDesc";
            this.prjDesc.Size = new Size(269, 22);
            this.prjDesc.TabIndex = 7;
            // 
            // btnPath
            // 
            this.btnPath.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnPath.Location = new Point(598, 292);
            this.btnPath.Name = "btnPath";
            this.btnPath.Size = new Size(33, 23);
            this.btnPath.TabIndex = 8;
            this.btnPath.Text = "...";
            this.btnPath.Visible = false;
            this.btnPath.Click += new EventHandler(this.btnPath_Click);
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.projectList);
            this.panel1.Controls.Add(this.btnCreate);
            this.panel1.Controls.Add(this.btnPath);
            this.panel1.Controls.Add(this.btnOpen);
            this.panel1.Controls.Add(this.prjDesc);
            this.panel1.Controls.Add(this.btnDelete);
            this.panel1.Controls.Add(this.prjName);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(984, 328);
            this.panel1.TabIndex = 10;
            // 
            // Project
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(984, 328);
            this.Controls.Add(this.panel1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Project";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "项目列表";
            this.FormClosing += new FormClosingEventHandler(this.Project_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.projectList)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
