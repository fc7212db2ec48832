using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Siemens.Common.Localization
{
    /// <summary>
    /// event manager class  to listen to culture changes
    /// depends on LangaugeManager to notify events
    /// </summary>
    public class CultureChangedEventManager : WeakEventManager
    {
        /// <summary>
        /// list of listens that subsribe to culture changes
        /// </summary>
        private ListenerList m_listeners = new ListenerList();

        /// <summary>
        /// delegate for culture changes
        /// </summary>
        private OnCultureChangeDelegate cultureDelegate;

        /// <summary>
        /// constructor 
        /// </summary>
        private CultureChangedEventManager()
        {
            // The delegate is kept in a field so StopListening can detach exactly the instance
            // StartListening attached.
            cultureDelegate = new OnCultureChangeDelegate(this.OnCollectionChanged);
            // The singleton subscribes once at construction, so culture events reach the listener
            // list from the first listener on.
            StartListening(null);
        }

        /// <summary>
        /// add a culture changed event listener
        /// </summary>
        /// <param name="listener"></param>
        public static void AddListener(IWeakEventListener listener)
        {
            // Going through CurrentManager creates and registers the manager on first use, which
            // also starts listening.
            CurrentManager.m_listeners.Add(listener);
        }

        /// <summary>
        /// handler that receives culture change events
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="args"></param>
        private void OnCollectionChanged(object sender, CultureChangedEventArgs args)
        {
            // Delivery uses the base class so listeners that were collected are skipped instead of
            // kept alive.
            DeliverEventToList(sender, args, m_listeners);
        }

        /// <summary>
        /// remove the event listener
        /// </summary>
        /// <param name="listener"></param>
        public static void RemoveListener(IWeakEventListener listener)
        {
            // A null listener is ignored here, while AddListener passes it straight to the list.
            if (listener != null)
            {
                CurrentManager.m_listeners.Remove(listener);
            }
        }

        /// <summary>
        /// called when a new listenener is added
        /// start listen to culture change events from the LangaugeManager
        /// </summary>
        /// <param name="source">not ysed</param>
        protected override void StartListening(object source)
        {
            // The source argument is ignored, since the only event source is the static
            // LocalizationManager.
            LocalizationManager.OnCultureChanged += cultureDelegate;
        }

        /// <summary>
        /// called when there are no more listeners attached
        /// so that the event manager can stop to listen
        /// </summary>
        /// <param name="source"></param>
        protected override void StopListening(object source)
        {
            LocalizationManager.OnCultureChanged -= cultureDelegate;
        }

        /// <summary>
        /// get the current event  manager
        /// </summary>
        private static CultureChangedEventManager CurrentManager
        {
            get
            {
                Type managerType = typeof(CultureChangedEventManager);
                // WPF keeps one manager per type, so every call returns the same instance once it
                // is set.
                CultureChangedEventManager manager = (CultureChangedEventManager)GetCurrentManager(managerType);

                if (manager == null)
                {
                    // The constructor subscribes to LocalizationManager, so a manager must be
                    // created only when none is registered.
                    manager = new CultureChangedEventManager();
                    SetCurrentManager(managerType, manager);
                }
                return manager;
            }
        }
    }
}
