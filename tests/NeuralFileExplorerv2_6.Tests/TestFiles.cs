using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NeuralFileExplorerv2_6.Tests
{
    /// <summary>
    /// Makes the folders and data files that the tests run on.
    /// </summary>
    internal static class TestFiles
    {
        internal static string CreateFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// A 108-byte DF1 header: the frequency at offset 8, the channel count (the block size of
        /// the GPS job) at offset 12 and one segment entry (type exponent, start, length) at 24.
        /// </summary>
        internal static byte[] Df1Header(int samplingFrequency, int numChannels, int typeExponent, int segmentStart, int segmentLength)
        {
            byte[] header = new byte[108];
            BitConverter.GetBytes(samplingFrequency).CopyTo(header, 8);
            BitConverter.GetBytes(numChannels).CopyTo(header, 12);
            BitConverter.GetBytes(typeExponent).CopyTo(header, 24);
            BitConverter.GetBytes(segmentStart).CopyTo(header, 28);
            BitConverter.GetBytes(segmentLength).CopyTo(header, 32);
            return header;
        }

        /// <summary>
        /// An NMEA sentence with the XOR checksum of the bytes between '$' and '*'.
        /// </summary>
        internal static string Nmea(string body)
        {
            int checksum = Encoding.ASCII.GetBytes(body).Aggregate(0, (x, b) => x ^ b);
            return "$" + body + "*" + checksum.ToString("X2") + "\r\n";
        }

        /// <summary>
        /// A UBX frame of class 1 and id 7 with the Fletcher checksum of its class to its payload.
        /// </summary>
        internal static byte[] Ubx(params byte[] payload)
        {
            List<byte> frame = new List<byte> { 0xB5, 0x62, 1, 7 };
            frame.AddRange(BitConverter.GetBytes((ushort)payload.Length));
            frame.AddRange(payload);
            byte checksumA = 0;
            byte checksumB = 0;
            foreach (byte value in frame.Skip(2))
            {
                checksumA += value;
                checksumB += checksumA;
            }
            frame.Add(checksumA);
            frame.Add(checksumB);
            return frame.ToArray();
        }

        /// <summary>
        /// Lets the worker's progress and completion run on this thread until it is done.
        /// </summary>
        internal static void WaitFor(ListViewSourceForm form)
        {
            DateTime deadline = DateTime.Now.AddSeconds(30);
            while (form.backgroundWorker1.IsBusy && DateTime.Now < deadline)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.False(form.backgroundWorker1.IsBusy);
        }
    }
}
