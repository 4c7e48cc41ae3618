using System;

namespace FileViewer.Constants
{
    /// <summary>
    /// Class that defines the constants that are used in
    /// various parts of the external logger's codebase
    /// </summary>

    public static class ConstantValues
    {
        /// <summary>
        /// Constant value that divides the external logger's
        /// time stamps in order to give the value in Milliseconds
        /// </summary>

        public const int TimeStampDivisionFactor = 16;

        /// <summary>
        /// Default value for the number of channels per headstage
        /// This is a constant value
        /// </summary>

        public const int DefaultNumberOfChannels = 16;

        /// <summary>
        /// Positions and marker values in a motion sensor event header. TimestampOffset 0xA is
        /// position 10. Each point has NumberOfAxes values, so 5 points of one sensor carry 15
        /// values.
        /// </summary>
        public class MotionSensor
        {
            /// <summary>
            /// Value of the first constant (of type short and fixed length)
            /// in the event header
            /// </summary>

            public const Int16 ConstId1 = 13579;

            /// <summary>
            /// Value of the second constant (of type short and fixed length)
            /// in the event header
            /// </summary>

            public const Int16 ConstId2 = 24680;

            /// <summary>
            /// Stores the offset of the first constant in the event header
            /// </summary>

            public const int ConstIdOffset = 0;

            /// <summary>
            /// Stores the offset of the Accelerometer data (in the Event
            /// Header)
            /// </summary>

            public const int AccelerometerPartitionStartOffset = 2;

            /// <summary>
            /// Stores the offset of the Gyroscope data (in the Event
            /// Header)
            /// </summary>

            public const int GyroscopePartitionStartOffset = 3;

            /// <summary>
            /// Stores the offset of the Magnetometer data (in the Event
            /// Header)
            /// </summary>

            public const int MagnetometerPartitionStartOffset = 4;

            /// <summary>
            /// Stores the offset in the event header where
            /// the Number of Accelerometer points are stored
            /// </summary>

            public const int NumberOfAccelerometerPointsOffset = 6;

            /// <summary>
            /// Stores the offset in the event header where
            /// the Number of Gyroscope points are stored
            /// </summary>

            public const int NumberOfGyroscopePointsOffset = 7;

            /// <summary>
            /// Stores the offset in the event header where
            /// the Number of Magnetometer points are stored
            /// </summary>

            public const int NumberOfMagnetometerPointsOffset = 8;

            /// <summary>
            /// Stores the offset of the Timestamp value in the Event
            /// header
            /// </summary>

            public const int TimestampOffset = 0xA;

            /// <summary>
            /// Denotes the number of axes, within each Motion Sensor's
            /// sampling frequency
            /// </summary>

            public const int NumberOfAxes = 3;

            /// <summary>
            /// Number of Milliseconds in a day (24 Hours * 60 Minutes *
            /// 60 seconds * 1000) - Not accounting for leap seconds
            /// </summary>

            public const int NumberOfMsInDay = 86400000;

            /// <summary>
            /// The values follow the same order as the partition offsets (2, 3, 4) and the
            /// point-count offsets (6, 7, 8), so adding a value to the first offset gives the
            /// matching one. For example, Gyroscope = 1 gives 2 + 1 = 3 and 6 + 1 = 7.
            /// </summary>
            public enum MotionSensorDataTypes
            {
                Accelerometer = 0,
                Gyroscope = 1,
                Magnetometer = 2
            }

        }

    }

}
