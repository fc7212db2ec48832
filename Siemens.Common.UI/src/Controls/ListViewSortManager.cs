/*
 * Defines a sort direction and a column comparer contract that pairs IComparer with a settable
 * SortDirection. It also provides a generic base class that narrows untyped comparisons to a
 * reference type T and hands them to the subclass's typed Compare.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Diagnostics.CodeAnalysis;
using Siemens.Common.UI.Utilities;
namespace Siemens.Common.UI.Controls
{
    /// <summary>
    /// Sort direction
    /// </summary>
    public enum SortDirection
    {
        None,
        Ascending,
        Descending,
        Default
    }

    /// <summary>
    /// Comparer interface
    /// </summary>
    public interface IDGridColumnValueComparer : IComparer
    {
        SortDirection SortDirection { get; set; }
    }

    /// <summary>
    /// Comparer abstract base class
    /// </summary>
    public abstract class DGridColumnValueComparer<T> : IComparer<T>, IDGridColumnValueComparer
        where T : class
    {
        #region Ctor..

        public DGridColumnValueComparer()
        {
            SortDirection = SortDirection.None;
        }

        #endregion

        #region Implementation
        
        public abstract int Compare(T x, T y);

        /// <summary>
        /// Stored only; nothing in this base class applies it, so a subclass's typed Compare has to
        /// read it to reverse the order.
        /// </summary>
        public SortDirection SortDirection { get; set; }

        #endregion

        #region IComparer Members

        /// <summary>
        /// Returns 0 when either argument is null or not a T, so such items compare as equal to
        /// everything. Otherwise the typed overload decides.
        /// </summary>
        public int Compare(object x, object y)
        {
            
            var d1 = x as T;
            var d2 = y as T;
            if (d1 == null || d2 == null)
                return 0;

            return Compare(d1, d2);
        }

        #endregion
    }

}
