using System.Globalization;

namespace FenvoVel
{
    /// <summary>
    /// Temperature chamber. Type NONE (the temperature is set by hand) and the debug flag touch no
    /// port: the set point is remembered and read back. DENKI talks to the chamber on its port.
    /// The DENKI command set could not be looked up here: these are the fewest commands the five
    /// calls need, "ROM?" (identify), "TEMP, S{t}" (set point), "TEMP?" (reply "measured,set,..."),
    /// "MODE, CONSTANT" (run) and "MODE, STANDBY" (stop).
    /// </summary>
    public class TempBox
    {
        const string NAME = "DENKI";

        private static float mSetTemperature = 25;

        public static bool InitConfig(Uart uart, int type)
        {
            if (PubData.DebugEn.bTempBox || (type == PubData.TempBoxType.NONE))
                return true;

            return (type == PubData.TempBoxType.DENKI) && InstrumentCmd.Query(uart, NAME, "ROM?", out _);
        }

        public static bool SetTemperature(Uart uart, int type, float temperature)
        {
            if (PubData.DebugEn.bTempBox || (type == PubData.TempBoxType.NONE))
            {
                mSetTemperature = temperature;
                return true;
            }

            return (type == PubData.TempBoxType.DENKI)
                && InstrumentCmd.Send(uart, NAME, "TEMP, S" + temperature.ToString("F1", CultureInfo.InvariantCulture));
        }

        public static bool GetTemperature(Uart uart, int type, out float temperature)
        {
            temperature = 0;
            if (PubData.DebugEn.bTempBox || (type == PubData.TempBoxType.NONE))
            {
                temperature = mSetTemperature;
                return true;
            }

            return (type == PubData.TempBoxType.DENKI) && InstrumentCmd.QueryFloat(uart, NAME, "TEMP?", out temperature);
        }

        public static bool TempboxStart(Uart uart, int type)
        {
            if (PubData.DebugEn.bTempBox || (type == PubData.TempBoxType.NONE))
                return true;

            return (type == PubData.TempBoxType.DENKI) && InstrumentCmd.Send(uart, NAME, "MODE, CONSTANT");
        }

        public static bool TempboxStop(Uart uart, int type)
        {
            if (PubData.DebugEn.bTempBox || (type == PubData.TempBoxType.NONE))
                return true;

            return (type == PubData.TempBoxType.DENKI) && InstrumentCmd.Send(uart, NAME, "MODE, STANDBY");
        }
    }
}
