/*
 * Checks the low-level helpers one by one: OWI request building, CRC and reply parsing, and
 * big-endian float and 24-bit reads. It also covers struct conversion of short frames, timestamp
 * round trips and the external temperature fit of NSX2860Calibrate. Each test calls the helpers
 * directly, with no device or window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using FenvoVel;
using SydeVan.Device;
using Xunit;

namespace QuanoDex.Tests
{
    public class FrameTests
    {
        [Fact]
        public void OwiRequestCarriesLengthAndCrc()
        {
            // Address 0x90, command 3 and two data bytes give 6 bytes: address, total length,
            // command, the two data bytes and one CRC byte.
            int len = OWI.OWI_BuildRequest(0x90, 3, new byte[] { 0x12, 0x34 }, 2);

            Assert.Equal(6, len);
            Assert.Equal(new byte[] { 0x90, 6, 3, 0x12, 0x34 }, OWI.mRequestBuf.Take(5).ToArray());
            // The CRC covers the first five bytes and sits at index 5.
            Assert.Equal(OWI.OWI_CalcCRC(OWI.mRequestBuf, 5), OWI.mRequestBuf[5]);
            // A fixed check value: the CRC of the single byte 0x01 must be 0x07.
            Assert.Equal(0x07, OWI.OWI_CalcCRC(new byte[] { 0x01 }, 1));
        }

        [Fact]
        public void OwiReplyIsFoundAfterLeadingNoise()
        {
            byte[] frame = { 0x90, 7, 3, 0, 0xAB, 0xCD, 0 };
            frame[6] = OWI.OWI_CalcCRC(frame, 6);
            byte[] buf = new byte[10];
            buf[0] = 0x55;
            buf[1] = 0x13;
            frame.CopyTo(buf, 2);
            OWIRespFrame reply = new OWIRespFrame { boardAddr = 0x90, commandNo = 3 };

            // Length 9 covers the two noise bytes plus the seven frame bytes at indexes 2 to 8.
            // Reply data starts at frame byte 4, after the zero byte.
            Assert.True(OWI.OWI_ParseFrame(reply, buf, 9));
            Assert.Equal(0xAB, reply.data[0]);
            Assert.Equal(0xCD, reply.data[1]);

            // Index 8 holds the CRC; flipping its low bit must make the frame fail.
            buf[8] ^= 1;
            Assert.False(OWI.OWI_ParseFrame(reply, buf, 9));
            reply.commandNo = 4;
            // The CRC is restored but command 4 is expected, so the command mismatch alone rejects
            // the frame.
            buf[8] ^= 1;
            Assert.False(OWI.OWI_ParseFrame(reply, buf, 9));
        }

        [Fact]
        public void RegisterValuesAreBigEndian()
        {
            byte[] mem = new byte[8];
            // 1.5f is 0x3FC00000 in IEEE 754, and its four bytes land at indexes 2 to 5, most
            // significant first.
            Common.COM_PutFloat(mem, 2, 1.5f);
            Assert.Equal(new byte[] { 0, 0, 0x3F, 0xC0, 0, 0, 0, 0 }, mem);
            Assert.Equal(1.5f, Common.COM_PickFloat(mem, 2));

            // 0xFFFFFE is sign-extended from bit 23 to give -2; the second read starts at offset
            // 1.
            Assert.Equal(-2, Common.COM_PickInt24(new byte[] { 0xFF, 0xFF, 0xFE }, 0));
            Assert.Equal(0x123456, Common.COM_PickInt24(new byte[] { 0, 0x12, 0x34, 0x56 }, 1));
        }

        struct Words { public int A, B, C, D, E, F, G, H; }

        [Fact]
        public void ShortFramesAndTimestampsKeepTheirMeaning()
        {
            // A frame shorter than the structure leaves the other fields zero.
            IntPtr used = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Words)));
            // Words is eight ints, or 32 bytes. The block is filled with 0xFF and freed, so a
            // later allocation that reuses it starts with nonzero bytes, and any such leftovers
            // would show in the fields below.
            Marshal.Copy(Enumerable.Repeat((byte)0xFF, 32).ToArray(), 0, used, 32);
            Marshal.FreeHGlobal(used);
            // Only 4 bytes are given, and they fill A with 7.
            Words words = (Words)Common.COM_BytesToStruct(new byte[] { 7, 0, 0, 0 }, 0, 4, typeof(Words));
            Assert.Equal(new[] { 7, 0, 0, 0, 0, 0, 0, 0 }, new[] { words.A, words.B, words.C, words.D, words.E, words.F, words.G, words.H });

            // A timestamp taken away from UTC reads back as the time it was taken.
            string zone = Environment.GetEnvironmentVariable("TZ");
            try
            {
                // ClearCachedData drops the cached local zone so that the new TZ value is read.
                // The finally block restores the previous TZ (null removes it) and clears the
                // cache again.
                Environment.SetEnvironmentVariable("TZ", "Asia/Shanghai");
                TimeZoneInfo.ClearCachedData();
                DateTime back = Common.UnixTimeStampToDateTime(double.Parse(Common.GetTimeStampString()));
                // The whole round trip is allowed ±2 seconds.
                Assert.InRange((back - DateTime.Now).TotalSeconds, -2, 2);
            }
            finally
            {
                Environment.SetEnvironmentVariable("TZ", zone);
                TimeZoneInfo.ClearCachedData();
            }
        }

        [Fact]
        public void ExternalTemperatureFitReproducesReferences()
        {
            NSX2860Calibrate cal = new NSX2860Calibrate();
            var raw = new List<(double rawT, double refT)> { (0.05, 35.0), (-0.1, 5.0) };

            (double mt0, double kt, double kts) = cal.CalibrateExtTemp(2, raw, 0);
            foreach (var (err, _) in cal.CalculateExtTemp(raw, 0, mt0, kt, kts))
            {
                Assert.True(Math.Abs(err) < 1e-6);
            }

            var one = new List<(double rawT, double refT)> { (0.15, 31.4) };
            (mt0, kt, kts) = cal.CalibrateExtTemp(1, one, 0);
            Assert.True(Math.Abs(cal.CalculateExtTemp(one, 0, mt0, kt, kts)[0].Item1) < 1e-6);

            (mt0, kt, _) = cal.CalibrateExtTemp(1, new List<(double, double)> { (3.0, 25.0) }, 0);
            Assert.Equal(1.0, mt0);
            Assert.Equal(1.0, kt);
        }
    }
}
