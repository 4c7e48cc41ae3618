/*
 * Tests GPS extraction end to end through ListViewSourceForm joined to ListViewModel, as Program
 * joins them. Each test builds DF1 files in a new folder with WriteGpsFile, calls ExtractGps,
 * waits with TestFiles.WaitFor, then compares the output file with the payloads written and reads
 * the form's message list. The tests cover NMEA sentences spread over two files, UBX frames with a
 * bad checksum and a cut last frame, and a large run of unchecked bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace NeuralFileExplorerv2_6.Tests
{
    public class GpsExtractionTests
    {
        /// <summary>
        /// With the 2-byte length prefix, a chunk fits in a default block when it is at most 254
        /// bytes.
        /// </summary>
        private const int BlockSize = 256;

        /// <summary>
        /// Writes ASCII chunks into a DF1 file of BlockSize-byte blocks.
        /// </summary>
        private static void WriteGpsFile(string path, params string[] chunks)
        {
            WriteGpsFile(path, BlockSize, chunks.Select(x => Encoding.ASCII.GetBytes(x)).ToArray());
        }

        /// <summary>
        /// Writes a DF1 file whose GPS segment starts after the header and holds one
        /// length-prefixed chunk a block.
        /// </summary>
        private static void WriteGpsFile(string path, int blockSize, byte[][] chunks)
        {
            // The file holds a 108-byte header, then one block per chunk; for example, two chunks
            // in 256-byte blocks make a 620-byte file.
            byte[] file = new byte[108 + (chunks.Length * blockSize)];
            TestFiles.Df1Header(1000, blockSize, 7, 108, 2048).CopyTo(file, 0);
            for (int i = 0; i < chunks.Length; i++)
            {
                // Each block opens with the chunk's length as a ushort, and the chunk follows at
                // offset 2; any bytes after it stay zero.
                BitConverter.GetBytes((ushort)chunks[i].Length).CopyTo(file, 108 + (i * blockSize));
                chunks[i].CopyTo(file, 108 + (i * blockSize) + 2);
            }
            File.WriteAllBytes(path, file);
        }

        [Fact]
        public void ExtractsNmeaPayloadsInOrderAndNamesTheFileOfAFailedChecksum()
        {
            string folder = TestFiles.CreateFolder();
            string first = Path.Combine(folder, "first.DF1");
            string second = Path.Combine(folder, "second.DF1");
            string output = Path.Combine(folder, "out.nmea");
            // The recording begins inside a sentence.
            string[] firstChunks = { "0.5,M*4A\r\n" + TestFiles.Nmea("GPGGA,120000,4807.038,N"), TestFiles.Nmea("GPRMC,120001,A") };
            string good = TestFiles.Nmea("GPGGA,120002,4807.040,N");
            // Keeps the sentence up to its asterisk and writes 00 as its checksum digits, so the
            // second file opens with a sentence the test expects to fail.
            string bad = good.Substring(0, good.IndexOf('*') + 1) + "00\r\n";
            string[] secondChunks = { bad, TestFiles.Nmea("GPRMC,120003,A") };
            WriteGpsFile(first, firstChunks);
            WriteGpsFile(second, secondChunks);

            // BackgroundWorker posts progress and completion to the context that is current when
            // RunWorkerAsync runs, so setting it here sends the message-list updates to this
            // thread.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            using (ListViewSourceForm form = new ListViewSourceForm())
            {
                new ListViewModel(form);
                form.ExtractGps(new List<string> { first, second }, gpsType.Nmea, output);
                TestFiles.WaitFor(form);

                // Every chunk reaches the output unchanged and in file order, including the
                // leading fragment and the bad sentence, so a failed checksum is reported but not
                // dropped.
                Assert.Equal(string.Concat(firstChunks.Concat(secondChunks)), File.ReadAllText(output));
                ListBox messages = form.Controls.OfType<ListBox>().Single();
                // The fragment that opens the first file adds no line; only the second file is
                // named.
                Assert.Equal(new[] { $"Failed Checksum in file {second}", "Finished writing data to files." }, messages.Items.Cast<string>());

                // With an empty output name, no message is added, and the folder still holds only
                // the three files.
                form.ExtractGps(new List<string> { first, second }, gpsType.Nmea, string.Empty);
                TestFiles.WaitFor(form);
                Assert.Equal(2, messages.Items.Count);
                Assert.Equal(new[] { first, output, second }, Directory.GetFiles(folder).OrderBy(x => x));

                // This recording ends after the first checksum character of a sentence.
                string cut = Path.Combine(folder, "cut.DF1");
                // This file gets one failure line, and the run still ends with the finish line.
                WriteGpsFile(cut, bad, good.Substring(0, good.IndexOf('*') + 2));
                form.ExtractGps(new List<string> { cut }, gpsType.Nmea, cut + ".nmea");
                TestFiles.WaitFor(form);
                Assert.Equal(new[] { $"Failed Checksum in file {cut}", "Finished writing data to files." }, messages.Items.Cast<string>().Skip(2));

                // Passing the folder as the output path makes the write fail, and the failure is
                // reported in the message list.
                form.ExtractGps(new List<string> { first }, gpsType.noChecksum, folder);
                TestFiles.WaitFor(form);
                Assert.StartsWith($"Unable to write to {folder}: ", messages.Items.Cast<string>().Last());
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ChecksUbxFramesUpToOneCutOffAtTheEnd()
        {
            string folder = TestFiles.CreateFolder();
            byte[] good = TestFiles.Ubx(1, 2, 3, 4);
            byte[] bad = TestFiles.Ubx(5, 6, 7, 8);
            // Flipping the lowest bit of the frame's last byte breaks its checksum.
            bad[bad.Length - 1] ^= 1;
            byte[] last = TestFiles.Ubx(9, 10, 11, 12);

            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            using (ListViewSourceForm form = new ListViewSourceForm())
            {
                new ListViewModel(form);
                ListBox messages = form.Controls.OfType<ListBox>().Single();
                // The last frame is cut before its checksum bytes, then inside its header.
                foreach (int length in new[] { last.Length - 2, 4 })
                {
                    string file = Path.Combine(folder, $"ubx{length}.DF1");
                    string output = Path.Combine(folder, $"ubx{length}.ubx");
                    byte[][] chunks = { good, bad, last.Take(length).ToArray() };
                    WriteGpsFile(file, BlockSize, chunks);
                    form.ExtractGps(new List<string> { file }, gpsType.Ubx, output);
                    TestFiles.WaitFor(form);

                    // Every chunk reaches the output, the cut frame included, and for each length
                    // the run ends with one failure line followed by the finish line.
                    Assert.True(chunks.SelectMany(x => x).SequenceEqual(File.ReadAllBytes(output)));
                    Assert.Equal(new[] { $"Failed Checksum in file {file}", "Finished writing data to files." }, messages.Items.Cast<string>().Skip(messages.Items.Count - 2));
                }
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public void WritesTheBytesCarriedOverWhenTheLastFileFillsABatch()
        {
            string folder = TestFiles.CreateFolder();
            string output = Path.Combine(folder, "big.bin");
            // A fixed seed gives the same payloads on every run.
            Random random = new Random(1);
            List<string> files = new List<string>();
            List<byte> payloads = new List<byte>();
            // Only the second file takes the GPS bytes past 2^24 + 5000: 8195 blocks of 2048.
            foreach (int blocks in new[] { 1, 8194 })
            {
                byte[][] chunks = new byte[blocks][];
                for (int i = 0; i < blocks; i++)
                {
                    chunks[i] = new byte[2048];
                    random.NextBytes(chunks[i]);
                    payloads.AddRange(chunks[i]);
                }
                files.Add(Path.Combine(folder, $"big{files.Count + 1}.DF1"));
                // A 2050-byte block holds the 2-byte prefix and 2048 payload bytes, so every block
                // is full; the two files carry 2048 and 8194 × 2048 = 16,781,312 payload bytes,
                // 16,783,360 in all.
                WriteGpsFile(files.Last(), 2050, chunks);
            }

            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            using (ListViewSourceForm form = new ListViewSourceForm())
            {
                new ListViewModel(form);
                form.ExtractGps(files, gpsType.noChecksum, output);
                TestFiles.WaitFor(form);

                // The output must equal the payloads of both files in order, including the last
                // bytes of the second file.
                Assert.True(payloads.SequenceEqual(File.ReadAllBytes(output)));
                ListBox messages = form.Controls.OfType<ListBox>().Single();
                Assert.Equal("Finished writing data to files.", messages.Items.Cast<string>().LastOrDefault());
            }
            Directory.Delete(folder, true);
        }
    }
}
