using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.MassParameterization.Data
{
	/// <summary>
	/// One parameter row of a device: the property's storage id, its path shown in the file and
	/// its value as saved text. A parameter made without arguments is empty.
	/// </summary>
	public class MassParameter
	{
		public MassParameter()
		{
		}

		public MassParameter( StorageId storageId, string path, string value )
		{
			StorageId = storageId;
			Path = path;
			Value = value;
		}

		public StorageId StorageId { get; private set; }

		public string Path { get; private set; }

		public string Value { get; private set; }

		public bool IsEmpty
		{
			get { return StorageId.IsEmpty; }
		}
	}
}
