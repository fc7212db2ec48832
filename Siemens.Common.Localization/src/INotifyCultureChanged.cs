using System.Linq;

namespace Siemens.Common.Localization
{
    /// <summary>
    /// To create more sophisticated views where some contents differs from a standard
    /// resource, views may implement the INotifyCultureChanged interface
    /// </summary>
    public interface INotifyCultureChanged
    {
        /// <summary>
        /// event that is raised each time the culture information changes
        /// </summary>
        event OnCultureChangeDelegate OnCultureChanged;        
    }

    /// <summary>
    /// delegate for culture change event
    /// stores a callback method for an event
    /// </summary>
    /// <param name="sender">not used</param>
    /// <param name="e">the language change callback method</param>
    public delegate void OnCultureChangeDelegate(object sender, CultureChangedEventArgs e);
}
