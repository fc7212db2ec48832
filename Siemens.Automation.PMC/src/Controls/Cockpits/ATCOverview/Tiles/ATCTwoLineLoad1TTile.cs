using System.Collections;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.Tiles
{
    /// <summary>
    /// Load tile of a two-line switch with one tie breaker.
    /// </summary>
    public class ATCTwoLineLoad1TTile : ATCTwoLineLoadTile
    {
        public ATCTwoLineLoad1TTile()
            : base(true)
        {
        }

        /// <summary>
        /// Offline, then the breaker states line 1, line 2, tie (O open, C closed) in the order
        /// the tie-breaker picture update indexes them.
        /// </summary>
        public override IEnumerator GetImageEnumeratorForPictureBoxLoad()
        {
            return new[] { CreateImage("Load"), CreateImage("O C O"), CreateImage("C O C"), CreateImage("C C O"), CreateImage("O C C") }.GetEnumerator();
        }
    }
}
