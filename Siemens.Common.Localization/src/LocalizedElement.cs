/*
 * Records one XAML target so ResExtension can re-set its translated string when the culture
 * changes.
 */
using System;
namespace Siemens.Common.Localization
{
    internal class LocalizedElement       
    {
        internal WeakReference TargetObject { get; set; }
        /// <summary>
        /// Held as object because it is either a DependencyProperty or a PropertyInfo.
        /// </summary>
        internal object TargetProperty { get; set; }
        internal string Key { get; set; }
    }
}
