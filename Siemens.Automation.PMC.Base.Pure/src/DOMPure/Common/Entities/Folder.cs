/*
 * Folder entities in the project tree, each holding a FolderConfig whose parameter provider
 * reports renames. Every rename reported there becomes a change of the folder's Name, followed by
 * a CmdUpdateProperty run through the project's command manager. The NameChanged handler is
 * attached in both constructors and again after deserialization. LocalizedFolder takes its name
 * from a resource text in the project's current culture and does not accept a new name.
 */
using System;
using System.Runtime.Serialization;
using Siemens.Automation.PMC.Base.InterfacesPure;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.DOMPure.Common.Commands;


namespace Siemens.Automation.PMC.Base.DOMPure.Common.Entities
{
    [KnownType(typeof(LocalizedFolder))]
    [DataContract(Name = "Folder")]
    public class Folder : ConfigurableElement
    {
        /// <summary>
        /// Persisted with the folder. GetFolderConfig creates an empty config if none was loaded.
        /// </summary>
        [DataMember(Name = "FolderConfig")]
        private FolderConfig config;

        public Folder(string folderName, string folderDescription)
            : base(folderName, folderDescription)
        {
            config = new FolderConfig();
            config.ParameterProvider.NameChanged += this.OnChangedName;
        }

        /// <summary>
        /// Deserialization does not run the constructors, so the rename handler is attached here.
        /// It goes through GetFolderConfig so that a missing config is created first.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            GetFolderConfig().ParameterProvider.NameChanged += this.OnChangedName;
        }

        /// <summary>
        /// Mirrors the config's rename onto the folder and runs an update command with the new and
        /// old name. The folder must belong to a project.
        /// </summary>
        protected void OnChangedName(object sender, NameChangedEventArgs e)
        {
            this.Name = e.NewName;
            var res = CmdUpdateProperty.Create(this.Project, this, EntityPropertyEnum.Name.ToString(), e.NewName, e.OldName, null);
            this.Project.CommandManager.ExecuteCommand(res);
        }

        /// <summary>
        /// The clone gets its own FolderConfig, with the configuration string copied and the name
        /// set from the copied entity name, so edits to one folder do not reach the other.
        /// </summary>
        public Folder(Folder from)
            : base(from)
        {
            config = new FolderConfig();
            config.Configuration = from.config.Configuration;
            config.ParameterProvider.NameChanged += this.OnChangedName;
            config.Name = base.Name;
        }

        public override ConfigurableElement PMCClone()
        {
            return new Folder(this);
        }

        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            throw new NotSupportedException("The method or operation is not supported for this class.");
        }

        public FolderConfig GetFolderConfig()
        {
            if (config == null)
                config = new FolderConfig();
            return config;
        }

        #region ConfigurableFolderEntity Members

        [CloneBehaviour(CloneBehaviourEnum.None)]
        [DataMember(Name = "FolderTypeName")]
        private static ResourceText typeName = new ResourceText("FolderTypeName");

        public override ResourceText TypeName
        {
            get
            {
                return typeName;
            }
        }

        public override bool PMCEquals(ConfigurableElement obj)
        {
            Folder folder = obj as Folder;
            if (folder == null) return false;
            if (ReferenceEquals(this, folder)) return true;
            return base.PMCEquals(obj);
        }
        #endregion
    }

    /// <summary>
    /// Its name is a resource key, so the displayed name is not stored on the entity.
    /// </summary>
    [KnownType(typeof(LocalizedFolder))]
    [DataContract(Name = "LocalizedFolder")]
    public class LocalizedFolder : Folder
    {
        [CloneBehaviour(CloneBehaviourEnum.None)]
        [DataMember(Name = "LocalizedFolderLocalizedName")]
        private ResourceText localizedName;

        /// <summary>
        /// The given name is used both as the entity name and as the resource key for the displayed
        /// text.
        /// </summary>
        public LocalizedFolder(string folderNameID, string folderDescription)
            : base(folderNameID, folderDescription)
        {
            localizedName = new ResourceText(folderNameID);
        }

        /// <summary>
        /// The resource text is shared with the source by reference.
        /// </summary>
        public LocalizedFolder(LocalizedFolder from)
            : base (from)
        {            
            localizedName = from.localizedName;
        }

        public override ConfigurableElement PMCClone()
        {
            return new LocalizedFolder(this);
        }

        /// <summary>
        /// The text is looked up on every read, so it follows the project's current culture. Any
        /// assignment throws NotSupportedException.
        /// </summary>
        public override String Name
        {
            get { return localizedName.GetText(
                ProjectFactory.Instance(null).ActualCultureInfo); }
            set { throw new NotSupportedException(); }
        }

        public override bool PMCEquals(ConfigurableElement obj)
        {
            return base.PMCEquals(obj);
        }
    }
}
