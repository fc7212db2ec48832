/*
 * Supplies the property set for folders. The constructor loads a folder parameter set from the XML
 * file path that InitializeParameterSet returns, takes its root property and builds the property
 * dictionary from that root.
 */
using log4net;

using Siemens.Automation.PMC.Base.Properties;

using Siemens.Automation.PMC.Base.DOMPure.Common.Entities;

using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Siemens.Automation.PMC.Base.DOMPure.Common.Entities {
	[DataContract(Name = "FolderParameterProvider")]
	[KnownType(typeof(Siemens.Automation.PMC.Base.Properties.Property))]
	public class FolderPropertyProvider : PropertyProvider 
	{
		#region costructor

		public FolderPropertyProvider() 
		{
			// Initialize must run first because it assigns ParameterSet, which the next two lines
			// read.
			Initialize();
			PropertyRoot = ParameterSet.DictionaryProperties[""];
			m_Properties = PropertyRoot.CreateDictionary();
		}
		
		#endregion

		#region I-Communicator Life Cycle Handling

		protected override void Initialize() 
		{
			string xmlFilePath = InitializeParameterSet("FolderParameterSet");
			ParameterSet = FolderParameterSet.Open(xmlFilePath);
		}

		#endregion
	}
}
