using System;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using FenvoVel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace QuanoDex
{
    /// <summary>
    /// 设备配置: instrument types and serial ports, and the channel count, kept in
    /// device_param.xlsx in the project folder. Loading or saving sets PubData.DevType and
    /// PubData.deviceNum and creates the PubData.DevUart ports.
    /// </summary>
    public class Device : DevExpress.XtraEditors.XtraForm
    {
        private const string mFileName = "device_param.xlsx";
        private static readonly string[] mFieldHead = new string[]
        {
            "压力控制器", "压力控制器端口", "CPC6050通道", "温箱", "温箱端口",
            "电流表", "电流表端口", "控制板", "控制板端口", "通道数量"
        };

        public Label deviceTitle;
        public Panel devPanel;
        private ComboBox presGenType, presGenPort, cpc6050Ch, tempBoxType, tempBoxPort;
        private ComboBox ammeterType, ammeterPort, ctrlBoardType, ctrlBoardPort;
        private TextBox channelNum;

        public Device()
        {
            deviceTitle = new Label { Text = "设备配置", Dock = DockStyle.Top, Height = 22, TextAlign = ContentAlignment.MiddleCenter, BackColor = SystemColors.ActiveCaption };
            devPanel = new Panel { Location = new Point(3, 25), Size = new Size(844, 150) };

            presGenType = AddRow(0, "压力控制器", new[] { "手动", "CPC4000", "CPC6000", "CPC6050", "Beamex POC8", "ConST82X", "PACE5000", "ConST860" }, out presGenPort);
            cpc6050Ch = AddCombo(new Point(620, 10), new[] { "A", "B" }, true);
            devPanel.Controls.Add(new Label { Text = "通道", Location = new Point(570, 13), AutoSize = true });
            tempBoxType = AddRow(1, "温箱", new[] { "无(手动)", "DENKI" }, out tempBoxPort);
            ammeterType = AddRow(2, "电流表", new[] { "手动输入", "8808A", "DM3058", "34401A", "VC8246B", "34970A", "VC8155", "VC8265", "VC8165" }, out ammeterPort);
            ctrlBoardType = AddRow(3, "控制板", new[] { "CC01C" }, out ctrlBoardPort);
            devPanel.Controls.Add(new Label { Text = "通道数量", Location = new Point(570, 43), AutoSize = true });
            channelNum = new TextBox { Location = new Point(620, 40), Width = 80, Text = "30" };
            devPanel.Controls.Add(channelNum);

            AutoScroll = true;
            ClientSize = new Size(1100, 180);
            Controls.Add(devPanel);
            Controls.Add(deviceTitle);
            Text = "设备配置";
        }

        private ComboBox AddRow(int row, string name, string[] types, out ComboBox port)
        {
            int y = 10 + row * 30;
            devPanel.Controls.Add(new Label { Text = name, Location = new Point(10, y + 3), AutoSize = true });
            devPanel.Controls.Add(new Label { Text = "端口", Location = new Point(290, y + 3), AutoSize = true });
            port = AddCombo(new Point(330, y), SerialPort.GetPortNames(), false);
            return AddCombo(new Point(100, y), types, true);
        }

        private ComboBox AddCombo(Point location, string[] items, bool list)
        {
            ComboBox combo = new ComboBox { Location = location, Width = list ? 170 : 220, DropDownStyle = list ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown };
            combo.Items.AddRange(items);
            if (list)
                combo.SelectedIndex = 0;
            devPanel.Controls.Add(combo);
            return combo;
        }

        public int DeviceGetNum()
        {
            int num;
            return int.TryParse(channelNum.Text, out num) ? num : 0;
        }

        public void ChangeControlsStatus(bool status)
        {
            devPanel.Enabled = status;
        }

        public void LoadData(string prjPath)
        {
            string fullname = prjPath + mFileName;
            try
            {
                if (File.Exists(fullname))
                {
                    IWorkbook workbook;
                    using (FileStream fp = new FileStream(fullname, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        workbook = new XSSFWorkbook(fp);
                    }
                    IRow row = workbook.GetSheetAt(0).GetRow(1);
                    int j = 0;
                    presGenType.SelectedIndex = int.Parse(row.GetCell(j++).ToString());
                    presGenPort.Text = row.GetCell(j++).ToString();
                    cpc6050Ch.SelectedIndex = int.Parse(row.GetCell(j++).ToString());
                    tempBoxType.SelectedIndex = int.Parse(row.GetCell(j++).ToString());
                    tempBoxPort.Text = row.GetCell(j++).ToString();
                    ammeterType.SelectedIndex = int.Parse(row.GetCell(j++).ToString());
                    ammeterPort.Text = row.GetCell(j++).ToString();
                    ctrlBoardType.SelectedIndex = int.Parse(row.GetCell(j++).ToString());
                    ctrlBoardPort.Text = row.GetCell(j++).ToString();
                    channelNum.Text = row.GetCell(j++).ToString();
                }
            }
            catch (Exception ex)
            {
                Log.Write("load device param fail: " + ex.Message, MsgType.Information);
            }
            ApplySettings();
        }

        public bool SaveData(string prjPath)
        {
            int num = DeviceGetNum();
            if (num < 1 || num > PubData.DEVICE_MAX_NUM)
            {
                MessageBox.Show("请输入正确的通道数量(1-" + PubData.DEVICE_MAX_NUM + ").");
                return false;
            }
            if ((presGenType.SelectedIndex != PressureGen.PRE_GEN_MANUAL && presGenPort.Text.Trim() == "")
                || (tempBoxType.SelectedIndex != PubData.TempBoxType.NONE && tempBoxPort.Text.Trim() == "")
                || (ammeterType.SelectedIndex != Ammeter.AMMETER_MANUAL && ammeterPort.Text.Trim() == "")
                || ctrlBoardPort.Text.Trim() == "")
            {
                MessageBox.Show("请选择设备端口.");
                return false;
            }

            try
            {
                IWorkbook workbook = new XSSFWorkbook();
                ISheet sheet = workbook.CreateSheet("设备");
                IRow head = sheet.CreateRow(0), row = sheet.CreateRow(1);
                string[] values =
                {
                    presGenType.SelectedIndex.ToString(), presGenPort.Text.Trim(), cpc6050Ch.SelectedIndex.ToString(),
                    tempBoxType.SelectedIndex.ToString(), tempBoxPort.Text.Trim(),
                    ammeterType.SelectedIndex.ToString(), ammeterPort.Text.Trim(),
                    ctrlBoardType.SelectedIndex.ToString(), ctrlBoardPort.Text.Trim(), num.ToString()
                };
                for (int i = 0; i < mFieldHead.Length; i++)
                {
                    head.CreateCell(i).SetCellValue(mFieldHead[i]);
                    row.CreateCell(i).SetCellValue(values[i]);
                }
                using (FileStream fp = new FileStream(prjPath + mFileName, FileMode.Create))
                {
                    workbook.Write(fp);
                }
            }
            catch (Exception ex)
            {
                Log.Write("save device param fail: " + ex.Message, MsgType.Information);
                return false;
            }
            ApplySettings();
            return true;
        }

        /// <summary>
        /// Sets the device types and count and points each Uart at its port; a Uart is made anew
        /// only when its port changes, so one a running task holds stays as it is.
        /// </summary>
        private void ApplySettings()
        {
            PubData.DevType.presGen = presGenType.SelectedIndex;
            PubData.DevType.cpc6050ch = cpc6050Ch.SelectedIndex;
            PubData.DevType.tempBox = tempBoxType.SelectedIndex;
            PubData.DevType.ammeter = ammeterType.SelectedIndex;
            PubData.DevType.ctrlBoard = ctrlBoardType.SelectedIndex;
            PubData.deviceNum = DeviceGetNum();

            PubData.DevUart.presGen = PortUart(PubData.DevUart.presGen, presGenPort.Text);
            PubData.DevUart.tempBox = PortUart(PubData.DevUart.tempBox, tempBoxPort.Text);
            PubData.DevUart.ammeter = PortUart(PubData.DevUart.ammeter, ammeterPort.Text);
            PubData.DevUart.ctrlBoard = PortUart(PubData.DevUart.ctrlBoard, ctrlBoardPort.Text);
        }

        private static Uart PortUart(Uart uart, string portName)
        {
            portName = portName.Trim();
            if (uart != null && (portName == "" || uart.GetPortName() == portName))
                return uart;

            SerialPort port = new SerialPort();
            if (portName != "")
                port.PortName = portName;
            return new Uart(port);
        }
    }
}
