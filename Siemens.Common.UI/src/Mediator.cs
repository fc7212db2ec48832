using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows;

namespace Siemens.Common.UI
{
    public static class Mediator
    {
        /// <summary>
        /// Value in seconds.
        /// </summary>
        public const int timeoutWaitDialogSeconds = 120;
        static readonly object mediatorLocker = new object();

        /// <summary>
        /// Subscribers are held through weak references, so a subscriber that is collected drops
        /// out without unsubscribing. Its dead entry stays in the list and is skipped when
        /// publishing.
        /// </summary>
        private static Dictionary<Type, List<WeakReference>> subscriberList = new Dictionary<Type, List<WeakReference>>();

        /// <summary>
        /// Subscribing the same instance twice adds two entries, and the subscriber then receives
        /// each message twice.
        /// </summary>
        public static void Subscribe(ISubscriber subscriber, Type message)
        {
            lock (mediatorLocker)
            {
                if (!subscriberList.ContainsKey(message))
                {
                    subscriberList[message] = new List<WeakReference>();
                }

                subscriberList[message].Add(new WeakReference(subscriber));
            }
        }

        public static void Unsubscribe(ISubscriber subscriber, Type message)
        {
            lock (mediatorLocker)
            {
                if (subscriberList.ContainsKey(message))
                {
                    // The list is replaced by a changed copy and not edited in place, so a Publish
                    // that already took its snapshot keeps enumerating an unchanged list.
                    List<WeakReference> tmp = new List<WeakReference>(subscriberList[message]);
                    for (int ii = 0; ii < tmp.Count; ++ii)
                    {
                        // Compares by reference and removes only the first match. Any duplicates
                        // from repeated Subscribe calls remain.
                        if (tmp[ii].Target == subscriber)
                        {
                            tmp.RemoveAt(ii);
                            subscriberList[message] = tmp;
                            break;                            
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Delivery is keyed on the exact runtime type of the message, so subscribers registered
        /// for a base type do not receive derived messages.
        /// </summary>
        public static void Publish(IMediatorMessage message)
        {
            if (ContainsMessageType(message.GetType()))
            {
                List<WeakReference> tmp = null;
            
                lock (mediatorLocker)
                {
                    // The snapshot is taken under the lock, but delivery happens outside it. A
                    // subscriber may then subscribe or unsubscribe from within ReceiveMessage
                    // without changing the list being enumerated.
                    tmp = new List<WeakReference>(subscriberList[message.GetType()]);
                }
                
                foreach (WeakReference reference in tmp)
                {
                    ISubscriber target = reference.Target as ISubscriber;
                    if (target != null)
                    {
                        target.ReceiveMessage(message);
                    }
                }


            }
        }
        private static bool ContainsMessageType(Type messageType)
        {
            lock (mediatorLocker)
            {
                return subscriberList.ContainsKey(messageType);
            }
        }

        #region AvoidStuck

        /// <summary>
        /// This member exists, because some communication part can predict whether TCS-Client is going to send a additional communication after
        /// getting the actual communication answer. In this case it is dangerous to enable buttons first and then after a few ms disable 
        /// again because the click event is taken first. 
        /// 
        /// This protections function only works correctly when the user does 1 button click. 
        /// 
        /// </summary>
        public static int avoidStuckBalanceEnableWndCounter = 0;
        //flags if the AvoidStuck Balance Disable Wnd is running
        public static bool bIsAvoidStuckBalanceDisableWndRunning = false;
        public static bool bDoAdjustOfAvoidStuckBalanceEnableWndCounter = false;
        #endregion

        #region Editor
        public static int useAlternativeTimeoutWaitDialogSeconds = 0;

        public static string strWaitDialogAddOnText = string.Empty;
        #endregion

        /// <summary>
        /// Any wpf thread might use Mediator to publish messages to Main thread.
        ///   There are five cursors available in WPF：
        //    Arrow、 Cross 、Wait、 Hand 、AppStarting 
        //    Arrow : Default.The rest pointers resume Arrow once not used.
        //    Wait :  Infinite the same as windows 
        //    AppStarting : works once with empty dispatcher queue 
        //    Cross :  Synchronize the following part with works during negotiation 
        //    I’ve actually tested 3 of them：Wait 、AppAtaring and Hand
        //    AppStarting returns to Arrow or Hand once received Arrow or Hand instruct.
        //    There’s no guarantee that the instructs are orderly arranged, 
        //    so a special method may needed to ensure this member to have other values.
        //    1 for AppStarting 2 for Hand 3 for Wait
        /// </summary>
        public static int numOfCursorChanges = 0;
    }
}
