/*
 * Holds the header and footer settings for a printed page: titles, footer texts, flags for
 * printing date and page numbers, and a logo. Cloning, updating and comparison all cover the same
 * eight fields, with the copy constructor and UpdateFrom sharing CopyFrom and each step also
 * handed to the base class. Each property setter keeps the old value, stores the new one, sets
 * Modified and fires a change event named after the property. Setting the logo file path registers
 * the image in the project's image library and keeps the returned ID, which HeaderLogo uses for
 * lookup.
 */
using System;
using System.Drawing;
using System.Reflection;
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using log4net;

namespace Siemens.Automation.PMC.Base.DOMPure.Tasks
{
    public class PrintablePageSettings : ConfigurableElement
    {
        [ CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        private string headerTitle = "";
        [ CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        private string headerSmallText = "";
        [ CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        private bool doPrintDate = true;
        [ CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        private string footerTextLeft = "";
        [ CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        private string footerTextRight = "";
        [ CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        private bool doPrintPageNumbers = true;
        // Parameter Header
        [ CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        private int headerLogo = IDGenerator.Empty;
        /// <summary>
        /// The path the logo was loaded from; the HeaderLogoFilePath setter writes it together with
        /// headerLogo.
        /// </summary>
        [ CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        private string headerLogoFilePath = "";

        public PrintablePageSettings(string name, string description)
            : base(name, description)
        {
        }
  
        public PrintablePageSettings(PrintablePageSettings from)
            : base(from)
        {
            // The base part is copied by base(from) first; CopyFrom then copies the eight fields
            // of this class.
            this.CopyFrom(from);
        }

        /// <summary>
        /// Assigns fields directly rather than through the setters, so it neither sets Modified nor
        /// fires change events, and it copies the logo ID instead of adding the image to the
        /// library again.
        /// </summary>
        private void CopyFrom(PrintablePageSettings from)
        {
            this.headerTitle = from.headerTitle;
            this.headerSmallText = from.headerSmallText;
            this.doPrintDate = from.doPrintDate;
            this.footerTextLeft = from.footerTextLeft;
            this.footerTextRight = from.footerTextRight;
            this.doPrintPageNumbers = from.doPrintPageNumbers;
            this.headerLogo = from.headerLogo;
            this.headerLogoFilePath = from.headerLogoFilePath;
        }

        public override void  UpdateFrom(ConfigurableElement updateFrom)
        {
            PrintablePageSettings from = updateFrom as PrintablePageSettings;
            if (from == null)
            {
                // A null argument or one of another ConfigurableElement type throws
                // ArgumentOutOfRangeException before anything is changed.
                throw new ArgumentOutOfRangeException();
            }
            
            this.CopyFrom(from);
            base.UpdateFrom(updateFrom);
        }

        public override ConfigurableElement PMCClone()
        {
            // Clones through the copy constructor, so the clone gets the same logo ID and refers
            // to the same image entry.
            return new PrintablePageSettings(this);
        }

        public override Boolean PMCEquals(ConfigurableElement obj)
        {
            // The type check comes first, so null or a different type is unequal.
            PrintablePageSettings objPrintablePageSettings = obj as PrintablePageSettings;
            if (objPrintablePageSettings == null)
            {
                return false;
            }

            // Same instance: equal without comparing fields.
            if (object.ReferenceEquals(this, objPrintablePageSettings))
            {
                return true;
            }

            if (this.headerTitle != objPrintablePageSettings.headerTitle)
            {
                return false;
            }
            if (this.headerSmallText != objPrintablePageSettings.headerSmallText)
            {
                return false;
            }
            if (this.doPrintDate != objPrintablePageSettings.doPrintDate)
            {
                return false;
            }
            if (this.footerTextLeft != objPrintablePageSettings.footerTextLeft)
            {
                return false;
            }
            if (this.footerTextRight != objPrintablePageSettings.footerTextRight)
            {
                return false;
            }
            if (this.doPrintPageNumbers != objPrintablePageSettings.doPrintPageNumbers)
            {
                return false;
            }
            if (this.headerLogo != objPrintablePageSettings.headerLogo)
            {
                return false;
            }
            if (this.headerLogoFilePath != objPrintablePageSettings.headerLogoFilePath)
            {
                return false;
            }
            // All eight fields match, so the result now depends on the base class comparison.
            return base.PMCEquals(obj);
        }



        public override ResourceText TypeName
        {
            // Returns one static ResourceText shared by all instances.
            get { return typeName; }
        }
        [ CloneBehaviour(CloneBehaviourEnum.None)]
        private static ResourceText typeName = new ResourceText("PrintablePageSettingsTypeName");

        #region Properties
        public Boolean DoPrintDate
        {
            get { return this.doPrintDate; }
            set 
            {
                // The old value is captured before assignment so the event carries old and new;
                // Modified is set and the event fires even when the value did not change.
                bool tempDoPrintDate = this.doPrintDate;
                this.doPrintDate = value;
                Modified = true;
                FirePropertyChangeEvent("PrintablePageSettings.DoPrintDate", tempDoPrintDate, this.doPrintDate);
            }
        }

        public Boolean DoPrintPageNumbers
        {
            get { return this.doPrintPageNumbers; }
            set 
            {
                bool tempDoPrintPageNumbers = this.doPrintPageNumbers;
                this.doPrintPageNumbers = value; 
                Modified = true;
                FirePropertyChangeEvent("PrintablePageSettings.DoPrintPageNumbers", tempDoPrintPageNumbers, this.doPrintPageNumbers);
            }
        }

        public String FooterTextLeft
        {
            get { return footerTextLeft; }
            set 
            {
                String tempFooterTextLeft = footerTextLeft;
                this.footerTextLeft = value;   
                Modified = true;
                FirePropertyChangeEvent("PrintablePageSettings.FooterTextLeft", tempFooterTextLeft, footerTextLeft);
            }
        }

        public String FooterTextRight
        {
            get { return footerTextRight; }
            set 
            {
                String tempFooterTextRight = footerTextRight;
                this.footerTextRight = value;  
                Modified = true;
                FirePropertyChangeEvent("PrintablePageSettings.FooterTextRight", tempFooterTextRight, footerTextRight);
            }
        }

        public String HeaderSmallText
        {
            get { return headerSmallText; }
            set 
            {
                string tempHeaderSmallText = headerSmallText;
                this.headerSmallText = value;
                Modified = true;
                FirePropertyChangeEvent("PrintablePageSettings.HeaderSmallText", tempHeaderSmallText, headerSmallText);
            }
        }

        public String HeaderTitle
        {
            get { return headerTitle; }
            set 
            {
                string tempHeaderTitle = headerTitle;
                this.headerTitle = value;
                Modified = true;
                FirePropertyChangeEvent("PrintablePageSettings.HeaderTitle", tempHeaderTitle, headerTitle);
            }
        }

        public String HeaderLogoFilePath
        {
            get { return headerLogoFilePath; }
            set
            {
                string tempHeaderLogoFilePath = headerLogoFilePath;
                this.headerLogoFilePath = value;
                // An empty path sets the logo ID to 0 instead of going to the image library; any
                // other path is added through AddImage and its returned ID replaces the old one.
                if (headerLogoFilePath == string.Empty)
                {
                    headerLogo = 0;
                }
                else
                    headerLogo = Project.ImageLibrary.AddImage(this.headerLogoFilePath);
                Modified = true;
                FirePropertyChangeEvent("PrintablePageSettings.HeaderLogoFilePath", tempHeaderLogoFilePath, headerLogoFilePath);
            }
        }

        public Image HeaderLogo
        {
            // Looks the image up in the project's image library by the stored ID on every read; no
            // image is held by this object.
            get { return Project.ImageLibrary[headerLogo]; }
            
        }


        #endregion
        /// <summary>
        /// One logger per declaring type, obtained through reflection.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
