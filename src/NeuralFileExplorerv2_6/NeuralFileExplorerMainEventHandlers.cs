using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace NeuralFileExplorerv2_6
{
    /// <summary>
    /// Delegate for Select Node Handler on the Tree View Pane in the 
    /// Neural Event Explorer
    /// </summary>
    public delegate void SelectNodeHandler(object sender, TreeSelectNodeArgs e);

    /// <summary>
    /// Arguments of SelectNodeHandler: the selected node's path and the file extensions to list.
    /// </summary>
    public class TreeSelectNodeArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TreeSelectNodeArgs"/> class.
        /// </summary>
        /// <param name="tag">The node's Tag: a path string or a DirectoryInfo, whose ToString() is its path.</param>
        /// <param name="desiredFileExtensions">The extensions, with their leading dot, of the files to list.</param>
        /// <param name="e">The tree view's own event arguments (a click or an expand).</param>
        public TreeSelectNodeArgs(object tag, List<string> desiredFileExtensions, EventArgs e)
        {
            this.Fullpath = tag.ToString();
            this.DesiredFileExtensions = desiredFileExtensions;
        }

        /// <summary>
        /// Full path of the selected folder or file.
        /// </summary>
        public string Fullpath { get; }

        /// <summary>
        /// The extensions, with their leading dot, of the files to list.
        /// </summary>
        public List<string> DesiredFileExtensions { get; }
    }

    /// <summary>
    /// Main event handler for the NeuralFileExplorerMain2014 WinForms object.
    /// Event that is called when a GPS message is found.
    /// </summary>
    /// <param name="sender">Object that sends this event, that takes in a GpsSelectedArgs parameter</param>
    /// <param name="e">Object of class type GpsSelectedArgs - has a variable called throwGpsEvent that takes values based on
    /// if a GPS event message is found in the binary data file.</param>
    public delegate void GpsSelectedHandler(object sender, GpsSelectedArgs e);

    /// <summary>
    /// Arguments of GpsSelectedHandler: which files to extract the GPS messages of, and where to.
    /// </summary>
    public class GpsSelectedArgs : EventArgs
    {
        /// <summary>
        /// Full paths of the files to extract the GPS messages of.
        /// </summary>
        public List<string> SelectedFiles { get; set; }

        /// <summary>
        /// The checksum that the GPS messages carry.
        /// </summary>
        public gpsType gpsType { get; set; }

        /// <summary>
        /// The output file; empty when the user cancelled the save dialog.
        /// </summary>
        public string SaveFileName { get; set; }

        /// <summary>
        /// The worker that runs the extraction: it reports progress and messages, and tells of a cancel.
        /// </summary>
        public BackgroundWorker BgWorker { get; set; }
    }

    /// <summary>
    /// Delegate for sorting neural data
    /// </summary>
    public delegate void NeuralSortHandler(object sender, NeuralSortArgs e);

    /// <summary>
    /// Arguments of NeuralSortHandler.
    /// </summary>
    public class NeuralSortArgs : EventArgs
    {
    }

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
