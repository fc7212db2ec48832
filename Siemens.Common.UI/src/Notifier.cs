using System.ComponentModel;

namespace Siemens.Common.UI
{
    /// <summary>
    /// Represents an notifier object, which uses the INotifyPropertyChanged interface.
    /// </summary>
    public class Notifier: INotifyPropertyChanged
    {     
        #region INotifyPropertyChanged implementation

        /// <summary>
        /// PropertyChanged EventHandler
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Protected method to handle the property changed event.
        /// </summary>
        /// <param name="prop">The property that was changed.</param>
        protected virtual void OnPropertyChanged(string prop)
        {
            // The event goes to subscribers first. The hook below runs even when nobody is
            // subscribed.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
            OnPropertyChangedForSelf(prop);
        }

        /// <summary>
        /// Protected method to handle the property changed event.
        /// </summary>
        /// <param name="prop">The property that was changed.</param>
        protected virtual void OnPropertyChangedForSelf(string prop)
        {
            
        }

        /// <summary>
        /// Protected method to handle the property changed event for a set of properties.
        /// </summary>
        /// <param name="props">The properties (according to propert names) that were changed.</param>
        protected virtual void OnMultiPropertyChanged(params string[] props)
        {
            // A null or empty list does nothing. Otherwise each name raises the event and then the
            // hook, in the given order.
            if (props != null && props.Length > 0)
            {
                foreach (string prop in props)
                {
                    if (PropertyChanged != null)
                        PropertyChanged(this, new PropertyChangedEventArgs(prop));
                    OnPropertyChangedForSelf(prop);
                }
            }
        }

        #endregion
    }
}
