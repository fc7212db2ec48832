using System;
using Siemens.Automation.PMC.Base.DOM.Framework;
namespace Siemens.Automation.PMC.Base.DOM.Common.Entities {
	/// <summary>Describes a Folder which is read-only. 
	/// This means that a number of policys is set:
	/// <ul>
	/// <li>The name of the folder cannot be changed</li>
	/// </ul></summary>
	[Serializable]
	public class ReadOnlyFolder : ConfigurableElement {
		/// <summary>
		/// Excluded from cloning because the static resource text is shared by all instances.
		/// </summary>
		[CloneBehaviour( CloneBehaviourEnum.None )]
		private static ResourceText typeName = new ResourceText("ReadOnlyFolderTypeName");
		/// <summary>Returns the type of the entity as string</summary>
		public override ResourceText TypeName { get { return ReadOnlyFolder.typeName; } }
		/// <summary>returns or sets the name of the folder. Attention: ReadOnlyFolder does not allow to change name</summary>
		public override string Name {
			get {
				return base.Name;
			}
			set {
				// Every assignment throws, including assignments made by base-class or framework
				// code, so the name is fixed once the constructor has passed it to the base.
				throw new NotSupportedException("Name of ReadOnlyFolder is not editable");
			}
		}

		/// <summary>Constructor for ReadOnlyFolder</summary>
		/// <param name="name">Name as string</param>
		/// <param name="description">Description as string</param>
		public ReadOnlyFolder( string name,  string description )
			: base( name, description ) { }
		/// <summary>deep copy constructor for ReadOnlyFolder. This is independent of number
		/// of level of inheritance</summary>
		/// <param name="from">the ReadOnlyFolder to clone</param>
		public ReadOnlyFolder(ReadOnlyFolder from)
			: base(from) {
		}

		/// <summary>returns a deep clone of current Element</summary>
		/// <returns>ReadOnlyFolder</returns>
		public override ConfigurableElement PMCClone() {
			return new ReadOnlyFolder( this );
		}

		// inherit documentation
		public override void UpdateFrom( ConfigurableElement updateFrom ) {
			// Updating from another element is refused for any argument, including null; callers
			// must clone or construct a new folder instead.
			throw new NotSupportedException("The method or operation is not supported for this class." );
		}
		/// <summary>Checks if the content of the incoming object
		/// is conceptually equal to the same content of the current.</summary>
		/// <param name="obj">is a ConfigurableElement</param>
		public override bool PMCEquals( ConfigurableElement obj ) {
			// The "as" cast yields null for null input and for any element that is not a
			// ReadOnlyFolder, so both compare unequal before base content is examined.
			ReadOnlyFolder folder = obj as ReadOnlyFolder;
			if ( folder == null )
				return false;
			// Identity short-circuits the base comparison; the same instance is always equal.
			if ( object.ReferenceEquals( this, folder ) )
				return true;
			return base.PMCEquals( obj );
		}
	}
}
