using System.Globalization;

namespace FenvoVel
{
    /// <summary>
    /// Mensor CPC4000/CPC6000 (and the shared calls of the CPC6050) in the Mensor command set:
    /// "Mode Control/Measure/Vent", "Setpt", "?" for the reading with Outform 1.
    /// The leak-test pair is the fewest commands the two calls need: "Leaktest val,diff,delay,time"
    /// and "Leaktest?", answered YES when the test passed.
    /// </summary>
    public class PresGen_CPC
    {
        const string NAME = "CPC";

        public static bool Init(Uart uart)
        {
            return InstrumentCmd.Send(uart, NAME, "Keylock Yes") && InstrumentCmd.Send(uart, NAME, "Outform 1")
                && InstrumentCmd.Query(uart, NAME, "ID?", out _);
        }

        public static bool StartZero(Uart uart)
        {
            return InstrumentCmd.Send(uart, NAME, "Autozero");
        }

        public static bool StartLeakTest(Uart uart, float val, float diff, float delay, float time)
        {
            return InstrumentCmd.Send(uart, NAME, string.Format(CultureInfo.InvariantCulture, "Leaktest {0},{1},{2},{3}", val, diff, delay, time));
        }

        public static bool GetLeakTestResult(Uart uart, out bool result)
        {
            bool bRet = InstrumentCmd.Query(uart, NAME, "Leaktest?", out string reply);
            result = bRet && reply.ToUpper().Contains("YES");
            return bRet;
        }

        public static bool SetVentMode(Uart uart)
        {
            return InstrumentCmd.Send(uart, NAME, "Mode Vent");
        }

        public static bool SetControlMode(Uart uart)
        {
            return InstrumentCmd.Send(uart, NAME, "Mode Control");
        }

        public static bool SetMeasureMode(Uart uart)
        {
            return InstrumentCmd.Send(uart, NAME, "Mode Measure");
        }

        /// <summary>
        /// Sets the point and switches to control, so the controller drives to it.
        /// </summary>
        public static bool SetPressure(Uart uart, float pressure)
        {
            return InstrumentCmd.Send(uart, NAME, "Setpt " + pressure.ToString(CultureInfo.InvariantCulture))
                && SetControlMode(uart);
        }

        public static bool GetPressure(Uart uart, out float pressure)
        {
            return InstrumentCmd.QueryFloat(uart, NAME, "?", out pressure);
        }
    }

    /// <summary>
    /// Mensor CPC6050, two channels: "Chan A/B" picks the active channel; venting vents both.
    /// </summary>
    public class PresGen_CPC6050
    {
        const string NAME = "CPC6050";

        public static bool Init(Uart uart)
        {
            return PresGen_CPC.Init(uart) && SetChannel(uart, PubData.DevType.cpc6050ch == 1 ? "B" : "A");
        }

        public static bool SetVentMode(Uart uart)
        {
            bool bRet = SetChannel(uart, "A") && PresGen_CPC.SetVentMode(uart)
                && SetChannel(uart, "B") && PresGen_CPC.SetVentMode(uart);
            return SetChannel(uart, PubData.DevType.cpc6050ch == 1 ? "B" : "A") && bRet;
        }

        public static bool SetChannel(Uart uart, string chName)
        {
            return InstrumentCmd.Send(uart, NAME, "Chan " + chName);
        }
    }
}
