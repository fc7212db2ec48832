using System;

using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities
{
    [Serializable]
    public class Folder : ConfigurableElement
    {
        public Folder(string folderName, string folderDescription) : base(folderName, folderDescription)
        { }

        /// <summary>
        /// Copy Constructor.
        /// </summary>
        public Folder(Folder from) : base(from)
        { }

        /// <summary>
        /// Clones the current folder.
        /// </summary>
        /// <returns>The newly created folder.</returns>
        override
        public ConfigurableElement PMCClone()
        {		
		    return new Folder(this);
        }

        /// <summary>
        /// This method will not be used and will not be implemented.
        /// </summary>
        /// <param name="updateFrom">The base folder.</param>
        override
        public void UpdateFrom(ConfigurableElement updateFrom)
        {
            // Callers must not rely on updating a folder in place; every call throws.
            throw new NotSupportedException("The method or operation is not supported for this class.");
        }

        /// <summary>
        /// The type name is shared by all folders, so clones keep the static instance rather than
        /// copying it.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        static private ResourceText typeName = new ResourceText("FolderTypeName");
        override public ResourceText TypeName { get { return typeName; } }

        /// <summary>
        /// Returns false for null or any element that is not a Folder, including derived types of
        /// other classes; the same instance is equal without further checks, otherwise comparison
        /// is left to the base.
        /// </summary>
        public override bool PMCEquals(ConfigurableElement obj)
        {
            Folder objAsFolder = obj as Folder;
            if (objAsFolder == null) return false;
            if (object.ReferenceEquals(this, objAsFolder)) return true;
            return base.PMCEquals(obj);
        }
    }
}
