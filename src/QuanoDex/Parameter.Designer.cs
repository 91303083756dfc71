using System;
using System.Windows.Forms;

namespace QuanoDex
{
    partial class Parameter
    {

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

        void UpdateTestPresData5(int pointNum, float fUpper, float fLower)
        {
            TextBox[] sPresText = new TextBox[] { testPres5_1, testPres5_2, testPres5_3, testPres5_4, testPres5_5 };
            int i;
            float fStep;
            // 设置压力点数及数值
            if (pointNum == 1)
            {
                fStep = (fUpper - fLower) / 2f;
            }
            else
            {
                fStep = (fUpper - fLower) / (pointNum - 1);
            }
            for (i = 0; i < pointNum; i++)
            {
                sPresText[i].Enabled = true;
                sPresText[i].Text = (fLower + i * fStep).ToString("F3");
            }
            for (; i < FenvoVel.PubData.TEST_PRES_NUM; i++)
            {
                sPresText[i].Enabled = false;
                sPresText[i].Text = "";
            }
        }

        private void testLRV5_TextChanged(object sender, EventArgs e)
        {
            float.TryParse(testLRV5.Text, out FenvoVel.PubData.Test.presLower[4]);
            UpdateTestPresData5(FenvoVel.PubData.Test.presNum[4], FenvoVel.PubData.Test.presUpper[4], FenvoVel.PubData.Test.presLower[4]);
        }

        private void testURV5_TextChanged(object sender, EventArgs e)
        {
            float.TryParse(testURV5.Text, out FenvoVel.PubData.Test.presUpper[4]);
            UpdateTestPresData5(FenvoVel.PubData.Test.presNum[4], FenvoVel.PubData.Test.presUpper[4], FenvoVel.PubData.Test.presLower[4]);
        }

        private void testPresNum5_SelectedIndexChanged(object sender, EventArgs e)
        {
            byte b;
            byte.TryParse(testPresNum5.Text, out b);

            if (b > FenvoVel.PubData.TEST_PRES_NUM)
            {
                b = FenvoVel.PubData.TEST_PRES_NUM;
                testPresNum5.Text = b.ToString();
            }
            FenvoVel.PubData.Test.presNum[4] = b;
            UpdateTestPresData5(FenvoVel.PubData.Test.presNum[4], FenvoVel.PubData.Test.presUpper[4], FenvoVel.PubData.Test.presLower[4]);
        }


    }
}
