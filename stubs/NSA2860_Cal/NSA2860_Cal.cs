// Replacement for the NOVOSNS NSA2860 calibration library (namespace NOVOSNS_NSA2860_Cal), which
// is not served here. It fits the pressure ADC (offset, gain, digital gain) and the 8-coefficient
// sensor model, and packs the coefficients into the register bytes the calibration run writes.
// The sensor model (offset and gain quadratic in temperature, square and cube non-linearity,
// output offset P0) is SydeVan.Device.NSX2860Calibrate's; this class hands the fit on to it.
// As the run fills them, PDAT holds the wanted outputs, POUT the ADC readings and TDAT the
// temperatures. Register layout, as DeviceRegs decodes it (big-endian, signed unless noted):
//   A9 Offset0/2^15, AB Ctc1/2^22, AD Ctc2/2^29, AF S0/2^15, B1 Stc1/2^22, B3 Stc2/2^29,
//   B5 Ks/2^15, B7 Kss/2^16, C9 PADC_OFF (24 bits, unsigned)/2^23, CC PADC_GAIN/2^16, CE P0/2^7.
using System;
using System.Collections.Generic;
using System.Linq;
using SydeVan.Device;

namespace NOVOSNS_NSA2860_Cal
{
    public class NSA2860_Cal
    {
        private readonly NSX2860Calibrate mModel = new NSX2860Calibrate();

        /// <summary>
        /// Two-point ADC trim: (adc - PADC_OFF) * (1 + PADC_GAIN) * V maps the reading adc0 to
        /// PADCerr and adowndac to PADCcalc. V is the digital gain 1, 2, 4 or 8 that keeps
        /// 1 + PADC_GAIN within [0.75, 1.5).
        /// </summary>
        public void CalibrateADC(double PADCcalc, double PADCerr, double adowndac, double adc0,
            out double PADC_OFF, out double PADC_GAIN, out double V)
        {
            double slope = adowndac == adc0 ? 1 : (PADCcalc - PADCerr) / (adowndac - adc0);

            V = 1;
            while (V < 8 && slope / V >= 1.5)
                V *= 2;
            PADC_GAIN = slope / V - 1;
            PADC_OFF = adc0 - PADCerr / slope;
        }

        public void CalibrateSensor(int n, double[] PDAT, double[] TDAT, double[] POUT, double T0, double P0,
            ref double Offset0, ref double Ctc1, ref double Ctc2, ref double S0, ref double Stc1, ref double Stc2,
            ref double Ks, ref double Kss)
        {
            List<(double t, double p, double mp)> samples = Samples(n, PDAT, TDAT, POUT);
            int tCount = samples.Select(s => s.t).Distinct().Count();
            (double, double[] c) fit = mModel.CalibratePress(tCount, n / tCount, samples, T0, P0);

            Offset0 = fit.c[0];
            Ctc1 = fit.c[1];
            Ctc2 = fit.c[2];
            S0 = fit.c[3];
            Stc1 = fit.c[4];
            Stc2 = fit.c[5];
            Ks = fit.c[6];
            Kss = fit.c[7];
        }

        /// <summary>
        /// PCALC gets the model's output for each point; err the largest deviation from PDAT.
        /// </summary>
        public void CalculateSensorOut(int n, double[] PDAT, double[] TDAT, double[] POUT, double T0, double P0,
            double Offset0, double Ctc1, double Ctc2, double S0, double Stc1, double Stc2, double Ks, double Kss,
            ref double err, ref double[] PCALC)
        {
            List<(double err, double value)> outs = mModel.CalculatePress(Samples(n, PDAT, TDAT, POUT),
                new[] { Offset0, Ctc1, Ctc2, S0, Stc1, Stc2, Ks, Kss }, T0, P0);

            err = 0;
            for (int i = 0; i < outs.Count; i++)
            {
                PCALC[i] = outs[i].value;
                if (Math.Abs(outs[i].err) > Math.Abs(err))
                    err = outs[i].err;
            }
        }

        public void Cal_ADC_CoeffREG(double off, double gain, ref byte regC9, ref byte regCA, ref byte regCB, ref byte regCC, ref byte regCD)
        {
            int value = (int)Math.Max(0, Math.Min(0xFFFFFF, Math.Round(off * (1 << 23))));
            regC9 = (byte)(value >> 16);
            regCA = (byte)(value >> 8);
            regCB = (byte)value;
            Pack16(gain, 16, ref regCC, ref regCD);
        }

        public void Cal_Sensor_CoeffREG(double Offset0, double Ctc1, double Ctc2, double S0, double Stc1, double Stc2,
            double Ks, double Kss, double P0,
            ref byte regA9, ref byte regAA, ref byte regAB, ref byte regAC, ref byte regAD, ref byte regAE,
            ref byte regAF, ref byte regB0, ref byte regB1, ref byte regB2, ref byte regB3, ref byte regB4,
            ref byte regB5, ref byte regB6, ref byte regB7, ref byte regB8, ref byte regCE)
        {
            Pack16(Offset0, 15, ref regA9, ref regAA);
            Pack16(Ctc1, 22, ref regAB, ref regAC);
            Pack16(Ctc2, 29, ref regAD, ref regAE);
            Pack16(S0, 15, ref regAF, ref regB0);
            Pack16(Stc1, 22, ref regB1, ref regB2);
            Pack16(Stc2, 29, ref regB3, ref regB4);
            Pack16(Ks, 15, ref regB5, ref regB6);
            Pack16(Kss, 16, ref regB7, ref regB8);
            regCE = (byte)Math.Max(0, Math.Min(255, Math.Round(P0 * 128)));
        }

        private static List<(double t, double p, double mp)> Samples(int n, double[] PDAT, double[] TDAT, double[] POUT)
        {
            return Enumerable.Range(0, n).Select(i => (TDAT[i], POUT[i], PDAT[i])).ToList();
        }

        /// <summary>value * 2^shift as a signed 16-bit number, high byte first, held at its limits.</summary>
        private static void Pack16(double value, int shift, ref byte high, ref byte low)
        {
            short raw = (short)Math.Max(short.MinValue, Math.Min(short.MaxValue, Math.Round(value * Math.Pow(2, shift))));
            high = (byte)(raw >> 8);
            low = (byte)raw;
        }
    }
}
