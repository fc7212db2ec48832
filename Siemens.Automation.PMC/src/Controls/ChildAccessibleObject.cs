/*
 * Describes one child element to Windows Forms accessibility clients, keeping role, state, name,
 * description, value, bounds and a default action in fields that the overridden AccessibleObject
 * members return. Callers fill it through chained Set and Add methods, each returning the same
 * instance, so one expression can build a whole child. Until set, it reports the Grouping role,
 * the ReadOnly state and an empty rectangle as bounds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls
{
    internal class ChildAccessibleObject : AccessibleObject
    {
        private AccessibleRole m_Role = AccessibleRole.Grouping;
        private AccessibleStates m_States = AccessibleStates.ReadOnly;
        private string m_Name;
        private string m_Description;
        private string m_Value;
        private Rectangle m_Bounds = new Rectangle();
        private string m_DefaultActionName;
        private Action m_DefaultAction;

        public override Rectangle Bounds
        {
            get { return m_Bounds; }
        }

        public override string DefaultAction
        {
            get { return m_DefaultActionName; }
        }

        /// <summary>
        /// Runs the delegate stored by SetDefaultAction, while the DefaultAction property reports
        /// only the name given with it.
        /// </summary>
        public override void DoDefaultAction()
        {
            m_DefaultAction();
        }

        public override string Description
        {
            get { return m_Description; }
        }

        public override string Name
        {
            get { return m_Name; }
        }

        public override AccessibleRole Role
        {
            get { return m_Role; }
        }

        public override AccessibleStates State
        {
            get { return m_States; }
        }

        public override string Value
        {
            get { return m_Value; }
            set { } 
        }

        /// <summary>
        /// Combines flags with a bitwise OR, so the ReadOnly default stays set; for example, adding
        /// Focusable gives ReadOnly | Focusable.
        /// </summary>
        internal ChildAccessibleObject AddState(AccessibleStates state)
        {
            m_States = m_States | state;
            return this;
        }

        internal ChildAccessibleObject SetName(string value)
        {
            m_Name = value;
            return this;
        }

        internal ChildAccessibleObject SetBounds(Rectangle value)
        {
            m_Bounds = value;
            return this;
        }

        internal ChildAccessibleObject SetDefaultAction(string name, Action action)
        {
            m_DefaultActionName = name;
            m_DefaultAction = action;
            return this;
        }

        internal ChildAccessibleObject SetDescription(string value)
        {
            m_Description = value;
            return this;
        }

        /// <summary>
        /// Replaces all flags, including the ReadOnly default, unlike AddState.
        /// </summary>
        internal ChildAccessibleObject SetState(AccessibleStates states)
        {
            m_States = states;
            return this;
        }

        internal ChildAccessibleObject SetRole(AccessibleRole role)
        {
            m_Role = role;
            return this;
        }

        internal ChildAccessibleObject SetValue(string value)
        {
            m_Value = value;
            return this;
        }
    }
}
