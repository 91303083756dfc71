// Device stand-in: the control boards (addresses 0x80 + 16·n, 30 channels each) answering the
// OWI frames of CtrlBoard.cs: addr, length, command, data, CRC-8 (poly 0x07) in; addr, length,
// command, result, data, CRC out.
using System.IO;

namespace Devices
{
    class ControlBoard
    {
        readonly Bench mBench;
        readonly byte[] mSelected = new byte[8];

        public ControlBoard(Bench bench)
        {
            mBench = bench;
        }

        public void Run(Stream input, Stream output)
        {
            byte[] frame = new byte[300];
            while (true)
            {
                int addr = input.ReadByte();
                if (addr < 0)
                    return;
                if ((addr & 0x8F) != 0x80)
                    continue;
                int len = input.ReadByte();
                if (len < 4)
                    continue;
                frame[0] = (byte)addr;
                frame[1] = (byte)len;
                for (int i = 2; i < len; i++)
                    frame[i] = (byte)input.ReadByte();
                if (Crc(frame, len - 1) != frame[len - 1])
                    continue;

                byte[] reply = Handle((addr - 0x80) >> 4, frame[2], frame, len - 4, out byte result);
                int n = reply.Length;
                byte[] resp = new byte[n + 5];
                resp[0] = (byte)addr;
                resp[1] = (byte)(n + 5);
                resp[2] = frame[2];
                resp[3] = result;
                reply.CopyTo(resp, 4);
                resp[n + 4] = Crc(resp, n + 4);
                output.Write(resp, 0, resp.Length);
                output.Flush();
            }
        }

        static byte Crc(byte[] data, int len)
        {
            byte crc = 0;
            for (int i = 0; i < len; i++)
            {
                crc ^= data[i];
                for (int j = 0; j < 8; j++)
                    crc = (byte)((crc & 0x80) != 0 ? (crc << 1) ^ 0x07 : crc << 1);
            }
            return crc;
        }

        /// <summary>Data bytes of the request start at frame[3].</summary>
        byte[] Handle(int box, byte cmd, byte[] frame, int dataLen, out byte result)
        {
            result = 0;
            lock (mBench.Lock)
            {
                int first = box * Bench.CHANNELS_PER_BOARD;
                Channel selected = mBench.Channel(first + mSelected[box]);
                switch (cmd)
                {
                    case 0:                                         // software version
                    case 18:                                        // hardware version
                        return new byte[] { 1, 0 };
                    case 1:                                         // switch channel
                        mSelected[box] = frame[3];
                        mBench.SelectedChannel = first + frame[3];
                        return new byte[0];
                    case 10:                                        // switch the ammeter path
                        mBench.AmmeterMode[box] = frame[3];
                        return new byte[0];
                    case 11:                                        // write the selected channel's registers
                        if (selected == null) { result = 1; return new byte[0]; }
                        for (int i = 0; i < frame[4]; i++)
                            selected.Regs[(frame[3] + i) & 0xFF] = frame[5 + i];
                        return new byte[0];
                    case 12:                                        // read the selected channel's registers
                        if (selected == null) { result = 1; return new byte[0]; }
                        byte[] regs = new byte[frame[4]];
                        for (int i = 0; i < regs.Length; i++)
                            regs[i] = selected.Read(mBench, (frame[3] + i) & 0xFF);
                        return regs;
                    case 15:                                        // write one register of every channel
                        for (int i = 0; i < Bench.CHANNELS_PER_BOARD; i++)
                        {
                            Channel ch = mBench.Channel(first + i);
                            if (ch != null)
                                ch.Regs[frame[3]] = frame[4];
                        }
                        return new byte[0];
                    case 16:                                        // read one register of every channel
                        byte[] all = new byte[Bench.CHANNELS_PER_BOARD];
                        for (int i = 0; i < all.Length; i++)
                            all[i] = mBench.Channel(first + i)?.Read(mBench, frame[3]) ?? 0;
                        return all;
                    case 48:                                        // P (3 bytes) and T (2 bytes) of every channel
                        byte[] pt = new byte[Bench.CHANNELS_PER_BOARD * 5];
                        for (int i = 0; i < Bench.CHANNELS_PER_BOARD; i++)
                        {
                            Channel ch = mBench.Channel(first + i);
                            if (ch == null)
                                continue;
                            int p = ch.RawPressure(mBench), t = ch.RawTemperature(mBench);
                            pt[i * 5] = (byte)(p >> 16);
                            pt[i * 5 + 1] = (byte)(p >> 8);
                            pt[i * 5 + 2] = (byte)p;
                            pt[i * 5 + 3] = (byte)(t >> 16);
                            pt[i * 5 + 4] = (byte)(t >> 8);
                        }
                        return pt;
                    case 2:                                         // enter OWI mode, one channel
                    case 3:                                         // enter OWI mode, every channel
                    case 6:                                         // select mode
                    case 17:                                        // supply voltage
                        return new byte[0];
                    default:
                        result = 0xFF;
                        return new byte[0];
                }
            }
        }
    }
}
