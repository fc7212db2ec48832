using System;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Tasks;

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
    /// <summary>
    /// Command to update the printable page settings of a report (see <see cref="PrintablePageSettings"/>).
    /// </summary>
    public class CmdUpdatePrintablePageSettings : CommandBase
    {
        #region Fields (4)
        private PrintablePageSettings pageSettings;
        private PrintablePageSettings pageSettingsWithModifications;
        private PrintablePageSettings pageSettingsWithOutModifications;
        private static ResourceText typeName = new ResourceText("CmdUpdatePrintablePageSettings");
        #endregion Fields

        #region Methods (5)

        // Public Methods (3)

        /// <summary>
        /// This command updates the printable page settings of a report from pageSettings to pageSettingsWithModifications.
        /// </summary>
        /// <param name="pageSettings">The page settings that will be updated.</param>
        /// <param name="pageSettingsBackup">A backup of the page settings that will be used for updating from the page settings with modifications to the page settings without modifications during the unexecute command.</param>
        public CmdUpdatePrintablePageSettings(PrintablePageSettings pageSettings, PrintablePageSettings pageSettingsBackup, object navigationObject)
            : base(navigationObject)
        {
            if (pageSettings == null) throw new ArgumentNullException("pageSettings");
            if (pageSettingsBackup == null) throw new ArgumentNullException("pageSettingsBackup");

            this.pageSettings = pageSettings;
            this.pageSettingsWithOutModifications = pageSettingsBackup;
            // The modified state is cloned at construction, so edits made to pageSettings
            // afterwards are not part of this command.
            this.pageSettingsWithModifications = this.pageSettings.PMCClone() as PrintablePageSettings;
        }


        /// <summary>
        /// See <see cref="CommandBase.Execute"/>
        /// </summary>
        protected override void Execute()
        {
            // Execute and UnExecute restore from the two snapshots, so redo and undo can repeat
            // any number of times.
            pageSettings.UpdateFrom(this.pageSettingsWithModifications);
        }


        /// <summary>
        /// See <see cref="CommandBase.UnExecute"/>
        /// </summary>
        protected override void UnExecute()
        {
            // The backup must hold the state from before the edit; it is supplied by the caller.
            pageSettings.UpdateFrom(this.pageSettingsWithOutModifications);
        }

        /// <summary>
        /// see base
        /// </summary>
        public override ResourceText TypeName
        {
            get { return typeName; }
        }

        /// <summary>
        /// See <see cref="CommandBase.ToString"/>
        /// </summary>
        /// <returns>command as string</returns>
        public override string ToString()
        {
            return "'Update PrintablePageSettings " + this.pageSettings.ToString() + " ']";
        }


        #endregion Methods
    }

}
