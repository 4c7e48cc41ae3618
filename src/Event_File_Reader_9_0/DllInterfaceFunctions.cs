using System;
using System.IO;

namespace Event_File_Reader_9_0
{
    /// <summary>
    /// Reads the start values of loaded data files from their header: Int32 fields, the sampling
    /// frequency in Hz at offset 8 and the number of channels at offset 12.
    /// </summary>
    internal static class DllInterfaceFunctions
    {
        /// <summary>
        /// Returned when no file is loaded.
        /// </summary>
        private const int NoFileLoaded = 1;

        /// <summary>
        /// Returned when the first loaded file can't be read.
        /// </summary>
        private const int FileUnreadable = 2;

        /// <summary>
        /// Returned when the header is shorter than its frequency and channel fields.
        /// </summary>
        private const int HeaderTooShort = 3;

        /// <summary>
        /// Returned when the header's sampling frequency is not above 0.
        /// </summary>
        private const int InvalidSamplingFrequency = 4;

        private const int SamplingFrequencyOffset = 8;
        private const int NumberOfChannelsOffset = 12;
        private const int HeaderLength = 16;

        private static string[] loadedFiles = new string[0];

        /// <summary>
        /// Keeps the files whose start values GetFileEventValues reads.
        /// </summary>
        /// <param name="fileNames">Full paths of the files.</param>
        internal static void LoadFiles(string[] fileNames)
        {
            loadedFiles = fileNames;
        }

        /// <summary>
        /// Fills values at the FileStartParams indices from the header of the first loaded file:
        /// its index among the loaded files, its number of channels and its sampling period in
        /// microseconds.
        /// </summary>
        /// <param name="values">The array to fill; it is left as it is when an error is returned.</param>
        /// <returns>0, or the error code of what went wrong.</returns>
        internal static int GetFileEventValues(ref float[] values)
        {
            if (loadedFiles.Length == 0)
            {
                return NoFileLoaded;
            }

            byte[] header;
            try
            {
                using (FileStream fs = new FileStream(loadedFiles[0], FileMode.Open, FileAccess.Read))
                {
                    using (BinaryReader br = new BinaryReader(fs))
                    {
                        header = br.ReadBytes(HeaderLength);
                    }
                }
            }
            catch (IOException)
            {
                return FileUnreadable;
            }
            catch (UnauthorizedAccessException)
            {
                return FileUnreadable;
            }

            if (header.Length < HeaderLength)
            {
                return HeaderTooShort;
            }

            int samplingFrequency = BitConverter.ToInt32(header, SamplingFrequencyOffset);
            if (samplingFrequency <= 0)
            {
                return InvalidSamplingFrequency;
            }

            values[(int)FileStartParams.FileIndex] = 0;
            values[(int)FileStartParams.NumberOfChannels] = BitConverter.ToInt32(header, NumberOfChannelsOffset);
            values[(int)FileStartParams.SamplingPeriod] = 1000000f / samplingFrequency;
            return 0;
        }
    }
}
