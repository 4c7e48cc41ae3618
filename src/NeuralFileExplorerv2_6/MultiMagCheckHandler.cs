using System;

namespace NeuralFileExplorerv2_6
{
    /// <summary>
    /// Delegate that is similar to GpsSelectedHandler - but for Multi-Magnetometer data output file
    /// </summary>
    public delegate void MultiMagCheckHandler(object sender, MultiMagCheckArgs e);

    /// <summary>
    /// Arguments of MultiMagCheckHandler.
    /// </summary>
    public class MultiMagCheckArgs : EventArgs
    {
    }
}
