/*
 * Undoable commands that change one property of a configurable element. Each command keeps both
 * the new and the old value, so Execute applies one and UnExecute restores the other. Create looks
 * at the runtime type of the new value and returns a specialised nested command for media, units,
 * message categories and measuring-point slots; these first check that the value exists in the
 * project, or move aside whatever point already holds the slot. Any other value gets the plain
 * command, which writes the property by name through PropertyAccessor.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
    /// <summary>
    /// update the property
    /// </summary>
    public class CmdUpdateProperty : CommandBase
    {
        protected string propertyName;
        protected object propertyNewValue;
        /// <summary>
        /// Value that UnExecute writes back; the base class stores it exactly as passed, so it may
        /// be null.
        /// </summary>
        protected object propertyOldValue;
        protected ConfigurableElement element;
        private static ResourceText typeName = new ResourceText("CmdUpdatePropertyTypeName");
        /// <summary>
        /// Protected, so code outside the class hierarchy builds commands through Create. A null
        /// element gives ArgumentNullException, a null or empty name ArgumentOutOfRangeException
        /// and a null new value ArgumentNullException, while a null old value is accepted.
        /// </summary>
        protected CmdUpdateProperty(ConfigurableElement element, string propertyName, object propertyNewValue, object propertyOldValue, object navigationObject)
            : base(navigationObject)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            if (propertyName == null || propertyName == string.Empty)
            {
                throw new ArgumentOutOfRangeException("propertyName");
            }
            if (propertyNewValue == null)
            {
                throw new ArgumentNullException("propertyNewValue");
            }
            this.element = element;
            this.propertyName = propertyName;
            this.propertyNewValue = propertyNewValue;
            this.propertyOldValue = propertyOldValue;
        }
        /// <summary>
        /// The type tests run in the order medium, unit, message category, slot, and the first
        /// match wins. For these four the project must be a Project, and the element a Message or
        /// MeasuringPoint where it is cast, or the cast throws InvalidCastException. A null new
        /// value matches no test and reaches the plain constructor, which throws
        /// ArgumentNullException.
        /// </summary>
        public static CmdUpdateProperty Create(ProjectBase project, ConfigurableElement element, string propertyName, object propertyNewValue, object propertyOldValue, object navigationObject)
        {
            if (propertyNewValue is Medium)
            {
                return new CmdUpdateMediumProperty((Project)project, element, propertyName, (Medium)propertyNewValue, (Medium)propertyOldValue, navigationObject);
            }
            if (propertyNewValue is Unit)
            {
                return new CmdUpdateUnitProperty((Project)project, element, propertyName, (Unit)propertyNewValue, (Unit)propertyOldValue, navigationObject);
            }
            if (propertyNewValue is MessageCategory)
            {
                return new CmdUpdateMessageCategoryOfMessage((Project)project, (Message)element, (MessageCategory)propertyNewValue, (MessageCategory)propertyOldValue, navigationObject);
            }
            if (propertyNewValue is MeasuringPointSlotEnum)
            {
                return new CmdSetMeasuringPointInSlot((Project)project, (MeasuringPoint)element, propertyName, (MeasuringPointSlotEnum)propertyNewValue, (MeasuringPointSlotEnum)propertyOldValue, navigationObject);
            }
            return new CmdUpdateProperty(element, propertyName, propertyNewValue, propertyOldValue, navigationObject);
        }
        #region abstracts
        public override ResourceText TypeName
        {
            get
            {
                return typeName;
            }
        }
        protected override void Execute()
        {
            // The property is looked up by its name string, so nothing checks at construction that
            // the element has such a property.
            PropertyAccessor.SetValue(Element, PropertyName, PropertyNewValue);
        }
        protected override void UnExecute()
        {
            // Undo writes the old value captured when the command was built, not a value read at
            // undo time.
            PropertyAccessor.SetValue(Element, PropertyName, PropertyOldValue);
        }
        public override string ToString()
        {
            // Example: a port changed from 8888 to 9000 prints "Update Property:Port of
            // Element:<element> (8888-->9000)"; a null old value prints as nothing before the
            // arrow.
            return "Update Property:" + PropertyName + " of Element:" + element.ToString() + " (" + PropertyOldValue + "-->" + PropertyNewValue + ")";
        }
        #endregion
        #region properties
        public string PropertyName
        {
            get
            {
                return propertyName;
            }
        }
        public object PropertyNewValue
        {
            get
            {
                return propertyNewValue;
            }
        }
        public object PropertyOldValue
        {
            get
            {
                return propertyOldValue;
            }
        }
        public ConfigurableElement Element
        {
            get
            {
                return element;
            }
        }
        #endregion
        /// <summary>
        /// this command is used to udpate the message category of the message
        /// </summary>
        public class CmdUpdateMessageCategoryOfMessage : CmdUpdateProperty
        {
            private static ResourceText typeName = new ResourceText("CmdUpdateMessageCategoryOfMessageTypeName");
            private Message message;
            /// <summary>
            /// The property name is fixed to the MessageCategory entry of EntityPropertyEnum. The
            /// project's configured categories must hold the new category as the pair of its own ID
            /// and itself, otherwise MessageCategoryNotExistException is thrown.
            /// </summary>
            public CmdUpdateMessageCategoryOfMessage(Project project, Message message, MessageCategory propertyNewValue, MessageCategory propertyOldValue, object navigationObject)
                : base(message, EntityPropertyEnum.MessageCategory.ToString(), propertyNewValue, propertyOldValue, navigationObject)
            {
                if (!project.MessageCategories.ConfiguredMessageCategories.Contains(new KeyValuePair<int, MessageCategory>(propertyNewValue.ID, propertyNewValue)))
                {
                    throw new MessageCategoryNotExistException("MessageCategory does not exist in the project");
                }
                if (propertyNewValue == null)
                {
                    throw new ArgumentNullException("newMessageCategory");
                }
                this.message = message;
                // The passed old value is replaced by the message's current category, so undo
                // restores what the message held when the command was built.
                this.propertyOldValue = message.MessageCategory;
                this.propertyNewValue = propertyNewValue;
            }
            protected override void Execute()
            {
                message.MessageCategory = (MessageCategory)propertyNewValue;
            }

            protected override void UnExecute()
            {
                message.MessageCategory = (MessageCategory)propertyOldValue;
            }
            public override ResourceText TypeName
            {
                get
                {
                    return typeName;
                }
            }
        }
        /// <summary>
        /// this command is used to udpate the unit property
        /// </summary>
        public class CmdUpdateUnitProperty : CmdUpdateProperty
        {
            private static ResourceText typeName = new ResourceText("CmdUpdateMediumProperty");
            /// <summary>
            /// A unit counts as present when any unit in the project's UnitList has the same ID, so
            /// a different instance with that ID also passes. The two shared null units of
            /// NullMedium are accepted by reference identity as well.
            /// </summary>
            public CmdUpdateUnitProperty(Project project, ConfigurableElement element, string propertyName, Unit propertyNewValue, Unit propertyOldValue, object navigationObject)
                : base(element, propertyName, propertyNewValue, propertyOldValue, navigationObject)
            {
                if (project == null)
                {
                    throw new ArgumentNullException("project");
                }
                bool unitExists = false;
                foreach (Unit u in project.UnitList.Values)
                {
                    if (u.ID == propertyNewValue.ID)
                    {
                        unitExists = true;
                        break;
                    }
                }
                if (!unitExists && !ReferenceEquals(propertyNewValue, NullMedium.NullCapacityBaseUnit) && !ReferenceEquals(propertyNewValue, NullMedium.NullWorkBaseUnit))
                {
                    throw new UnitNotExistException("Unit does not exist in the project");
                }
            }
            public override ResourceText TypeName
            {
                get
                {
                    return typeName;
                }
            }
        }
        /// <summary>
        /// this command is used to udpate the medium property
        /// </summary>
        public class CmdUpdateMediumProperty : CmdUpdateProperty
        {
            private static ResourceText typeName = new ResourceText("CmdUpdateMediumProperty");
            /// <summary>
            /// Same ID lookup in the project's MediumList. The shared ProjectBase.NullMedium
            /// instance is also allowed by reference identity, since either condition is enough to
            /// avoid MediumNotExistException.
            /// </summary>
            public CmdUpdateMediumProperty(Project project, ConfigurableElement element, string propertyName, Medium propertyNewValue, Medium propertyOldValue, object navigationObject)
                : base(element, propertyName, propertyNewValue, propertyOldValue, navigationObject)
            {
                if (project == null)
                {
                    throw new ArgumentNullException("project");
                }
                bool mediumExists = false;
                foreach (Medium m in project.MediumList.Values)
                {
                    if (m.ID == propertyNewValue.ID)
                    {
                        mediumExists = true;
                        break;
                    }
                }
                if (!mediumExists && !ReferenceEquals(propertyNewValue, ProjectBase.NullMedium))
                {
                    throw new MediumNotExistException("Medium does not exist in the project");
                }
            }
            public override ResourceText TypeName
            {
                get
                {
                    return typeName;
                }
            }
        }
        /// <summary>
        /// Puts a measuring point into a slot of its device and takes the slot from whichever point
        /// held it, so that undo can put both back.
        /// </summary>
        public class CmdSetMeasuringPointInSlot : CmdUpdateProperty
        {
            //Id der vorherigen MP, welche im Fall Do/UnDo wieder dort eingesetzt werden muss
            private MeasuringPoint previousMeasuringPointInSlot;
            private MeasuringPoint measuringPoint;
            private MeasuringPointSlotEnum oldSlot;
            private MeasuringPointSlotEnum newSlot;
            private static ResourceText typeName = new ResourceText("CmdSetMeasuringPointInSlotTypeName");
            public CmdSetMeasuringPointInSlot(Project project, MeasuringPoint mp, string propertyName, MeasuringPointSlotEnum newSlot, MeasuringPointSlotEnum oldSlot, Object navigationObject)
                : base(mp, propertyName, newSlot, oldSlot, navigationObject)
            {
                if (mp == null)
                {
                    throw new ArgumentNullException("mp");
                }
                if (mp.Device == null)
                {
                    throw new ArgumentNullException("mp.Device");
                }
                // The occupant is read once, here at construction. If the point already sits in
                // the target slot, it is not kept as a displaced occupant, so Execute and
                // UnExecute have nothing else to restore.
                previousMeasuringPointInSlot = mp.Device.GetMeasuringPointInSlot(newSlot);
                if (ReferenceEquals(previousMeasuringPointInSlot, mp))
                {
                    previousMeasuringPointInSlot = null;
                }
                this.measuringPoint = mp;
                this.newSlot = newSlot;
                this.oldSlot = oldSlot;
            }
            public override ResourceText TypeName
            {
                get
                {
                    return typeName;
                }
            }
            /// <summary>
            /// Order matters: the previous occupant is set to None first, so the slot is free
            /// before the point goes in. Example: with A in slot X and B in slot Y, moving A to Y
            /// sets B to None, then A to Y.
            /// </summary>
            protected override void Execute()
            {
                if (previousMeasuringPointInSlot != null)
                {
                    previousMeasuringPointInSlot.Device.SetMeasuringPointInSlot(previousMeasuringPointInSlot, MeasuringPointSlotEnum.None);
                }
                measuringPoint.Device.SetMeasuringPointInSlot(measuringPoint, newSlot);
            }

            /// <summary>
            /// Runs in reverse: A returns to X first, leaving slot Y empty, then B goes back into
            /// Y.
            /// </summary>
            protected override void UnExecute()
            {
                measuringPoint.Device.SetMeasuringPointInSlot(measuringPoint, oldSlot);
                if (previousMeasuringPointInSlot != null)
                {
                    previousMeasuringPointInSlot.Device.SetMeasuringPointInSlot(previousMeasuringPointInSlot, newSlot);
                }
            }
            public override string ToString()
            {
                // Unlike the base ToString, names only the point and its target slot, without the
                // old slot.
                return ("Put " + this.measuringPoint.ToString() + " into slot: " + this.newSlot.ToString());
            }
        }
    }
}
