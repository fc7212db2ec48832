using System.IO;
using System.Linq;
using System.Text;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.PowerConfig
{
	/// <summary>
	/// The internal "SaveParameterSet" feature: writes the present parameter values of a device
	/// to "&lt;device name&gt;.txt" in a folder, one "path = value" line each.
	/// </summary>
	internal static class SaveParameterSet
	{
		internal static void Export(ProjectItem item, string path)
		{
			var device = item as Device;
			if (device == null)
			{
				return;
			}

			var text = new StringBuilder();
			foreach (IProperty property in device.ParameterSetProperties.GetAll<IProperty>())
			{
				IParameterSetItemValue value = property.Value;
				text.AppendLine(property.GetPath() + " = " + (value == null || value.IsNull ? "" : value.Value));
			}

			string fileName = string.Concat(device.Name.Split(Path.GetInvalidFileNameChars())) + ".txt";
			File.WriteAllText(Path.Combine(path, fileName), text.ToString(), Encoding.UTF8);
		}
	}
}
