using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Siemens.Automation.PMC.Base.Properties
{
	/// <summary>
	/// Mirror Property that holds all properties which have the defined property
	/// category e.g. casing, vf-drive
	/// </summary>
	public class PropertyRoot : ItemTypeDescriptor
	{
		private Property m_Root;

		/// <summary>
		/// Gets or sets the root of the properties
		/// </summary>
		public Property Root
		{
			get { return m_Root; }
			set { m_Root = value; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyRoot"/> class.
		/// </summary>
		/// <param name="root">The root property.</param>
		public PropertyRoot(Property root)
		{
			this.Root = root;
		}

		/// <summary>
		/// All properties below the root by their name.
		/// </summary>
		public Dictionary<string, Property> CreateDictionary()
		{
			Dictionary<string, Property> dictionary = new Dictionary<string, Property>();
			AddToDictionary(Root, dictionary);
			return dictionary;
		}

		private static void AddToDictionary(Property parent, Dictionary<string, Property> dictionary)
		{
			foreach (Property child in parent.Properties)
			{
				dictionary[child.Name] = child;
				AddToDictionary(child, dictionary);
			}
		}

		#region ICustomTypeDescriptor members
		/// <summary>
		/// The attribute filter is ignored; every descriptor is returned whatever attributes are
		/// requested.
		/// </summary>
		public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			return GetProperties();
		}

		public override PropertyDescriptorCollection GetProperties()
		{
			var propertyList = new List<ParameterPropertyDescriptor>();
			// Throws NullReferenceException if Root was never set.
			var children = Root.Properties;
			foreach (var child in children)
			{
				// Each child appends its own descriptors to the list, possibly several or none, so
				// the result follows the order of the children.
				child.FillPropertyList(propertyList);
			}

			System.ComponentModel.PropertyDescriptor[] descriptors =
				propertyList.ToArray();
			System.ComponentModel.PropertyDescriptorCollection result =
				new System.ComponentModel.PropertyDescriptorCollection(descriptors);
			return result;
		}
		#endregion
	}
}
