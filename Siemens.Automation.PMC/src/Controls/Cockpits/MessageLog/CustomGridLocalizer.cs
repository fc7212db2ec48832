/*
 * Replaces the grid's Find and Clear captions with the application's own resource strings and lets
 * the DevExpress default localizer supply every other grid string.
 */
using DevExpress.XtraGrid.Localization;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    public class CustomGridLocalizer : GridResLocalizer
    {
        public override string GetLocalizedString(GridStringId id)
        {


            switch (id)
            {

                case GridStringId.Find:
                    return Resource.Find;
                case GridStringId.Clear:
                    return Resource.Clear;
                // Any other string ID falls back to the stock DevExpress text, so only these two
                // captions change.
                default:
                    return base.GetLocalizedString(id);

            }
        }
    }
}
