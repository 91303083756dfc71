// Device stand-in: the state of the bench (controller pressure, chamber temperature, the
// ammeter's switching) and of each sensor channel, and the ASCII instruments' answers.
using System;
using System.Globalization;

namespace Devices
{
    class Bench
    {
        public const int CHANNELS_PER_BOARD = 30;

        public readonly object Lock = new object();
        public readonly Channel[] Channels;
        public readonly byte[] AmmeterMode = new byte[8];
        public int SelectedChannel;

        double mPressure, mSetPoint, mChamberSet = 25;
        bool mChamberRunning;

        /// <param name="calibrated">how many channels, from the first, leave calibration for
        /// -40..40 kPa; the others are raw from the line</param>
        public Bench(int channels, byte distId, int calibrated)
        {
            Channels = new Channel[channels];
            for (int i = 0; i < channels; i++)
            {
                Channels[i] = new Channel(i, distId);
                if (i < calibrated)
                    Channels[i].Calibrate(-40, 40);
            }
        }

        public double Pressure { get { return mPressure; } }
        /// <summary>A running chamber settles a few hundredths of a degree off its set point.</summary>
        public double Temperature { get { return mChamberRunning ? mChamberSet + 0.04 : 25; } }

        public Channel Channel(int index)
        {
            return index >= 0 && index < Channels.Length ? Channels[index] : null;
        }

        /// <summary>VC8155: the loop current of the switched channel while its board measures.</summary>
        public string Ammeter(string cmd)
        {
            lock (Lock)
            {
                if (cmd == "CONF?")
                    return "DCI 20mA";
                if (cmd != "READ?")
                    return null;
                Channel ch = Channel(SelectedChannel);
                byte mode = AmmeterMode[SelectedChannel / CHANNELS_PER_BOARD];
                double current = (ch != null && (mode == 0x12 || mode == 0x13)) ? ch.LoopCurrent(this) : 0;
                return current.ToString("F5", CultureInfo.InvariantCulture);
            }
        }

        /// <summary>Mensor CPC6000, command set as PresGen_CPC speaks it; the pressure settles at once.</summary>
        public string PressureController(string cmd)
        {
            lock (Lock)
            {
                string[] parts = cmd.Split(new[] { ' ' }, 2);
                switch (parts[0].ToUpperInvariant())
                {
                    case "?":
                        return " " + mPressure.ToString("E5", CultureInfo.InvariantCulture);
                    case "ID?":
                        return " MENSOR,CPC6000,0001,1.00";
                    case "LEAKTEST?":
                        return " YES";
                    case "SETPT":
                        mSetPoint = double.Parse(parts[1], CultureInfo.InvariantCulture);
                        return null;
                    case "MODE":
                        string mode = parts[1].ToUpperInvariant();
                        if (mode == "CONTROL")
                            mPressure = mSetPoint;
                        else if (mode == "VENT")
                            mPressure = 0;
                        return null;
                    default:
                        return null;
                }
            }
        }

        /// <summary>DENKI chamber, command set as TempBox speaks it; it settles at once.</summary>
        public string Chamber(string cmd)
        {
            lock (Lock)
            {
                if (cmd == "ROM?")
                    return "DENKI";
                if (cmd == "TEMP?")
                    return string.Format(CultureInfo.InvariantCulture, "{0:F2},{1:F1},150.0,-40.0", Temperature, mChamberSet);
                if (cmd.StartsWith("TEMP, S"))
                    mChamberSet = double.Parse(cmd.Substring(7), CultureInfo.InvariantCulture);
                else if (cmd == "MODE, CONSTANT")
                    mChamberRunning = true;
                else if (cmd == "MODE, STANDBY")
                    mChamberRunning = false;
                return null;
            }
        }
    }

    /// <summary>
    /// One transmitter: a register file and a bridge whose raw readings follow the controller's
    /// pressure and the chamber's temperature with this channel's own offset and gain. The loop
    /// current follows the registers as the program wrote them: the DAC code in test mode (bit 0
    /// of 0xA5), otherwise the pressure compensated with the ADC, sensor, scale and DAC registers,
    /// in the layout the NSA2860 replacement packs and DeviceRegs decodes.
    /// </summary>
    class Channel
    {
        public readonly byte[] Regs = new byte[256];
        readonly double mPressOffset, mPressGain, mTempOffset, mDacGain, mDacOffset;

        public Channel(int index, byte distId)
        {
            mPressOffset = 0.25 + 0.005 * index;      // raw fraction at 0 kPa
            mPressGain = 0.30 + 0.01 * index;         // raw fraction per 100 kPa
            mTempOffset = 0.02 + 0.001 * index;       // raw fraction at 25 ℃, 1/256 per ℃
            mDacGain = 0.985 + 0.003 * index;
            mDacOffset = 0.003 + 0.0005 * index;

            byte[] defaults = { 0x08, 0x02, 0x4F, 0x62, 0x02, 0xB2 };
            defaults.CopyTo(Regs, 0xA1);
            Regs[0x30] = 0x03;
            Regs[0xBC] = 0x01;                          // Scale_S 1.0
            PutFloat(0xCF, 0);
            PutFloat(0xD3, 100);
            Regs[0xD8] = (byte)(0xA0 | distId);
        }

        /// <summary>
        /// The registers a finished calibration over lrv..urv leaves: the ADC trim maps the raw
        /// pressure onto the 4–20 mA fraction, the sensor terms pass it through, and the DAC trim
        /// undoes this channel's DAC error.
        /// </summary>
        public void Calibrate(float lrv, float urv)
        {
            double raw0 = mPressOffset + mPressGain * lrv / 100, raw1 = mPressOffset + mPressGain * urv / 100;
            double slope = (16.0 / 24) / (raw1 - raw0);
            int dig = 0;
            while (dig < 3 && slope / (1 << dig) >= 1.5)
                dig++;
            Put(0xC9, 3, (raw0 - (4.0 / 24) / slope) * (1 << 23));
            Put(0xCC, 2, (slope / (1 << dig) - 1) * 65536);
            Regs[0xD7] = (byte)(dig << 6);
            Put(0xAF, 2, 32767);                        // S0 just under 1
            Put(0xC5, 2, mDacOffset * 32768);
            Put(0xC7, 2, (1 / mDacGain - 1) * 65536);
            PutFloat(0xCF, lrv);
            PutFloat(0xD3, urv);
        }

        void Put(int reg, int bytes, double value)
        {
            long raw = (long)Math.Round(value);
            for (int i = 0; i < bytes; i++)
                Regs[reg + i] = (byte)(raw >> (8 * (bytes - 1 - i)));
        }

        void PutFloat(int reg, float value)
        {
            byte[] b = BitConverter.GetBytes(value);
            for (int i = 0; i < 4; i++)
                Regs[reg + i] = b[3 - i];
        }

        public int RawPressure(Bench bench)
        {
            return (int)Math.Round((mPressOffset + mPressGain * bench.Pressure / 100) * 0x800000);
        }

        /// <summary>The temperature reading keeps the 16 bits the PT-data frame carries.</summary>
        public int RawTemperature(Bench bench)
        {
            return (int)Math.Round((mTempOffset + (bench.Temperature - 25) / 256) * 0x800000) & ~0xFF;
        }

        /// <summary>Register values, with the live TDATA (0x06) and PDATA (0x09) readings.</summary>
        public byte Read(Bench bench, int reg)
        {
            if (reg >= 0x06 && reg <= 0x0B)
            {
                int value = reg < 0x09 ? RawTemperature(bench) : RawPressure(bench);
                return (byte)(value >> (8 * (2 - (reg - 0x06) % 3)));
            }
            return Regs[reg];
        }

        short S16(int reg) { return (short)((Regs[reg] << 8) | Regs[reg + 1]); }
        int U24(int reg) { return (Regs[reg] << 16) | (Regs[reg + 1] << 8) | Regs[reg + 2]; }
        int S24(int reg) { return ((Regs[reg] << 24) | (Regs[reg + 1] << 16) | (Regs[reg + 2] << 8)) >> 8; }

        public double LoopCurrent(Bench bench)
        {
            double dac;
            // In test mode the program writes a DAC code it has already corrected with the DAC
            // registers; otherwise the chip corrects its own output with them.
            if ((Regs[0xA5] & 0x01) != 0)
            {
                dac = ((Regs[0x12] << 8) | Regs[0x13]) / 65536.0;
            }
            else
            {
                double padc = RawPressure(bench) / (double)0x800000;
                double tdat = RawTemperature(bench) / (double)0x800000;
                double adc = (padc - U24(0xC9) / 8388608.0) * (1 + S16(0xCC) / 65536.0) * (1 << ((Regs[0xD7] >> 6) & 3));

                double kts = Regs[0xC0] / 128.0, mto = S16(0xC1) / 32768.0, kt = S16(0xC3) / 4096.0;
                double dT = (tdat - mto) * kt * (1 + kts * (tdat - mto) * kt) * 128;
                double x = S16(0xA9) / 32768.0 + S16(0xAB) / Math.Pow(2, 22) * dT + S16(0xAD) / Math.Pow(2, 29) * dT * dT;
                double g = S16(0xAF) / 32768.0 * (1 + S16(0xB1) / Math.Pow(2, 22) * dT + S16(0xB3) / Math.Pow(2, 29) * dT * dT);
                double y = (adc - x) * g;
                double output = y + S16(0xB5) / 32768.0 * y * y + S16(0xB7) / 65536.0 * y * y * y + Regs[0xCE] / 128.0;
                double v = (output - S24(0xB9) / 8388608.0) * (U24(0xBC) / 65536.0);
                dac = (v - S16(0xC5) / 32768.0) * (1 + S16(0xC7) / 65536.0);
            }
            return Math.Max(0, Math.Min(24, 24 * (mDacGain * dac + mDacOffset)));
        }
    }
}
