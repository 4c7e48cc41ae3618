namespace NeuralFileExplorerv2_6
{
    /// <summary>
    /// What a data file's type, size and header tell of its recording: the window of lengths, in
    /// seconds, that a following file of the same recording may be apart, and its channels, rate
    /// and data types.
    /// </summary>
    internal class FileMetaData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FileMetaData"/> class.
        /// </summary>
        /// <param name="minLength">Shortest expected file length, in seconds.</param>
        /// <param name="maxLength">Longest expected file length, in seconds.</param>
        /// <param name="numChannels">Number of neural channels.</param>
        /// <param name="expectedLengthInMs">Expected file length, in milliseconds.</param>
        /// <param name="samplingFrequency">Sampling frequency, in Hz.</param>
        /// <param name="hasMetaData">Whether the file carries a header of its own; nothing reads it.</param>
        /// <param name="dataTypesPresent">The data types that the header lists, or null.</param>
        public FileMetaData(int minLength, int maxLength, int numChannels, int expectedLengthInMs, float samplingFrequency, bool hasMetaData, string dataTypesPresent)
        {
            this.MinLength = minLength;
            this.MaxLength = maxLength;
            this.NumChannels = numChannels;
            this.ExpectedLengthInMs = expectedLengthInMs;
            this.SamplingFrequency = samplingFrequency;
            this.DataTypesPresent = dataTypesPresent;
        }

        /// <summary>
        /// Shortest expected file length, in seconds.
        /// </summary>
        public int MinLength { get; }

        /// <summary>
        /// Longest expected file length, in seconds.
        /// </summary>
        public int MaxLength { get; }

        /// <summary>
        /// Number of neural channels.
        /// </summary>
        public int NumChannels { get; }

        /// <summary>
        /// Expected file length, in milliseconds.
        /// </summary>
        public int ExpectedLengthInMs { get; }

        /// <summary>
        /// Sampling frequency, in Hz.
        /// </summary>
        public float SamplingFrequency { get; }

        /// <summary>
        /// The data types that the header lists, or null.
        /// </summary>
        public string DataTypesPresent { get; }
    }
}
