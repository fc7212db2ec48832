namespace Siemens.Automation.PMC.Base.DOM.Common.Entities
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;
    using log4net;

    using Siemens.Automation.PMC.Base.Datatypes.Enums.Tree;
	using Siemens.Automation.PMC.Base.Datatypes.Drivers;
	using Siemens.Automation.PMC.Base.Datatypes.Enums;
	using Siemens.Automation.PMC.Base.DOM.Framework;
	using Siemens.Automation.PMC.Base.DOM.Framework.Tree;

    /// <summary>
    /// Libraries start read-only; only subclasses such as CustomLibrary clear the flag.
    /// </summary>
    [Serializable]
	abstract public class ObjectLibrary : ProjectBase
	{
		/// <summary>
		/// The logger.
		/// </summary>
		private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// The project type.
		/// </summary>
		protected ObjectLibraryEnum type;

		/// <summary>
		/// A value indicating if project is read-only or not.
		/// </summary>
		protected bool readOnly = true;

		/// <summary>
		/// Initializes a new instance of the <see cref="ObjectLibrary"/> class.
		/// </summary>
		/// <param name="type">
		/// The type of the product.
		/// </param>
		/// <param name="projectName"> Name of the project to be associated with ObjectBase.</param>
		/// <param name="projectDescription"> Description of the project to be associated with ObjectBase.</param>
		/// <param name="projectStoragePath">Path to save the object base</param>
		public ObjectLibrary(ProductTypeEnum type, string projectName, string projectDescription, string projectStoragePath)
			: base(type, projectName, projectDescription, projectStoragePath)
		{
		}

		/// <summary>
		/// Gets the import type.
		/// </summary>
		public ObjectLibraryEnum Type
		{
			get
			{
				return this.type;
			}
		}

		/// <summary>
		/// Gets a value indicating whether project is read-only or not.
		/// </summary>
		public bool ReadOnly
		{
			get
			{
				return this.readOnly;
			}
		}

		/// <summary>
		/// Updates the project shareable status in the token list file.
		/// </summary>
		public override void UpdateProjectShareableStatus()
		{
			this.Serializer.MakeProjectShareable();
		}
	}

	[Serializable]
	public class CustomLibrary : ObjectLibrary
	{
		/// <summary>
		/// The logger.
		/// </summary>
		private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

		private static ResourceText typeName = new ResourceText("CustomLibraryTypeName");

		/// <summary>
		/// Initializes a new instance of the <see cref="CustomLibrary"/> class.
		/// </summary>
		/// <param name="inType">
		/// Type of the product.
		/// </param>
		/// <param name="projectName"> Name of the project to be associated with ObjectBase.</param>
		/// <param name="projectDescription"> Description of the project to be associated with ObjectBase.</param>
		/// <param name="projectStoragePath">Path to save the object base</param>
		public CustomLibrary(ProductTypeEnum inType, string projectName, string projectDescription, string projectStoragePath)
			: base(inType, projectName, projectDescription, projectStoragePath)
		{
			this.projectType = ProjectTypeEnum.CustomLibraryProject;
			this.type = ObjectLibraryEnum.Custom;
			this.readOnly = false;

			// The tree director is built last, after project type and library type are set, since
			// it receives this fully configured library.
			this.treeModelDirector = new TreeModelDirector(this);
		}

		/// <summary>
		/// Updates this by overriding the existing object.
		/// </summary>
		/// <param name="updateFrom">Element to be used to update this</param>
		/// <exception cref="NotSupportedException">
		/// This method is not supported for this project type
		/// </exception>
		public override void UpdateFrom(ConfigurableElement updateFrom)
		{
			// Custom libraries cannot be updated in place from another element; any call throws.
			throw new NotSupportedException("The method or operation is not supported for this class.");
		}

		/// <summary>
		/// Creates tree model for this project.
		/// </summary>
		internal override IList<TreeModel> CreateTreeModels()
		{
			IList<TreeModel> list = new List<TreeModel>();

			var hardwareTreeModel = TreeModelFactory.CreateTreeModel(TreeTypeEnum.HW, this.ProductType, ProjectTypeEnum.CustomLibraryProject, this) as HardwareTree;
			// The Lost and Found folder is removed from the library hardware tree, so only this
			// one hardware tree is exposed.
			hardwareTreeModel.RemoveLostAndFoundFolder();
			list.Add(hardwareTreeModel);
			return list;
		}

		/// <summary>
		/// Gets the type name of the CustomLibrary
		/// </summary>
		public override ResourceText TypeName
		{
			get
			{
				return typeName;
			}
		}

		/// <summary>
		/// Gets the custom hardware tree.
		/// </summary>
		public HardwareTree CustomHardwareTree
		{
			get
			{
				// Returns null if the director holds no hardware tree or one of another type.
				return this.TreeModelDirector.GetTreeModel(TreeTypeEnum.HW) as HardwareTree;
			}
		}
	}
}
