/*
 * Describes a navigation target, made of a project item handle and a topic string, with a flag set
 * that records which parts were explicitly assigned and whether focus should be set, immediately
 * or delayed. Assigning Handle or Topic marks it as set even when the value is null, and Merge
 * uses those marks to decide what the second context overrides.
 */
using System;
using System.Diagnostics;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.Navigation
{
    [DebuggerDisplay("{Handle}, {Topic}")]
    public class NavigationContext
    {
        [Flags]
        public enum ToSet
        {
            Nothing = 0,
            Handle = 1,
            Topic = 2,
            Focus = 4,
            FocusDelayed = 8
        }

        private ToSet m_ToSet;
        private IProjectItemHandle m_Handle;
        private String m_Topic;

        public bool IsSetFocus
        {
            get { return m_ToSet.IsSet(ToSet.Focus); }
            set { m_ToSet = m_ToSet.Set(ToSet.Focus, value); }
        }

        public bool IsValid
        {
            // True once any flag is set and the handle, if present, is not deleted; because the
            // constructor sets both focus flags, a new context is valid right away.
            get
            {
                var isValid = m_ToSet != ToSet.Nothing;
                if (isValid && m_Handle.IsNotNull())
                {
                    isValid = !m_Handle.IsDeleted;
                }
                return isValid;
            }
        }

        public IProjectItemHandle Handle
        {
            get { return m_Handle; }
            set
            {
                m_ToSet |= ToSet.Handle;
                m_Handle = value;
            }
        }

        public String Topic
        {
            get { return m_Topic; }
            set
            {
                m_ToSet |= ToSet.Topic;
                m_Topic = value;
            }
        }

        public bool IsSetFocusDelayed
        {
            get { return m_ToSet.IsSet(ToSet.FocusDelayed); }
            set { m_ToSet = m_ToSet.Set(ToSet.FocusDelayed, value); }
        }

        public NavigationContext()
        {
            IsSetFocus = true;
            IsSetFocusDelayed = true;
        }

        public override bool Equals(Object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            var context = obj as NavigationContext;
            if (context == null)
            {
                return false;
            }
            // Handles compare by reference and topics by string value; the flags are ignored, so
            // two contexts that differ only in focus options count as equal.
            return ReferenceEquals(Handle, context.Handle) && Equals(Topic, context.Topic);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return $"Handle: {Handle}, Topic: {Topic}";
        }

        public NavigationContext Merge(NavigationContext context)
        {
            // The result starts from this context's handle only, with its Handle flag set even
            // when that handle is null; this context's topic is not carried over. Example: merging
            // {Handle=A, Topic=x} with a context that only set Topic=y gives Handle=A, Topic=y.
            var merged = new NavigationContext { Handle = Handle };
            if (context.m_ToSet.IsSet(ToSet.Handle))
            {
                merged.Handle = context.Handle;
            }
            if (context.m_ToSet.IsSet(ToSet.Topic))
            {
                merged.Topic = context.Topic;
            }
            // Focus options always come from the argument.
            merged.IsSetFocus = context.IsSetFocus;
            merged.IsSetFocusDelayed = context.IsSetFocusDelayed;
            return merged;
        }
    }
}
