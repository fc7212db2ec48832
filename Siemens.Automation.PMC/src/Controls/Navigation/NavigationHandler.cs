/*
 * Keeps back and forward history as bounded stacks of (before, after) context pairs. Push records
 * a transition and clears forward history; NavigateBackward moves to the before side of an entry
 * and NavigateForward to the after side, each shifting popped entries to the opposite stack and
 * issuing CommandSetCurrentItem. A counter raised by Processing makes Push ignore calls while
 * navigation runs, so the move made by navigating is not recorded as new history.
 */
using System;
using System.Linq;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.Navigation
{
    public class NavigationHandler
    {
        private readonly BoundedStack<Tuple<NavigationContext, NavigationContext>> m_BackwardStack = new BoundedStack<Tuple<NavigationContext, NavigationContext>>(KernelSettings.Default.MaxNavigationStackSize);
        private readonly BoundedStack<Tuple<NavigationContext, NavigationContext>> m_ForwardStack = new BoundedStack<Tuple<NavigationContext, NavigationContext>>(KernelSettings.Default.MaxNavigationStackSize);
        /// <summary>
        /// Nesting count of open Processing scopes; Push records nothing while it is above zero.
        /// </summary>
        private int m_IsNavigationInProgress;
        private NavigationContext m_CurrentContext;

        public bool CanGoBackward
        {
            get
            {
                return m_BackwardStack.Count != 0 && m_BackwardStack.Any(x => !x.Item1.Handle.IsDeleted && !Equals(m_CurrentContext, x.Item1));
            }
        }

        public bool CanGoForward
        {
            get
            {
                return m_ForwardStack.Count != 0 && m_ForwardStack.Any(x => x.Item2.Handle != null && !x.Item2.Handle.IsDeleted && !Equals(m_CurrentContext, x.Item2));
            }
        }

        public void Clear()
        {
            m_BackwardStack.Clear();
            m_ForwardStack.Clear();
            m_CurrentContext = null;
        }

        public void NavigateBackward()
        {
            using (Processing())
            {
                while (m_BackwardStack.Count > 0)
                {
                    // Entries move to the forward stack even when skipped, so deleted or
                    // already-current targets stay in forward history. Example: with current B and
                    // top entry (A, B), A is selected and (A, B) goes forward, letting
                    // NavigateForward return to B.
                    var context = m_BackwardStack.Pop();
                    m_ForwardStack.Push(context);
                    if (!context.Item1.Handle.IsDeleted && !Equals(m_CurrentContext, context.Item1))
                    {
                        m_CurrentContext = context.Item1;
                        CommandProcessor.Instance.Do(new CommandSetCurrentItem(context.Item1, NavigationCommand.Navigation));
                        return;
                    }
                }
            }
        }

        public void NavigateForward()
        {
            using (Processing())
            {
                while (m_ForwardStack.Count > 0)
                {
                    var context = m_ForwardStack.Pop();
                    m_BackwardStack.Push(context);
                    if (context.Item2.Handle != null && !context.Item2.Handle.IsDeleted && !Equals(m_CurrentContext, context.Item2))
                    {
                        m_CurrentContext = context.Item2;
                        CommandProcessor.Instance.Do(new CommandSetCurrentItem(context.Item2, NavigationCommand.Navigation));
                        return;
                    }
                }
            }
        }

        public void Push(NavigationContext contextBefore, NavigationContext contextAfter)
        {
            // A transition is kept only outside navigation, with a non-null starting handle and a
            // real change; recording one discards forward history.
            if (m_IsNavigationInProgress == 0 && contextBefore.Handle != null && !contextBefore.Equals(contextAfter))
            {
                m_CurrentContext = contextAfter;
                m_BackwardStack.Push(Tuple.Create(contextBefore, contextAfter));
                m_ForwardStack.Clear();
            }
        }

        public IDisposable Processing()
        {
            m_IsNavigationInProgress++;
            // The returned object decrements the counter when disposed, so callers must dispose
            // it, as the navigate methods do with using.
            return new Disposable(() => m_IsNavigationInProgress--);
        }
    }
}
