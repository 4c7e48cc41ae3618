using System;
using System.Windows.Forms;
using FileViewer.Constants;
using NeuralFileExplorerv2_6.Properties;
using Event_File_Reader_9_0;

namespace NeuralFileExplorerv2_6
{
    /// <summary>
    /// Enabling multiple flags for every type of binary data file.
    /// </summary>
    [FlagsAttribute]
    public enum DataTypes
    {
        /// <summary>
        /// None is 0, so HasFlag(DataTypes.None) is true for every value; test it with == instead.
        /// The other members are single bits and combine, for example Event | Neural = 6.
        /// </summary>
        None = 0,
        NoData = 1,
        Event = 2,
        Neural = 4,
        MotionSensor = 8,
        Audio = 16,
        EEGFeatures_Reserved = 32,
        LFP_Reserved = 64,
        GPS_Reserved = 128,
        Multiple_Magnetometer = 256
    }




    /// <summary>
    /// Types of "Event" binary data file formats.
    /// </summary>
   public enum EventDataFileType
    {
        Data = 0,
        Event = 1,
        CompressedEvent = 2
    }

    /// <summary>
    /// Types of binary file formats.
    /// DAT and DTx - Corresponds to Binary Spike Data file format
    /// DF1/XF1 - Corresponds to XDAQ Binary file format
    /// </summary>
    enum FileTypes
    {
        DAT = 0,
        DT2,
        DT4,
        DT6,
        DT8,
        DF1,
        XF1
    }
}
