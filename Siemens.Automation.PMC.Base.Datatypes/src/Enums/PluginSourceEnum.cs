/*
 * Where plugins come from: dynamic assemblies or dynamic compilation, with DynamicAssemblies as
 * the default.
 */
namespace Siemens.Automation.PMC.Base.Datatypes.Enums
{
	public enum PluginSourceEnum
	{
		DynamicAssemblies,
		DynamicCompilation
	}
}
