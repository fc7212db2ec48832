/*
 * Models a message category: a set of acknowledge flags, three MessageState objects for the
 * came-in, went-out and acknowledged states, and a category type. Create builds an instance and
 * fills the flags, the localized name and the states from the matching entry in the message
 * category preferences section; ApplyPredefinedSettings reloads them later. The flag setters keep
 * CameInAcknowledgementRequired and WithoutWentOut mutually exclusive, mark the object modified
 * and raise a change event. Dirty, OnLoad and UpdateProjectRef fan out to the three states, and
 * NullMessageCategory is a fixed black-on-white placeholder of type None.
 */
using System;
using System.Text;
using System.Drawing;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Common.Entities.Settings;
using System.Threading;

using MessageFlags = Siemens.Automation.PMC.Base.Datatypes.Enums.Messages.MessageFlags;
using MessageCategoryTypeEnum = Siemens.Automation.PMC.Base.Datatypes.Enums.Messages.MessageCategoryTypeEnum;
using MessageStateTypeEnum = Siemens.Automation.PMC.Base.Datatypes.Enums.Messages.MessageStateTypeEnum;

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities
{
    ///
    /// <summary>
    /// 
    ///  Represents a message category. Each category has an acknowledge behaviour, a flashing indicator,
    ///  three message states (came in, went out, acknowledged) and one name assigned.
    /// 
    /// </summary>
    /// 
    [Serializable]
    public class MessageCategory : ConfigurableElement
    {
        /// <summary>
        /// The attributes mark this state for deep cloning, dirty tracking and change notification;
        /// the other two states and the flags carry the same set.
        /// </summary>
        [ CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirty]

        //the flag needs the at default and should fire an event to save the states
        [ShouldFireProperyChanged]

        protected MessageState stateAcknowledgment;

        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirty]

        //the flag needs the at default and should fire an event to save the states
        [ShouldFireProperyChanged]

        protected MessageState stateCameIn;

        [ CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirty]
        //the flag needs the at default and should fire an event to save the states
        [ShouldFireProperyChanged]

        protected MessageState stateWentOut;

        // Flags to describe the acknowledge behaviour
        [ CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]

        //the flag needs the at default and should fire an event to save the states
        [ShouldFireProperyChanged]

        private MessageFlags messageAcknowledgeFlags = MessageFlags.None;

        /// <summary>
        /// Excluded from cloning, and the copy constructor does not copy it either, so a copy keeps
        /// the initializer value Custom whatever the source type was.
        /// </summary>
        [ CloneBehaviour(CloneBehaviourEnum.None)]

        private MessageCategoryTypeEnum type                    = MessageCategoryTypeEnum.Custom;

        #region Constructors
        /// <summary>
        /// Base constructor. This constructor is protected because it is only intended for 
        /// the class itself and derived classes.
        /// 
        /// <b>Please note: </b>
        /// To create instances of the class use the Create method instead. 
        /// </summary>
        /// 
        /// <param name="type">Message category enum.</param>
        /// 
        /// <seealso cref="Siemens.Automation.PMC.Base.DOM.Common.Entities.MessageCategory.Create"/>
        /// <seealso cref="Siemens.Automation.PMC.Base.Datatypes.Enums.Messages.MessageCategoryTypeEnum"/>
        /// 
        protected MessageCategory(MessageCategoryTypeEnum type)
            : base(String.Empty, String.Empty)
        {
            // Only the type is set here. The flags stay None and the three states stay null until
            // Create or a subclass fills them, and members that use the states need that follow-up
            // first.
            this.type = type;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// 
        /// <param name="from">MessageCategory to copy.</param>
        /// 
        public MessageCategory(MessageCategory from)
            : base(from)
        {
            // Each state gets a fresh MessageState built from the source's state, so the copy and
            // the original do not share state objects. The source's three states must not be null.
            messageAcknowledgeFlags = from.messageAcknowledgeFlags;
            stateAcknowledgment     = new MessageState(from.stateAcknowledgment);
            stateCameIn             = new MessageState(from.stateCameIn);
            stateWentOut            = new MessageState(from.stateWentOut);
        }
        #endregion

        #region Clone, Update and Equals Operation
        public override ConfigurableElement PMCClone()
        {
            return new MessageCategory(this);
        }

        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Compares the flags and the three states, then the base. The type is not compared, so two
        /// categories that differ only in type are equal when everything else matches. Both objects
        /// need non-null states.
        /// </summary>
        public override bool PMCEquals(ConfigurableElement obj)
        {
            MessageCategory mc = obj as MessageCategory;

            if(mc == null)
                return false;

            if(ReferenceEquals(this, mc))
                return true;

            if(messageAcknowledgeFlags != mc.messageAcknowledgeFlags)
                return false;

            if(!stateAcknowledgment.PMCEquals(mc.stateAcknowledgment))
                return false;

            if(!stateCameIn.PMCEquals(mc.stateCameIn))
                return false;

            if(!stateWentOut.PMCEquals(mc.stateWentOut))
                return false;

            return base.PMCEquals(obj);
        }
        #endregion

        #region Properties and Operations
        /// <summary>
        /// For a mask with several bits, every bit must be set, not just one of them.
        /// </summary>
        protected bool HasMessageFlag(MessageFlags flag)
        {
            return ((messageAcknowledgeFlags & flag) == flag);
        }

        public bool CameInAcknowledgementRequired    
        {
            get
            {
                return HasMessageFlag(MessageFlags.CameInAcknowledgementRequired);
            }
            // Setting true clears WithoutWentOut through its setter, which raises its own change
            // event before this one. Every set marks the category modified and fires the event,
            // even when the value did not change.
            set
            {
                bool oldValue = CameInAcknowledgementRequired;

                if (value)
                {
                    messageAcknowledgeFlags |= MessageFlags.CameInAcknowledgementRequired;

                    // CameInAcknowledgementRequired and WithoutWentOut are mutually exclusive
                    WithoutWentOut           = false;
                }
                else
                {
                    messageAcknowledgeFlags &= ~MessageFlags.CameInAcknowledgementRequired;
                }

                // The event value is read back through the getter, so it reflects the stored bit
                // after the update.
                Modified = true;
                FirePropertyChangeEvent("CameInAcknowledgementRequired", oldValue, 
                    CameInAcknowledgementRequired);
            }

        }

        public bool FlashingOn
        {
            get
            {
                return HasMessageFlag(MessageFlags.FlashingOn);
            }
            set
            {
                bool oldValue = FlashingOn;

                if (value)
                {
                    messageAcknowledgeFlags |= MessageFlags.FlashingOn;
                }
                else
                {
                    messageAcknowledgeFlags &= ~MessageFlags.FlashingOn;
                }

                Modified = true;
                FirePropertyChangeEvent("FlashingOn", oldValue, 
                    FlashingOn);
            }
        }

        public bool SingleAcknowledgementRequired
        {
            get
            {
                return HasMessageFlag(MessageFlags.SingleAcknowledgementRequired);
            }
            set
            {
                bool oldValue = SingleAcknowledgementRequired;

                if (value)
                {
                    messageAcknowledgeFlags |= MessageFlags.SingleAcknowledgementRequired;
                }
                else
                {
                    messageAcknowledgeFlags &= ~MessageFlags.SingleAcknowledgementRequired;
                }

                Modified = true;
                FirePropertyChangeEvent("SingleAcknowledgementRequired", oldValue, 
                    SingleAcknowledgementRequired);
            }
        }

        public bool WithoutWentOut
        {
            get
            {
                return HasMessageFlag(MessageFlags.WithoutWentOut);
            }
            // Setting true clears CameInAcknowledgementRequired through its setter. The inner
            // setter receives false and so does not touch this flag again, which ends the chain.
            // Example: with only CameInAcknowledgementRequired set, assigning true here leaves
            // only WithoutWentOut set and fires two change events, first for
            // CameInAcknowledgementRequired and then for WithoutWentOut.
            set
            {
                bool oldValue = WithoutWentOut;

                if (value)
                {
                    messageAcknowledgeFlags |= MessageFlags.WithoutWentOut;

                    // CameInAcknowledgementRequired and WithoutWentOut are mutually exclusive
                    CameInAcknowledgementRequired = false;
                }
                else
                {
                    messageAcknowledgeFlags &= ~MessageFlags.WithoutWentOut;
                }

                Modified = true;
                FirePropertyChangeEvent("WithoutWentOut", oldValue, 
                    WithoutWentOut);
            }
        }

        /// <summary>
        /// A read-only view of the raw bits; changes go through the individual flag properties, so
        /// the exclusivity rule and the events always apply.
        /// </summary>
        public MessageFlags MessageFlags
        {
            get
            {
                return messageAcknowledgeFlags;
            }
        }

        public MessageState StateAcknowledgment
        {
            get
            {
                return stateAcknowledgment;
            }
        }

        public MessageState StateCameIn
        {
            get
            {
                return stateCameIn;
            }
        }

        public MessageState StateWentOut
        {
            get
            {
                return stateWentOut;
            }
        }

        public MessageCategoryTypeEnum Type
        {
            get
            {
                return type;
            }
        }

        /// <summary>
        /// Maps a state type to its field; any other enum value yields null instead of an
        /// exception.
        /// </summary>
        public MessageState GetState(Siemens.Automation.PMC.Base.Datatypes.Enums.Messages.MessageStateTypeEnum messageStateType)
        {
            switch(messageStateType)
            {
                case Siemens.Automation.PMC.Base.Datatypes.Enums.Messages.MessageStateTypeEnum.Acknowledged:
                    return StateAcknowledgment;

                case Siemens.Automation.PMC.Base.Datatypes.Enums.Messages.MessageStateTypeEnum.CameIn:
                    return StateCameIn;

                case Siemens.Automation.PMC.Base.Datatypes.Enums.Messages.MessageStateTypeEnum.WentOut:
                    return StateWentOut;

                default:
                    return null;
            }
        }

        /// <summary>
        /// This is the way to get a preconfigured instance: it constructs with the type, then loads
        /// the flags, name and states from preferences. If no preference entry matches the type,
        /// the flags stay None and all three states stay null.
        /// </summary>
        public static MessageCategory Create(MessageCategoryTypeEnum classEnum)
        {
            MessageCategory msgCat = new MessageCategory(classEnum);
            msgCat.SetPredefinedSettings(classEnum);
            return msgCat;
        }
        
        /// <summary>
        /// Re-reads preferences for the current type and fires a change with no old or new value,
        /// so listeners must refresh the whole category. When no entry matches the type, only the
        /// modified mark and the event result.
        /// </summary>
        public void ApplyPredefinedSettings()
        {
            SetPredefinedSettings(type);
            Modified = true;
            FirePropertyChangeEvent("PredefinedSettings", null, null);
        }

        /// <summary>
        /// Determines whether the MessageCategory is one of the default message category types
        /// </summary>
        public bool IsDefault
        {
            get
            {
                // Every type except None and Custom counts as default.
                return !(this.type == MessageCategoryTypeEnum.None ||
                    this.type == MessageCategoryTypeEnum.Custom);
            }
        }
        #endregion

        #region Private and helper methods
        /// <summary>
        /// Takes the first preference entry whose type matches and stops, so later entries with the
        /// same type are ignored. The name comes from the resource key "MessageCategoryName_" plus
        /// the entry name, read in the current thread's UI culture. The preferences must contain
        /// this section as a MessageCategorySectionHandler, because the cast result is used without
        /// a check.
        /// </summary>
        private void SetPredefinedSettings(MessageCategoryTypeEnum classEnum)
        {
            MessageCategorySectionHandler msgCatSectionHdl       = null;
            msgCatSectionHdl = SPCPreferences.Instance.GetSection(
                MessageCategorySectionHandler.SECTIONNAME) as MessageCategorySectionHandler;

            foreach (MessageCategoryPreferencesElement applyElem in msgCatSectionHdl.MessageCategoryPreferencesCollection)
            {
                if (applyElem.MessageCategoryType == classEnum)
                {
                    this.messageAcknowledgeFlags = applyElem.MessageFlags;
                    ResourceText rt = new ResourceText("MessageCategoryName_" + applyElem.Name);
                    this.name = rt.GetText(Thread.CurrentThread.CurrentUICulture);

                    CreateMessageStates(applyElem);

                    break;
                }                
            }
        }
        
        /// <summary>
        /// Assigns only the states listed in the element. A state type that is not listed keeps its
        /// previous value, null on a fresh instance, and a type listed twice ends up with its last
        /// entry.
        /// </summary>
        private void CreateMessageStates(MessageCategoryPreferencesElement element)
        {
            MessageStateTypeEnum type;

            MessageState messageState;

            foreach (MessageStatePreferencesElement mspe in element.MessageStates)
            {
                type = mspe.MessageStateType;

                messageState    = new MessageState(type, mspe.ColorForeground, mspe.ColorBackground);
                
                if(type == MessageStateTypeEnum.Acknowledged)
                {
                    this.stateAcknowledgment = messageState;
                }
                if(type == MessageStateTypeEnum.CameIn)
                {
                    this.stateCameIn         = messageState;
                }
                if(type == MessageStateTypeEnum.WentOut)
                {
                    this.stateWentOut        = messageState;
                }
            }
        }

        #endregion

        #region OVERRIDEN FROM CONFIGURABLE ELEMENT
        [CloneBehaviour(CloneBehaviourEnum.None)]
        static ResourceText typeName = new ResourceText("MessageCategoryTypeName");

        public override ResourceText TypeName
        {
            get
            {
                return typeName;
            }
        }

        /// <summary>
        /// Reports dirty when any of the three states or the base is dirty; only when all are
        /// clean does the whole category read as clean.
        /// </summary>
        public override bool Dirty
        {
            get
            {
                if (stateAcknowledgment.Dirty)
                    return true;
                if (stateCameIn.Dirty)
                    return true;
                if (stateWentOut.Dirty)
                    return true;
                return base.Dirty;
            }
            // Clearing resets all three states and then the base. Setting true marks only the
            // base, which is enough because the getter reports dirty when any part is dirty.
            set
            {
                if (!value)
                {
                    stateAcknowledgment.Dirty = false;
                    stateCameIn.Dirty = false;
                    stateWentOut.Dirty = false;
                }
                    base.Dirty = value;
            }
        }

        /// <summary>
        /// Called from repository after deserialization of the config element.
        /// Will trigger init of all needed fields, e.g. event handling
        /// </summary>
        /// <param name="prj"></param>
        public override void OnLoad(ProjectBase prj)
        {
            // Each state is loaded with the same project after the base; all three must be
            // non-null here.
            base.OnLoad(prj);
            stateAcknowledgment.OnLoad(prj);
            stateCameIn.OnLoad(prj);
            stateWentOut.OnLoad(prj);
        }

        // this is needed to update references EntityId -> entity in DOM
        internal override void UpdateProjectRef(ProjectBase prj)
        {
            base.UpdateProjectRef(prj);
            stateAcknowledgment.UpdateProjectRef(prj);
            stateCameIn.UpdateProjectRef(prj);
            stateWentOut.UpdateProjectRef(prj);
        }    
        /// <summary>
        /// toString shows more details
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(base.ToString());
            sb.Append(" Category: ");
            sb.Append(type.ToString());
            sb.Append(" Significance: ");
            sb.Append(Type.ToString());
            sb.Append(" | ");
            return sb.ToString();
        }
        #endregion
    }

    /// <summary>
    /// 
    /// This class only represents, that there is NO message category available.
    /// 
    /// </summary>
    /// 
    public class NullMessageCategory : MessageCategory
    {
        /// <summary>
        /// Excluded from cloning. The name is resolved from this resource on every read rather than
        /// stored.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        static ResourceText localizedName = new ResourceText("NullMessageCategory");

        #region Constructors
        /// <summary>
        /// Builds all three states directly, black foreground on white background, instead of
        /// loading preferences, so this category works without a preferences section.
        /// </summary>
        public NullMessageCategory()
            : base(MessageCategoryTypeEnum.None)
        {
            stateCameIn               = new MessageState(MessageStateTypeEnum.CameIn,
                Color.Black, Color.White);
            stateWentOut              = new MessageState(MessageStateTypeEnum.WentOut,
                Color.Black, Color.White);
            stateAcknowledgment       = new MessageState(MessageStateTypeEnum.Acknowledged,
                Color.Black, Color.White);
        }
        #endregion

        #region PMC PROJECT ELEMENT / CONFIG ELEMENT

        /// <summary>
        /// Cloning and updating throw NotSupportedException, so a null category cannot be copied or
        /// overwritten through these calls.
        /// </summary>
        public override ConfigurableElement PMCClone()
        {
            throw new NotSupportedException();
        }

        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            throw new NotSupportedException();
        }
        #endregion

        #region Overriden from MessageCategory

        public override string Name
        {
            get
            {
                // Localized in the culture held by the project factory, not the thread UI culture
                // that SetPredefinedSettings uses. The setter throws, so the name cannot be
                // changed.
                return localizedName.GetText(ProjectFactory.Instance(null).ActualCultureInfo);
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Any two NullMessageCategory instances are equal whatever their states, and no other
        /// category equals one.
        /// </summary>
        public override bool PMCEquals(ConfigurableElement obj)
        {
            NullMessageCategory nullMsgCat = obj as NullMessageCategory;
            if (nullMsgCat == null)
                return false;

            return true;
        }
        #endregion
    }

}
