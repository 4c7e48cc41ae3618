/*
 * Checks that selecting a folder fills the list form's ListView with one row per recording and
 * that a DF1 header with a zero frequency makes the selection throw. Each test builds files in a
 * fresh temp folder and attaches a ListViewModel to a ListViewSourceForm. It then calls the form's
 * select-node handler as the tree would and reads the ListView's items.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace NeuralFileExplorerv2_6.Tests
{
    public class ListViewModelTests
    {
        /// <summary>
        /// Only these extensions are passed as wanted, so notes.txt must not produce a row.
        /// </summary>
        private static readonly List<string> Extensions = new List<string> { ".DAT", ".DT2", ".DT4", ".DT6", ".DT8", ".DF1", ".XF1" };

        /// <summary>
        /// Writes the header, then SetLength pads the file with zeros up to length bytes, so length
        /// is the whole file size; the write time is set after the stream is disposed so no later
        /// write changes it.
        /// </summary>
        private static void WriteFile(string path, byte[] header, long length, DateTime lastWriteTime)
        {
            using (FileStream fs = new FileStream(path, FileMode.Create))
            {
                fs.Write(header, 0, header.Length);
                fs.SetLength(length);
            }
            File.SetLastWriteTime(path, lastWriteTime);
        }

        [Fact]
        public void SelectingAFolderListsItsRecordingsWithEachFilesOwnValues()
        {
            string folder = TestFiles.CreateFolder();
            DateTime start = DateTime.Now.AddHours(-1);
            // 10,240,000 bytes of a DT2 (32000 Hz, 32 channels, 2 bytes a sample) last 5 s.
            WriteFile(Path.Combine(folder, "rec1.DT2"), new byte[0], 10240000, start);
            WriteFile(Path.Combine(folder, "rec2.DT2"), new byte[0], 10240000, start.AddSeconds(5));
            // 3,000,000 bytes of a DAT (31250 Hz, 16 channels) last 3 s.
            WriteFile(Path.Combine(folder, "dat1.DAT"), new byte[0], 3000000, start.AddSeconds(100));
            // A neural segment factor of 1 over 8 channels leaves 400,000 neural bytes: 1.25 s at 20000 Hz.
            WriteFile(Path.Combine(folder, "xdaq.DF1"), TestFiles.Df1Header(20000, 8, 2, 108, 1), 3200000, start.AddSeconds(200));
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "not a recording");

            using (ListViewSourceForm form = new ListViewSourceForm())
            {
                // The model is not kept; the test only reads what the ListView holds after the
                // handler runs.
                new ListViewModel(form);
                form.TreeViewForm_OnSelectNode(this, new TreeSelectNodeArgs(folder, Extensions, EventArgs.Empty));

                // Each item becomes the texts of its subitems, starting with the file name, so a
                // row compares as one string array.
                string[][] rows = form.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>()
                    .Select(x => x.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(y => y.Text).ToArray()).ToArray();
                // Rows follow the write times rather than the names: dat1.DAT, though first by
                // name, comes third.
                Assert.Equal(new[] { "rec1.DT2", "0", "32", "32000", string.Empty, "5000", "Data" }, rows[0]);
                Assert.Equal(new[] { "rec2.DT2", "0", "32", "32000", string.Empty, "5000", "Data" }, rows[1]);
                Assert.Equal(new[] { "dat1.DAT", "1", "16", "31250", string.Empty, "3000", "Data" }, rows[2]);
                Assert.Equal(new[] { "xdaq.DF1", "2", "8", "20000", "Neural", "1250", "Data" }, rows[3]);
                Assert.Equal(4, rows.Length);
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public void SelectingAFolderWithADf1WhoseHeaderHasNoFrequencyThrows()
        {
            string folder = TestFiles.CreateFolder();
            WriteFile(Path.Combine(folder, "xdaq.DF1"), TestFiles.Df1Header(0, 8, 2, 108, 1), 3200000, DateTime.Now);

            using (ListViewSourceForm form = new ListViewSourceForm())
            {
                new ListViewModel(form);
                // Assert.Throws matches the exact type, so a subclass of Exception would fail the
                // test.
                Exception exception = Assert.Throws<Exception>(() => form.TreeViewForm_OnSelectNode(this, new TreeSelectNodeArgs(folder, Extensions, EventArgs.Empty)));
                Assert.Equal("Unable to get metadata", exception.Message);
            }
            Directory.Delete(folder, true);
        }
    }
}
