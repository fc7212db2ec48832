using System;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.DOM.Common.Commands;
using System.Collections.ObjectModel;
using Siemens.Automation.PMC.Base.DOM.Framework.Archive;

namespace Siemens.Automation.PMC.Base.DOM.Framework.Archive
{
    /// <summary>
    /// This class holds the archive configuration and archived logs.
    /// </summary>
    [Serializable]
    public class ArchiveConfigManager : ConfigurableElement
    {
        #region Private data members
        private ArchiveConfig archiveConfig;
        private List<ArchiveLog> availableArchiveLog;
        /// <summary>
        /// The clone behaviour is set to None, so cloning does not copy this manager's ID counter
        /// the usual way.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private IDGenerator idGenerator = new IDGenerator();
        /// <summary>
        /// Sequence base: the manager itself gets ID 3, then the archive config and logs follow
        /// from 4.
        /// </summary>
        private static readonly int FIRSTID = 2;
        #endregion 
        #region Statics
        private static ResourceText typeName = new ResourceText("ArchiveConfigManagerTypeName");
        #endregion 
        #region Constructor
        /// <summary>
        /// Creates the manager and allocates its own id.
        /// </summary>
        public ArchiveConfigManager()
            : base("ArchiveConfigManagerName", "")
        {
            idGenerator.SetLastAllocatedID(FIRSTID);
            // The manager's own ID comes from its private generator, so it is unique only among
            // archive entities.
            this.ID = idGenerator.GetNextId();
        }

        /// <summary>
        /// Copy constructor of ArchiveConfigManager entity.
        /// </summary>
        /// <param name="from">The ArchiveConfigManager entity to be copied.</param>
        public ArchiveConfigManager(ArchiveConfigManager from)
            : base(from)
        {
            // This copy constructor always throws, so PMCClone cannot succeed.
            throw new NotSupportedException();
        }
        #endregion
        #region Implementation of methods declared as abstract in base classes
        /// <summary>
        /// Make a clone of this <see cref="ArchiveConfigManager"/> object
        /// </summary>
        /// <returns>Clone of the <see cref="ArchiveConfigManager"/> object</returns>
        public override ConfigurableElement PMCClone()
        {
            return new ArchiveConfigManager(this);
        }

        /// <summary>
        /// Updates the current <see cref="ArchiveConfigManager"/> object from the other object.
        /// </summary>
        /// <param name="updateFrom">Other CmdInfo instance to update it from</param>

        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            throw new NotSupportedException("The method or operation is not supported for this class.");
        }

        #endregion
        #region Properties.
        /// <summary>
        /// returns the available archive log.
        /// </summary>
        public ReadOnlyCollection<ArchiveLog> AvailableArchiveLog
        {
            get
            {
                // A read-only view of the live list, so later changes show through; it throws if
                // Init has not run.
                return availableArchiveLog.AsReadOnly();
            }
        }
        /// <summary>
        /// returns the archive configuration.
        /// </summary>
        public ArchiveConfig ArchiveConfig
        {
            get
            {
                return archiveConfig;
            }
            set
            {
                archiveConfig = value;
            }
        }

        public override ResourceText TypeName
        {
            get { return ArchiveConfigManager.typeName; }
        }

        public override string Name
        {
            // The name always comes from the resource text in the current culture, so setting it
            // is not supported.
            get { return typeName.GetText(ProjectFactory.Instance(null).ActualCultureInfo); }
            set { throw new NotSupportedException(); }
        }
        /// <summary>
        /// returns the ID generator.
        /// </summary>
        public IDGenerator IDGenerator
        {
            get
            {
                return idGenerator;
            }

        }

        /// <summary>
        /// Indicator for the dirty flag
        /// </summary>
        public override bool Dirty
        {
            get
            {
                if (base.Dirty)
                {
                    return true;
                }
                // Dirty if the manager, its archive config or any log is dirty; it throws if Init
                // has not yet been called.
                if (archiveConfig.Dirty)
                {
                    return true;
                }
                foreach (ArchiveLog archiveLog in availableArchiveLog)
                {
                    if (archiveLog.Dirty)
                    {
                        return true;
                    }
                }
                return false;
            }
            set
            {
                // Clearing also clears the config and every log; setting to true marks only the
                // manager itself.
                if (!value)
                {
                    MarkAllEntitiesAsNotDirty();
                }
                base.Dirty = value;
            }
        }

        #endregion
        /// <summary>
        /// Intializes the ArchiveConfigManager object.
        /// </summary>
        /// <param name="archiveCfg">archive configuration.</param>
        /// <param name="logs">list of archived logs</param>
        public void Init(ArchiveConfig archiveCfg, List<ArchiveLog> logs)
        {
            archiveConfig = archiveCfg;
            availableArchiveLog = logs;
            // IDs are given in order, the config first and then the logs in list order; an
            // existing ID on any of them is overwritten.
            archiveConfig.ID = idGenerator.GetNextId();
            foreach (ArchiveLog log in availableArchiveLog)
            {
                log.ID = idGenerator.GetNextId();
            }
            // A new Init counts as unchanged, not as a pending change.
            MarkAllEntitiesAsNotDirty();
        }
        /// <summary>
        /// Marks all the entities of the archive configuration as not dirty.
        /// </summary>
        private void MarkAllEntitiesAsNotDirty()
        {
            archiveConfig.Dirty = false;
            foreach (ArchiveLog log in availableArchiveLog)
            {
                log.Dirty = false;
            }
            //Mark itself as not Dirty.
            base.Dirty = false;
        }

        public override bool PMCEquals(ConfigurableElement obj)
        {
            throw new NotSupportedException();
        }
    }
}
