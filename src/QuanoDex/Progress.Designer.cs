namespace QuanoDex
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using FenvoVel;

    partial class Progress
    {
        private GroupBox groupBox6;
        private Label label6;
        private GroupBox groupBox4;
        private Label label4;
        private GroupBox groupBox3;
        private Label label3;
        private GroupBox groupBox2;
        private Label label2;
        private GroupBox groupBox7;
        private Label label8;
     
        private Label label14;
        private Label label13;
        private Label label12;
        private Label label11;
        private Label label10;
        private GroupBox groupBox8;
        
        private Label label16;
        
        /// <summary>
        /// 设计器生成变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Progress));
            this.progressTitle = new System.Windows.Forms.Label();
            this.progressPanel = new System.Windows.Forms.Panel();
            this.label14 = new System.Windows.Forms.Label();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.progWriteCalib = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.progTestPT1State = new System.Windows.Forms.Label();
            this.progTestPT2State = new System.Windows.Forms.Label();
            this.progTestPT3State = new System.Windows.Forms.Label();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.progTestAT1State = new System.Windows.Forms.Label();
            this.progTestAT2State = new System.Windows.Forms.Label();
            this.progTestAT3State = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.progCalibPT1State = new System.Windows.Forms.Label();
            this.progCalibPT2State = new System.Windows.Forms.Label();
            this.progCalibPT3State = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.progCalibAT1State = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.progWriteParamState = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.progTestAT4State = new System.Windows.Forms.Label();
            this.progTestAT5State = new System.Windows.Forms.Label();
            this.progTestPT4State = new System.Windows.Forms.Label();
            this.progTestPT5State = new System.Windows.Forms.Label();
            this.progressPanel.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // progressTitle
            // 
            this.progressTitle.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.progressTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.progressTitle.Location = new System.Drawing.Point(0, 0);
            this.progressTitle.Name = "progressTitle";
            this.progressTitle.Size = new System.Drawing.Size(1100, 22);
            this.progressTitle.TabIndex = 12;
            this.progressTitle.Text = "校准进度";
            this.progressTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // progressPanel
            // 
            this.progressPanel.Controls.Add(this.label14);
            this.progressPanel.Controls.Add(this.groupBox8);
            this.progressPanel.Controls.Add(this.label13);
            this.progressPanel.Controls.Add(this.label12);
            this.progressPanel.Controls.Add(this.label11);
            this.progressPanel.Controls.Add(this.label10);
            this.progressPanel.Controls.Add(this.groupBox7);
            this.progressPanel.Controls.Add(this.groupBox6);
            this.progressPanel.Controls.Add(this.groupBox4);
            this.progressPanel.Controls.Add(this.groupBox3);
            this.progressPanel.Controls.Add(this.groupBox2);
            this.progressPanel.Location = new System.Drawing.Point(3, 25);
            this.progressPanel.Name = "progressPanel";
            this.progressPanel.Size = new System.Drawing.Size(1096, 325);
            this.progressPanel.TabIndex = 14;
            // 
            // label14
            // 
            this.label14.Image = global::QuanoDex.Properties.Resources.right;
            this.label14.Location = new System.Drawing.Point(893, 38);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(43, 22);
            this.label14.TabIndex = 20;
            // 
            // groupBox8
            // 
            this.groupBox8.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.groupBox8.Controls.Add(this.progWriteCalib);
            this.groupBox8.Controls.Add(this.label16);
            this.groupBox8.Location = new System.Drawing.Point(568, 12);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(140, 305);
            this.groupBox8.TabIndex = 19;
            this.groupBox8.TabStop = false;
            // 
            // progWriteCalib
            // 
            this.progWriteCalib.BackColor = System.Drawing.Color.Transparent;
            this.progWriteCalib.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.progWriteCalib.Location = new System.Drawing.Point(5, 71);
            this.progWriteCalib.Name = "progWriteCalib";
            this.progWriteCalib.Size = new System.Drawing.Size(130, 40);
            this.progWriteCalib.TabIndex = 4;
            this.progWriteCalib.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label16
            // 
            this.label16.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label16.Font = new System.Drawing.Font("Tahoma", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.Location = new System.Drawing.Point(5, 27);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(130, 20);
            this.label16.TabIndex = 0;
            this.label16.Text = "四、写入校准";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label13
            // 
            this.label13.Image = global::QuanoDex.Properties.Resources.right;
            this.label13.Location = new System.Drawing.Point(709, 38);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(43, 22);
            this.label13.TabIndex = 19;
            // 
            // label12
            // 
            this.label12.Image = global::QuanoDex.Properties.Resources.right;
            this.label12.Location = new System.Drawing.Point(524, 38);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(43, 22);
            this.label12.TabIndex = 18;
            // 
            // label11
            // 
            this.label11.Image = global::QuanoDex.Properties.Resources.right;
            this.label11.Location = new System.Drawing.Point(340, 38);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(43, 22);
            this.label11.TabIndex = 17;
            // 
            // label10
            // 
            this.label10.Image = global::QuanoDex.Properties.Resources.right;
            this.label10.Location = new System.Drawing.Point(155, 38);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(43, 22);
            this.label10.TabIndex = 16;
            // 
            // groupBox7
            // 
            this.groupBox7.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.groupBox7.Controls.Add(this.progTestPT5State);
            this.groupBox7.Controls.Add(this.progTestPT4State);
            this.groupBox7.Controls.Add(this.label8);
            this.groupBox7.Controls.Add(this.progTestPT1State);
            this.groupBox7.Controls.Add(this.progTestPT2State);
            this.groupBox7.Controls.Add(this.progTestPT3State);
            this.groupBox7.Location = new System.Drawing.Point(937, 12);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(140, 305);
            this.groupBox7.TabIndex = 2;
            this.groupBox7.TabStop = false;
            // 
            // label8
            // 
            this.label8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label8.Font = new System.Drawing.Font("Tahoma", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(5, 27);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(130, 20);
            this.label8.TabIndex = 0;
            this.label8.Text = "六、压力测试";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // progTestPT1State
            // 
            this.progTestPT1State.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.progTestPT1State.Location = new System.Drawing.Point(5, 71);
            this.progTestPT1State.Name = "progTestPT1State";
            this.progTestPT1State.Size = new System.Drawing.Size(130, 40);
            this.progTestPT1State.TabIndex = 22;
            this.progTestPT1State.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // progTestPT2State
            // 
            this.progTestPT2State.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.progTestPT2State.Location = new System.Drawing.Point(5, 116);
            this.progTestPT2State.Name = "progTestPT2State";
            this.progTestPT2State.Size = new System.Drawing.Size(130, 40);
            this.progTestPT2State.TabIndex = 23;
            this.progTestPT2State.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // progTestPT3State
            // 
            this.progTestPT3State.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.progTestPT3State.Location = new System.Drawing.Point(5, 161);
            this.progTestPT3State.Name = "progTestPT3State";
            this.progTestPT3State.Size = new System.Drawing.Size(130, 40);
            this.progTestPT3State.TabIndex = 24;
            this.progTestPT3State.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBox6
            // 
            this.groupBox6.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.groupBox6.Controls.Add(this.progTestAT5State);
            this.groupBox6.Controls.Add(this.progTestAT4State);
            this.groupBox6.Controls.Add(this.label6);
            this.groupBox6.Controls.Add(this.progTestAT1State);
            this.groupBox6.Controls.Add(this.progTestAT2State);
            this.groupBox6.Controls.Add(this.progTestAT3State);
            this.groupBox6.Location = new System.Drawing.Point(753, 12);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(140, 305);
            this.groupBox6.TabIndex = 1;
            this.groupBox6.TabStop = false;
            // 
            // label6
            // 
            this.label6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label6.Font = new System.Drawing.Font("Tahoma", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(5, 27);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(130, 20);
            this.label6.TabIndex = 0;
            this.label6.Text = "五、电流测试";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // progTestAT1State
            // 
            this.progTestAT1State.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.progTestAT1State.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.progTestAT1State.Location = new System.Drawing.Point(5, 71);
            this.progTestAT1State.Name = "progTestAT1State";
            this.progTestAT1State.Size = new System.Drawing.Size(130, 40);
            this.progTestAT1State.TabIndex = 15;
            this.progTestAT1State.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // progTestAT2State
            // 
            this.progTestAT2State.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.progTestAT2State.Location = new System.Drawing.Point(5, 116);
            this.progTestAT2State.Name = "progTestAT2State";
            this.progTestAT2State.Size = new System.Drawing.Size(130, 40);
            this.progTestAT2State.TabIndex = 16;
            this.progTestAT2State.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // progTestAT3State
            // 
            this.progTestAT3State.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.progTestAT3State.Location = new System.Drawing.Point(5, 161);
            this.progTestAT3State.Name = "progTestAT3State";
            this.progTestAT3State.Size = new System.Drawing.Size(130, 40);
            this.progTestAT3State.TabIndex = 17;
            this.progTestAT3State.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBox4
            // 
            this.groupBox4.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.groupBox4.Controls.Add(this.label4);
            this.groupBox4.Controls.Add(this.progCalibPT1State);
            this.groupBox4.Controls.Add(this.progCalibPT2State);
            this.groupBox4.Controls.Add(this.progCalibPT3State);
            this.groupBox4.Location = new System.Drawing.Point(384, 12);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(140, 305);
            this.groupBox4.TabIndex = 1;
            this.groupBox4.TabStop = false;
            // 
            // label4
            // 
            this.label4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label4.Font = new System.Drawing.Font("Tahoma", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(5, 27);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(130, 20);
            this.label4.TabIndex = 0;
            this.label4.Text = "三、压力校准";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // progCalibPT1State
            // 
            this.progCalibPT1State.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.progCalibPT1State.Location = new System.Drawing.Point(5, 71);
            this.progCalibPT1State.Name = "progCalibPT1State";
            this.progCalibPT1State.Size = new System.Drawing.Size(130, 40);
            this.progCalibPT1State.TabIndex = 8;
            this.progCalibPT1State.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // progCalibPT2State
            // 
            this.progCalibPT2State.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.progCalibPT2State.Location = new System.Drawing.Point(5, 116);
            this.progCalibPT2State.Name = "progCalibPT2State";
            this.progCalibPT2State.Size = new System.Drawing.Size(130, 40);
            this.progCalibPT2State.TabIndex = 9;
            this.progCalibPT2State.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // progCalibPT3State
            // 
            this.progCalibPT3State.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.progCalibPT3State.Location = new System.Drawing.Point(5, 161);
            this.progCalibPT3State.Name = "progCalibPT3State";
            this.progCalibPT3State.Size = new System.Drawing.Size(130, 40);
            this.progCalibPT3State.TabIndex = 10;
            this.progCalibPT3State.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBox3
            // 
            this.groupBox3.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.groupBox3.Controls.Add(this.progCalibAT1State);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Location = new System.Drawing.Point(199, 12);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(140, 305);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            // 
            // progCalibAT1State
            // 
            this.progCalibAT1State.BackColor = System.Drawing.Color.Transparent;
            this.progCalibAT1State.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.progCalibAT1State.Location = new System.Drawing.Point(5, 71);
            this.progCalibAT1State.Name = "progCalibAT1State";
            this.progCalibAT1State.Size = new System.Drawing.Size(130, 40);
            this.progCalibAT1State.TabIndex = 1;
            this.progCalibAT1State.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label3
            // 
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label3.Font = new System.Drawing.Font("Tahoma", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(5, 27);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(130, 20);
            this.label3.TabIndex = 0;
            this.label3.Text = "二、电流校准";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.groupBox2.Controls.Add(this.progWriteParamState);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Location = new System.Drawing.Point(15, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(140, 305);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            // 
            // progWriteParamState
            // 
            this.progWriteParamState.BackColor = System.Drawing.Color.Transparent;
            this.progWriteParamState.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.progWriteParamState.Location = new System.Drawing.Point(5, 71);
            this.progWriteParamState.Name = "progWriteParamState";
            this.progWriteParamState.Size = new System.Drawing.Size(130, 40);
            this.progWriteParamState.TabIndex = 3;
            this.progWriteParamState.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label2.Font = new System.Drawing.Font("Tahoma", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(5, 27);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(130, 20);
            this.label2.TabIndex = 0;
            this.label2.Text = "一、写入参数";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // progTestAT4State
            // 
            this.progTestAT4State.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.progTestAT4State.Location = new System.Drawing.Point(5, 207);
            this.progTestAT4State.Name = "progTestAT4State";
            this.progTestAT4State.Size = new System.Drawing.Size(130, 40);
            this.progTestAT4State.TabIndex = 18;
            this.progTestAT4State.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // progTestAT5State
            // 
            this.progTestAT5State.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.progTestAT5State.Location = new System.Drawing.Point(5, 253);
            this.progTestAT5State.Name = "progTestAT5State";
            this.progTestAT5State.Size = new System.Drawing.Size(130, 40);
            this.progTestAT5State.TabIndex = 19;
            this.progTestAT5State.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // progTestPT4State
            // 
            this.progTestPT4State.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.progTestPT4State.Location = new System.Drawing.Point(5, 207);
            this.progTestPT4State.Name = "progTestPT4State";
            this.progTestPT4State.Size = new System.Drawing.Size(130, 40);
            this.progTestPT4State.TabIndex = 25;
            this.progTestPT4State.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // progTestPT5State
            // 
            this.progTestPT5State.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.progTestPT5State.Location = new System.Drawing.Point(5, 253);
            this.progTestPT5State.Name = "progTestPT5State";
            this.progTestPT5State.Size = new System.Drawing.Size(130, 40);
            this.progTestPT5State.TabIndex = 26;
            this.progTestPT5State.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Progress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1100, 354);
            this.Controls.Add(this.progressPanel);
            this.Controls.Add(this.progressTitle);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "Progress";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "校准进度";
            this.Resize += new System.EventHandler(this.Progress_Resize);
            this.progressPanel.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
      
         

        
    }
}
