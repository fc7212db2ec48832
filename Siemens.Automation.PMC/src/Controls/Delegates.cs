/*
 * Event handler delegates for custom controls. Each takes an object sender plus event data: mouse,
 * plain, icon selection, draw item or measure item arguments.
 */
using System;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls
{
    public delegate void IconClickEventHandler(object sender, MouseEventArgs e);

    public delegate void NumDroppedDownEventHandler(object sender, EventArgs e);

    public delegate void OnIconSelectionEventHandler(object sender, OnIconSelectionEventArgs e);

    public delegate void SCDrawItemEventHandler(object sender, DrawItemEventArgs e);

    public delegate void SCDroppedDownEventHandler(object sender, EventArgs e);

    public delegate void SCMeasureItemEventHandler(object sender, MeasureItemEventArgs e);
}
