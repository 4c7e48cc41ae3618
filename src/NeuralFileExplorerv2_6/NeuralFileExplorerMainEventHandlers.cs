using System;
namespace NeuralFileExplorerv2_6
{
    /// <summary>
    /// Delegate for Select Node Handler on the Tree View Pane in the 
    /// Neural Event Explorer
    /// </summary>
    public delegate void SelectNodeHandler(object sender, TreeSelectNodeArgs e);

    /// <summary>
    /// Main event handler for the NeuralFileExplorerMain2014 WinForms object.
    /// Event that is called when a GPS message is found.
    /// </summary>
    /// <param name="sender">Object that sends this event, that takes in a GpsSelectedArgs parameter</param>
    /// <param name="e">Object of class type GpsSelectedArgs - has a variable called throwGpsEvent that takes values based on
    /// if a GPS event message is found in the binary data file.</param>
    public delegate void GpsSelectedHandler(object sender, GpsSelectedArgs e);

    /// <summary>
    /// Delegate for sorting neural data
    /// </summary>
    public delegate void NeuralSortHandler(object sender, NeuralSortArgs e);

    /// <summary>
    /// Types of Gps Checksum values
    /// </summary>
    public enum gpsType
    {
        /// <summary>Ubx Checksum</summary>
        Ubx,
        /// <summary>Nmea Checksum</summary>
        Nmea,
        /// <summary>No Checksum</summary>
        noChecksum
    }
}
