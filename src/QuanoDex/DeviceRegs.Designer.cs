namespace QuanoDex
{
    partial class DeviceRegs
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceRegs));
            this.regList = new System.Windows.Forms.DataGridView();
            this.register = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.value2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.value10 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.value16 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label1 = new System.Windows.Forms.Label();
            this.coeffList = new System.Windows.Forms.DataGridView();
            this.coeff = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.coeffValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.regBtnRead = new DevExpress.XtraEditors.SimpleButton();
            this.regBtnWrite = new DevExpress.XtraEditors.SimpleButton();
            this.regBtnLockEE = new DevExpress.XtraEditors.SimpleButton();
            this.regBtnUnlockEE = new DevExpress.XtraEditors.SimpleButton();
            this.label2 = new System.Windows.Forms.Label();
            this.regChNO = new System.Windows.Forms.TextBox();
            this.regBtnSave = new DevExpress.XtraEditors.SimpleButton();
            this.regBtnLoad = new DevExpress.XtraEditors.SimpleButton();
            this.regInputAddr = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.regInputNum = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.regInputValue = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.regBtnWrite2 = new DevExpress.XtraEditors.SimpleButton();
            this.regBtnRead2 = new DevExpress.XtraEditors.SimpleButton();
            this.regBtnEnterOwi = new DevExpress.XtraEditors.SimpleButton();
            this.regBtnExitTest = new DevExpress.XtraEditors.SimpleButton();
            this.regBtnEnterTest = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.regList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.coeffList)).BeginInit();
            this.SuspendLayout();
            // 
            // regList
            // 
            this.regList.AllowUserToAddRows = false;
            this.regList.AllowUserToDeleteRows = false;
            this.regList.AllowUserToResizeRows = false;
            this.regList.BackgroundColor = System.Drawing.Color.White;
            this.regList.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.regList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.regList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.register,
            this.value2,
            this.value10,
            this.value16});
            this.regList.Dock = System.Windows.Forms.DockStyle.Left;
            this.regList.GridColor = System.Drawing.SystemColors.ActiveCaption;
            this.regList.Location = new System.Drawing.Point(0, 0);
            this.regList.MultiSelect = false;
            this.regList.Name = "regList";
            this.regList.RowHeadersVisible = false;
            this.regList.RowHeadersWidth = 50;
            this.regList.RowTemplate.Height = 23;
            this.regList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.regList.Size = new System.Drawing.Size(314, 673);
            this.regList.TabIndex = 2;
            this.regList.TabStop = false;
            this.regList.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.regList_CellEndEdit);
            // 
            // register
            // 
            this.register.DataPropertyName = "register";
            this.register.HeaderText = "寄存器";
            this.register.Name = "register";
            this.register.ReadOnly = true;
            this.register.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.register.Width = 60;
            // 
            // value2
            // 
            this.value2.DataPropertyName = "value2";
            this.value2.HeaderText = "二进制";
            this.value2.Name = "value2";
            this.value2.ReadOnly = true;
            this.value2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // value10
            // 
            this.value10.DataPropertyName = "value10";
            this.value10.HeaderText = "十进制";
            this.value10.Name = "value10";
            this.value10.ReadOnly = true;
            this.value10.Width = 60;
            // 
            // value16
            // 
            this.value16.DataPropertyName = "value16";
            this.value16.HeaderText = "十六进制";
            this.value16.Name = "value16";
            this.value16.Width = 70;
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Left;
            this.label1.Location = new System.Drawing.Point(314, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(21, 673);
            this.label1.TabIndex = 0;
            // 
            // coeffList
            // 
            this.coeffList.AllowUserToAddRows = false;
            this.coeffList.AllowUserToDeleteRows = false;
            this.coeffList.AllowUserToResizeRows = false;
            this.coeffList.BackgroundColor = System.Drawing.Color.White;
            this.coeffList.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.coeffList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.coeffList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.coeff,
            this.coeffValue});
            this.coeffList.Dock = System.Windows.Forms.DockStyle.Left;
            this.coeffList.GridColor = System.Drawing.SystemColors.ActiveCaption;
            this.coeffList.Location = new System.Drawing.Point(335, 0);
            this.coeffList.MultiSelect = false;
            this.coeffList.Name = "coeffList";
            this.coeffList.RowHeadersVisible = false;
            this.coeffList.RowHeadersWidth = 50;
            this.coeffList.RowTemplate.Height = 23;
            this.coeffList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.coeffList.Size = new System.Drawing.Size(300, 673);
            this.coeffList.TabIndex = 3;
            this.coeffList.TabStop = false;
            // 
            // coeff
            // 
            this.coeff.DataPropertyName = "coeff";
            this.coeff.HeaderText = "系数";
            this.coeff.Name = "coeff";
            this.coeff.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.coeff.Width = 160;
            // 
            // coeffValue
            // 
            this.coeffValue.DataPropertyName = "coeffValue";
            this.coeffValue.HeaderText = "值";
            this.coeffValue.Name = "coeffValue";
            this.coeffValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.coeffValue.Width = 120;
            // 
            // regBtnRead
            // 
            this.regBtnRead.Location = new System.Drawing.Point(668, 126);
            this.regBtnRead.Name = "regBtnRead";
            this.regBtnRead.Size = new System.Drawing.Size(66, 31);
            this.regBtnRead.TabIndex = 238;
            this.regBtnRead.TabStop = false;
            this.regBtnRead.Text = "读取";
            this.regBtnRead.Click += new System.EventHandler(this.regBtnRead_Click);
            // 
            // regBtnWrite
            // 
            this.regBtnWrite.Location = new System.Drawing.Point(770, 126);
            this.regBtnWrite.Name = "regBtnWrite";
            this.regBtnWrite.Size = new System.Drawing.Size(66, 31);
            this.regBtnWrite.TabIndex = 245;
            this.regBtnWrite.TabStop = false;
            this.regBtnWrite.Text = "写入";
            this.regBtnWrite.Click += new System.EventHandler(this.regBtnWrite_Click);
            // 
            // regBtnLockEE
            // 
            this.regBtnLockEE.Location = new System.Drawing.Point(770, 181);
            this.regBtnLockEE.Name = "regBtnLockEE";
            this.regBtnLockEE.Size = new System.Drawing.Size(66, 31);
            this.regBtnLockEE.TabIndex = 247;
            this.regBtnLockEE.TabStop = false;
            this.regBtnLockEE.Text = "EE锁定";
            this.regBtnLockEE.Click += new System.EventHandler(this.regBtnLockEE_Click);
            // 
            // regBtnUnlockEE
            // 
            this.regBtnUnlockEE.Location = new System.Drawing.Point(668, 181);
            this.regBtnUnlockEE.Name = "regBtnUnlockEE";
            this.regBtnUnlockEE.Size = new System.Drawing.Size(66, 31);
            this.regBtnUnlockEE.TabIndex = 246;
            this.regBtnUnlockEE.TabStop = false;
            this.regBtnUnlockEE.Text = "EE解锁";
            this.regBtnUnlockEE.Click += new System.EventHandler(this.regBtnUnlockEE_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(681, 31);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(39, 14);
            this.label2.TabIndex = 248;
            this.label2.Text = "通道: ";
            // 
            // regChNO
            // 
            this.regChNO.Location = new System.Drawing.Point(726, 27);
            this.regChNO.Name = "regChNO";
            this.regChNO.Size = new System.Drawing.Size(68, 22);
            this.regChNO.TabIndex = 249;
            // 
            // regBtnSave
            // 
            this.regBtnSave.Location = new System.Drawing.Point(658, 245);
            this.regBtnSave.Name = "regBtnSave";
            this.regBtnSave.Size = new System.Drawing.Size(88, 31);
            this.regBtnSave.TabIndex = 250;
            this.regBtnSave.TabStop = false;
            this.regBtnSave.Text = "保存寄存器";
            this.regBtnSave.Click += new System.EventHandler(this.regBtnSave_Click);
            // 
            // regBtnLoad
            // 
            this.regBtnLoad.Location = new System.Drawing.Point(760, 245);
            this.regBtnLoad.Name = "regBtnLoad";
            this.regBtnLoad.Size = new System.Drawing.Size(88, 31);
            this.regBtnLoad.TabIndex = 251;
            this.regBtnLoad.TabStop = false;
            this.regBtnLoad.Text = "加载寄存器";
            this.regBtnLoad.Click += new System.EventHandler(this.regBtnLoad_Click);
            // 
            // regInputAddr
            // 
            this.regInputAddr.Location = new System.Drawing.Point(726, 373);
            this.regInputAddr.Name = "regInputAddr";
            this.regInputAddr.Size = new System.Drawing.Size(68, 22);
            this.regInputAddr.TabIndex = 253;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(648, 377);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(75, 14);
            this.label3.TabIndex = 252;
            this.label3.Text = "寄存器地址: ";
            // 
            // regInputNum
            // 
            this.regInputNum.Location = new System.Drawing.Point(726, 401);
            this.regInputNum.Name = "regInputNum";
            this.regInputNum.Size = new System.Drawing.Size(68, 22);
            this.regInputNum.TabIndex = 255;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(648, 405);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(75, 14);
            this.label4.TabIndex = 254;
            this.label4.Text = "寄存器数量: ";
            // 
            // regInputValue
            // 
            this.regInputValue.Location = new System.Drawing.Point(726, 429);
            this.regInputValue.Name = "regInputValue";
            this.regInputValue.Size = new System.Drawing.Size(137, 22);
            this.regInputValue.TabIndex = 257;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(660, 433);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(63, 14);
            this.label5.TabIndex = 256;
            this.label5.Text = "寄存器值: ";
            // 
            // regBtnWrite2
            // 
            this.regBtnWrite2.Location = new System.Drawing.Point(773, 465);
            this.regBtnWrite2.Name = "regBtnWrite2";
            this.regBtnWrite2.Size = new System.Drawing.Size(66, 31);
            this.regBtnWrite2.TabIndex = 259;
            this.regBtnWrite2.TabStop = false;
            this.regBtnWrite2.Text = "写入";
            this.regBtnWrite2.Click += new System.EventHandler(this.regBtnWrite2_Click);
            // 
            // regBtnRead2
            // 
            this.regBtnRead2.Location = new System.Drawing.Point(671, 465);
            this.regBtnRead2.Name = "regBtnRead2";
            this.regBtnRead2.Size = new System.Drawing.Size(66, 31);
            this.regBtnRead2.TabIndex = 258;
            this.regBtnRead2.TabStop = false;
            this.regBtnRead2.Text = "读取";
            this.regBtnRead2.Click += new System.EventHandler(this.regBtnRead2_Click);
            // 
            // regBtnEnterOwi
            // 
            this.regBtnEnterOwi.Location = new System.Drawing.Point(706, 70);
            this.regBtnEnterOwi.Name = "regBtnEnterOwi";
            this.regBtnEnterOwi.Size = new System.Drawing.Size(88, 31);
            this.regBtnEnterOwi.TabIndex = 260;
            this.regBtnEnterOwi.TabStop = false;
            this.regBtnEnterOwi.Text = "进入通讯模式";
            this.regBtnEnterOwi.Click += new System.EventHandler(this.regBtnEnterOwi_Click);
            // 
            // regBtnExitTest
            // 
            this.regBtnExitTest.Location = new System.Drawing.Point(760, 308);
            this.regBtnExitTest.Name = "regBtnExitTest";
            this.regBtnExitTest.Size = new System.Drawing.Size(88, 31);
            this.regBtnExitTest.TabIndex = 262;
            this.regBtnExitTest.TabStop = false;
            this.regBtnExitTest.Text = "退出测试模式";
            this.regBtnExitTest.Click += new System.EventHandler(this.regBtnExitTest_Click);
            // 
            // regBtnEnterTest
            // 
            this.regBtnEnterTest.Location = new System.Drawing.Point(658, 308);
            this.regBtnEnterTest.Name = "regBtnEnterTest";
            this.regBtnEnterTest.Size = new System.Drawing.Size(88, 31);
            this.regBtnEnterTest.TabIndex = 261;
            this.regBtnEnterTest.TabStop = false;
            this.regBtnEnterTest.Text = "进入测试模式";
            this.regBtnEnterTest.Click += new System.EventHandler(this.regBtnEnterTest_Click);
            // 
            // DeviceRegs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(875, 673);
            this.Controls.Add(this.regBtnExitTest);
            this.Controls.Add(this.regBtnEnterTest);
            this.Controls.Add(this.regBtnEnterOwi);
            this.Controls.Add(this.regBtnWrite2);
            this.Controls.Add(this.regBtnRead2);
            this.Controls.Add(this.regInputValue);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.regInputNum);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.regInputAddr);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.regBtnLoad);
            this.Controls.Add(this.regBtnSave);
            this.Controls.Add(this.regChNO);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.regBtnLockEE);
            this.Controls.Add(this.regBtnUnlockEE);
            this.Controls.Add(this.regBtnWrite);
            this.Controls.Add(this.regBtnRead);
            this.Controls.Add(this.coeffList);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.regList);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "DeviceRegs";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "设备寄存器";
            ((System.ComponentModel.ISupportInitialize)(this.regList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.coeffList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.DataGridView regList;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridView coeffList;
        private DevExpress.XtraEditors.SimpleButton regBtnRead;
        private System.Windows.Forms.DataGridViewTextBoxColumn coeff;
        private System.Windows.Forms.DataGridViewTextBoxColumn coeffValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn register;
        private System.Windows.Forms.DataGridViewTextBoxColumn value2;
        private System.Windows.Forms.DataGridViewTextBoxColumn value10;
        private System.Windows.Forms.DataGridViewTextBoxColumn value16;
        private DevExpress.XtraEditors.SimpleButton regBtnWrite;
        private DevExpress.XtraEditors.SimpleButton regBtnLockEE;
        private DevExpress.XtraEditors.SimpleButton regBtnUnlockEE;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox regChNO;
        private DevExpress.XtraEditors.SimpleButton regBtnSave;
        private DevExpress.XtraEditors.SimpleButton regBtnLoad;
        private System.Windows.Forms.TextBox regInputAddr;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox regInputNum;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox regInputValue;
        private System.Windows.Forms.Label label5;
        private DevExpress.XtraEditors.SimpleButton regBtnWrite2;
        private DevExpress.XtraEditors.SimpleButton regBtnRead2;
        private DevExpress.XtraEditors.SimpleButton regBtnEnterOwi;
        private DevExpress.XtraEditors.SimpleButton regBtnExitTest;
        private DevExpress.XtraEditors.SimpleButton regBtnEnterTest;
    }
}
