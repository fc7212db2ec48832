/*
 * Two small tile-part contracts: one exposes a settable text caption, the other a settable LED
 * colour.
 */
using System;
using System.Drawing;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.TileComponents
{
    public interface IDigitalDisplay
    {
        String ValueCaption { get; set; }
    }

    public interface ILEDDisplay
    {
        Color LedColor { get; set; }
    }
}
