/*
 * Handles two events from the list form. When a folder node is selected, it lists the folder's
 * files, keeps those with a wanted extension, orders them by last write time and groups runs of
 * files into recordings by the number in the name, the letters, the type and the gap between write
 * times. It then reads per-group metadata, either from a fixed table or from the file header, and
 * hands a flat list of DeuteronFileInfo to the form. When a GPS export is requested, it walks the
 * GPS segment of each selected file block by block and gathers the payloads into one growing
 * buffer, recording buffer offsets at each block and file end. Every 2^24 bytes it checks
 * checksums, appends a batch to the save file and shifts the offsets; after the last file it
 * checks and writes the rest. Header parsing throughout reads 12-byte segment entries starting at
 * byte 24 of a 108-byte header.
 */
namespace NeuralFileExplorerv2_6
{
    using NeuralFileExplorerv2_6.Properties;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;

    /// This is the ViewModel for the ListView which will generally display the details for the current time series.
    /// The purpose of this code is to separate the UI code (the form I mean) from the view model code 
    /// so that I can build and distribute alternative front ends later (such as a phone app?).

    /// <summary>
    /// ListViewModel
    /// </summary>
    internal class ListViewModel
    {
        /// The listViewSourceForm is the view for this view model.
        /// This is what will get the message about which node has been selected.
        private ListViewSourceForm ListViewSourceForm;
        /// <summary>
        /// Replaced on every node selection and read only while filtering that folder; matching is
        /// exact, case-sensitive string equality with FileInfo.Extension, so an entry must carry
        /// the same leading dot and letter case to match.
        /// </summary>
        private List<string> DesiredFileExtensions;

        /// <summary>
        /// Initializes a new instance of the <see cref="ListViewModel"/> class.
        /// </summary>
        /// <param name="listViewSourceForm">The ListViewSourceForm.</param>
        public ListViewModel(ListViewSourceForm listViewSourceForm)
        {
            // Kept because both handlers call back into the form later: the node handler through
            // PutItemsInView, and the GPS path through its progressBarForm.
            ListViewSourceForm = listViewSourceForm;

            // E(vent).Sender(is the node tree), E(vent).Data(holds the full path).
            ListViewSourceForm.OnNodeSelected += ListViewSourceForm_OnSelectNode;
            // Both handlers stay subscribed for as long as the form raises these events; nothing
            // here unsubscribes.
            listViewSourceForm.OnGpsSelected += ListViewSourceForm_OnGpsSelected;

        }
        /// <summary>
        /// Runs the GPS export on the worker passed in the event args. Per file it reads the header
        /// and whole file, appends GPS payloads to gpsBytes through ExtractGps, flushes a batch
        /// when the buffer outgrows 2^24 bytes, and on the last file checks and writes whatever
        /// remains. Progress is reported as the count of files done.
        /// </summary>
        private void ListViewSourceForm_OnGpsSelected(object sender, GpsSelectedArgs e)
        {
            // A null list returns silently, before any processor is built.
            if (e.SelectedFiles == null) { return; }
            // An empty list shows a message but does not return; the loop below then runs zero
            // times, so no file is written.
            if (e.SelectedFiles.Count == 0)
            {
                MessageBox.Show("No files in list");
            }
            var selectedFiles = e.SelectedFiles;
            var gpsProcessor = new GpsProcessor(ListViewSourceForm, e.gpsType);
            // With no save name the export stops here, before any file is read.
            if (string.IsNullOrEmpty(e.SaveFileName)) { return; }

            // fileEndGpsIndices holds, for each file since the last flush, the buffer length at
            // that file's end. blockEndGpsIndices holds one list per file of the buffer length
            // after each block. The capacities only preallocate.
            List<int> fileEndGpsIndices = new List<int>(100000);
            List<List<int>> blockEndGpsIndices = new List<List<int>>(100000);
            List<byte> gpsBytes = new List<byte>(10000000);
            byte[] gpsData;

            // Index of the file that was current at the last flush; it turns a position in
            // fileEndGpsIndices back into an index in selectedFiles.
            int start = 0;
            // In this loop we will process each individual deuteron (i.e. .dat, dt6, etc) file 
            // and extract the bytes which correspond to gps messages
            for (int fileIdx = 0; fileIdx < selectedFiles.Count; fileIdx++)
            {
                // Cancelling returns without writing the buffered remainder; batches already
                // appended stay in the save file.
                if (e.BgWorker.CancellationPending) { return; }

                // Added before extraction because ExtractGps appends its block ends to the last
                // list.
                blockEndGpsIndices.Add(new List<int>(1000));

                /*
                 * File Header:
                 *  1 Tag Value
                 *  2 Misc Information
                 *  3 Sample Frequency
                 *  4 Number of Channels
                 *  5 Session ID
                 *  6 Starting UTC Time
                 *  7 Starting microsecond
                 *  8 Comments
                 *  9 Samp. Size in Bytes
                 * 10 TimeTick per Sec
                 * 11 Time By Blocks
                 * 12 Segments
                 * 13 Segment ID
                 * 14 Start Time
                 * 15 Num Sample Unit
            */
                var headerBytes = GetHeaderBytes(selectedFiles[fileIdx]);
                // The int at header offset 12 is passed to ExtractGps as the stride between
                // blocks, in bytes.
                int numChannels = BitConverter.ToInt32(headerBytes, 12);
                // The whole file is held in memory while its GPS bytes are copied out.
                byte[] data = System.IO.File.ReadAllBytes(selectedFiles[fileIdx]);

                /*
                 * Block Header:
                 *  1 TimeTick
                 *  2 Reserved
                 *  3 Samples 
                */
                string dataTypesPresent = GetDataTypesPresent(headerBytes);
                string saveFile = e.SaveFileName;
                int gpsSegmentStart, gpsSegmentLength;
                // Matches on the comma-separated names built by GetDataTypesPresent.
                if (dataTypesPresent.Contains("GPS"))
                {
                    (gpsSegmentStart, gpsSegmentLength) = GetSegmentInfo(headerBytes, DataTypes.GPS_Reserved);
                    // The segment start is the offset of the first block whose GPS length prefix
                    // ExtractGps reads; that method also records this file's end offset.
                    gpsProcessor.ExtractGps(gpsSegmentStart, gpsSegmentLength, data, blockEndGpsIndices, gpsBytes, fileEndGpsIndices, fileIdx, numChannels);
                }
                else
                {
                    // A file without GPS still adds an end offset, equal to the current buffer
                    // length, so fileEndGpsIndices keeps one entry per file and the
                    // failure-to-file mapping stays aligned.
                    fileEndGpsIndices.Add(gpsBytes.Count);
                }

                // 2^24 = 16,777,216 bytes per flushed batch.
                int batchSize = (int)Math.Pow(2, 24);
                // once the buffer holds more than a batch (plus a margin), write the batch to the file and keep the rest for the next batch
                if (gpsBytes.Count > batchSize + 5000)
                {
                    // Checksums are checked only for the types that carry one; noChecksum data is
                    // written as is.
                    if (gpsProcessor.thisGpsType != gpsType.noChecksum)
                    {
                        // All messages come in pairs of start and end, so we will get a straddled ends list and starts list
                        // with the same, but offset, number of elements). This is important when I split the gps bytes and checksum bytes.
                        var messagesStarts = gpsProcessor.GetMessageStarts(gpsBytes.ToArray());
                        // Find returns the first start past the batch cut, or 0 if none. The
                        // checked range runs from the first start up to that start, so the message
                        // straddling the cut is checked whole in this pass.
                        int firstNonExtractableByteIndex = messagesStarts.Find(x => (x > batchSize));
                        if (messagesStarts.Count > 0)
                        {
                            var gpsBytesToCheck = gpsBytes.ToArray().SubArray(messagesStarts[0], firstNonExtractableByteIndex - messagesStarts[0]);
                            // Returns offsets of failed messages relative to gpsBytesToCheck,
                            // which is why the first start is added back below.
                            var indexsOfMessagesFailedChecksum = gpsProcessor.EvaluateGpsCheckSums(gpsBytesToCheck, e.BgWorker);
                            if (indexsOfMessagesFailedChecksum.Count > 0)
                            {
                                for (int i = 0; i < indexsOfMessagesFailedChecksum.Count; i++)
                                {
                                    int failedMessage = indexsOfMessagesFailedChecksum[i];
                                    // This maps a byte offset back to a file. The offset is into
                                    // the checked bytes, which begin at the first start. It uses
                                    // the first file whose recorded end offset is above the
                                    // failure, then shifts by start, which is the file index at
                                    // the last flush.
                                    int file = fileEndGpsIndices.FindLastIndex(x => x <= failedMessage + messagesStarts[0]) + 1;
                                    // For example, with end offsets [100, 250, 400], a first start
                                    // at 0 and a failure at offset 120, FindLastIndex gives 0, so
                                    // the position is 1, the file spanning bytes 100 to 250;
                                    // adding start converts that position to an index in
                                    // selectedFiles.
                                    file = file + start;

                                    string messageToDisplay = selectedFiles[file];
                                    // Reported with progress 0 and the file's path as the user
                                    // state.
                                    e.BgWorker.ReportProgress(0, $"Failed Checksum in file {messageToDisplay}");

                                }
                            }

                        }
                    }

                    // split the file into the batch we will write immediately and the left over bytes for the next batch
                    byte[] gpsBytesToWrite = gpsBytes.ToArray().SubArray(0, batchSize);
                    // Bytes past the cut are carried into the next batch; only the first batchSize
                    // bytes are written now.
                    gpsData = gpsBytes.ToArray().SubArray(batchSize, gpsBytes.Count - batchSize);
                    // The buffer is rebuilt from the remainder, so all offsets into it must be
                    // shifted below.
                    gpsBytes.Clear();
                    gpsBytes.AddRange(gpsData);

                    // A failed write, from lack of disk space or an exception, ends the export;
                    // earlier batches remain in the file.
                    if (WriteDataToFile(saveFile, gpsBytesToWrite, batchSize, e.BgWorker) < 0) { return; }

                    // Only the current file's block list and end offset survive the flush.
                    blockEndGpsIndices.RemoveRange(0, blockEndGpsIndices.Count - 1);
                    fileEndGpsIndices.RemoveRange(0, fileEndGpsIndices.Count - 1);
                    // The current file's end now sits at the remainder's length in the rebuilt
                    // buffer.
                    fileEndGpsIndices[0] = gpsBytes.Count;
                    for (int i = 0; i < blockEndGpsIndices[0].Count; i++)
                    {
                        // Shifting by the written length keeps block ends indexed into the new
                        // buffer; for example, ends of 16,777,000 and 16,779,000 become -216 and
                        // 1,784.
                        blockEndGpsIndices[0][i] -= gpsBytesToWrite.Length;
                    }
                    // Position 0 of fileEndGpsIndices now stands for this file.
                    start = fileIdx;

                }
                // On the last file, everything still buffered is checked and appended.
                if (fileIdx == (selectedFiles.Count - 1))
                {
                    if (gpsProcessor.thisGpsType != gpsType.noChecksum)
                    {
                        // All messages come in pairs of start and end, so we will get a straddled ends list and starts list
                        // with the same, but offset, number of elements). This is important when I split the gps bytes and checksum bytes.
                        var gpsMessageStartsIdxs = gpsProcessor.GetMessageStarts(gpsBytes.ToArray());
                        // UBX has no end marker: a frame carries its own length.
                        var gpsMessageEndsIdxs = gpsProcessor.thisGpsType == gpsType.Ubx ? new List<int>() : gpsProcessor.GetMessageEnds(gpsBytes.ToArray());
                        // A flush can split a message, and a recording can begin inside one, so an
                        // end before the first start belongs to no message here.
                        gpsMessageEndsIdxs.RemoveAll(x => x < gpsMessageStartsIdxs.FirstOrDefault());
                        // Both starts and ends are needed for NMEA; UBX needs only starts, because
                        // a frame's length field gives its end.
                        if (gpsMessageStartsIdxs.Count > 0 && (gpsMessageEndsIdxs.Count > 0 || gpsProcessor.thisGpsType == gpsType.Ubx))
                        {
                            // Used only when no branch below applies. These zero bytes contain no
                            // start pattern, so EvaluateGpsCheckSums finds no messages in them.
                            var gpsBytesToCheck = new byte[100];
                            // UBX: check from the first start to the end of the buffer.
                            if (gpsProcessor.thisGpsType == gpsType.Ubx)
                            {
                                // Every frame from the first start on; EvaluateGpsCheckSums skips
                                // one that is cut off at the end.
                                gpsBytesToCheck = gpsBytes.ToArray().SubArray(gpsMessageStartsIdxs[0], gpsBytes.Count - gpsMessageStartsIdxs[0]);
                            }
                            else if ((gpsMessageEndsIdxs.Count < gpsMessageStartsIdxs.Count) | (gpsBytes.Count < (gpsMessageEndsIdxs[gpsMessageEndsIdxs.Count - 1] + 3)))
                            {
                                // NMEA whose last message is incomplete, with fewer ends than
                                // starts or fewer than two checksum characters after the last '*'.
                                // The range stops at the last start, leaving that message
                                // unchecked; for example, with starts [0, 40, 80], ends [35, 75]
                                // and 90 bytes, bytes 0 to 79 are checked.
                                gpsBytesToCheck = gpsBytes.ToArray().SubArray(gpsMessageStartsIdxs[0], gpsMessageStartsIdxs[gpsMessageStartsIdxs.Count - 1] - gpsMessageStartsIdxs[0]);
                            }
                            else if (gpsMessageEndsIdxs.Count == gpsMessageStartsIdxs.Count)
                            {
                                // Every start has an end: the range reaches the last '*' plus its
                                // two hex characters. With starts [0, 40] and ends [35, 75], the
                                // length is 75 - 0 + 1 + 2 = 78, covering bytes 0 to 77.
                                gpsBytesToCheck = gpsBytes.ToArray().SubArray(gpsMessageStartsIdxs[0], gpsMessageEndsIdxs[gpsMessageEndsIdxs.Count - 1] - gpsMessageStartsIdxs[0] + 1 + 2);
                            }
                            var indexsOfMessagesFailedChecksum = gpsProcessor.EvaluateGpsCheckSums(gpsBytesToCheck, e.BgWorker);
                            if (indexsOfMessagesFailedChecksum.Count > 0)
                            {
                                for (int i = 0; i < indexsOfMessagesFailedChecksum.Count; i++)
                                {
                                    int failedMessage = indexsOfMessagesFailedChecksum[i];
                                    // Offsets are relative to the checked range, so the first
                                    // start is added back before searching the file end offsets.
                                    int file = fileEndGpsIndices.FindLastIndex(x => x <= failedMessage + gpsMessageStartsIdxs[0]) + 1;
                                    file = file + start;

                                    string messageToDisplay = selectedFiles[file];
                                    e.BgWorker.ReportProgress(fileIdx + 1, $"Failed Checksum in file {messageToDisplay}");
                                }
                            }

                        }
                    }

                    // Appends the whole remainder; the finish message is sent only if the write
                    // succeeded.
                    if (WriteDataToFile(saveFile, gpsBytes.ToArray(), gpsBytes.Count, e.BgWorker) > 0)
                    {
                        e.BgWorker.ReportProgress(fileIdx + 1, "Finished writing data to files.");
                    }
                }
                // One progress step per file, whether or not it held GPS data.
                e.BgWorker.ReportProgress(fileIdx + 1);
            }
        }

        /// <summary>
        /// Holds the chosen GPS type and the form. It finds message starts and ends by byte
        /// pattern, checks checksums and copies GPS payloads out of a file's blocks into the shared
        /// buffer.
        /// </summary>
        internal class GpsProcessor
        {
            /// <summary>
            /// ExtractGps treats a block length prefix above 2048 as the end of the GPS data and
            /// stops.
            /// </summary>
            private const int maxGpsBytesPerBlock = 2048;
            /// <summary>
            /// Offsets within a UBX frame used by EvaluateGpsCheckSums: the payload length field
            /// sits at offset 4, 6 bytes come before the payload, and the checksum sum begins at
            /// offset 2, after the two start bytes.
            /// </summary>
            private const int gpsPayloadLengthIndexStart = 4;
            /// <summary>
            /// Used by ExtractGps as the size of each block's ushort length prefix, not in frame
            /// parsing.
            /// </summary>
            private const int numBytesGpsPayloadLengthIndex = 2;
            private const int gpsPrePayloadBytes = 6;
            private const int gpsMessageStartPostConstId = 2;
            private ListViewSourceForm ListViewSourceForm;
            /// <summary>
            /// Set at construction; it selects the branch in every method below.
            /// </summary>
            internal gpsType thisGpsType;
            /// <summary>
            /// Byte patterns searched with FindSubarray to locate message starts and NMEA ends.
            /// </summary>
            readonly byte[] startGpsMessageUbx = new byte[] { 181, 98 };
            readonly byte[] startGpsMessageNmea = new byte[] { 36 }; // $
            readonly byte[] endGpsMessageNmea = new byte[] { 42 }; // *

            internal GpsProcessor(ListViewSourceForm listViewSourceForm, gpsType thisGpsType)
            {
                ListViewSourceForm = listViewSourceForm;
                this.thisGpsType = thisGpsType;
            }
            /// <summary>
            /// Returns every position where the start pattern for the current type occurs. Any
            /// other type gets an empty list.
            /// </summary>
            internal List<int> GetMessageStarts(byte[] gpsBytes)
            {
                List<int> gpsMessageStartIndices = new List<int>(10000);
                switch (thisGpsType)
                {
                    case gpsType.Ubx:
                        gpsMessageStartIndices = gpsBytes.FindSubarray(startGpsMessageUbx);
                        break;
                    case gpsType.Nmea:
                        gpsMessageStartIndices = gpsBytes.FindSubarray(startGpsMessageNmea);
                        break;
                    default:
                        break;
                }
                return gpsMessageStartIndices;
            }
            /// <summary>
            /// For UBX it shows a message and returns an empty list; the export avoids calling it
            /// for UBX.
            /// </summary>
            internal List<int> GetMessageEnds(byte[] gpsBytes)
            {
                List<int> gpsMessageEndIndices = new List<int>(10000);
                switch (thisGpsType)
                {
                    case gpsType.Ubx:
                        MessageBox.Show("Ubx does not have an end signifier");
                        break;
                    case gpsType.Nmea:
                        gpsMessageEndIndices = gpsBytes.FindSubarray(endGpsMessageNmea);
                        break;
                    default:
                        break;
                }
                return gpsMessageEndIndices;
            }

            /// <summary>
            /// Returns the offsets in gpsBytes of messages whose checksum fails. For NMEA, an
            /// orphan '*' is reported by its own offset. UBX sums the frame from class byte to
            /// payload end; NMEA XORs the bytes between '$' and '*'.
            /// </summary>
            internal List<int> EvaluateGpsCheckSums(byte[] gpsBytes, BackgroundWorker bgWorker)
            {
                List<int> indicesOfMessagesFailedChecksum = new List<int>(1000); // these  are the starting indicies of the bytes that failed the checksum
                List<int> gpsMessageStartIndices = GetMessageStarts(gpsBytes);
                bool showedWarning = false;
                switch (thisGpsType)
                {
                    case gpsType.Ubx:
                        // A progress form sized to the number of frames is opened here and closed
                        // after the loop.
                        ListViewSourceForm.progressBarForm = new ProgressBarForm(gpsMessageStartIndices.Count, "Checking checksums");

                        // The warning does not stop the method; with no starts the loop does
                        // nothing and an empty list is returned.
                        if (gpsMessageStartIndices.Count == 0)
                        {
                            MessageBox.Show("Warning! There are no GPS messages in these files. Ensure you have selected the correct extension (.ubx or .nmea)");
                        }
                        // first make a list of all the starts of tyhe messages that match the right pattern
                        for (int i = 0; i < gpsMessageStartIndices.Count; i++)
                        {
                            if (bgWorker.CancellationPending) { break; }
                            uint CK_A = 0;
                            uint CK_B = 0;
                            var startIdx = gpsMessageStartIndices[i];
                            // The UBX payload length is a little-endian ushort at offset 4, after
                            // the sync bytes, class and id. The frame is 6 header bytes, then the
                            // payload, then CK_A and CK_B. A frame cut inside its header counts as
                            // an empty payload, which the bounds check below rejects.
                            int messageLength = startIdx + gpsPrePayloadBytes <= gpsBytes.Length ? BitConverter.ToUInt16(gpsBytes, startIdx + gpsPayloadLengthIndexStart) : 0;
                            // endMessageIdx is where CK_A sits: for a start at 10 with payload
                            // length 8, CK_A is at 24 and CK_B at 25, so the buffer must hold at
                            // least 26 bytes.
                            var endMessageIdx = startIdx + gpsPrePayloadBytes + messageLength;
                            // The bounds check rejects a frame whose payload or two checksum bytes
                            // run past the buffer.
                            if (endMessageIdx + 2 > gpsBytes.Length)
                            {
                                if (!showedWarning)
                                {
                                    MessageBox.Show("All checksums are good", "Done checksum", MessageBoxButtons.OK);
                                }
                                continue;
                            }
                            int trueCheckSum_A = gpsBytes[endMessageIdx];
                            int trueCheckSum_B = gpsBytes[endMessageIdx + 1];
                            // The sums are kept as uint and only their low bytes are compared. For
                            // example, class 1, id 2 and length 0 give a running CK_A of 1, 3, 3,
                            // 3 and a CK_B of 1, 4, 7, 10, so the expected bytes are 3 and 10.
                            for (int j = gpsMessageStartPostConstId; j < (messageLength + gpsPrePayloadBytes); j++)
                            {
                                CK_A = CK_A + gpsBytes[startIdx + j];
                                CK_B = CK_B + CK_A;
                            }
                            var bitConvCheck_A = BitConverter.GetBytes(CK_A);
                            var bitConvCheck_B = BitConverter.GetBytes(CK_B);
                            // The first byte from BitConverter.GetBytes is the low byte on
                            // little-endian machines.
                            var evalCheckA = bitConvCheck_A[0];
                            var evalCheckB = bitConvCheck_B[0];
                            if ((evalCheckA != trueCheckSum_A) | (evalCheckB != trueCheckSum_B))
                            {
                                // The frame's start offset is recorded, not that of its checksum
                                // bytes.
                                indicesOfMessagesFailedChecksum.Add(startIdx);
                                showedWarning = true;
                            }
                            // Progress is reported per frame here, unlike the per-file steps in
                            // the export loop.
                            bgWorker.ReportProgress(i);
                        }
                        ListViewSourceForm.progressBarForm.Close();
                        ListViewSourceForm.progressBarForm.Dispose();
                        break;
                    case gpsType.Nmea:
                        // The i-th start is paired with the i-th end; the inserts below realign
                        // the two lists when a '$' or a '*' is missing.
                        List<int> gpsMessageEndIndicies = gpsBytes.FindSubarray(endGpsMessageNmea);
                        // NMEA has a defined end: The "*"
                        for (int i = 0; i < gpsMessageStartIndices.Count; i++)
                        {
                            if (bgWorker.CancellationPending) { return indicesOfMessagesFailedChecksum; }

                            var startIdx = gpsMessageStartIndices[i];
                            if (i < gpsMessageEndIndicies.Count)
                            {

                                var endIdx = gpsMessageEndIndicies[i];
                                // If the next '$' comes before this '*', this message has no end
                                // of its own: it is marked failed, and a 0 is inserted into the
                                // ends so this end pairs with the next start. For example, starts
                                // [0, 20, 50] and ends [45, 70] become ends [0, 45, 70], and start
                                // 20 then pairs with 45.
                                if ((i < gpsMessageStartIndices.Count - 1) && gpsMessageStartIndices[i + 1] < endIdx)
                                {
                                    indicesOfMessagesFailedChecksum.Add(startIdx);
                                    gpsMessageEndIndicies.Insert(i, 0);
                                    showedWarning = true;
                                }
                                else if ((i > 0) && (endIdx < startIdx))
                                {
                                    indicesOfMessagesFailedChecksum.Add(endIdx);
                                    gpsMessageStartIndices.Insert(i, 0);
                                    showedWarning = true;
                                }
                                else
                                {
                                    // The length excludes both '$' and '*'. For "$AB*03", 0x41 XOR
                                    // 0x42 = 0x03, which matches the text "03".
                                    var messageLength = endIdx - startIdx - 1;
                                    int evalCheckA = 0;
                                    var msgBytes = gpsBytes.SubArray(startIdx + 1, messageLength);
                                    for (int k = 0; k < msgBytes.Length; k++)
                                    {
                                        evalCheckA = evalCheckA ^ msgBytes[k];
                                    }

                                    // X2 gives uppercase hex and the comparison is ordinal, so a
                                    // lowercase checksum in the data counts as a failure.
                                    string hrA = evalCheckA.ToString("X2");
                                    byte[] trueCheckSum_A = gpsBytes.SubArray(endIdx + 1, 2);
                                    string hrTrueA = Encoding.ASCII.GetString(trueCheckSum_A);
                                    if (!hrA.Equals(hrTrueA))
                                    {
                                        indicesOfMessagesFailedChecksum.Add(startIdx);
                                        showedWarning = true;
                                    }

                                }
                            }
                        }
                        break;
                    default:
                        break;
                }

                return indicesOfMessagesFailedChecksum;
            }

            public static string GetBytesToString(byte[] value)
            {
                return new System.Runtime.Remoting.Metadata.W3cXsd2001.SoapHexBinary(value).ToString();
            }
            internal static string ByteArrayToString(byte[] ba)
            {
                StringBuilder hex = new StringBuilder(ba.Length * 2);
                foreach (byte b in ba)
                    hex.AppendFormat("{0:x2}", b);
                return hex.ToString();
            }

            /// <summary>
            /// Walks the blocks of one file from segmentStart with a stride of blockSize. Each
            /// block starts with a ushort payload length, and the payload follows it. For example,
            /// with a start of 100 and a stride of 4096, lengths are read at 100, 4196 and so on,
            /// and payloads begin at 102, 4198 and so on.
            /// </summary>
            internal void ExtractGps(
                int segmentStart,
                int segmentLength,
                byte[] fileBytes,
                List<List<int>> blockEndGpsIndices,
                List<byte> gpsBytes,
                List<int> fileEndGpsIndices,
                int fileIdx,
                int blockSize)
            {
                for (int i = segmentStart; i < fileBytes.Length; i += blockSize)
                {
                    ushort gpsLength = BitConverter.ToUInt16(fileBytes, i);
                    // A length above 2048 ends the walk for this file.
                    if (gpsLength > maxGpsBytesPerBlock) { break; }
                    int gpsPayloadStart = i + numBytesGpsPayloadLengthIndex;
                    byte[] gpsPayload = new byte[gpsLength];
                    Array.Copy(fileBytes, gpsPayloadStart, gpsPayload, 0, gpsLength);

                    gpsBytes.AddRange(gpsPayload);
                    // Records the buffer length after each block in the current file's list, which
                    // the export added just before this call.
                    blockEndGpsIndices[blockEndGpsIndices.Count - 1].Add(gpsBytes.Count);
                }
                // Added once per file, after all its blocks.
                fileEndGpsIndices.Add(gpsBytes.Count);
            }
            private int GetIndexOfBadMessageInBlock(List<int> startMessageIndices, int badMessageStartIdx, List<int> thisFileBlockEndGpsIndices, int badBlock)
            {
                return startMessageIndices.FindAll((x) => (x >= thisFileBlockEndGpsIndices[badBlock]) && (x <= badMessageStartIdx)).Count - 1;
            }
            private int GetBlockWithBadMessage(int badMessageStartIdx, List<int> thisFileBlockEndGpsIndices)
            {
                return thisFileBlockEndGpsIndices.FindLastIndex((x) => x <= badMessageStartIdx);
            }
            private int GetFileWithBadMessage(int badMessageStartIdx, List<int> fileEndGpsIndices)
            {
                return fileEndGpsIndices.FindLastIndex((x) => x <= badMessageStartIdx);
            }
        }

        /// <summary>
        /// Lists the selected folder, keeps files whose extension is wanted, orders them by name
        /// and passes them to SortRecordings. If no file matches, the form is not called, so the
        /// list view keeps what it showed before.
        /// </summary>
        private void ListViewSourceForm_OnSelectNode(object sender, TreeSelectNodeArgs e)
        {
            string fullPath = e.Fullpath;
            DesiredFileExtensions = e.DesiredFileExtensions;
            var fileInfo = new DirectoryInfo(fullPath);

            FileInfo[] files = new FileInfo[0];
            // A missing folder gives an empty file list.
            if (fileInfo.Exists)
            {
                try
                {
                    files = fileInfo.GetFiles();
                }
                catch (UnauthorizedAccessException)
                {
                    // A folder that can't be listed gives no files, as it gives the tree no children.
                }
            }

            var filteredFiles = new List<FileInfo>(5000);
            for (int i = 0; i < files.Length; i++)
            {
                bool meetsExtensionRequirement = false;
                string extension = files[i].Extension;
                for (int j = 0; j < DesiredFileExtensions.Count; j++)
                {
                    if (extension.Equals(DesiredFileExtensions[j]))
                    {
                        meetsExtensionRequirement = true;
                        break;
                    }
                }
                if (meetsExtensionRequirement)
                {
                    filteredFiles.Add(files[i]);
                }
            }
            // SortRecordings orders again by write time. OrderBy is stable, so files with equal
            // write times keep this name order.
            filteredFiles = filteredFiles.OrderBy(x => x.Name).ToList();
            if (filteredFiles.Count > 0) { SortRecordings(filteredFiles); }
        }

        /// <summary>
        /// Splits the write-time-ordered files into groups, then flattens the groups into
        /// DeuteronFileInfo items. Each item carries its group's channel count, sampling frequency,
        /// data types and expected length, plus a data index that counts only data groups.
        /// </summary>
        private void SortRecordings(List<FileInfo> files)
        {
            /*
             * Sorting Protocol:
             *  Files are grouped into one recording while
             *      - the file name ends in a number that increases by one from the file before,
             *      - the file extension and the letters of the name stay the same,
             *      - the last write time differs from the one before by about the expected file length.
             */


            var sortedFiles = GetRecordingNumberList(files);

            // Parallel lists with one entry per group, filled in the same order.
            var blocksToCombineIndices = new List<List<int>>(1000);

            var numChannels = new List<int>(1000);
            var types = new List<string>(1000);
            var samplingFrequencies = new List<float>(1000);
            var expectedLengthsInMs = new List<int>(1000);

            int fileNumber = -1;
            int currentFileIdx = 0;
            FileMetaData fileLengthRanges = new FileMetaData(0, 0, 0, 0, 0, false, null);

            // while this statement blocks just adds files that appear to be in a single session together
            while (currentFileIdx < sortedFiles.Count)
            {
                FileInfo thisFile = sortedFiles[currentFileIdx];
                // The extension is matched to FileTypes without its dot and in upper case, so
                // ".dt2" gives DT2.
                bool extensionIsFileType = Enum.TryParse(thisFile.Extension.TrimStart(new char[] { '.' }).ToUpper(), out FileTypes thisFileType);
                // All digits before the first dot are joined into one number, so "rec12_3.dt2"
                // gives 123. No digits or an overflow makes TryParse fail, and the file then forms
                // a group by itself.
                bool nameHasNumber = int.TryParse(new String(thisFile.Name.Split('.')[0].Where(Char.IsDigit).ToArray()), out fileNumber);
                string thisFileLetters = new String(thisFile.Name.Split('.')[0].Where(Char.IsLetter).ToArray());

                // The time window and the group metadata come from the group's first file.
                // Enum.Parse inside it throws for an extension outside FileTypes.
                fileLengthRanges = GetFileLengthRange(thisFile);
                DateTime lastFileWrite = thisFile.LastWriteTime;
                // The "last" variables hold the previous file's values as the loop advances.
                int lastFileNumber = fileNumber;
                FileTypes lastFileType = thisFileType;
                var lastFileLetters = thisFileLetters;

                bool numberFollowsOn = true;
                bool sameFileType = true;
                bool sameLetters = true;
                bool timeReasonable = true;

                var startFileIdx = currentFileIdx;
                if (nameHasNumber)
                {
                    do
                    {
                        currentFileIdx++;
                        if (currentFileIdx == sortedFiles.Count) break;

                        thisFile = sortedFiles[currentFileIdx];
                        // fileNumber and thisFileType take the previous file's values here, and
                        // the "last" variables are refilled from the new file below, so each
                        // comparison is between neighbours.
                        fileNumber = lastFileNumber;
                        thisFileType = lastFileType;

                        var thisFileWrite = thisFile.LastWriteTime;
                        // The gap is measured from the previous file's write time but compared
                        // with the first file's window; with an expected 60 s, the window is 58 to
                        // 62 s, so a file written 60.5 s after its neighbour stays in the group.
                        var secondsSinceLastWrite = (thisFileWrite - lastFileWrite).TotalSeconds;
                        if ((secondsSinceLastWrite >= fileLengthRanges.MinLength) & (secondsSinceLastWrite <= fileLengthRanges.MaxLength))
                        {
                            timeReasonable = true;
                        }
                        else
                        {
                            timeReasonable = false;
                        }
                        lastFileWrite = thisFileWrite;

                        extensionIsFileType = Enum.TryParse(thisFile.Extension.TrimStart(new char[] { '.' }).ToUpper(), out lastFileType);
                        lastFileNumber = -1;
                        nameHasNumber = int.TryParse(new String(thisFile.Name.Split('.')[0].Where(Char.IsDigit).ToArray()), out lastFileNumber);
                        lastFileLetters = new String(thisFile.Name.Split('.')[0].Where(Char.IsLetter).ToArray());

                        // The number must rise by exactly one, as in 7 followed by 8.
                        numberFollowsOn = (lastFileNumber == (fileNumber + 1));
                        sameFileType = (thisFileType == lastFileType);
                        // thisFileLetters is never updated inside the loop, so every file must
                        // match the first file's letters.
                        sameLetters = (thisFileLetters == lastFileLetters);
                        // watch for the one where only the colour number changes
                        if (nameHasNumber & extensionIsFileType & numberFollowsOn & timeReasonable & sameFileType & sameLetters) { continue; }
                        else { break; }

                    } while (currentFileIdx < sortedFiles.Count);
                }
                else { currentFileIdx++; }

                // The group is the inclusive range from startFileIdx up to the file before
                // currentFileIdx.
                var endFileIdx = currentFileIdx - 1;

                var combinedBlocksIndices = new List<int>(5000);
                for (int i = startFileIdx; i <= endFileIdx; i++)
                {
                    combinedBlocksIndices.Add(i);
                }
                // Types, channels, frequency and expected length are stored once per group.
                types.Add(fileLengthRanges.DataTypesPresent);
                blocksToCombineIndices.Add(combinedBlocksIndices);
                numChannels.Add(fileLengthRanges.NumChannels);
                samplingFrequencies.Add(fileLengthRanges.SamplingFrequency);
                expectedLengthsInMs.Add(fileLengthRanges.ExpectedLengthInMs);
            }

            List<DeuteronFileInfo> allFileInfo = new List<DeuteronFileInfo>(5000);
            int fileIndex = 0;
            EventDataFileType dataFileType = EventDataFileType.Data;
            for (int i = 0; i < blocksToCombineIndices.Count; i++)
            {
                for (int j = 0; j < blocksToCombineIndices[i].Count; j++)
                {
                    int sortedFileIdx = blocksToCombineIndices[i][j];
                    dataFileType = GetFileType(sortedFiles[sortedFileIdx].Name);
                    int thisFileIdx = fileIndex;
                    switch (dataFileType)
                    {
                        // these are data files, so use the count
                        case EventDataFileType.Data:
                            thisFileIdx = fileIndex;
                            break;
                        // an index of -1 means that there should not be a corresponding tree node.
                        case EventDataFileType.CompressedEvent:
                            thisFileIdx = -1;
                            break;
                        // an index of -2 means that there should not be a corresponding tree node either.
                        case EventDataFileType.Event:
                            thisFileIdx = -2;
                            break;
                    }
                    // Channel count, sampling frequency, data types and expected length are
                    // stored per group, from the group's first file.
                    allFileInfo.Add(new DeuteronFileInfo(sortedFiles[sortedFileIdx], numChannels[i], thisFileIdx, samplingFrequencies[i], types[i], expectedLengthsInMs[i], dataFileType));
                }
                // fileIndex advances once per group, and only when the group's last file is a data
                // file. Groups [data, data], [EVNT] and [data] give indices 0, 0, -1 and 1.
                if (dataFileType == EventDataFileType.Data)
                {
                    fileIndex++;
                }
            }
            // The form receives every file, including event files marked -1 or -2.
            ListViewSourceForm.PutItemsInView(allFileInfo);
        }

        /// <summary>
        /// Reads the segment entries of the header, 12 bytes each from offset 24; a 108-byte header
        /// gives entries at 24, 36 and so on up to 96, seven in all. The first uint of each entry
        /// is an exponent, and 2 raised to it is matched against DataTypes. Unknown values are
        /// skipped.
        /// </summary>
        internal static string GetDataTypesPresent(byte[] headerBytes)
        {
            int byteCounter = 24; // the start of the first of the indicator of number of different data types
            string dataTypesString = "";
            while (byteCounter < headerBytes.Length)
            {
                uint pow = BitConverter.ToUInt32(headerBytes, byteCounter);

                // The stored value is an exponent, so 3 is looked up as 8.
                switch ((DataTypes)(int)Math.Pow(2, pow))
                {
                    case DataTypes.Neural:
                        dataTypesString += "Neural, ";
                        break;
                    case DataTypes.Audio:
                        dataTypesString += "Audio, ";
                        break;
                    case DataTypes.MotionSensor:
                        dataTypesString += "Motion sensor, ";
                        break;
                    case DataTypes.Multiple_Magnetometer:
                        dataTypesString += "Multiple magnetometer, ";
                        break;
                    case DataTypes.GPS_Reserved:
                        dataTypesString += "GPS, ";
                        break;
                    default:
                        break;
                }
                byteCounter = byteCounter + 12;
            }
            // Removes the trailing separator: "Neural, GPS, " becomes "Neural, GPS".
            dataTypesString = dataTypesString.TrimEnd(new char[] { ' ' });
            dataTypesString = dataTypesString.TrimEnd(new char[] { ',' });
            return dataTypesString;
        }

        /// <summary>
        /// OrderBy is stable, so equal write times keep their input order.
        /// </summary>
        public static List<FileInfo> GetRecordingNumberList(List<FileInfo> fileInfo)
        {
            // Use Linq to sort the files by their write time
            return fileInfo.OrderBy(x => (x.LastWriteTime)).ToList();
        }

        /// <summary>
        /// Returns the expected recording length and a ±2 s window for grouping. DT types use fixed
        /// rates and channel counts with the whole file counted as neural data; DF1 and XF1 read
        /// rate and channels through the reader library and the neural share from the header. The
        /// length assumes 2 bytes per sample.
        /// </summary>
        private static FileMetaData GetFileLengthRange(FileInfo fileInfo)
        {
            string extension = fileInfo.Extension;
            FileTypes fileType = (FileTypes)Enum.Parse(typeof(FileTypes), extension.TrimStart(new char[] { '.' }).ToUpper());
            int totalBytesInFile = (int)fileInfo.Length;
            float samplingFrequency = 0;
            int numChanels = 0;
            int numNeuralBytes = 0;
            bool hasMetaData = false;
            string dataTypesPresent = null;
            switch (fileType)
            {
                case FileTypes.DT2:
                    samplingFrequency = 32000;
                    numChanels = 32;
                    numNeuralBytes = totalBytesInFile;
                    break;
                case FileTypes.DT4:
                    samplingFrequency = 32000;
                    numChanels = 64;
                    numNeuralBytes = totalBytesInFile;
                    break;
                case FileTypes.DT6:
                    samplingFrequency = 32000;
                    numChanels = 128;
                    numNeuralBytes = totalBytesInFile;
                    break;
                case FileTypes.DT8:
                    samplingFrequency = 4000;
                    numChanels = 8;
                    numNeuralBytes = totalBytesInFile;
                    break;
                case FileTypes.DAT:
                    samplingFrequency = 31250;
                    numChanels = 16;
                    numNeuralBytes = totalBytesInFile;
                    break;
                case FileTypes.DF1:
                    // Event files named EVNT or EVENT return at once with zero lengths and no data
                    // types, without reading the header.
                    if (GetFileType(fileInfo.Name) != EventDataFileType.Data) { hasMetaData = true; return new FileMetaData(0, 0, 0, 0, 0, hasMetaData, null); }
                    (samplingFrequency, numChanels) = GetBlockFormatMetaData(fileInfo.FullName);
                    var df1HeaderBytes = GetHeaderBytes(fileInfo.FullName);
                    numNeuralBytes = GetNumNeuralBytes(df1HeaderBytes, totalBytesInFile);
                    dataTypesPresent = GetDataTypesPresent(df1HeaderBytes);
                    break;
                case FileTypes.XF1:
                    (samplingFrequency, numChanels) = GetBlockFormatMetaData(fileInfo.FullName);
                    var xf1HeaderBytes = GetHeaderBytes(fileInfo.FullName);
                    numNeuralBytes = GetNumNeuralBytes(xf1HeaderBytes, totalBytesInFile);
                    dataTypesPresent = GetDataTypesPresent(xf1HeaderBytes);
                    break;
                default:
                    break;
            }

            // For example, a 122,880,000-byte DT2 file gives 122,880,000 / (32000 × 32 × 2) = 60
            // s, a window of 58 to 62 s and an expected 60,000 ms.
            float lengthInSeconds = numNeuralBytes / (samplingFrequency * numChanels * 2);
            int errorBars = 2; // in seconds, margin for when a recording is determined to start at a differrent time than expected
            // The length is truncated to whole seconds before the margin is applied.
            int minLength = (int)lengthInSeconds - errorBars;
            int maxLength = minLength + 2 * errorBars;
            return new FileMetaData(minLength, maxLength, numChanels, (int)(lengthInSeconds * 1000), samplingFrequency, hasMetaData, dataTypesPresent);

        }

        /// <summary>
        /// Reads at most the first 108 bytes; a shorter file gives a shorter array.
        /// </summary>
        internal static byte[] GetHeaderBytes(string fullFileName)
        {
            byte[] fileHeaderBytes;
            using (FileStream fs = new FileStream(fullFileName, FileMode.Open, FileAccess.Read))
            {
                using (BinaryReader br = new BinaryReader(fs))
                {
                    fileHeaderBytes = br.ReadBytes(108);
                }
            }
            return fileHeaderBytes;
        }

        /// <summary>
        /// Scans the same 12-byte entries as GetDataTypesPresent and returns the start (offset +4)
        /// and length (offset +8) of the first entry of the wanted type, or (0, 0) if none matches.
        /// </summary>
        internal static Tuple<int, int> GetSegmentInfo(byte[] headerBytes, DataTypes dataTypeToGetInfo)
        {
            int byteCounter = 24;

            int segmentStart = 0;
            int segmentLength = 0;
            while (byteCounter < headerBytes.Length)
            {
                uint pow = BitConverter.ToUInt32(headerBytes, byteCounter);
                if ((int)Math.Pow(2, (int)pow) == (int)dataTypeToGetInfo)
                {
                    segmentStart = BitConverter.ToInt32(headerBytes, byteCounter + 4);
                    segmentLength = BitConverter.ToInt32(headerBytes, byteCounter + 8);
                    break;
                }
                byteCounter = byteCounter + 12;
            }
            return new Tuple<int, int>(segmentStart, segmentLength);
        }

        /// <summary>
        /// Finds the neural entry's length field (offset +8) and scales the file size by it over
        /// the value at header offset 12. For example, 1,000,000 bytes with 1000 at offset 12 and a
        /// length of 800 give 800,000. Without a neural entry the result is 0.
        /// </summary>
        private static int GetNumNeuralBytes(byte[] headerBytes, int numBytesInFile)
        {
            //The neural bytes are a factor of the total bytes present.So for an example : gpsBytes are 10 %, neural bytes are 80 %, digital are 10 %
            int numChannels = BitConverter.ToInt32(headerBytes, 12);
            int byteCounter = 24;
            uint numBytesLabeledAsNeural = 0;
            while (byteCounter < headerBytes.Length)
            {
                uint segmentByteType = BitConverter.ToUInt32(headerBytes, byteCounter);

                if ((int)Math.Pow(2, segmentByteType) == (int)DataTypes.Neural)
                {
                    numBytesLabeledAsNeural = BitConverter.ToUInt32(headerBytes, byteCounter + 8);
                    break;
                }
                byteCounter = byteCounter + 12;
            }
            return (int)((float)numBytesInFile / numChannels * numBytesLabeledAsNeural);
        }

        /// <summary>
        /// Returns 1 after appending the bytes, or -1 after telling the user why it could not.
        /// </summary>
        private int WriteDataToFile(string saveFileName, byte[] bytesToWrite, int fileSize, BackgroundWorker bgWorker)
        {
            DriveInfo drive = new DriveInfo(Path.GetPathRoot(saveFileName));
            long reportedFreeBytes = drive.AvailableFreeSpace;

            if (bytesToWrite.Length > reportedFreeBytes)
            {
                // The MB figure is truncated and one is added: 16,777,216 bytes shows as 17 MB.
                MessageBox.Show($"Files to write exceed available memory on disk. Ensure that at least  {(int)(bytesToWrite.Length / Math.Pow(2, 20)) + 1} MB are available", "Not enough disk space", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }
            else
            {
                try
                {
                    // FileMode.Append creates the file if it is missing, so successive batches
                    // build one file, and a file already at that path is extended rather than
                    // replaced.
                    using (FileStream fs = File.Open(saveFileName, FileMode.Append, FileAccess.Write))
                    {
                        using (var bw = new BinaryWriter(fs))
                        {
                            bw.Write(bytesToWrite, 0, bytesToWrite.Length);
                        }
                    }
                    return 1;
                }
                catch (Exception ex)
                {
                    // The error goes to the worker's progress stream with value 0, not to a
                    // message box.
                    bgWorker.ReportProgress(0, $"Unable to write to {saveFileName}: {ex.Message}");
                    return -1;
                }
            }
        }

        /// <summary>
        /// Loads the file into the event reader library and reads its start parameters by index
        /// into a 100-float array. A non-zero error code throws.
        /// </summary>
        private static (float samplingFrequency, int numNeuralChannels) GetBlockFormatMetaData(string fileName)
        {
            float samplingFrequency;
            int numNeuralChannels;
            Event_File_Reader_9_0.DllInterfaceFunctions.LoadFiles(new string[] { fileName });
            float[] fileEventValues = new float[100];
            int errorCode = Event_File_Reader_9_0.DllInterfaceFunctions.GetFileEventValues(ref fileEventValues);
            if (errorCode != 0)
            {
                throw new Exception("Unable to get metadata");
            }
            // The sampling period is in microseconds, so 31.25 gives 32000 Hz. A value of 0
            // gives infinity.
            samplingFrequency = 1f / fileEventValues[(int)Event_File_Reader_9_0.FileStartParams.SamplingPeriod] * 1000000f;
            // The channel count arrives as a float and is truncated to an int.
            numNeuralChannels = (int)fileEventValues[(int)Event_File_Reader_9_0.FileStartParams.NumberOfChannels];
            return (samplingFrequency, numNeuralChannels);
        }
        /// <summary>
        /// Matching ignores case, so "rec_evnt1.df1" is a compressed event file; a name with
        /// neither marker is a data file.
        /// </summary>
        private static EventDataFileType GetFileType(string fileName)
        {
            if (fileName.Contains("EVNT", StringComparison.InvariantCultureIgnoreCase)) { return EventDataFileType.CompressedEvent; }
            else if (fileName.Contains("EVENT", StringComparison.InvariantCultureIgnoreCase)) { return EventDataFileType.Event; }
            return EventDataFileType.Data;
        }
    }
}
