// Stands in for the Janus WinForms controls (Janus.Data): placeholder of the namespace.
namespace Janus.Data
{
	internal static class NamespacePlaceholder
	{
	}
}
