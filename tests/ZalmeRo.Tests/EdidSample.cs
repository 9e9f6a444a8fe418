using System;
using System.IO;
using System.Text;

namespace ZalmeRo.Tests
{
    /// <summary>
    /// Builds EDID test data: a 1.3 base block and a CEA-861 extension, each with a valid checksum.
    /// </summary>
    static class EdidSample
    {
        public static byte[] BaseBlock(bool digital, int extensions)
        {
            byte[] b = new byte[128];
            new byte[] { 0x00, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0x00 }.CopyTo(b, 0);
            b[0x08] = 0x04; b[0x09] = 0x43;                 // manufacturer "ABC"
            b[0x0A] = 0x34; b[0x0B] = 0x12;                 // product code 1234h
            b[0x0C] = 0x01;                                 // serial number 1
            b[0x10] = 12; b[0x11] = 30;                     // week 12 of 2020
            b[0x12] = 1; b[0x13] = 3;                       // EDID 1.3
            b[0x14] = (byte)(digital ? 0x80 : 0x1E);        // analog: blank-to-black, separate, composite, green sync
            b[0x15] = 52; b[0x16] = 32; b[0x17] = 0x78;     // 52 x 32 cm, gamma 2.2
            b[0x18] = 0x0A;                                 // RGB colour, preferred timing
            new byte[] { 0xEE, 0x91, 0xA3, 0x54, 0x4C, 0x99, 0x26, 0x0F, 0x50, 0x54 }.CopyTo(b, 0x19);
            b[0x23] = 0x21; b[0x24] = 0x08; b[0x25] = 0x00; // established timings
            b[0x26] = 0x81; b[0x27] = 0xC0;                 // 1280 x 720 at 60 Hz
            b[0x28] = 0x81; b[0x29] = 0xFC;                 // 1280 x 720 at 120 Hz
            for (int i = 0x2A; i < 0x36; i++) b[i] = 0x01;
            // 1920 x 1080 at 60 Hz, 148.5 MHz
            new byte[] { 0x02, 0x3A, 0x80, 0x18, 0x71, 0x38, 0x2D, 0x40, 0x58, 0x2C, 0x45, 0x00, 0x09, 0x25, 0x21, 0x00, 0x00, 0x1E }.CopyTo(b, 0x36);
            new byte[] { 0x00, 0x00, 0x00, 0xFD, 0x00, 0x38, 0x4C, 0x1E, 0x53, 0x11, 0x00, 0x0A, 0x20, 0x20, 0x20, 0x20, 0x20, 0x20 }.CopyTo(b, 0x48);
            new byte[] { 0x00, 0x00, 0x00, 0xFC, 0x00 }.CopyTo(b, 0x5A);
            Encoding.ASCII.GetBytes("TESTMON\n     ").CopyTo(b, 0x5F);
            new byte[] { 0x00, 0x00, 0x00, 0xFF, 0x00 }.CopyTo(b, 0x6C);
            Encoding.ASCII.GetBytes("SN12345\n     ").CopyTo(b, 0x71);
            b[0x7E] = (byte)extensions;
            return Checksum(b);
        }

        /// <summary>
        /// CEA-861 block of the given data blocks, by default video (VIC 16, 4, 3), audio (LPCM
        /// 2 ch, AC-3 6 ch), speaker allocation (FL/FR, LFE, FC, RL/RR) and HDMI vendor-specific
        /// (1.0.0.0, 225 MHz), then one 720p detailed timing.
        /// </summary>
        public static byte[] CeaBlock(params byte[] data)
        {
            byte[] b = new byte[128];
            if (data.Length == 0) data = new byte[] {
                0x43, 0x90, 0x04, 0x03,
                0x26, 0x09, 0x07, 0x07, 0x15, 0x07, 0x50,
                0x83, 0x0F, 0x00, 0x00,
                0x67, 0x03, 0x0C, 0x00, 0x10, 0x00, 0xB8, 0x2D };
            b[0] = 0x02; b[1] = 0x03; b[2] = (byte)(4 + data.Length); b[3] = 0xF1;
            data.CopyTo(b, 4);
            new byte[] { 0x01, 0x1D, 0x00, 0x72, 0x51, 0xD0, 0x1E, 0x20, 0x6E, 0x28, 0x55, 0x00, 0x09, 0x25, 0x21, 0x00, 0x00, 0x1E }.CopyTo(b, 4 + data.Length);
            return Checksum(b);
        }

        public static byte[] Checksum(byte[] block)
        {
            int sum = 0;
            for (int i = 0; i < 127; i++) sum += block[i];
            block[127] = (byte)((256 - sum % 256) % 256);
            return block;
        }

        public static byte[] Join(params byte[][] blocks)
        {
            MemoryStream all = new MemoryStream();
            foreach (byte[] block in blocks) all.Write(block, 0, block.Length);
            return all.ToArray();
        }

        /// <summary>A new, empty folder of the test's own.</summary>
        public static string Dir(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "zalmero-tests", name);
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string Write(string dir, string name, byte[] bytes)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllBytes(path, bytes);
            return path;
        }
    }
}
