/*
 * Scans transmitter channels on a control board, computes temperature and pressure calibration
 * coefficients for them, and writes and verifies their registers. A scan switches to a channel,
 * reads its identity and configuration through FenvoVel.CtrlBoard and shows them in the data
 * table. When the reads succeed, it sets bit 0 of registers 0xA5/0xA6 before the TDATA/PDATA read
 * and clears it afterwards. Calibration reads the sample arrays senTempAdc and pressureAdc and
 * runs several fits through the two objects made by Calc_Init. It keeps the fit with the smallest
 * error and stores the coefficients and register bytes in PubData. Register writes go through
 * WriteDevRegisters or WriteAllDevOneRegister, which read back and compare unless checking is off.
 * Control-board replies are taken from the shared OWI.mOwiFrame.data after each call, so needed
 * bytes must be copied out before the next call.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using FluentFTP;
using System.Linq;
using DevExpress.XtraBars;
using System.Net.NetworkInformation;
using FenvoVel;

namespace QuanoDex
{
    public partial class QuanoDex : DevExpress.XtraEditors.XtraForm, IMessageFilter
    {

        /// <summary>
        /// Scratch buffer for register writes. Being static, it is shared by all instances and
        /// calls, and each write fills only the bytes it sends: index 0 for 0x30, indexes 0 and 1
        /// for 0xA5.
        /// </summary>
        private static byte[] mParamDataBuf = new byte[16];

        /// <summary>
        /// Reference temperature for each calibration temperature point. CalcTADCCoeff pairs entry
        /// i with row i of senTempAdc, so its length caps tempNum at 5.
        /// </summary>
        public static float[] calibTemp = new float[5] { -17.5f, 25f, 75f, 25f, 25f };
        /// <summary>
        /// Temperature sensor samples indexed [temperature point, pressure point]. Both calibration
        /// methods read them as fractions of 0x800000.
        /// </summary>
        public static int[,] senTempAdc = new int[5, 6];
        /// <summary>
        /// Pressure samples with the same [temperature point, pressure point] layout. CalcPADCCoeff
        /// sets ADC offset and gain from row 0, and uses every filled cell for the sensor fit.
        /// </summary>
        public static int[,] pressureAdc = new int[6, 6];

        /// <summary>
        /// 切换通道后扫描变送器任务
        /// </summary>
        /// <param name="devIdx"></param>
        private bool TaskScanAfterChangeCh(byte devIdx)
        {
            // Set to true once the device answers the scan, and not cleared by later failed reads.
            // Only a failed write returns false early.
            bool ret = false;

            // Scan records the online state for the channel. On success its reply frame holds LRV
            // at bytes 0–3, URV at 4–7 and distID at 9, which are read before the next call
            // replaces the frame.
            FenvoVel.PubData.DeviceData.online[devIdx] = FenvoVel.CtrlBoard.Scan(FenvoVel.PubData.DevUart.ctrlBoard, devIdx);
            if (FenvoVel.PubData.DeviceData.online[devIdx])
            {
                ret = true;
                FenvoVel.PubData.DeviceData.LRV[devIdx] = FenvoVel.Common.COM_PickFloat(FenvoVel.OWI.mOwiFrame.data, 0);
                FenvoVel.PubData.DeviceData.URV[devIdx] = FenvoVel.Common.COM_PickFloat(FenvoVel.OWI.mOwiFrame.data, 4);
                FenvoVel.PubData.DeviceData.distID[devIdx] = FenvoVel.OWI.mOwiFrame.data[9];
                // Copies of registers 0xA5 and 0xA6, needed by both writes below because each
                // write's read-back replaces the frame contents. They stay 0 if the read at 0xA1
                // fails.
                byte regA5 = 0, regA6 = 0;
                // Reads six registers starting at 0xA1, so data[0] to data[5] map to 0xA1 to 0xA6.
                if (FenvoVel.CtrlBoard.ReadChannelRegs(FenvoVel.PubData.DevUart.ctrlBoard, devIdx, 0xA1, 6))
                {
                    regA5 = FenvoVel.OWI.mOwiFrame.data[4];
                    regA6 = FenvoVel.OWI.mOwiFrame.data[5];
                    FenvoVel.PubData.DeviceData.select[devIdx] = true;
                    // Bits 5–4 of 0xA1 give the fault level. Example: 0x20 gives 2.
                    FenvoVel.PubData.DeviceData.faultLvl[devIdx] = (FenvoVel.OWI.mOwiFrame.data[0] & 0x30) >> 4;
                    FenvoVel.PubData.DeviceData.iexc1[devIdx] = FenvoVel.OWI.mOwiFrame.data[2] >> 4;
                    FenvoVel.PubData.DeviceData.gainP[devIdx] = FenvoVel.OWI.mOwiFrame.data[3] >> 4;
                    FenvoVel.PubData.DeviceData.odrP[devIdx] = (FenvoVel.OWI.mOwiFrame.data[3] & 0x0f);
                    // Bits 6–5 of 0xA6 pick a power of two, so gainT is 1, 2, 4 or 8. Example:
                    // 0x40 gives 2^2 = 4.
                    FenvoVel.PubData.DeviceData.gainT[devIdx] = (int)Math.Pow(2, (FenvoVel.OWI.mOwiFrame.data[5] >> 5) & 0x03);

                    UpdateDataTable(devIdx, "select", "true");
                    UpdateDataTable(devIdx, "status", "在线");
                    // Only the low five bits of distID are shown.
                    UpdateDataTable(devIdx, "distID", (FenvoVel.PubData.DeviceData.distID[devIdx] & 0x1f).ToString());
                    UpdateDataTable(devIdx, "alarmCurrent", FenvoVel.PubData.GetAlarmCurrentStr(FenvoVel.PubData.DeviceData.faultLvl[devIdx]));
                    UpdateDataTable(devIdx, "iexc1", FenvoVel.PubData.GetIEXC1Str(FenvoVel.PubData.DeviceData.iexc1[devIdx]));
                    UpdateDataTable(devIdx, "gain", FenvoVel.PubData.GetGainStr(FenvoVel.PubData.DeviceData.gainP[devIdx]));
                    UpdateDataTable(devIdx, "odr", FenvoVel.PubData.GetOdrStr(FenvoVel.PubData.DeviceData.odrP[devIdx]));
                    //振动补偿0倍
                    mParamDataBuf[0] = 0x00;
                    // Register 0x30 is set to 0 before the 0xA5/0xA6 write and back to 0x03 after
                    // it. A failure here returns false without changing the table status.
                    if (!WriteDevRegisters(devIdx, 0x30, 0x01, mParamDataBuf))
                    {
                        return false;
                    }
                    // Sets bit 0 in the 0xA5/0xA6 values read above.
                    mParamDataBuf[0] = (byte)(regA5 | 0x01);
                    mParamDataBuf[1] = (byte)(regA6 | 0x01);
                    // If either read-back byte differs, the channel is deselected, marked 异常 and
                    // the scan returns false.
                    if (!WriteDevRegisters(devIdx, 0xA5, 0x02, mParamDataBuf))
                    {
                        FenvoVel.PubData.DeviceData.select[devIdx] = false;
                        UpdateDataTable(devIdx, "status", "异常");
                        Log_AppendLog($"通道[{devIdx + 1}]->[扫描变送器]->改配置失败", true);
                        return false;
                    }
                    //恢复振动补偿
                    mParamDataBuf[0] = 0x03;
                    if (!WriteDevRegisters(devIdx, 0x30, 0x01, mParamDataBuf))
                    {
                        return false;
                    }
                }
                else
                {
                    FenvoVel.PubData.DeviceData.select[devIdx] = false;
                    UpdateDataTable(devIdx, "status", "异常");
                    Log_AppendLog($"通道[{devIdx + 1}]->[扫描变送器]->异常", true);
                }
                int pmv, tmv;
                double mVd, mVp;

                //TmV, PmV
                if (FenvoVel.CtrlBoard.ReadChannelRegs(FenvoVel.PubData.DevUart.ctrlBoard, devIdx, 0x06, 6))
                {
                    // The reply holds two 24-bit values: bytes 0–2 from register 0x06 and bytes
                    // 3–5 from 0x09.
                    tmv = FenvoVel.Common.COM_PickInt24(FenvoVel.OWI.mOwiFrame.data, 0);
                    pmv = FenvoVel.Common.COM_PickInt24(FenvoVel.OWI.mOwiFrame.data, 3);

                    // Converts a count to millivolts as count / gain / 2^23 × 3.6 × 1000. Example:
                    // tmv 0x400000 with gainT 1 gives 0.5 × 3600 = 1800.000.
                    mVd = ((double)tmv / (double)FenvoVel.PubData.DeviceData.gainT[devIdx] / (double)0x800000) * 3.6d * 1000d;
                    // Pressure uses the gain value looked up from the gainP code, not a power of
                    // two taken from the register bits.
                    mVp = ((double)pmv / (double)FenvoVel.PubData.GetGainVal(FenvoVel.PubData.DeviceData.gainP[devIdx])
                        / (double)0x800000) * 3.6d * 1000d;

                    UpdateDataTable(devIdx, "TmV", mVd.ToString("F3"));
                    UpdateDataTable(devIdx, "PmV", mVp.ToString("F3"));

                    Log_AppendLog($"通道[{devIdx + 1}]: T-mV={mVd.ToString("F3")}, P-mV={mVp.ToString("F3")}", true);

                    //振动补偿0倍
                    mParamDataBuf[0] = 0x00;
                    if (!WriteDevRegisters(devIdx, 0x30, 0x01, mParamDataBuf))
                    {
                        return false;
                    }
                    // Clears bit 0 in the same two values, after the readings are taken. As with
                    // the write above, 0x30 is zeroed around the write and then restored.
                    mParamDataBuf[0] = (byte)(regA5 & (~0x01));
                    // ~0x01 is an int, so the byte cast keeps only the low eight bits. Example:
                    // regA5 0x05 gives 0x04.
                    mParamDataBuf[1] = (byte)(regA6 & (~0x01));
                    if (!WriteDevRegisters(devIdx, 0xA5, 0x02, mParamDataBuf))
                    {
                        FenvoVel.PubData.DeviceData.select[devIdx] = false;
                        UpdateDataTable(devIdx, "status", "异常");
                        Log_AppendLog($"通道[{devIdx + 1}]->[扫描变送器]->改配置失败", true);
                        return false;
                    }
                    //恢复振动补偿
                    mParamDataBuf[0] = 0x03;
                    if (!WriteDevRegisters(devIdx, 0x30, 0x01, mParamDataBuf))
                    {
                        return false;
                    }
                }
                else
                {
                    FenvoVel.PubData.DeviceData.select[devIdx] = false;
                    UpdateDataTable(devIdx, "status", "异常");
                    Log_AppendLog($"通道[{devIdx + 1}]->[扫描变送器]->读TDATA, PDATA失败", true);
                }
            }
            else
            {
                FenvoVel.PubData.DeviceData.select[devIdx] = false;
                UpdateDataTable(devIdx, "status", "离线");
                Log_AppendLog($"通道[{devIdx + 1}]->[扫描变送器]->离线", true);
            }
            // True means the device answered the scan and no write failed. False comes from an
            // offline device or a failed write.
            return ret;
        }

        /// <summary>
        /// 扫描变送器任务
        /// </summary>
        /// <param name="devIdx"></param>
        private bool TaskScanDevice(byte devIdx)
        {
            bool ret = true;

            // Channels are grouped 30 per control board. At each board's first channel (devIdx 0,
            // 30, 60, ...) the whole board, number devIdx / 30, enters OWI mode. Example: devIdx
            // 60 selects board 2, while devIdx 45 skips this step.
            if ((devIdx % 30) == 0)
            {
                CtrlBoard.EnterOwiModeAll(PubData.DevUart.ctrlBoard, (byte)(devIdx / 30));
                TaskScanSetOwiMode(devIdx);
            }

            Log_AppendLog($"[切换通道]->{devIdx + 1}", true);
            // The channel switch must succeed before any per-channel read. Otherwise the channel
            // is deselected and marked 异常 without scanning.
            if (CtrlBoard.SwitchDevChannel(PubData.DevUart.ctrlBoard, devIdx))
            {
                ret = TaskScanAfterChangeCh(devIdx);
            }
            else
            {
                TaskError("[扫描变送器]", "切换通道失败");
                FenvoVel.PubData.DeviceData.select[devIdx] = false;
                UpdateDataTable(devIdx, "status", "异常");
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// 校准函数库初始化
        /// </summary>
        public void Calc_Init()
        {
            // The pressure object serves CalcPADCCoeff and the temperature object serves
            // CalcTADCCoeff.
            mNSA2860P = new NOVOSNS_NSA2860_Cal.NSA2860_Cal();
            mNSA2860T = new SydeVan.Device.NSX2860Calibrate();
        }

        /// <summary>
        /// Least-squares line y = a·x + b over N points, returned as {a − 1, −b/a}. Example: x
        /// {1,2} and y {3,5} give a = 2 and b = 1, returned as {1, −0.5}.
        /// </summary>
        public double[] Calc_LinearFit(double[] x, double[] y)
        {
            int N = x.Length;
            double sumx = 0f, sumy = 0f, sumxx = 0f, sumxy = 0f;
            double a, b, d;

            for (int i = 0; i < N; i++)
            {
                sumx += x[i];
                sumy += y[i];
                sumxx += x[i] * x[i];
                sumxy += x[i] * y[i];
            }
            // d is zero when all x are equal or N is 0. Double division then yields infinities or
            // NaN rather than throwing.
            d = N * sumxx - sumx * sumx;
            a = (N * sumxy - sumx * sumy) / d;
            b = (sumy - a * sumx) / N;
            // b becomes −b/a before a is reduced by 1, so this step uses the fitted slope.
            b = -(b / a);
            a -= 1;

            return new double[2] { a, b };
        }

        /// <summary>
        /// 计算DAC校准系数, y= (V*(a+1) - b)*24
        /// </summary>
        /// <param name="calibNum"></param>
        /// <param name="calibVal"></param>
        /// <param name="collectVal"></param>
        /// <returns></returns>
        public double[] Calc_DACCoeff(int calibNum, float[] calibVal, float[] collectVal)
        {
            // Only the first calibNum entries of each input are used, so both arrays must hold at
            // least that many.
            double[] x = new double[calibNum];
            double[] y = new double[calibNum];
            double[] ret;

            for (int i = 0; i < calibNum; i++)
            {
                // Both series are divided by 24 before fitting, with collected values as x and
                // reference values as y. Example: 12 becomes 0.5.
                x[i] = collectVal[i] / 24d;
                y[i] = calibVal[i] / 24d;
            }

            //最小二乘法线性拟合
            ret = Calc_LinearFit(x, y);

            return ret;
        }

        /// <summary>
        /// DAC校准系数转成寄存器值
        /// </summary>
        /// <param name="slope"></param>
        /// <param name="intercept"></param>
        /// <returns></returns>
        public byte[] Calc_DACCoeff2Reg(double slope, double intercept)
        {
            // Bytes 0–1 hold the intercept and bytes 2–3 the slope, the layout Calc_DACReg2Coeff
            // reads back.
            byte[] ret = new byte[4];
            ushort regdata;

            // Intercept is written in Q15 and slope in Q16, high byte first, as signed 16-bit
            // values. Example: intercept 0.01 gives 327, stored as 0x01 0x47.
            regdata = (ushort)(short)(intercept * Math.Pow(2, 15));
            ret[0] = (byte)(regdata >> 8);
            ret[1] = (byte)(regdata);

            // The slope is stored in Q16, truncated toward zero by the casts. Example: 0.1 gives
            // 6553 = 0x1999, stored as 0x19 0x99. A negative intercept of −0.01 gives −327, stored
            // as 0xFE 0xB9.
            regdata = (ushort)(short)(slope * Math.Pow(2, 16));
            ret[2] = (byte)(regdata >> 8);
            ret[3] = (byte)(regdata);

            return ret;
        }

        /// <summary>
        /// DAC校准系数寄存器值转成系数
        /// </summary>
        /// <param name="regData"></param>
        /// <param name="slope"></param>
        /// <param name="intercept"></param>
        /// <returns></returns>
        public void Calc_DACReg2Coeff(byte[] regData, out double slope, out double intercept)
        {
            short regdata;

            // Bytes are joined high first, and the short cast restores the sign. Example: 0xFE
            // 0xB9 gives −327, so the intercept is about −0.009979. A round trip loses the
            // fraction dropped by truncation.
            regdata = (short)((regData[0] << 8) + regData[1]);
            intercept = regdata / Math.Pow(2, 15);
            regdata = (short)((regData[2] << 8) + regData[3]);
            slope = regdata / Math.Pow(2, 16);
        }

        /// <summary>
        /// Fits the external temperature coefficients MTO, KT and Kts from senTempAdc and calibTemp
        /// and stores them in DeviceData for devIdx. It also encodes them into registers BF–C4 of
        /// PubData.DeviceRegister and always returns true. CalcPADCCoeff reads these stored values,
        /// so this must run first for the same device.
        /// </summary>
        public bool CalcTADCCoeff(int devIdx)
        {
            List<(double senTemp, double calibTemp)> temps = new List<(double, double)>();
            (double mto, double kt, double kts) ret = default;
            double[] MTOs = new double[5];
            double[] kts = new double[5];
            double[] KTs = new double[5];
            // The pressure configuration chosen here sets how many pressure points each
            // temperature row holds.
            byte pressID = FenvoVel.PubData.DeviceData.pressCfgID[mRunningData.devIdx];
            double sensorT, T;
            short mto, kt;
            double mTOcalc;
            // Starting bound for the smallest mean error. If no pass gets below it, the first fit
            // (index 0) is kept.
            double mTOerr = 1000f;
            int best = 0;

            //整理温度传感器ADC值
            for (int i = 0; i < FenvoVel.PubData.Calib.tempNum; i++)
            {
                sensorT = 0;
                for (int j = 0; j < FenvoVel.PubData.Calib.presNum[pressID]; j++)
                {
                    // Each temperature row is averaged over its pressure points. Example: samples
                    // 0x400000 and 0x200000 give (0.5 + 0.25) / 2 = 0.375.
                    sensorT += senTempAdc[i, j] / (double)0x800000;
                }
                sensorT /= FenvoVel.PubData.Calib.presNum[pressID];
                temps.Add((sensorT, calibTemp[i]));
            }
            FenvoVel.PubData.DeviceData.T0 = 0;
            for (int i = 0; i < 5; i++)
            {
                // Up to five fits run with the same inputs. Each is scored by the signed mean
                // error of the temperatures it predicts.
                ret = mNSA2860T.CalibrateExtTemp(FenvoVel.PubData.Calib.tempNum, temps, FenvoVel.PubData.DeviceData.T0);
                MTOs[i] = ret.mto;
                KTs[i] = ret.kt;
                kts[i] = ret.kts;

                // With one temperature point no error is scored, so best stays 0.
                if (FenvoVel.PubData.Calib.tempNum == 1) //单点校准, 只允许计算这一次
                {
                    break;
                }

                mTOcalc = 0;
                for (int j = 0; j < FenvoVel.PubData.Calib.tempNum; j++)
                {
                    for (int k = 0; k < FenvoVel.PubData.Calib.presNum[pressID]; k++)
                    {
                        sensorT = senTempAdc[j, k] / (double)0x800000;
                        // Predicted temperature is T0 + d·KT·(1 + Kts·d·KT)·128 + 25, with d =
                        // sensor − MTO. Example: d 0.1, KT 1, Kts 0 and T0 0 give 12.8 + 25 =
                        // 37.8.
                        T = FenvoVel.PubData.DeviceData.T0 + (sensorT - ret.mto) * ret.kt * (1 + ret.kts * (sensorT - ret.mto) * ret.kt)
                            * 128 + 25;
                        Log_AppendLog($"第[{i + 1}]次系数计算温度: {T.ToString("F2")}, {calibTemp[j].ToString("F2")}, 误差: {(T - calibTemp[j]).ToString("F6")}", true);
                        // Signed errors are summed, so positive and negative errors can cancel.
                        mTOcalc += T - calibTemp[j];
                    }
                }
                mTOcalc /= (FenvoVel.PubData.Calib.tempNum * FenvoVel.PubData.Calib.presNum[pressID]);
                // The strict comparison keeps the earlier fit on a tie.
                if (Math.Abs(mTOcalc) < mTOerr)
                {
                    mTOerr = Math.Abs(mTOcalc);
                    best = i;
                }
            }
            Log_AppendLog($"最优系数: {best + 1}", true);

            FenvoVel.PubData.DeviceData.MTO[devIdx] = MTOs[best];
            FenvoVel.PubData.DeviceData.KT[devIdx] = KTs[best];
            FenvoVel.PubData.DeviceData.Kts[devIdx] = kts[best];
            //数字传感器补偿, 增加斜率C0
            FenvoVel.PubData.DeviceRegister.regBF = 0x00;
            // Kts is stored as Kts × 128 in one byte. Example: 0.5 gives 64 = 0x40.
            FenvoVel.PubData.DeviceRegister.regC0 = (byte)(FenvoVel.PubData.DeviceData.Kts[devIdx] * 128);
            Log_AppendLog($"KTS={FenvoVel.PubData.DeviceData.Kts[devIdx].ToString("F6")}", true);

            // MTO is written as Q15, with the high byte in C1 and the low byte in C2. Example:
            // 0.25 gives 8192, bytes 0x20 0x00.
            mto = (short)(FenvoVel.PubData.DeviceData.MTO[devIdx] * 32768);
            FenvoVel.PubData.DeviceRegister.regC1 = (byte)(mto >> 8);
            FenvoVel.PubData.DeviceRegister.regC2 = (byte)(mto);
            Log_AppendLog($"MTO={FenvoVel.PubData.DeviceData.MTO[devIdx].ToString("F6")}", true);

            // KT is scaled by 4096 into C3 and C4, high byte first. Example: 1.5 gives 6144, bytes
            // 0x18 0x00.
            kt = (short)(FenvoVel.PubData.DeviceData.KT[devIdx] * 4096);
            FenvoVel.PubData.DeviceRegister.regC3 = (byte)(kt >> 8);
            FenvoVel.PubData.DeviceRegister.regC4 = (byte)(kt);
            Log_AppendLog($"KT={FenvoVel.PubData.DeviceData.KT[devIdx].ToString("F6")}", true);

            return true;
        }
        /// <summary>
        /// Fits the pressure ADC offset and gain, then the sensor compensation coefficients, and
        /// stores them in DeviceData for devIdx. It fills registers A9–CE of PubData.DeviceRegister
        /// through the calibration object. It reads MTO, KT and Kts for devIdx as set by
        /// CalcTADCCoeff and always returns true.
        /// </summary>
        public bool CalcPADCCoeff(int devIdx)
        {
            byte pressID = FenvoVel.PubData.DeviceData.pressCfgID[mRunningData.devIdx];
            // Number of points passed to the sensor fit: every temperature × pressure sample.
            // Example: 2 temperatures and 2 pressures give 4.
            int calibNumOfP = FenvoVel.PubData.Calib.tempNum * FenvoVel.PubData.Calib.presNum[pressID];
            float delta = FenvoVel.PubData.Param.pressURV[pressID] - FenvoVel.PubData.Param.pressLRV[pressID];
            double[] Offset0s = new double[5];
            double[] Ctc1s = new double[5];
            double[] Ctc2s = new double[5];
            double[] S0s = new double[5];
            double[] Stc1s = new double[5];
            double[] Stc2s = new double[5];
            double[] Ks = new double[5];
            double[] kss = new double[5];
            // The sample buffers hold 12 points, so tempNum × presNum must not exceed 12.
            double[] PCALC = new double[12];
            double[] PDAT = new double[12];
            double[] POUT = new double[12];
            double[] TDAT = new double[12];
            double PADCerr;
            double pErr = 0d;
            double V, PADCcalc, PADC_OFF, PADC_GAIN;
            double sensorT, T;
            double padcScaled;
            double pmin = 1000d;
            int count = 0, best = 0;

            FenvoVel.PubData.DeviceData.T0 = 0d;
            FenvoVel.PubData.DeviceData.P0 = 0.5d;
            // Target output fraction for the highest calibration pressure, ((p − LRV) / span × 16
            // + 4) / 24. Example: LRV 0, URV 100 and p 100 give 20 / 24 ≈ 0.8333. The next line
            // gives 4 / 24 ≈ 0.1667 for p 0.
            PADCcalc = ((FenvoVel.PubData.Calib.pressure[pressID, FenvoVel.PubData.Calib.presNum[pressID] - 1] - FenvoVel.PubData.Param.pressLRV[pressID]) / delta * 16d + 4d) / 24d;
            PADCerr = ((FenvoVel.PubData.Calib.pressure[pressID, 0] - FenvoVel.PubData.Param.pressLRV[pressID]) / delta * 16d + 4d) / 24d;


            padcScaled = pressureAdc[0, FenvoVel.PubData.Calib.presNum[pressID] - 1] / (double)0x800000;
            // Offset, gain and V come from the first temperature row only: its highest and lowest
            // pressure samples, paired with those two targets.
            mNSA2860P.CalibrateADC(PADCcalc, PADCerr, padcScaled, pressureAdc[0, 0] / (double)0x800000,
                out PADC_OFF, out PADC_GAIN, out V);
            for (int i = 0; i < 12; i++)
            {
                POUT[i] = 0;
                PDAT[i] = 0;
                TDAT[i] = 0;
            }
            count = 0;
            for (int i = 0; i < FenvoVel.PubData.Calib.tempNum; i++)
            {
                for (int j = 0; j < FenvoVel.PubData.Calib.presNum[pressID]; j++)
                {
                    padcScaled = pressureAdc[i, j] / (double)0x800000;
                    // Each sample is corrected with the fitted ADC terms. PADCerr now holds this
                    // measured output, not the low target.
                    PADCerr = (padcScaled - PADC_OFF) * (1 + PADC_GAIN) * V;
                    Log_AppendLog($"通道[{devIdx + 1}], PDATA_cal1=" + PADCerr.ToString("F6"), true);
                    PADCcalc = ((double)(FenvoVel.PubData.Calib.pressure[pressID,j] - FenvoVel.PubData.Param.pressLRV[pressID])
                        / delta * 16d + 4d) / 24d;
                    sensorT = senTempAdc[i, j] / (double)0x800000;
                    // Same temperature formula as CalcTADCCoeff, but without the +25 term and with
                    // T0 set to 0 above.
                    T = FenvoVel.PubData.DeviceData.T0 + (sensorT - FenvoVel.PubData.DeviceData.MTO[devIdx]) * FenvoVel.PubData.DeviceData.KT[devIdx]
                            * (1 + FenvoVel.PubData.DeviceData.Kts[devIdx] * (sensorT - FenvoVel.PubData.DeviceData.MTO[devIdx]) * FenvoVel.PubData.DeviceData.KT[devIdx])
                            * 128;
                    // Samples are stored row by row, so index = temperature point × presNum +
                    // pressure point.
                    PDAT[count] = PADCcalc;
                    POUT[count] = PADCerr;
                    TDAT[count] = T;
                    count++;
                }
            }

            for (int i = 0; i < 5; i++)
            {
                // Five fits run over the same sample set. CalculateSensorOut rescores each one,
                // and the smallest absolute pErr wins, the first on a tie.
                mNSA2860P.CalibrateSensor(calibNumOfP, PDAT, TDAT, POUT, FenvoVel.PubData.DeviceData.T0, FenvoVel.PubData.DeviceData.P0,
                    ref Offset0s[i], ref Ctc1s[i], ref Ctc2s[i], ref S0s[i], ref Stc1s[i], ref Stc2s[i], ref Ks[i], ref kss[i]);

                //计算一遍后进行补偿计算, 找出误差最小的系数
                mNSA2860P.CalculateSensorOut(calibNumOfP, PDAT, TDAT, POUT, FenvoVel.PubData.DeviceData.T0, FenvoVel.PubData.DeviceData.P0,
                    Offset0s[i], Ctc1s[i], Ctc2s[i], S0s[i], Stc1s[i], Stc2s[i], Ks[i], kss[i], ref pErr, ref PCALC);
                if (Math.Abs(pErr) < pmin)
                {
                    pmin = Math.Abs(pErr);
                    best = i;
                }
            }
            Log_AppendLog($"最优系数: {best + 1}", true);

            FenvoVel.PubData.DeviceData.PADC_OFF[devIdx] = PADC_OFF;
            FenvoVel.PubData.DeviceData.PADC_GAIN[devIdx] = PADC_GAIN;
            // V is truncated to a byte. Example: 2.7 is stored as 2.
            FenvoVel.PubData.DeviceData.DIG_GAIN[devIdx] = (byte)V;
            FenvoVel.PubData.DeviceData.Offset0[devIdx] = Offset0s[best];
            FenvoVel.PubData.DeviceData.Ctc1[devIdx] = Ctc1s[best];
            FenvoVel.PubData.DeviceData.Ctc2[devIdx] = Ctc2s[best];
            FenvoVel.PubData.DeviceData.S0[devIdx] = S0s[best];
            FenvoVel.PubData.DeviceData.Stc1[devIdx] = Stc1s[best];
            FenvoVel.PubData.DeviceData.Stc2[devIdx] = Stc2s[best];
            FenvoVel.PubData.DeviceData.Ks[devIdx] = Ks[best];
            FenvoVel.PubData.DeviceData.Kss[devIdx] = kss[best];
            // Output scaling is reset to offset 0 and slope 1. Registers B9–BE are set to fixed
            // values, with only BC nonzero.
            FenvoVel.PubData.DeviceData.Scale_Off[devIdx] = 0.0;
            FenvoVel.PubData.DeviceData.Scale_S[devIdx] = 1.0;

            FenvoVel.PubData.DeviceRegister.regB9 = 0;
            FenvoVel.PubData.DeviceRegister.regBA = 0;
            FenvoVel.PubData.DeviceRegister.regBB = 0;
            FenvoVel.PubData.DeviceRegister.regBC = 1;
            FenvoVel.PubData.DeviceRegister.regBD = 0;
            FenvoVel.PubData.DeviceRegister.regBE = 0;
            // The library fills C9–CD from the ADC terms, and A9–B8 plus CE from the sensor
            // coefficients and P0. Nothing is written to the device here.
            mNSA2860P.Cal_ADC_CoeffREG(FenvoVel.PubData.DeviceData.PADC_OFF[devIdx], FenvoVel.PubData.DeviceData.PADC_GAIN[devIdx],
                ref FenvoVel.PubData.DeviceRegister.regC9, ref FenvoVel.PubData.DeviceRegister.regCA, ref FenvoVel.PubData.DeviceRegister.regCB,
                ref FenvoVel.PubData.DeviceRegister.regCC, ref FenvoVel.PubData.DeviceRegister.regCD);
            mNSA2860P.Cal_Sensor_CoeffREG(FenvoVel.PubData.DeviceData.Offset0[devIdx], FenvoVel.PubData.DeviceData.Ctc1[devIdx],
                FenvoVel.PubData.DeviceData.Ctc2[devIdx],
                FenvoVel.PubData.DeviceData.S0[devIdx], FenvoVel.PubData.DeviceData.Stc1[devIdx],
                FenvoVel.PubData.DeviceData.Stc2[devIdx], FenvoVel.PubData.DeviceData.Ks[devIdx],
                FenvoVel.PubData.DeviceData.Kss[devIdx], FenvoVel.PubData.DeviceData.P0,
                ref FenvoVel.PubData.DeviceRegister.regA9,
                ref FenvoVel.PubData.DeviceRegister.regAA, ref FenvoVel.PubData.DeviceRegister.regAB,
                ref FenvoVel.PubData.DeviceRegister.regAC, ref FenvoVel.PubData.DeviceRegister.regAD,
                ref FenvoVel.PubData.DeviceRegister.regAE, ref FenvoVel.PubData.DeviceRegister.regAF,
                ref FenvoVel.PubData.DeviceRegister.regB0, ref FenvoVel.PubData.DeviceRegister.regB1,
                ref FenvoVel.PubData.DeviceRegister.regB2, ref FenvoVel.PubData.DeviceRegister.regB3,
                ref FenvoVel.PubData.DeviceRegister.regB4, ref FenvoVel.PubData.DeviceRegister.regB5,
                ref FenvoVel.PubData.DeviceRegister.regB6, ref FenvoVel.PubData.DeviceRegister.regB7,
                ref FenvoVel.PubData.DeviceRegister.regB8, ref FenvoVel.PubData.DeviceRegister.regCE);
            return true;
        }

        /// <summary>
        /// 读取控制板后的数据比较
        /// </summary>
        /// <param name="data">待比较数据</param>
        /// <param name="dataLen">数据长度</param>
        /// <param name="cmpItems">[30]比较选项</param>
        /// <param name="cmpOffset">比较选项偏移---设备序号30偏移</param>
        /// <param name="cmpVal">比较结果, 相等则返回true</param>
        /// <returns></returns>
        private bool DataCompare(byte[] data, int dataLen, bool[] cmpItems, int cmpOffset, byte cmpVal)
        {
            // Returns true when every selected entry equals cmpVal. An empty range, or one with no
            // selected entries, also gives true.
            bool ret = true;

            // At most 30 entries are checked, one per channel on a board, so cmpItems must hold
            // cmpOffset + 30 entries. Example: board 1 uses offset 30, so data[1] is checked only
            // if cmpItems[31] is set.
            if (dataLen > 30)
            {
                dataLen = 30;
            }
            for (int i = 0; i < dataLen; i++)
            {
                if (cmpItems[i + cmpOffset])
                {
                    if (data[i] != cmpVal)
                    {
                        ret = false;
                        break;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// 写一个控制板所有设备相同的寄存器
        /// </summary>
        /// <param name="ctrlBoxNo"></param>
        /// <param name="regAddr"></param>
        /// <param name="wrVal"></param>
        /// <param name="bCheck"></param>
        /// <returns></returns>
        private bool WriteAllDevOneRegister(byte ctrlBoxNo, byte regAddr, byte wrVal, bool bCheck = true)
        {
            bool ret = false;

            // With control-board debugging on, writes are skipped and reported as successful.
            if (PubData.DebugEn.bCtrlBoard)
            {
                return true;
            }

            // Writes one value to this register on every channel of the board. When checking, the
            // read-back is compared only for channels marked in DeviceData.select.
            if (!CtrlBoard.WriteAllChannelsReg(PubData.DevUart.ctrlBoard, ctrlBoxNo, regAddr, wrVal))
            {
                Log_AppendLog($"控制板[{ctrlBoxNo.ToString("X2")}]->写入失败[{regAddr.ToString("X2")}]", true);
            }
            else if (bCheck)
            {
                // After a successful read-back, the frame's byteCount minus 5 is passed as the
                // number of channel values, which DataCompare caps at 30.
                if (!CtrlBoard.ReadAllChannelsReg(PubData.DevUart.ctrlBoard, ctrlBoxNo, regAddr))
                {
                    Log_AppendLog($"控制板[{ctrlBoxNo.ToString("X2")}]->写入后读取失败[{regAddr.ToString("X2")}]", true);
                }
                else if (!DataCompare(FenvoVel.OWI.mOwiFrame.data, OWI.mOwiFrame.byteCount - 5, FenvoVel.PubData.DeviceData.select, ctrlBoxNo * 30, wrVal))
                {
                    Log_AppendLog($"控制板[{ctrlBoxNo.ToString("X2")}]->写入后读取不匹配[{regAddr.ToString("X2")}]", true);
                }
                else
                {
                    Log_AppendLog($"控制板[{ctrlBoxNo.ToString("X2")}]->写入成功[{regAddr.ToString("X2")}]", true);
                    ret = true;
                }
            }
            else
            {
                Log_AppendLog($"控制板[{ctrlBoxNo.ToString("X2")}]->写入成功[{regAddr.ToString("X2")}]", true);
                ret = true;
            }
            // False on a failed write, failed read-back or mismatch. Each case is logged with the
            // board and register in hex.
            return ret;
        }

        /// <summary>
        /// 写一个通道的寄存器
        /// </summary>
        /// <param name="devIdx"></param>
        /// <param name="regAddr"></param>
        /// <param name="regNum"></param>
        /// <param name="data"></param>
        /// <param name="bCheck"></param>
        /// <returns></returns>
        private bool WriteDevRegisters(byte devIdx, byte regAddr, byte regNum, byte[] data, bool bCheck = true)
        {
            bool ret = false;

            if (PubData.DebugEn.bCtrlBoard)
            {
                return true;
            }

            // Writes regNum bytes from data starting at regAddr, so data must hold at least regNum
            // bytes.
            if (!CtrlBoard.WriteChannelRegs(PubData.DevUart.ctrlBoard, devIdx, regAddr, regNum, data))
            {
                Log_AppendLog($"通道[{devIdx + 1}]->写入失败[{regAddr.ToString("X2")}]-{regNum}", true);
            }
            else if (bCheck)
            {
                // Reading back the same range replaces OWI.mOwiFrame.data, so callers must copy
                // earlier reply bytes before writing.
                if (!CtrlBoard.ReadChannelRegs(PubData.DevUart.ctrlBoard, devIdx, regAddr, regNum))
                {
                    Log_AppendLog($"通道[{devIdx + 1}]->写入后读取失败[{regAddr.ToString("X2")}]-{regNum}", true);
                }
                else if (!data.Take(regNum).SequenceEqual(FenvoVel.OWI.mOwiFrame.data.Take(regNum)))
                {
                    // A mismatch means at least one of the first regNum bytes differs from what
                    // was written.
                    Log_AppendLog($"通道[{devIdx + 1}]->写入后读取不匹配[{regAddr.ToString("X2")}]-{regNum}", true);
                }
                else
                {
                    Log_AppendLog($"通道[{devIdx + 1}]->写入成功[{regAddr.ToString("X2")}]-{regNum}", true);
                    ret = true;
                }
            }
            else
            {
                // With bCheck false, only the write itself must succeed.
                Log_AppendLog($"通道[{devIdx + 1}]->写入成功[{regAddr.ToString("X2")}]-{regNum}", true);
                ret = true;
            }
            return ret;
        }
    }
}
