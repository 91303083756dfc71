using System.Drawing;
using System.Windows.Forms;

namespace QuanoDex
{
    /// <summary>
    /// 更新记录: the program's change record.
    /// </summary>
    public class Record : DevExpress.XtraEditors.XtraForm
    {
        public Record()
        {
            Text = "更新记录";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 260);
            Controls.Add(new TextBox
            {
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Vertical,
                Dock = DockStyle.Fill,
                Text = "V1.1.4\r\n- 电流校准、压力校准、传感器trim与产品测试\r\n- 出厂测试与出厂报告\r\n- 校准报告曲线\r\n- 软件在线升级"
            });
        }
    }
}
