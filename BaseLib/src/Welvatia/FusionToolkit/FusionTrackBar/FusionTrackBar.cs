/*
 * Describes the states of a track bar item and which track bar parts are drawn by the owner.
 */
using System;
using System.ComponentModel; // DesignerAttributes
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Welvatia.FusionToolkit.FusionTrackBar
{
    public enum TrackBarItemState
    {
        Normal = 1,
        Hot = 2,
        Active = 3,
        Disabled = 5
    }

    /// <summary>
    /// Marked as flags so parts can combine, for example Thumb | Channel = 6.
    /// </summary>
    [Flags()]
    public enum TrackBarOwnerDrawParts
    {
        None = 0,
        Ticks = 1,
        Thumb = 2,
        Channel = 4
    }

}
