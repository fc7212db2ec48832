using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;
using System.Linq;

namespace Siemens.Automation.PMC.Business.MassParameterization.ExportImport
{
	internal class MassParameterToPropertyMapper
	{
		internal Device Device { get; private set; }

		public MassParameterToPropertyMapper(Device device)
		{
			Device = device;
		}

		/// <summary>
		/// Get property from id.
		/// </summary>
		/// <param name="storageId">Device property id.</param>
		/// <returns>Device property.</returns>
		public IProperty FindPropertyByStorageId(StorageId storageId)
		{
			return Device.ParameterSetProperties.GetByStorageId<IProperty>(storageId);
		}

		/// <summary>
		/// Search for collections in parameter set.
		/// </summary>
		/// <param name="storageId">Mass parameter storage id.</param>
		/// <returns>Parameter set drop down collection.</returns>
		public DropDownCollection FindParameterSetCollectionByStorageId(StorageId storageId)
		{
			// Assumes the storage ID resolves to a property; there is no null check here, unlike
			// FindPropertyNameByStorageId.
			var property = FindPropertyByStorageId(storageId);

			// Returns null when the property has no drop-down list name.
			return property.DropDownListName.IsNullOrEmpty()
				? null
				: Device.GetParameterSet().GetDropDownCollection(property.DropDownListName);
		}

		public string FindPropertyNameByStorageId(StorageId storageId)
		{
			var propery = Device.ParameterSetProperties.GetByStorageId<IProperty>(storageId);
			// Returns an empty string when the ID is unknown, so callers always receive a string.
			return propery == null ? "" : propery.Text;
		}
	}
}
