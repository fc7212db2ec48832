namespace Siemens.Automation.PMC.Base.DOMPure.Common.Entities
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;
    using log4net;

    using Siemens.Automation.PMC.Base.Datatypes.Enums.Tree;
	using Siemens.Automation.PMC.Base.Datatypes.Drivers;
	using Siemens.Automation.PMC.Base.Datatypes.Enums;
	using Siemens.Automation.PMC.Base.DOMPure.Framework;
	using Siemens.Automation.PMC.Base.DOMPure.Framework.Tree;

    /// <summary>
    /// Libraries start read-only; only subclasses such as CustomLibrary clear the flag.
    /// </summary>
    [System.Runtime.Serialization.DataContract(Name = "ObjectLibrary")]
	abstract public class ObjectLibrary : ProjectBase
	{
		/// <summary>
		/// The logger.
		/// </summary>
		private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// The project type.
		/// </summary>
		[System.Runtime.Serialization.DataMember(Name = "ObjectLibraryType")]
		protected ObjectLibraryEnum type;

		/// <summary>
		/// A value indicating if project is read-only or not.
		/// </summary>
		[System.Runtime.Serialization.DataMember(Name = "ObjectLibraryReadOnly")]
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
}
