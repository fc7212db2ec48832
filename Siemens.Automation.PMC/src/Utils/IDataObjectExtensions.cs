/*
 * Typed shortcut for IDataObject that looks data up by the type of T and casts the result to T.
 */
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Utils
{
    public static class IDataObjectExtensions
    {
        public static T GetData<T>(this IDataObject dataObject) where T : class
        {
            return (T)dataObject.GetData(typeof(T));
        }
    }
}
