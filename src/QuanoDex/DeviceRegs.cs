/*
 * A dialog for reading, editing, writing, saving and loading the 57 registers that start at
 * address 0xA1 on one channel, through CtrlBoard calls on PubData.DevUart.ctrlBoard. Every device
 * handler parses the 1-based channel from regChNO into mDeviceIdx, rejects 0 or non-numbers, then
 * decrements it before any call. A bulk read fills the register grid from OWI.mOwiFrame and
 * decodes fixed byte offsets into calibration coefficients, which also go into PubData.DeviceData.
 * Writes always send 0 to register 0x30 first, then the data, then 0x33 to 0x30 and 0x3E to 0x6A.
 * The grid's decimal column is what gets written; hex edits and file loads feed it.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Data;

using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

using FenvoVel;

namespace QuanoDex
{
    public partial class DeviceRegs : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Count of registers in the bulk read and write. Starting at 161 (0xA1), the last one is
        /// 161 + 56 = 217 (0xD9).
        /// </summary>
        private const int mRegNum = 57; // 寄存器数量

        /// <summary>
        /// Zero-based channel index. Each handler overwrites it from regChNO, so the constructor's
        /// value only seeds the text box.
        /// </summary>
        private byte mDeviceIdx;
        private DataTable mRegDataTable = null;
        private DataTable mCoeffDataTable = null;
        /// <summary>
        /// Raw bytes at offsets 4 and 5 of the last bulk read, which are registers 0xA5 and 0xA6
        /// (161 + 4 = 165 = 0xA5).
        /// </summary>
        private byte mRegA5, mRegA6;
        /// <summary>
        /// Shared scratch buffer for outgoing writes. The bulk write fills indexes 0 to 56, and
        /// single-byte commands use only index 0, so each write overwrites what the last one left.
        /// </summary>
        private byte[] mDataBuf = null;

        /// <summary>
        /// devIdx is zero-based; the text box shows it plus one, so devIdx 0 appears as channel 1.
        /// </summary>
        public DeviceRegs(byte devIdx)
        {
            InitializeComponent();
            mDeviceIdx = devIdx;
            mDataBuf = new byte[60];
            regChNO.Text = (mDeviceIdx + 1).ToString();

            // The column names must match the DataPropertyName values set on the designer's grid
            // columns, or the bound columns stay empty.
            mRegDataTable = new DataTable();
            mRegDataTable.Columns.Add("register", Type.GetType("System.String"));
            mRegDataTable.Columns.Add("value2", Type.GetType("System.String"));
            mRegDataTable.Columns.Add("value10", Type.GetType("System.String"));
            mRegDataTable.Columns.Add("value16", Type.GetType("System.String"));
            regList.DataSource = mRegDataTable;

            mCoeffDataTable = new DataTable();
            mCoeffDataTable.Columns.Add("coeff", Type.GetType("System.String"));
            mCoeffDataTable.Columns.Add("coeffValue", Type.GetType("System.String"));
            coeffList.DataSource = mCoeffDataTable;
        }

        private void regBtnEnterOwi_Click(object sender, EventArgs e)
        {
            // byte.TryParse accepts 1 to 255 here. On failure it sets mDeviceIdx to 0, which the
            // "< 1" test also rejects.
            if (!byte.TryParse(regChNO.Text, out mDeviceIdx) || mDeviceIdx < 1)
            {
                MessageBox.Show("请输入正确的通道号.");
                return;
            }

            // The button stays disabled while the blocking call runs, so a second click cannot
            // start another request; it is re-enabled on both outcomes.
            regBtnEnterOwi.Enabled = false;

            WaitDlg wait = new WaitDlg("Waiting...");
            wait.Wait_Start(wait);

            // Turns the 1-based channel typed by the user into the zero-based index the CtrlBoard
            // calls take.
            mDeviceIdx--;
            if (!CtrlBoard.EnterOwiMode(PubData.DevUart.ctrlBoard, mDeviceIdx))
            {
                wait.Wait_End();
                MessageBox.Show("进入通讯模式失败");
            }
            else
            {
                wait.Wait_End();
            }

            regBtnEnterOwi.Enabled = true;
        }

        /// <summary>
        /// Fills the register grid from regData, then rebuilds the coefficient grid from fixed byte
        /// offsets 8 through 54 of regData. Each coefficient is written both to a grid row and to
        /// PubData.DeviceData for the current channel. Multi-byte values are big-endian, and each
        /// is scaled by a power of two to a double.
        /// </summary>
        private void updateRegister(byte[] regData, int len)
        {
            DataRow dr;
            // Caps the rows at 57 even if the frame carries more bytes; a shorter frame gives
            // fewer rows.
            int regBytes = Math.Min(mRegNum, len);
            int i, recordIndex = 8;

            mRegDataTable.Rows.Clear();
            for (i = 0; i < regBytes; i++)
            {
                if (i == 4)
                {
                    // A5
                    mRegA5 = regData[i];
                }
                else if (i == 5)
                {
                    // A6
                    mRegA6 = regData[i];
                }

                dr = mRegDataTable.NewRow();
                // 161 is 0xA1, so i = 0 is labeled "0xA1" and i = 56 is labeled "0xD9".
                dr["register"] = "0x" + (161 + i).ToString("X2");
                // Pads the binary text to 8 digits: 5 becomes "00000101".
                dr["value2"] = Convert.ToString(regData[i], 2).PadLeft(8, '0');
                dr["value10"] = regData[i].ToString("D");
                dr["value16"] = regData[i].ToString("X2");
                mRegDataTable.Rows.Add(dr);
            }

            Int16 coeff16;
            Int32 coeff32;
            double value;
            mCoeffDataTable.Rows.Clear();

            dr = mCoeffDataTable.NewRow();
            // Big-endian signed 16-bit. The Int16 cast makes raw values of 0x8000 and above
            // negative: bytes 0xC0 0x00 give 0xC000, which is -16384, and -16384 / 2^15 = -0.5.
            coeff16 = (Int16)((regData[recordIndex] << 8) + regData[recordIndex + 1]);
            value = coeff16 / Math.Pow(2, 15);
            // Stored per channel at the zero-based index set by the handler that called this
            // method.
            PubData.DeviceData.Offset0[mDeviceIdx] = value;
            dr["coeff"] = "OFFSET0";
            dr["coeffValue"] = value.ToString("F6");
            mCoeffDataTable.Rows.Add(dr);
            recordIndex += 2;

            dr = mCoeffDataTable.NewRow();
            coeff16 = (Int16)((regData[recordIndex] << 8) + regData[recordIndex + 1]);
            value = coeff16 / Math.Pow(2, 22);
            PubData.DeviceData.Ctc1[mDeviceIdx] = value;
            dr["coeff"] = "CTC1";
            dr["coeffValue"] = value.ToString("F6");
            mCoeffDataTable.Rows.Add(dr);
            recordIndex += 2;

            dr = mCoeffDataTable.NewRow();
            coeff16 = (Int16)((regData[recordIndex] << 8) + regData[recordIndex + 1]);
            // Dividing by 2^29 makes small raw values round away in the F6 text: a raw value of 1
            // is about 1.9e-9 and shows as 0.000000.
            value = coeff16 / Math.Pow(2, 29);
            PubData.DeviceData.Ctc2[mDeviceIdx] = value;
            dr["coeff"] = "CTC2";
            dr["coeffValue"] = value.ToString("F6");
            mCoeffDataTable.Rows.Add(dr);
            recordIndex += 2;

            dr = mCoeffDataTable.NewRow();
            coeff16 = (Int16)((regData[recordIndex] << 8) + regData[recordIndex + 1]);
            value = coeff16 / Math.Pow(2, 15);
            PubData.DeviceData.S0[mDeviceIdx] = value;
            dr["coeff"] = "S0";
            dr["coeffValue"] = value.ToString("F6");
            mCoeffDataTable.Rows.Add(dr);
            recordIndex += 2;

            dr = mCoeffDataTable.NewRow();
            coeff16 = (Int16)((regData[recordIndex] << 8) + regData[recordIndex + 1]);
            value = coeff16 / Math.Pow(2, 22);
            PubData.DeviceData.Stc1[mDeviceIdx] = value;
            dr["coeff"] = "STC1";
            dr["coeffValue"] = value.ToString("F6");
            mCoeffDataTable.Rows.Add(dr);
            recordIndex += 2;

            dr = mCoeffDataTable.NewRow();
            coeff16 = (Int16)((regData[recordIndex] << 8) + regData[recordIndex + 1]);
            value = coeff16 / Math.Pow(2, 29);
            PubData.DeviceData.Stc2[mDeviceIdx] = value;
            dr["coeff"] = "STC2";
            dr["coeffValue"] = value.ToString("F6");
            mCoeffDataTable.Rows.Add(dr);
            recordIndex += 2;

            dr = mCoeffDataTable.NewRow();
            coeff16 = (Int16)((regData[recordIndex] << 8) + regData[recordIndex + 1]);
            value = coeff16 / Math.Pow(2, 15);
            PubData.DeviceData.Ks[mDeviceIdx] = value;
            dr["coeff"] = "KS";
            dr["coeffValue"] = value.ToString("F6");
            mCoeffDataTable.Rows.Add(dr);
            recordIndex += 2;

            dr = mCoeffDataTable.NewRow();
            coeff16 = (Int16)((regData[recordIndex] << 8) + regData[recordIndex + 1]);
            // A divisor of 2^16 keeps the result between -0.5 and just under 0.5.
            value = coeff16 / Math.Pow(2, 16);
            PubData.DeviceData.Kss[mDeviceIdx] = value;
            dr["coeff"] = "KSS";
            dr["coeffValue"] = value.ToString("F6");
            mCoeffDataTable.Rows.Add(dr);
            recordIndex += 2;

            dr = mCoeffDataTable.NewRow();
            // The three bytes go into the top 24 bits of an Int32. The arithmetic shift right by 8
            // then sign-extends them. For example, 0x80 0x00 0x00 becomes 0x80000000, which shifts
            // to -8388608, and dividing by 2^23 gives -1.0.
            coeff32 = (regData[recordIndex] << 24) + (regData[recordIndex + 1] << 16) + (regData[recordIndex + 2] << 8);
            coeff32 >>= 8;
            value = coeff32 / Math.Pow(2, 23);
            PubData.DeviceData.Scale_Off[mDeviceIdx] = value;
            dr["coeff"] = "SCALE_OFF";
            dr["coeffValue"] = value.ToString("F6");
            mCoeffDataTable.Rows.Add(dr);
            recordIndex += 3;

            dr = mCoeffDataTable.NewRow();
            // Unsigned 24-bit, shown with F0, so no fractional part appears: 0x10 0x00 0x00 is
            // 1048576, which over 2^16 is 16.
            coeff32 = (regData[recordIndex] << 16) + (regData[recordIndex + 1] << 8) + regData[recordIndex + 2];
            value = coeff32 / Math.Pow(2, 16);
            PubData.DeviceData.Scale_S[mDeviceIdx] = value;
            dr["coeff"] = "SCALE_S";
            dr["coeffValue"] = value.ToString("F0");
            mCoeffDataTable.Rows.Add(dr);
            recordIndex += 3;

            dr = mCoeffDataTable.NewRow();
            // T0 is stored as the raw byte in a single field, not in a per-channel array like the
            // other coefficients.
            PubData.DeviceData.T0 = regData[recordIndex];
            dr["coeff"] = "T0";
            dr["coeffValue"] = regData[recordIndex].ToString();
            mCoeffDataTable.Rows.Add(dr);
            recordIndex++;

            dr = mCoeffDataTable.NewRow();
            // Unsigned byte divided by 128, giving 0 up to just under 2: 0x40 gives 0.5.
            value = regData[recordIndex] / Math.Pow(2, 7);
            PubData.DeviceData.Kts[mDeviceIdx] = value;
            dr["coeff"] = "KTS";
            dr["coeffValue"] = value.ToString("F6");
            mCoeffDataTable.Rows.Add(dr);
            recordIndex++;

            dr = mCoeffDataTable.NewRow();
            coeff16 = (Int16)((regData[recordIndex] << 8) + regData[recordIndex + 1]);
            value = coeff16 / Math.Pow(2, 15);
            PubData.DeviceData.MTO[mDeviceIdx] = value;
            dr["coeff"] = "MTO";
            dr["coeffValue"] = value.ToString("F6");
            mCoeffDataTable.Rows.Add(dr);
            recordIndex += 2;

            dr = mCoeffDataTable.NewRow();
            coeff16 = (Int16)((regData[recordIndex] << 8) + regData[recordIndex + 1]);
            // Dividing by 2^12 spreads the Int16 range over -8 to just under 8.
            value = coeff16 / Math.Pow(2, 12);
            PubData.DeviceData.KT[mDeviceIdx] = value;
            dr["coeff"] = "KT";
            dr["coeffValue"] = value.ToString("F6");
            mCoeffDataTable.Rows.Add(dr);
            recordIndex += 2;

            dr = mCoeffDataTable.NewRow();
            coeff16 = (Int16)((regData[recordIndex] << 8) + regData[recordIndex + 1]);
            value = coeff16 / Math.Pow(2, 15);
            PubData.DeviceData.DAC_Off[mDeviceIdx] = value;
            dr["coeff"] = "DAC_OFF";
            dr["coeffValue"] = value.ToString("F6");
            mCoeffDataTable.Rows.Add(dr);
            recordIndex += 2;

            dr = mCoeffDataTable.NewRow();
            coeff16 = (Int16)((regData[recordIndex] << 8) + regData[recordIndex + 1]);
            value = coeff16 / Math.Pow(2, 16);
            PubData.DeviceData.DAC_Gain[mDeviceIdx] = value;
            dr["coeff"] = "DAC_GAIN";
            dr["coeffValue"] = value.ToString("F6");
            mCoeffDataTable.Rows.Add(dr);
            recordIndex += 2;

            dr = mCoeffDataTable.NewRow();
            // Also unsigned 24-bit. Dividing by 2^23 gives 0 up to just under 2, shown with six
            // decimals like the others.
            coeff32 = (regData[recordIndex] << 16) + (regData[recordIndex + 1] << 8) + regData[recordIndex + 2];
            value = coeff32 / Math.Pow(2, 23);
            PubData.DeviceData.PADC_OFF[mDeviceIdx] = value;
            dr["coeff"] = "PADC_OFF";
            dr["coeffValue"] = value.ToString("F6");
            mCoeffDataTable.Rows.Add(dr);
            recordIndex += 3;

            dr = mCoeffDataTable.NewRow();
            coeff16 = (Int16)((regData[recordIndex] << 8) + regData[recordIndex + 1]);
            value = coeff16 / Math.Pow(2, 16);
            PubData.DeviceData.PADC_GAIN[mDeviceIdx] = value;
            dr["coeff"] = "PADC_GAIN";
            dr["coeffValue"] = value.ToString("F6");
            mCoeffDataTable.Rows.Add(dr);
            recordIndex += 2;

            dr = mCoeffDataTable.NewRow();
            // P0 is an unsigned byte divided by 128. Like T0, it goes into a single field rather
            // than a per-channel array.
            value = regData[recordIndex] / Math.Pow(2, 7);
            PubData.DeviceData.P0 = value;
            dr["coeff"] = "P0";
            dr["coeffValue"] = value.ToString("F6");
            mCoeffDataTable.Rows.Add(dr);
            // Jumps from offset 45 to 54, so bytes 46 to 53 are not decoded.
            recordIndex += 9;

            dr = mCoeffDataTable.NewRow();
            // Only the top two bits of byte 54 are used, as a power of two: 0x40 gives 2^1 = 2,
            // and 0xC0 gives 2^3 = 8.
            PubData.DeviceData.DIG_GAIN[mDeviceIdx] = (byte)Math.Pow(2, ((regData[recordIndex] >> 6) & 0x03));
            dr["coeff"] = "DIG_GAIN";
            dr["coeffValue"] = PubData.DeviceData.DIG_GAIN[mDeviceIdx].ToString();
            mCoeffDataTable.Rows.Add(dr);
        }

        /// <summary>
        /// Reads all 57 registers from 0xA1 and, on success, hands the received frame's payload to
        /// updateRegister.
        /// </summary>
        private void regBtnRead_Click(object sender, EventArgs e)
        {
            if (!byte.TryParse(regChNO.Text, out mDeviceIdx) || mDeviceIdx < 1)
            {
                MessageBox.Show("请输入正确的通道号.");
                return;
            }

            regBtnRead.Enabled = false;

            WaitDlg wait = new WaitDlg("Waiting...");
            wait.Wait_Start(wait);

            // Clearing first means a failed read leaves both grids empty. regBtnWrite then refuses
            // to run until a read or load succeeds.
            mRegDataTable.Rows.Clear();
            mCoeffDataTable.Rows.Clear();
            mDeviceIdx--;
            if (!CtrlBoard.ReadChannelRegs(PubData.DevUart.ctrlBoard, mDeviceIdx, 161, mRegNum))
            {
                wait.Wait_End();
                MessageBox.Show("通讯失败");
            }
            else
            {
                // The payload length passed on is the frame's byteCount minus 5. updateRegister
                // shows at most 57 of those bytes.
                updateRegister(OWI.mOwiFrame.data, OWI.mOwiFrame.byteCount - 5);
                wait.Wait_End();
            }

            regBtnRead.Enabled = true;
        }

        /// <summary>
        /// Writes the grid's 57 decimal values back to the device in four steps. Each step runs
        /// only if the previous one returned true, and any failure restores the button and shows
        /// that step's message.
        /// </summary>
        private void regBtnWrite_Click(object sender, EventArgs e)
        {
            if (!byte.TryParse(regChNO.Text, out mDeviceIdx) || mDeviceIdx < 1)
            {
                MessageBox.Show("请输入正确的通道号.");
                return;
            }
            // The grid must already hold mRegNum rows from a read or a load.
            if (mRegDataTable.Rows.Count < mRegNum)
            {
                MessageBox.Show("请先读取或加载寄存器.");
                return;
            }

            regBtnWrite.Enabled = false;

            DataRow dr;
            WaitDlg wait = new WaitDlg("Waiting...");
            wait.Wait_Start(wait);

            mDeviceIdx--;
            // Step 1 writes 0 to register 0x30; its failure message names command mode.
            mDataBuf[0] = 0;
            if (!CtrlBoard.WriteChannelRegs(PubData.DevUart.ctrlBoard, mDeviceIdx, 0x30, 1, mDataBuf))
            {
                wait.Wait_End();
                regBtnWrite.Enabled = true;
                MessageBox.Show("进入命令模式失败");
                return;
            }

            // This reads mRegNum rows, checked above. If a value10 cell does not parse as a byte, 0
            // is sent for that register.
            for (int i = 0; i < mRegNum; i++)
            {
                dr = mRegDataTable.Rows[i];
                byte.TryParse(dr["value10"].ToString(), out mDataBuf[i]);
            }
            // Step 2 writes all 57 bytes in one call, starting at 0xA1, the same range a bulk read
            // returns.
            if (!CtrlBoard.WriteChannelRegs(PubData.DevUart.ctrlBoard, mDeviceIdx, 0xa1, mRegNum, mDataBuf))
            {
                wait.Wait_End();
                regBtnWrite.Enabled = true;
                MessageBox.Show("写寄存器失败");
                return;
            }

            // Steps 3 and 4 write 0x33 to 0x30, then 0x3E to 0x6A. Their failure messages name
            // entering and starting EE programming, in that order.
            mDataBuf[0] = 0x33;
            if (!CtrlBoard.WriteChannelRegs(PubData.DevUart.ctrlBoard, mDeviceIdx, 0x30, 1, mDataBuf))
            {
                wait.Wait_End();
                regBtnWrite.Enabled = true;
                MessageBox.Show("进入EE烧写模式失败");
                return;
            }

            mDataBuf[0] = 0x3E;
            if (!CtrlBoard.WriteChannelRegs(PubData.DevUart.ctrlBoard, mDeviceIdx, 0x6A, 1, mDataBuf))
            {
                wait.Wait_End();
                regBtnWrite.Enabled = true;
                MessageBox.Show("启动EE烧写失败");
                return;
            }

            // Reached only when all four writes succeed. The wait dialog stays up through this
            // pause before the button returns.
            Common.COM_Sleep(3000);
            wait.Wait_End();
            regBtnWrite.Enabled = true;
        }

        /// <summary>
        /// Sends 0 through LockUnlockEE; the lock handler below sends 0x80. Both paths close the
        /// wait dialog and re-enable the button.
        /// </summary>
        private void regBtnUnlockEE_Click(object sender, EventArgs e)
        {
            if (!byte.TryParse(regChNO.Text, out mDeviceIdx) || mDeviceIdx < 1)
            {
                MessageBox.Show("请输入正确的通道号.");
                return;
            }

            regBtnUnlockEE.Enabled = false;

            WaitDlg wait = new WaitDlg("Waiting...");
            wait.Wait_Start(wait);

            mDeviceIdx--;
            if (!CtrlBoard.LockUnlockEE(PubData.DevUart.ctrlBoard, mDeviceIdx, 0))
            {
                wait.Wait_End();
                regBtnUnlockEE.Enabled = true;
                MessageBox.Show("解锁EE失败");
            }
            else
            {
                wait.Wait_End();
                regBtnUnlockEE.Enabled = true;
            }
        }

        private void regBtnLockEE_Click(object sender, EventArgs e)
        {
            if (!byte.TryParse(regChNO.Text, out mDeviceIdx) || mDeviceIdx < 1)
            {
                MessageBox.Show("请输入正确的通道号.");
                return;
            }

            regBtnLockEE.Enabled = false;

            WaitDlg wait = new WaitDlg("Waiting...");
            wait.Wait_Start(wait);

            mDeviceIdx--;
            if (!CtrlBoard.LockUnlockEE(PubData.DevUart.ctrlBoard, mDeviceIdx, 0x80))
            {
                wait.Wait_End();
                regBtnLockEE.Enabled = true;
                MessageBox.Show("锁定EE失败");
            }
            else
            {
                wait.Wait_End();
                regBtnLockEE.Enabled = true;
            }
        }

        #region 寄存器保存/加载

        /// <summary>
        /// Returns the chosen path, or "" if the dialog is cancelled; callers treat "" as "do
        /// nothing". The dialog starts in a Logs folder under the current directory.
        /// </summary>
        private string SelectSaveFile(string initName)
        {
            string fname = "";
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.FileName = initName;
            sfd.Filter = "*|*.xlsx";
            sfd.FilterIndex = 0;
            sfd.RestoreDirectory = true;
            sfd.InitialDirectory = Environment.CurrentDirectory + "\\Logs\\";
            sfd.CheckPathExists = true;
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                fname = sfd.FileName;
            }
            return fname;
        }

        /// <summary>
        /// Writes the register grid to a sheet named "register". Each grid row becomes one sheet
        /// row of four text cells, with no header row, so the load handler can read row i back into
        /// grid row i.
        /// </summary>
        private void regBtnSave_Click(object sender, EventArgs e)
        {
            string fname = SelectSaveFile("register.xlsx");
            if (fname == "")
                return;

            regBtnSave.Enabled = false;

            WaitDlg wait = new WaitDlg("Waiting...");
            wait.Wait_Start(wait);

            // Any exception here is caught and shown once the wait dialog and button are restored.
            string error = null;
            try
            {
                IWorkbook workbook = new XSSFWorkbook();
                ISheet sheet = workbook.CreateSheet("register");
                // Saves whatever the grid holds, including an empty grid, which produces a sheet
                // with no rows.
                for (int i = 0; i < mRegDataTable.Rows.Count; i++)
                {
                    IRow row = sheet.CreateRow(i);
                    DataRow dr = mRegDataTable.Rows[i];
                    row.CreateCell(0).SetCellValue(dr["register"].ToString());
                    row.CreateCell(1).SetCellValue(dr["value2"].ToString());
                    row.CreateCell(2).SetCellValue(dr["value10"].ToString());
                    row.CreateCell(3).SetCellValue(dr["value16"].ToString());
                }
                // FileMode.Create replaces an existing file. The file is opened only after every
                // row has been built in memory.
                using (FileStream stream = new FileStream(fname, FileMode.Create))
                {
                    workbook.Write(stream);
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }

            wait.Wait_End();
            regBtnSave.Enabled = true;
            if (error != null)
                MessageBox.Show("保存失败: " + error);
        }

        /// <summary>
        /// Returns the chosen file, or "" on cancel.
        /// </summary>
        private string LoadFromFile()
        {
            string fname = "";
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.InitialDirectory = Environment.CurrentDirectory + "\\Logs\\";
            ofd.Filter = "*|*.xlsx";
            ofd.RestoreDirectory = true;
            ofd.FilterIndex = 1;
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                fname = ofd.FileName;
            }
            return fname;
        }

        /// <summary>
        /// Reads the "register" sheet back into the grid. Row i overwrites grid row i if that row
        /// exists, and otherwise is appended. Grid rows beyond the file's last row are kept. Cells
        /// are copied as text without checking, so the written value is whatever the file's third
        /// column holds, even if it disagrees with the hex column. The coefficient grid is not
        /// recomputed.
        /// </summary>
        private void regBtnLoad_Click(object sender, EventArgs e)
        {
            string fname = LoadFromFile();
            if (fname == "")
                return;

            regBtnLoad.Enabled = false;

            WaitDlg wait = new WaitDlg("Waiting...");
            wait.Wait_Start(wait);

            string error = null;
            try
            {
                IWorkbook workbook;
                // FileShare.ReadWrite allows the file to be opened even while another process has
                // it open for writing.
                using (FileStream stream = new FileStream(fname, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    workbook = new XSSFWorkbook(stream);
                }

                ISheet sheet = workbook.GetSheet("register");
                // LastRowNum is zero-based, so "<=" includes the last row.
                for (int i = 0; i <= sheet.LastRowNum; i++)
                {
                    IRow row = sheet.GetRow(i);
                    DataRow dr;
                    if (mRegDataTable.Rows.Count <= i)
                    {
                        dr = mRegDataTable.NewRow();
                        dr["register"] = row.GetCell(0).ToString();
                        dr["value2"] = row.GetCell(1).ToString();
                        dr["value10"] = row.GetCell(2).ToString();
                        dr["value16"] = row.GetCell(3).ToString();
                        mRegDataTable.Rows.Add(dr);
                    }
                    else
                    {
                        dr = mRegDataTable.Rows[i];
                        dr["register"] = row.GetCell(0).ToString();
                        dr["value2"] = row.GetCell(1).ToString();
                        dr["value10"] = row.GetCell(2).ToString();
                        dr["value16"] = row.GetCell(3).ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }

            wait.Wait_End();
            regBtnLoad.Enabled = true;
            if (error != null)
                MessageBox.Show("加载失败: " + error);
        }

        #endregion

        /// <summary>
        /// Only the hex column is editable (the others are read-only). After an edit, the decimal
        /// and binary columns are rebuilt from it. For example, "A5" becomes 165 and 10100101. Text
        /// that is not a hex byte is put back to the decimal column's value.
        /// </summary>
        private void regList_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Index 3 is value16, the only column not marked ReadOnly in the designer.
            if (e.ColumnIndex != 3)
                return;

            DataRow dr = mRegDataTable.Rows[e.RowIndex];
            // HexNumber does not accept a "0x" prefix, so "0xA5" fails and is reverted, while "a5"
            // and "A5" both parse.
            if (!byte.TryParse(dr["value16"].ToString(), System.Globalization.NumberStyles.HexNumber, null, out byte b))
            {
                // If the decimal column does not parse either, the hex cell is left empty.
                dr["value16"] = byte.TryParse(dr["value10"].ToString(), out b) ? b.ToString("X2") : "";
                return;
            }
            dr["value10"] = b.ToString();
            dr["value2"] = Convert.ToString(b, 2).PadLeft(8, '0');
        }

        /// <summary>
        /// Reads regCount registers starting at a hex address the user types. The raw bytes go to
        /// regInputValue as text, and neither grid changes.
        /// </summary>
        private void regBtnRead2_Click(object sender, EventArgs e)
        {
            if (!byte.TryParse(regChNO.Text, out mDeviceIdx) || mDeviceIdx < 1)
            {
                MessageBox.Show("请输入正确的通道号.");
                return;
            }

            byte regAddr, regCount;
            // The count is decimal, and 0 passes this check.
            if (!byte.TryParse(regInputNum.Text, out regCount))
            {
                MessageBox.Show("请输入正确的寄存器信息.");
                return;
            }
            // The address is hex without a prefix: "A1" gives 161, the first register in the grid.
            if (!byte.TryParse(regInputAddr.Text, System.Globalization.NumberStyles.HexNumber, null, out regAddr))
            {
                MessageBox.Show("请输入正确的寄存器信息.");
                return;
            }

            regBtnRead2.Enabled = false;

            WaitDlg wait = new WaitDlg("Waiting...");
            wait.Wait_Start(wait);

            mDeviceIdx--;
            if (!CtrlBoard.ReadChannelRegs(PubData.DevUart.ctrlBoard, mDeviceIdx, regAddr, regCount))
            {
                wait.Wait_End();
                MessageBox.Show("通讯失败");
            }
            else
            {
                regInputValue.Text = Common.COM_Bytes2String(OWI.mOwiFrame.data, OWI.mOwiFrame.byteCount - 5);
                wait.Wait_End();
            }

            regBtnRead2.Enabled = true;
        }

        /// <summary>
        /// Writes user-given bytes to a user-given address, using the same command-mode and
        /// EE-programming steps as the bulk write. The count comes from regInputNum and the bytes
        /// from regInputValue; each is read separately.
        /// </summary>
        private void regBtnWrite2_Click(object sender, EventArgs e)
        {
            if (!byte.TryParse(regChNO.Text, out mDeviceIdx) || mDeviceIdx < 1)
            {
                MessageBox.Show("请输入正确的通道号.");
                return;
            }

            byte regAddr, regCount;
            if (!byte.TryParse(regInputNum.Text, out regCount) || (regInputValue.Text == ""))
            {
                MessageBox.Show("请输入正确的寄存器信息.");
                return;
            }

            if (!byte.TryParse(regInputAddr.Text, System.Globalization.NumberStyles.HexNumber, null, out regAddr))
            {
                MessageBox.Show("请输入正确的寄存器信息.");
                return;
            }
            // Parsed before the button is disabled, so this runs without the wait dialog.
            byte[] values = Common.COM_HexStrToBytes(regInputValue.Text);

            regBtnWrite2.Enabled = false;

            WaitDlg wait = new WaitDlg("Waiting...");
            wait.Wait_Start(wait);

            mDeviceIdx--;
            // Mode bytes go through mDataBuf, so they never overwrite the values array being
            // written.
            mDataBuf[0] = 0;
            if (!CtrlBoard.WriteChannelRegs(PubData.DevUart.ctrlBoard, mDeviceIdx, 0x30, 1, mDataBuf))
            {
                wait.Wait_End();
                regBtnWrite2.Enabled = true;
                MessageBox.Show("进入命令模式失败");
                return;
            }

            if (!CtrlBoard.WriteChannelRegs(PubData.DevUart.ctrlBoard, mDeviceIdx, regAddr, regCount, values))
            {
                wait.Wait_End();
                regBtnWrite2.Enabled = true;
                MessageBox.Show("写寄存器失败");
                return;
            }

            mDataBuf[0] = 0x33;
            if (!CtrlBoard.WriteChannelRegs(PubData.DevUart.ctrlBoard, mDeviceIdx, 0x30, 1, mDataBuf))
            {
                wait.Wait_End();
                regBtnWrite2.Enabled = true;
                MessageBox.Show("进入EE烧写模式失败");
                return;
            }

            mDataBuf[0] = 0x3E;
            if (!CtrlBoard.WriteChannelRegs(PubData.DevUart.ctrlBoard, mDeviceIdx, 0x6A, 1, mDataBuf))
            {
                wait.Wait_End();
                regBtnWrite2.Enabled = true;
                MessageBox.Show("启动EE烧写失败");
                return;
            }

            Common.COM_Sleep(3000);
            wait.Wait_End();
            regBtnWrite2.Enabled = true;
        }

        /// <summary>
        /// Sends 0 to 0x30, then 0x72, 0xAC and 0x5D to register 0x7F, in that order. The sequence
        /// stops at the first write that returns false, so a later byte is never sent without the
        /// earlier ones.
        /// </summary>
        private void regBtnEnterTest_Click(object sender, EventArgs e)
        {
            if (!byte.TryParse(regChNO.Text, out mDeviceIdx) || mDeviceIdx < 1)
            {
                MessageBox.Show("请输入正确的通道号.");
                return;
            }

            regBtnEnterTest.Enabled = false;

            WaitDlg wait = new WaitDlg("Waiting...");
            wait.Wait_Start(wait);

            mDeviceIdx--;
            // Each single-byte command writes count 1, so only index 0 of the buffer is sent.
            mDataBuf[0] = 0;
            if (!CtrlBoard.WriteChannelRegs(PubData.DevUart.ctrlBoard, mDeviceIdx, 0x30, 1, mDataBuf))
            {
                wait.Wait_End();
                regBtnEnterTest.Enabled = true;
                MessageBox.Show("进入命令模式失败");
                return;
            }

            mDataBuf[0] = 0x72;
            if (!CtrlBoard.WriteChannelRegs(PubData.DevUart.ctrlBoard, mDeviceIdx, 0x7F, 1, mDataBuf))
            {
                wait.Wait_End();
                regBtnEnterTest.Enabled = true;
                MessageBox.Show("写寄存器失败");
                return;
            }

            mDataBuf[0] = 0xAC;
            if (!CtrlBoard.WriteChannelRegs(PubData.DevUart.ctrlBoard, mDeviceIdx, 0x7F, 1, mDataBuf))
            {
                wait.Wait_End();
                regBtnEnterTest.Enabled = true;
                MessageBox.Show("写寄存器失败");
                return;
            }

            mDataBuf[0] = 0x5D;
            if (!CtrlBoard.WriteChannelRegs(PubData.DevUart.ctrlBoard, mDeviceIdx, 0x7F, 1, mDataBuf))
            {
                wait.Wait_End();
                regBtnEnterTest.Enabled = true;
                MessageBox.Show("写寄存器失败");
                return;
            }

            wait.Wait_End();
            regBtnEnterTest.Enabled = true;
        }

        /// <summary>
        /// Same command-mode step as entering test mode, followed by one write of 0x5A to register
        /// 0x7F.
        /// </summary>
        private void regBtnExitTest_Click(object sender, EventArgs e)
        {
            if (!byte.TryParse(regChNO.Text, out mDeviceIdx) || mDeviceIdx < 1)
            {
                MessageBox.Show("请输入正确的通道号.");
                return;
            }

            regBtnExitTest.Enabled = false;

            WaitDlg wait = new WaitDlg("Waiting...");
            wait.Wait_Start(wait);

            mDeviceIdx--;
            mDataBuf[0] = 0;
            if (!CtrlBoard.WriteChannelRegs(PubData.DevUart.ctrlBoard, mDeviceIdx, 0x30, 1, mDataBuf))
            {
                wait.Wait_End();
                regBtnExitTest.Enabled = true;
                MessageBox.Show("进入命令模式失败");
                return;
            }

            mDataBuf[0] = 0x5A;
            if (!CtrlBoard.WriteChannelRegs(PubData.DevUart.ctrlBoard, mDeviceIdx, 0x7F, 1, mDataBuf))
            {
                wait.Wait_End();
                regBtnExitTest.Enabled = true;
                MessageBox.Show("写寄存器失败");
                return;
            }

            wait.Wait_End();
            regBtnExitTest.Enabled = true;
        }
    }
}
