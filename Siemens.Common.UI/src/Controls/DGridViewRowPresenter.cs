using System.Windows.Controls;
using System.Windows;

namespace Siemens.Common.UI.Controls
{
    /// <summary>
    /// DGrid-specific implementation of GridViewRowPresenter.
    /// </summary>
    public class DGridViewRowPresenter : GridViewRowPresenter
    {
        /// <summary>
        /// Gets or sets whether the item this presenter belongs to is the selected item.
        /// </summary>
        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        /// <summary>
        /// AffectsMeasure triggers a new measure pass whenever the selection state changes.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(DGridViewRowPresenter),
                    new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsMeasure));

    }
}
