/*
 * Holds the page header and footer print settings (title, small header text, left and right footer
 * text, date and page-number flags and a logo) as a ConfigurableElement. The copy constructor and
 * UpdateFrom both go through CopyFrom, so that method is the one place listing which of this
 * class's fields get copied. PMCEquals compares the same fields before deferring to the base
 * class. Each public setter records the old value, stores the new one, sets Modified and raises a
 * property change event. The logo is kept as an id into the project's image library, obtained when
 * the file path is set and resolved back to an image on read.
 */
using System;
using System.Drawing;
using System.Reflection;

using log4net;

using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Datatypes.Enums;


namespace Siemens.Automation.PMC.Base.DOM.Tasks
{
    /// <summary>
    /// Class to save all page-related settings
    /// </summary>
    [Serializable]
    public class PrintablePageSettings : ConfigurableElement
    {
        #region Logging
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion
        #region Members
        [CloneBehaviour(CloneBehaviourEnum.None)]
        static ResourceText typeName = new ResourceText("PrintablePageSettingsTypeName");
        [ShouldFireProperyChanged()]
        [MakesTheObjectDirty()]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private string headerTitle = string.Empty;
        [ShouldFireProperyChanged()]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirty()]
        private string headerSmallText = string.Empty;
        [ShouldFireProperyChanged()]
        [MakesTheObjectDirty()]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private bool doPrintDate = true;
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirty()]
        [ShouldFireProperyChanged()]
        private string footerTextLeft = string.Empty;
        [ShouldFireProperyChanged()]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirty()]
        private string footerTextRight = string.Empty;
        [MakesTheObjectDirty()]
        [ShouldFireProperyChanged()]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private bool doPrintPageNumbers = true;
        [ShouldFireProperyChanged()]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirty()]
        private int headerLogo = IDGenerator.Empty;
        [MakesTheObjectDirty()]
        [ShouldFireProperyChanged()]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private string headerLogoFilePath = string.Empty;
        #endregion

        #region (De-)Construction

        public PrintablePageSettings(string name, string description)
            : base(name, description)
        {
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="from"></param>
        public PrintablePageSettings(PrintablePageSettings from)
            : base(from)
        {
            // base(from) has already copied the inherited state, so this call only needs to copy
            // the eight fields declared here.
            CopyFrom(from);
        }

        /// <summary>
        /// CopyFrom
        /// </summary>
        /// <param name="from"></param>
        private void CopyFrom(PrintablePageSettings from)
        {
            headerTitle = from.headerTitle;
            headerSmallText = from.headerSmallText;
            doPrintDate = from.doPrintDate;
            footerTextLeft = from.footerTextLeft;
            footerTextRight = from.footerTextRight;
            doPrintPageNumbers = from.doPrintPageNumbers;
            // Only the library id is copied, so the copy and the source refer to the same image
            // library entry.
            headerLogo = from.headerLogo;
            headerLogoFilePath = from.headerLogoFilePath;
        }

        #endregion

        #region overrides of ConfigurableElement

        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            // The 'as' cast yields null both for a null argument and for any other
            // ConfigurableElement subtype, so both cases throw below.
            PrintablePageSettings printablePageSetting = updateFrom as PrintablePageSettings;

            if (printablePageSetting == null)
                throw new ArgumentOutOfRangeException();

            // This class's fields are copied first, then the base class copies its own state from
            // the same object.
            CopyFrom(printablePageSetting);
            base.UpdateFrom(updateFrom);
        }

        public override ConfigurableElement PMCClone()
        {
            // Cloning reuses the copy constructor, so base and derived state are copied together.
            return new PrintablePageSettings(this);
        }

        public override bool PMCEquals(ConfigurableElement obj)
        {
            PrintablePageSettings toCompare = obj as PrintablePageSettings;

            // Null or a different type is never equal.
            if (toCompare == null) return false;
            
            // Same instance is equal without comparing fields.
            if (Object.ReferenceEquals(this, toCompare)) return true;
            
            // C# string != compares contents, so two separately built but identical titles count
            // as equal.
            if (headerTitle != toCompare.headerTitle) return false;
            if (headerSmallText != toCompare.headerSmallText) return false;
            if (doPrintDate != toCompare.doPrintDate) return false;
            if (footerTextLeft != toCompare.footerTextLeft) return false;
            if (footerTextRight != toCompare.footerTextRight) return false;
            if (doPrintPageNumbers != toCompare.doPrintPageNumbers) return false;
            if (headerLogo != toCompare.headerLogo) return false;
            if (headerLogoFilePath != toCompare.headerLogoFilePath) return false;

            // Only reached when all eight fields match; the inherited state decides the final
            // result.
            return base.PMCEquals(obj);
        }

        public override ResourceText TypeName
        {
            get { return typeName; }
        }

        #endregion
        #region public Properties
        public bool DoPrintDate
        {
            get { return doPrintDate; }
            set
            {
                // Modified is set and the event fires even when the value does not change, e.g.
                // assigning true over true reports old true and new true.
                bool oldValue = doPrintDate;

                doPrintDate = value;
                Modified = true;

                // Event names are prefixed with the class name so listeners can tell which setting
                // changed.
                this.FirePropertyChangeEvent("PrintablePageSettings.DoPrintDate", oldValue, doPrintDate);
            }
        }

        public bool DoPrintPageNumbers
        {
            get { return doPrintPageNumbers; }
            set
            {
                bool oldValue = doPrintPageNumbers;

                doPrintPageNumbers = value;
                Modified = true;

                this.FirePropertyChangeEvent("PrintablePageSettings.DoPrintPageNumbers", oldValue, doPrintPageNumbers);
            }
        }

        public string FooterTextLeft
        {
            get { return footerTextLeft; }
            set
            {
                string oldValue = footerTextLeft;
                footerTextLeft = value;
                Modified = true;

                this.FirePropertyChangeEvent("PrintablePageSettings.FooterTextLeft", oldValue, footerTextLeft);
            }
        }

        /// <summary>
        /// Text which is placed at the right of the footer 
        /// </summary>
        public string FooterTextRight
        {
            get { return footerTextRight; }
            set
            {
                string oldValue = footerTextRight;
                footerTextRight = value;
                Modified = true;

                this.FirePropertyChangeEvent("PrintablePageSettings.FooterTextRight", oldValue, footerTextRight);
            }
        }

        public string HeaderSmallText
        {
            get { return headerSmallText; }
            set
            {
                string oldValue = headerSmallText;
                headerSmallText = value;
                Modified = true;

                this.FirePropertyChangeEvent("PrintablePageSettings.HeaderSmallText", oldValue, headerSmallText);
            }
        }

        /// <summary>
        /// Title of header (should be same as chart title)
        /// </summary>
        public string HeaderTitle
        {
            get { return headerTitle; }
            set
            {
                string oldValue = headerTitle;
                headerTitle = value;
                Modified = true;

                this.FirePropertyChangeEvent("PrintablePageSettings.HeaderTitle", oldValue, headerTitle);
            }
        }
     
        /// <summary>
        /// the absolute path to the title picture
        /// </summary>
        public string HeaderLogoFilePath
        {
            get { return headerLogoFilePath; }
            set
            {
                string oldValue = headerLogoFilePath;
                headerLogoFilePath = value;
                // Only the exact empty string clears the logo and sets the id to 0; any other
                // path, including a repeated one, goes to the image library.
                if (headerLogoFilePath == string.Empty)
                {
                    headerLogo = 0;
                }
                else
                {
                    // AddImage is called on every non-empty assignment and its returned id
                    // replaces the stored one.
                    headerLogo = Project.ImageLibrary.AddImage(headerLogoFilePath);
                }
                // Modified is set after the logo id has been updated, so both the path and the id
                // change before the event fires.
                Modified = true;

                this.FirePropertyChangeEvent("PrintablePageSettings.HeaderLogoFilePath", oldValue, headerLogoFilePath);
            }
        }

        public Image HeaderLogo
        {
            // The image is looked up in the current project's library on each read, using the id
            // stored by the path setter or copied by CopyFrom.
            get { return Project.ImageLibrary[headerLogo]; }
        }
        #endregion
    }
}
