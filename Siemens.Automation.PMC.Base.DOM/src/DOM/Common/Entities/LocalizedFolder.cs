using System;
using System.Resources;
using Siemens.Automation.PMC.Base.DOM.Framework;



namespace Siemens.Automation.PMC.Base.DOM.Common.Entities
{
    /// <summary>
    /// Folder is used for organizing elements of a project.
    /// Used for standard library, where the smallest unit that localizes is the folder.
    /// </summary>
    [Serializable]
    public class LocalizedFolder : Folder
    {
        /// <summary>
        /// Name of the folder to be localized
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private ResourceText localizedName;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="folderNameID">ResourceText object</param>
        /// <param name="folderDescription">Description of folder</param>
        public LocalizedFolder(string folderNameID, string folderDescription)
            : base(folderNameID, folderDescription)
        {
            // The folder name given to the constructor is used as a resource key, and the
            // displayed name is looked up from it.
            this.localizedName = new ResourceText(folderNameID);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="from">Other instance of class</param>
        public LocalizedFolder(LocalizedFolder from)
            : base(from)
        {
            // The resource text is shared between copies, not duplicated; it is read-only here, so
            // sharing is harmless.
            this.localizedName = from.localizedName;
        }

        /// <summary>
        /// Clone function
        /// </summary>
        /// <returns>Clone object of class LocalizedFolder</returns>
        public override ConfigurableElement PMCClone()
        {
            return new LocalizedFolder(this);
        }

        /// <summary>
        /// Gets the name of the folder
        /// </summary>
        public override string Name
        {
            get
            {
                // The name is resolved every time it is read, using the project factory's current
                // culture, so it follows a language change without rebuilding the folder.
                return this.localizedName.GetText(ProjectFactory.Instance(null).ActualCultureInfo);
            }
            set
            {
                // A localized folder cannot be renamed, since its name comes only from the
                // resource key.
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Compares two object
        /// </summary>
        /// <param name="obj"></param>
        /// <returns>True, if the two objects are same else false</returns>
        public override bool PMCEquals(ConfigurableElement obj)
        {
            // Equality is left entirely to the base folder comparison; the resource text is not
            // compared.
            return base.PMCEquals(obj);
        }
    }
}
