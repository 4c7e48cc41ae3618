using System.IO;

namespace NeuralFileExplorerv2_6
{
    /// <summary>
    /// One data file as the list window shows it: the file, the recording it belongs to and what
    /// its type and header tell of it.
    /// </summary>
    public class DeuteronFileInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeuteronFileInfo"/> class.
        /// </summary>
        /// <param name="fileInfo">The file.</param>
        /// <param name="numChannels">Number of neural channels.</param>
        /// <param name="fileIndex">Index of the recording; -1 for a compressed event file, -2 for an event file.</param>
        /// <param name="samplingFrequency">Sampling frequency, in Hz.</param>
        /// <param name="dataTypesPresent">The data types that the header lists, or null.</param>
        /// <param name="expectedLengthInMs">Expected file length, in milliseconds.</param>
        /// <param name="fileType">Whether the file holds data, events or compressed events.</param>
        public DeuteronFileInfo(FileInfo fileInfo, int numChannels, int fileIndex, float samplingFrequency, string dataTypesPresent, int expectedLengthInMs, EventDataFileType fileType)
        {
            this.FileInfo = fileInfo;
            this.NumChannels = numChannels;
            this.FileIndex = fileIndex;
            this.SamplingFrequency = samplingFrequency;
            this.DataTypesPresent = dataTypesPresent;
            this.ExpectedLengthInMs = expectedLengthInMs;
            this.FileType = fileType;
        }

        /// <summary>
        /// The file.
        /// </summary>
        public FileInfo FileInfo { get; }

        /// <summary>
        /// Number of neural channels.
        /// </summary>
        public int NumChannels { get; }

        /// <summary>
        /// Index of the recording; -1 for a compressed event file, -2 for an event file.
        /// </summary>
        public int FileIndex { get; }

        /// <summary>
        /// Sampling frequency, in Hz.
        /// </summary>
        public float SamplingFrequency { get; }

        /// <summary>
        /// The data types that the header lists, or null.
        /// </summary>
        public string DataTypesPresent { get; }

        /// <summary>
        /// Expected file length, in milliseconds.
        /// </summary>
        public int ExpectedLengthInMs { get; }

        /// <summary>
        /// Whether the file holds data, events or compressed events.
        /// </summary>
        public EventDataFileType FileType { get; }
    }
}
