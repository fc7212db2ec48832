/*
 * Holds a message state, which is a state type plus a foreground and a background color, as a
 * configurable element. Each property setter saves the old value, stores the new one, sets
 * Modified and fires a property-change event carrying the property name and both values. The copy
 * constructor backs PMCClone. PMCEquals compares the type and both colors before deferring to the
 * base comparison. UpdateFrom throws NotSupportedException.
 */
using System;
using Siemens.Automation.PMC.Base.DOM.Framework;
using System.Drawing;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;
using Siemens.Automation.PMC.Base.Datatypes.Enums;


namespace Siemens.Automation.PMC.Base.DOM.Common.Entities
{
    [Serializable]
    public class MessageState : ConfigurableElement
    {
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        private MessageStateTypeEnum type;

        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        private Color colorBackground = Color.White;

        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        private Color colorForeground = Color.Black;

        public Color ColorBackground
        {
            get { return colorBackground; }
            set
            {
                // The old value is captured before assignment so the event can report both values;
                // the event fires even when the new value equals the old.
                Color oldValue = colorBackground;
                colorBackground = value;
                Modified = true;
                FirePropertyChangeEvent("ColorBackground", oldValue, value);
            }
        }

        public Color ColorForeground
        {
            get { return colorForeground; }
            set
            {
                Color oldValue = colorForeground;
                colorForeground = value;
                Modified = true;
                FirePropertyChangeEvent("ColorForeground", oldValue, value);
            }
        }

        public MessageStateTypeEnum Type
        {
            get { return type; }
            set
            {
                MessageStateTypeEnum oldValue = type;
                type = value;
                Modified = true;
                FirePropertyChangeEvent("Type", oldValue, value);
            }
        }


        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static ResourceText typeName = new ResourceText("MessageStateTypeName");
        public override ResourceText TypeName
        {
            get { return typeName; }
        }


        /// <summary>
        /// Fields are assigned directly instead of through the setters, so this constructor neither
        /// sets Modified nor fires change events.
        /// </summary>
        public MessageState(MessageStateTypeEnum type, Color colorForeground, Color colorBackground) :
            base("", "")
        {
            this.type = type;
            this.colorForeground = colorForeground;
            this.colorBackground = colorBackground;
        }

        /// <summary>
        /// Assigns fields directly, skipping the setters, so this constructor does not mark the
        /// copy modified.
        /// </summary>
        public MessageState(MessageState from) :
            base(from)
        {
            this.type = from.type;
            this.colorForeground = from.colorForeground;
            this.colorBackground = from.colorBackground;
        }

        public override ConfigurableElement PMCClone()
        {
            return new MessageState(this);
        }

        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            throw new NotSupportedException("The method or operation is not supported for this class.");
        }

        public override bool PMCEquals(ConfigurableElement obj)
        {
            // Null or any non-MessageState element yields false before any field is read.
            MessageState objMessage = obj as MessageState;
            if (objMessage == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, objMessage))
            {
                return true;
            }

            if (this.type != objMessage.type)
            {
                return false;
            }
            // System.Drawing Color equality also compares whether a color is named, so Color.White
            // differs from Color.FromArgb(255, 255, 255).
            if (this.colorBackground != objMessage.colorBackground)
            {
                return false;
            }
            if (this.colorForeground != objMessage.colorForeground)
            {
                return false;
            }
            // All three fields match, so the result now rests on the base comparison.
            return base.PMCEquals(obj);
        }
    }
}
