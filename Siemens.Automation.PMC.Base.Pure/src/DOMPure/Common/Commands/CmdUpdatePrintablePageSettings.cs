/*
 * Wraps an edit of a PrintablePageSettings object as an undoable command. The constructor rejects
 * null arguments, keeps the live settings object and the caller's backup, and clones the live
 * object as the modified state. Execute passes that clone to UpdateFrom on the live object, and
 * UnExecute passes the backup instead. The live object must therefore already hold the edits when
 * the command is built.
 */
using System;
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using Siemens.Automation.PMC.Base.DOMPure.Tasks;

namespace Siemens.Automation.PMC.Base.DOMPure.Common.Commands
{
    public class CmdUpdatePrintablePageSettings : CommandBase
    {
        private PrintablePageSettings pageSettings;

        private PrintablePageSettings pageSettingsWithModifications;

        private PrintablePageSettings pageSettingsWithOutModifications;

        private static ResourceText typeName = new ResourceText("CmdUpdatePrintablePageSettings");

        public CmdUpdatePrintablePageSettings(PrintablePageSettings pageSettings, PrintablePageSettings pageSettingsBackup, object navigationObject)
            : base(navigationObject)
        {
            if (pageSettings == null) {
                throw new ArgumentNullException("pageSettings");
            }
            if (pageSettingsBackup == null) {
                throw new ArgumentNullException("pageSettingsBackup");
            }
            this.pageSettings = pageSettings;
            this.pageSettingsWithOutModifications = pageSettingsBackup;
            // The clone is taken here. Edits made to the live object after construction are not
            // part of what Execute reapplies.
            this.pageSettingsWithModifications = (pageSettings.PMCClone() as PrintablePageSettings);
        }

        protected override void Execute()
        {
            this.pageSettings.UpdateFrom(this.pageSettingsWithModifications);
        }

        protected override void UnExecute()
        {
            this.pageSettings.UpdateFrom(this.pageSettingsWithOutModifications);
        }

        public override ResourceText TypeName
        {
            get
            {
                return CmdUpdatePrintablePageSettings.typeName;
            }
        }

        public override string ToString()
        {
            return "'Update PrintablePageSettings " + this.pageSettings.ToString() + " ']";
        }
    }
}
