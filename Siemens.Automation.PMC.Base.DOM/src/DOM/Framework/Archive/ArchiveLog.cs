using System;

using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using log4net;

namespace Siemens.Automation.PMC.Base.DOM.Framework.Archive
{
    /// <summary>
    /// Summary description for ArchiveLog.cs.
    /// </summary>
    [Serializable]
    public class ArchiveLog : ConfigurableElement
    {
        #region Members
        
        
        /// <summary>
        /// Static and not cloned, so all archive logs share one type name resource.
        /// </summary>
        [CloneBehaviourAttribute(CloneBehaviourEnum.None)]
        static ResourceText typeName = new ResourceText("ArchiveLogTypeName");
        
        /// <summary>
        /// Boolean to define whether the client has chosen to restore this Archive file or not.
        /// </summary>
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        [CloneBehaviourAttribute(CloneBehaviourEnum.Deep)]
        protected bool restore;

        /// <summary>
        /// string to hold the path where this archive file is located
        /// </summary>
        [CloneBehaviourAttribute(CloneBehaviourEnum.Deep)]
        protected string archivePath = string.Empty;

        /// <summary>
        /// boolean to know if we are archiving or restoring
        /// </summary>
        [CloneBehaviourAttribute(CloneBehaviourEnum.Deep)]
        protected bool direction = true;

        /// <summary>
        /// Date and time when the archiving process has been executed
        /// </summary>
        [CloneBehaviourAttribute(CloneBehaviourEnum.Deep)]
        protected DateTime actionDate = DateTime.MinValue;

        #endregion Members

        #region Constructors
        
        /// <summary>
        /// The constructor for the creating new ArchiveLog
        /// </summary>
        /// <param name="name">The name of the configurableElement</param>
        /// <param name="archivePath">The path where the archive file we are parsing is sited</param>
        /// <param name="direction">Direction in which the log is created</param>        
        /// <param name="actionDate">the date and time in which the action has been completed</param>
        public ArchiveLog(string name, string archivePath, bool direction, DateTime actionDate)
            : base(name, "")
        {
            // Path, direction and date are set only here and have no setters, so a log entry stays
            // fixed after creation. Only the restore flag can change.
            this.archivePath = archivePath;
            this.direction = direction;
            this.actionDate = actionDate;
        }

        ///<summary>
        ///Returns a clone of the object, but without the base class clones unequal to null.
        ///<para>
        /// Thrown Exception:
        ///     System.NotSupportedException
        /// </para>
        ///</summary>
        public override ConfigurableElement PMCClone()
        {
            // Always throws; archive logs are not meant to be cloned through this method.
            throw new NotSupportedException();
        }
        #endregion Constructors

        #region Update ArchiveLog
        ///<summary>
        ///Updates the instance with selected properties of the other.
        ///<para>
        /// Thrown Exception:
        ///     System.NotSupportedException
        /// </para>
        ///</summary>
        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            // Always throws; an existing log is never updated from another element.
            throw new NotSupportedException("The method or operation is not supported for this class.");
        }
        #endregion Update ArchiveLog

        #region Properties

        /// <summary>
        /// Gets the path where the archive is located
        /// </summary>
        public string ArchivePath
        {
            get { return archivePath; }
        }

        /// <summary>
        /// Gets or sets whether the archive file must be restored
        /// </summary>
        public bool Restore
        {
            get
            {
                return this.restore;
            }
            set
            {
                // Marked modified and raises the change event on every assignment, even when the
                // value stays the same.
                bool oldValue = this.restore;
                this.restore = value;
                this.Modified = true;
                this.FirePropertyChangeEvent("Restore", oldValue, value);
            }
        }

        /// <summary>
        /// Gets the direction in which the logging has been performed
        /// </summary>
        public bool Direction
        {
            // True is the default in the field initializer; the constructor always overwrites it
            // with the caller's value.
            get { return direction; }
        }

        /// <summary>
        /// Gets the date and time in which the action has been completed
        /// </summary>
        public DateTime ActionDate
        {
            get { return actionDate; }
        }

        /// <summary>
        /// Gets the TypeName resource of this object
        /// </summary>
        public override ResourceText TypeName
        {
            get
            {
                return typeName;
            }
        }


        #endregion Properties
    }
}
