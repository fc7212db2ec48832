namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.Tiles
{
    /// <summary>
    /// Load tile of a two-line switch whose tie breaker feeds a non-priority load.
    /// </summary>
    public class ATCTwoLineLoadNPLTile : ATCTwoLineLoad1TTile
    {
    }
}
