/*
 * Adapts a typed Export method to IDGridExporter. Items of type T go to Export, and any other
 * item, or null, yields an empty string.
 */
namespace Siemens.Common.UI.Controls
{
    public abstract class DGridExporter<T> : IDGridExporter where T : class
    {

        #region IDGridExporter Members

        string IDGridExporter.ExportItem(object item)
        {
            T t = item as T;
            if (t != null)
                return this.Export(t);

            return string.Empty;
        }
        #endregion

        public abstract string Export(T item);
    }
}
