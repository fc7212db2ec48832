/*
 * Models a configurable message raised by a source element, with active, suppressed and priority
 * flags, a localized text and a category. The category is held by a private strategy object that
 * stores only a category type or name. On each read the strategy looks the category up in the
 * owning project's category table, and returns the null category when there is no project or no
 * match. Setting the category, adding the message to a project and removing it register and
 * unregister the message's source as a user of that category. Suppression lists live in two
 * suppressor tasks, which are added to the project's task list while the list is non-empty and
 * removed when it is empty.
 */
using System;
using System.Globalization;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Messages;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;
using Siemens.Automation.PMC.Base.DOM.Tasks.Misc;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using System.Collections.Generic;
using System.Text;

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities
{
    /// <summary>
    /// Summary description for Message.
    /// </summary>
    [Serializable]
    public class Message : ConfigurableElement, IMessageConfig
    {
        /// <summary>
        /// Clone Behaviour = Deep
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [ShouldFireProperyChanged]
        [MakesTheObjectDirty]
        private bool active = true;

        #region messg category:
        /// <summary>
        /// Holds how the category is found rather than the category itself. It is replaced by the
        /// MessageCategory setter, and each clone constructor gives the new message its own copy.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private CategoryStrategy categoryStrategy;


        #region strategies
        /// <summary>
        /// Base for the three ways a message refers to its category. Subclasses supply Category,
        /// and the base adds or removes the owning message's source in that category's used-by
        /// list.
        /// </summary>
        [Serializable]
        private abstract class CategoryStrategy : ILifecycle
        {
            /// <summary>
            /// Owner message, used to reach its Source and Project. The clone constructors bind
            /// this to the new message rather than keeping the old one.
            /// </summary>
            private Message message;

            /// <summary>
            /// Returns a copy bound to the given message, so a cloned message never shares its
            /// strategy with the original.
            /// </summary>
            abstract public Message.CategoryStrategy Clone(Message message);

            abstract public MessageCategory Category { get; }

            /// <summary>
            /// Registers the source on the category resolved at call time, then runs the subclass
            /// hook. CustomCategory uses that hook to follow renames.
            /// </summary>
            internal void StartUsingCategory()
            {
                this.Category.AddUsedByElement(this.message.Source);
                this.StartUsingCategoryImpl();
            }
            internal virtual void StartUsingCategoryImpl()
            { }

            /// <summary>
            /// Mirror of StartUsingCategory: it unregisters the source from the currently resolved
            /// category first, then runs the subclass hook.
            /// </summary>
            internal void StopUsingCategory()
            {
                this.Category.RemoveUsedByElement(this.message.Source);
                this.StopUsingCategoryImpl();
            }
            internal virtual void StopUsingCategoryImpl()
            { }


            public CategoryStrategy(Message message)
            {
                this.message = message;
            }
            /// <summary>
            /// The source strategy is taken only so subclasses can copy their own fields; the base
            /// keeps nothing from it.
            /// </summary>
            public CategoryStrategy(Message.CategoryStrategy from, Message message)
            {
                this.message = message;
            }

            /// <summary>
            /// Picks the subclass: a default category is tracked by its type, a category of type
            /// None maps to the null category, and any other category is tracked by name. The
            /// default check runs first, so a default category whose type is None still yields
            /// DefaultCategory.
            /// </summary>
            public static CategoryStrategy Create(Message message, MessageCategory category)
            {
                if (category.IsDefault)
                {
                    return new DefaultCategory(message, category);
                }
                if (category.Type == MessageCategoryTypeEnum.None)
                {
                    return new NullCategory(message, category);
                }
                return new CustomCategory(message, category);
            }

            protected Message Message
            {
                get { return message; }
            }
            /// <summary>
            /// Re-registers the source after loading without running the subclass hook.
            /// CustomCategory re-attaches its rename handler in its own override.
            /// </summary>
            public virtual void OnLoad(ProjectBase prj)
            {
                this.Category.AddUsedByElement(this.message.Source);
            }
        }

        /// <summary>
        /// Identifies the category by its type enum, so the lookup returns whatever category the
        /// project currently holds for that type.
        /// </summary>
        [Serializable]
        private class DefaultCategory : CategoryStrategy
        {
            private MessageCategoryTypeEnum type;

            /// <summary>
            /// Unlike the other constructors, this one registers the source on the passed category
            /// straight away.
            /// </summary>
            public DefaultCategory(Message message, MessageCategory category)
                : base(message)
            {
                this.type = category.Type;
                category.AddUsedByElement(message.Source);
            }

            /// <summary>
            /// Used by the Message constructor that reads raw configuration. No registration
            /// happens here; it waits for StartUsingCategory when the message is added to a
            /// project.
            /// </summary>
            public DefaultCategory(Message message, MessageCategoryTypeEnum type)
                : base(message)
            {
                this.type = type;
            }

            public DefaultCategory(DefaultCategory from, Message message)
                : base(from, message)
            {
                this.type = from.type;
            }

            public override Message.CategoryStrategy Clone(Message message)
            {
                return new DefaultCategory(this, message);
            }

            public override MessageCategory Category
            {
                get
                {
                    // Without a project there is no category table to search, so the null category
                    // is returned.
                    if (Message.Project == null)
                    {
                        return MessageCategories.NullMessageCategory;
                    }

                    // A type missing from the project's categories raises KeyNotFoundException,
                    // which is turned into the null category. Validation then reports it through
                    // CheckCategoryNotNull.
                    try
                    {
                        return Message.Project.MessageCategories.GetMessageCategory(this.type);
                    }
                    catch (System.Collections.Generic.KeyNotFoundException)
                    {
                        return MessageCategories.NullMessageCategory;
                    }
                }
            }
        }

        /// <summary>
        /// Identifies the category by name, so the stored name has to follow renames through
        /// OnCategoryNameChanged.
        /// </summary>
        [Serializable]
        private class CustomCategory : CategoryStrategy
        {
            private string name;

            public CustomCategory(Message message, MessageCategory category)
                : base(message)
            {
                this.name = category.Name;
            }

            public CustomCategory(CustomCategory from, Message message)
                : base(from, message)
            {
                this.name = from.name;
            }

            public override Message.CategoryStrategy Clone(Message message)
            {
                return new CustomCategory(this, message);
            }

            public override MessageCategory Category
            {
                get
                {
                    if (Message.Project == null)
                    {
                        return MessageCategories.NullMessageCategory;
                    }

                    try
                    {
                        return Message.Project.MessageCategories.GetMessageCategory(this.name);
                    }
                    catch (System.Collections.Generic.KeyNotFoundException)
                    {
                        return MessageCategories.NullMessageCategory;
                    }
                }
            }

            internal override void StartUsingCategoryImpl()
            {
                base.StartUsingCategoryImpl();

                // Subscribes to renames of the category resolved now, so later lookups by name
                // still find it.
                this.Category.NameChanged += new EventHandler<NameChangedEventArgs>(OnCategoryNameChanged);
            }
            internal override void StopUsingCategoryImpl()
            {
                base.StopUsingCategoryImpl();

                // Removing a new delegate instance works because delegates with the same target
                // and method compare equal.
                this.Category.NameChanged -= new EventHandler<NameChangedEventArgs>(OnCategoryNameChanged);
            }

            /// <summary>
            /// Example: a category renamed from A to B fires NameChanged and name becomes B.
            /// Without this, the lookup by A would fail and return the null category.
            /// </summary>
            private void OnCategoryNameChanged(object sender, NameChangedEventArgs e)
            {
                this.name = e.NewName;
            }
            /// <summary>
            /// Re-attaches the rename handler after loading, in addition to the base registration
            /// of the source.
            /// </summary>
            public override void OnLoad(ProjectBase prj)
            {
                base.OnLoad(prj);
                this.Category.NameChanged += new EventHandler<NameChangedEventArgs>(OnCategoryNameChanged);
            }
        }

        /// <summary>
        /// Always resolves to the null category, whatever category it was created from. Create uses
        /// it for categories of type None.
        /// </summary>
        [Serializable]
        private class NullCategory : CategoryStrategy
        {
            public NullCategory(Message message, MessageCategory category)
                : base(message)
            { }

            public NullCategory(NullCategory from, Message message)
                : base(from, message)
            { }

            public override Message.CategoryStrategy Clone(Message message) { return new NullCategory(this, message); }

            public override MessageCategory Category
            {
                get { return MessageCategories.NullMessageCategory; }
            }
        }

        #endregion strategies
        /// <summary>
        /// Reads go through the strategy, so the result depends on the project's current category
        /// table.
        /// </summary>
        public MessageCategory MessageCategory
        {
            get { return this.categoryStrategy.Category; }
            set
            {
                // A null category is rejected before any state changes.
                if (value == null)
                {
                    throw new ArgumentNullException("MessageCategory");
                }

                // The old strategy is kept so it can still be resolved and released after
                // categoryStrategy is replaced.
                CategoryStrategy previousStrategy = this.categoryStrategy;
                // The new strategy is built and registered before the old one is considered for
                // release.
                this.categoryStrategy = CategoryStrategy.Create(this, value);
                this.categoryStrategy.StartUsingCategory();

                #region remove unused
                // Counts the source's messages whose category name still matches the old category;
                // this message already reports the new one. Example: if two other messages of the
                // source still use the old category, the count is 2 and the source stays
                // registered; at 0 it is unregistered.
                int messageCnt = 0;
                foreach (Message message in this.Source.Messages.Values)
                {
                    if (message.MessageCategory.Name == previousStrategy.Category.Name)
                    {
                        messageCnt++;
                    }
                }
                if (messageCnt < 1)
                {
                    previousStrategy.StopUsingCategory();
                }
                #endregion
                
                this.Modified = true;

                // The old value passed here is the category as the old strategy resolves it at
                // this moment.
                this.FirePropertyChangeEvent(
                    EntityPropertyEnum.MessageCategory.ToString(),
                    previousStrategy.Category,
                    value);
            }
        }
        #endregion

        #region supressed message tasks
        /// <summary>
        /// Identifier taken from the raw configuration; PMCEquals compares it.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private int idFromProvider = IDGenerator.Empty;

        /// <summary>
        /// Created lazily by the SupressedMessageList setter. The getter returns this task's list.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [ShouldFireProperyChanged]
        [MakesTheObjectDirty]
        private MessageSuppressorTask messageSuppresorTaskCameIn;

        /// <summary>
        /// Created together with the came-in task, and always given the same list.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [ShouldFireProperyChanged]
        [MakesTheObjectDirty]
        private MessageSuppressorTask messageSuppresorTaskWendOut;

        #endregion supressed message tasks

        /// <summary>
        /// Shared by all messages. It is filled once in the static constructor and appended to
        /// every rule check by AddTypeRules.
        /// </summary>
        [NonSerialized]
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static RulesList typeRulesList;

        /// <summary>
        /// Clone Behaviour = Deep
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [ShouldFireProperyChanged]
        [MakesTheObjectDirty]
        private MessagePriorityEnum priority = MessagePriorityEnum.DEFAULT;

        /// <summary>
        /// Clone Behaviour = Deep
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [ShouldFireProperyChanged]
        [MakesTheObjectDirty]
        private LocalizedText text = new LocalizedText();

        /// <summary>
        /// Clone Behaviour = Shallow
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.Shallow)]
        private IRawMessageConfig rawMessageConfig;

        /// <summary>
        /// Clone Behaviour = Shallow
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.Shallow)]
        private ConfigurableElement source;

        [ShouldFireProperyChanged]
        [MakesTheObjectDirty]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private bool suppressed;

        private static ResourceText typeName;

        /// <summary>
        /// The rule list must exist before CreateRules adds to it.
        /// </summary>
        static Message()
        {
            typeName = new ResourceText("MessageTypeName");
            typeRulesList = new RulesList();
            CreateRules();
        }

        /// <summary>
        /// Takes name, description, provider ID and category type from the raw configuration, and
        /// loads the English and German texts.
        /// </summary>
        public Message(ConfigurableElement source, IRawMessageConfig rawMessageConfig)
            : base(rawMessageConfig.Name, rawMessageConfig.Description)
        {
            this.source = source;
            this.rawMessageConfig = rawMessageConfig;
            this.idFromProvider = rawMessageConfig.IDFromProvider;

            // Uses the type-based strategy without registering the source. Registration happens
            // later, in OnAddedInProjectBase.
            this.categoryStrategy = new DefaultCategory(this, rawMessageConfig.CategoryType);

            //load messagetexts
            this.text.SetText(new System.Globalization.CultureInfo("en"), rawMessageConfig.GetText(new System.Globalization.CultureInfo("en")));
            this.text.SetText(new System.Globalization.CultureInfo("de"), rawMessageConfig.GetText(new System.Globalization.CultureInfo("de")));
            // The handler is attached only after the initial texts are set, so loading them
            // neither marks the message modified nor passes through the length check.
            this.text.PropertyChanged += new EventHandler<Datatypes.Events.PropertyChangedEventArgs>(this.OnMessageTextChanged);
        }

        /// <summary>
        /// Clone-Constructor
        /// </summary>
        public Message(Message from)
            : base(from)
        {
            this.active = from.active;
            // The strategy is cloned and bound to this message, so registration calls act on this
            // message's source.
            this.categoryStrategy = from.categoryStrategy.Clone(this);
            this.idFromProvider = from.idFromProvider;
            this.priority = from.priority;
            // A new LocalizedText is built from the original's texts and the handler is attached
            // to it, so the clone's text events reach only this message.
            this.text = new LocalizedText(from.text.Texts);
            this.text.PropertyChanged += new EventHandler<Datatypes.Events.PropertyChangedEventArgs>(this.OnMessageTextChanged);
            // The raw configuration and source are shared with the original, matching their
            // shallow clone behaviour.
            this.rawMessageConfig = from.RawMessageConfig;
            this.source = from.source;
        }

        /// <summary>
        /// Clone-Constructor
        /// </summary>
        public Message(Message from, IRawMessageConfig rawMessageConfig, ConfigurableElement source)
            : base(from)
        {
            // Copies the same fields as the other clone constructor, but the raw configuration,
            // its provider ID and the source come from the arguments instead of the original.
            this.active = from.active;
            this.categoryStrategy = from.categoryStrategy.Clone(this);
            this.priority = from.priority;
            this.text = new LocalizedText(from.text.Texts);
            this.text.PropertyChanged += new EventHandler<Datatypes.Events.PropertyChangedEventArgs>(this.OnMessageTextChanged);
            this.source = source;

            this.rawMessageConfig = rawMessageConfig;
            this.idFromProvider = rawMessageConfig.IDFromProvider;
        }

        /// <summary>
        /// Generic cloning is not offered; copies are made with the clone constructors.
        /// </summary>
        public override ConfigurableElement PMCClone()
        {
            throw new NotSupportedException();
        }

        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            throw new System.NotSupportedException("The method or operation is not supported for this class.");
        }

        /// <summary>
        /// Restores links after loading: the strategy re-registers the source, and the text handler
        /// is attached again.
        /// </summary>
        public override void OnLoad(ProjectBase prj)
        {
            base.OnLoad(prj);

            this.categoryStrategy.OnLoad(prj);

            this.text.PropertyChanged += new EventHandler<Datatypes.Events.PropertyChangedEventArgs>(this.OnMessageTextChanged);
        }

        public ConfigurableElement Source
        {
            get { return this.source; }
            internal set { this.source = value; }
        }

        public IRawMessageConfig RawMessageConfig
        {
            get { return this.rawMessageConfig; }
        }

        /// <summary>
        /// Every set marks the message modified and fires a change event, even when the value does
        /// not change.
        /// </summary>
        public bool Active
        {
            get { return this.active; }
            set
            {
                object oldVal = this.active;
                this.active = value;
                this.Modified = true;
                this.FirePropertyChangeEvent(EntityPropertyEnum.Active.ToString(), oldVal, value);
            }
        }

        public bool Suppressed
        {
            get { return this.suppressed; }
            set
            {
                object oldVal = this.suppressed;
                this.suppressed = value;
                this.Modified = true;
                this.FirePropertyChangeEvent(EntityPropertyEnum.Suppressed.ToString(), oldVal, value);
            }
        }
        
        public int IDFromProvider
        {
            get { return this.idFromProvider; }
        }

        /// <summary>
        /// Returns the element's own ID.
        /// </summary>
        public int IDFromConsumer
        {
            get { return this.ID; }
        }

        public MessagePriorityEnum Priority
        {
            get { return this.priority; }
            set
            {
                object oldVal = this.priority;
                this.priority = value;
                this.Modified = true;
                this.FirePropertyChangeEvent(EntityPropertyEnum.Priority.ToString(), oldVal, value);
            }
        }

        public LocalizedText Text
        {
            get
            {
                return this.text;
            }
            set
            {
                // Setting is refused. Texts change through the returned LocalizedText, whose
                // events reach OnMessageTextChanged.
                throw new NotSupportedException("Set is not allowed for this property, but it must be defined to work with Client properly.");
            }
        }

        public override ResourceText TypeName
        {
            get { return Message.typeName; }
        }

        /// <summary>
        /// list of message ids, that a suppressed by this message
        /// </summary>
        public System.Collections.Generic.IList<int> SupressedMessages
        {
            // Builds a fresh list of IDs on each read, so changing the returned list does not
            // change suppression.
            get
            {
                System.Collections.Generic.List<int> ret = new System.Collections.Generic.List<int>();
                foreach(Message mes in this.SupressedMessageList)
                {
                    ret.Add(mes.ID);
                }
                return ret; 
            }
        }

        /// <summary>
        /// list of message ids, that a suppressed by this message
        /// </summary>
        public System.Collections.Generic.List<Message> SupressedMessageList
        {
            get
            {
                // Only the came-in task is consulted. Without it the result is a new empty list
                // that is not linked to any task.
                if (this.messageSuppresorTaskCameIn != null)
                {
                    return this.messageSuppresorTaskCameIn.SuppressedMessageList;
                }
                return new System.Collections.Generic.List<Message>(); 

            }
            // Creates both tasks on first use with this message's ID and gives both the same list.
            // It then keeps the tasks in the project's task list only while that list is
            // non-empty. Example: setting three messages adds both tasks if they are absent;
            // setting an empty list removes them. Project must be set.
            set
            {
                if (this.messageSuppresorTaskCameIn == null)
                {
                    this.messageSuppresorTaskCameIn = new MessageSuppressorTask(this.ID, MessageStateTypeEnum.CameIn, "CameIn SuppressorTask", "suppress camein messages");
                }
                if (this.messageSuppresorTaskWendOut == null)
                {
                    this.messageSuppresorTaskWendOut = new MessageSuppressorTask(this.ID, MessageStateTypeEnum.WentOut, "WendOut SuppressorTask", "suppress wendout messages");
                }

                this.messageSuppresorTaskCameIn.SuppressedMessageList = value;
                this.messageSuppresorTaskWendOut.SuppressedMessageList = value;

                if (this.messageSuppresorTaskCameIn.SuppressedMessageList.Count > 0)
                {
                    // The ContainsKey checks keep repeated sets from adding a task twice.
                    if ( ! this.Project.TaskList.ContainsKey(this.messageSuppresorTaskCameIn.ID) )
                    {
                        this.Project.AddEntity(this.messageSuppresorTaskCameIn);
                    }

                    if ( ! this.Project.TaskList.ContainsKey(this.messageSuppresorTaskWendOut.ID) )
                    {
                        this.Project.AddEntity(this.messageSuppresorTaskWendOut);
                    }
                }
                else
                {
                    if (this.Project.TaskList.ContainsKey(this.messageSuppresorTaskCameIn.ID))
                    {
                        this.Project.RemoveEntity(this.messageSuppresorTaskCameIn);
                    }
                    if (this.Project.TaskList.ContainsKey(this.messageSuppresorTaskWendOut.ID))
                    {
                        this.Project.RemoveEntity(this.messageSuppresorTaskWendOut);
                    }
                }
            }
        }

        /// <summary>
        /// Enforces a 2500-character limit for each culture. A longer text is set back to the old
        /// value and NameLenghtException is thrown. Otherwise the message is marked modified and a
        /// change named Text. plus the upper-case culture name is fired, for example Text.EN for a
        /// change to en.
        /// </summary>
        private void OnMessageTextChanged(object sender, Datatypes.Events.PropertyChangedEventArgs e)
        {

            if (e.NewValue.ToString().Length > 2500)
            {
                // The culture is rebuilt from propertyName, which holds the culture name.
                this.text.SetText(new CultureInfo(e.propertyName), e.OldValue.ToString());
                throw new NameLenghtException(2500, "messageText", Name);
            }

            this.Modified = true;

            this.FirePropertyChangeEvent(
                "Text." + e.propertyName.ToUpper(),
                e.OldValue,
                e.NewValue);
        }

        public void ApplyPredefinedSettings()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Compares the active flag, provider ID, priority and texts before deferring to the base
        /// comparison. Category, suppression and source are not compared.
        /// </summary>
        public override bool PMCEquals(ConfigurableElement obj)
        {
            Message m = obj as Message;
            if (m == null)
            {
                return false;
            }
            if (ReferenceEquals(this, m))
            {
                return true;
            }
            if (this.active != m.active)
            {
                return false;
            }
            if (this.idFromProvider != m.idFromProvider)
            {
                return false;
            }
            if (this.priority != m.priority)
            {
                return false;
            }
            if (this.text.Equals(m.text) == false)
            {
                return false;
            }
            return base.PMCEquals(obj);
        }

        /// <summary>
        /// The source is registered on the category only once the message is in a project, because
        /// the strategies resolve categories through the project.
        /// </summary>
        internal override void OnAddedInProjectBase(ProjectBase project)
        {
            base.OnAddedInProjectBase(project);
            this.categoryStrategy.StartUsingCategory();
        }

        internal override void OnRemovedFromProjectBase(ProjectBase project)
        {
            // The category is released before the base removal runs.
            this.categoryStrategy.StopUsingCategory();
            base.OnRemovedFromProjectBase(project);
        }

        #region rules

        private static void CreateRules()
        {
            // The rule is reported against the MessageCategory property under the given resource
            // key.
            typeRulesList.Add(
                new DelegateRule(
                "MessageCategory",
                "MessageRuleMessageCategoryMustNotBeNull",
                    new DelegateValidate(CheckCategoryNotNull)
                    ));
        }
        protected override void AddTypeRules(RulesList rulesToCheck)
        {
            base.AddTypeRules(rulesToCheck);
            rulesToCheck.AddRange(typeRulesList);
        }
        /// <summary>
        /// Fails when the category resolves to the null category. That covers no project, a missing
        /// type or name, and categories of type None.
        /// </summary>
        private static bool CheckCategoryNotNull(object entity)
        {
            Message m = entity as Message;
            if (m.MessageCategory is NullMessageCategory)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        #endregion

        /// <summary>
        /// Appends the source ID and the element ID to the base text, for example the base text
        /// followed by " SourceID: 5 IDFromConsumer: 12 | ". A source must be set.
        /// </summary>
        public override string ToString()
        {
            StringBuilder xBuilder = new StringBuilder();
            xBuilder.Append(base.ToString());
            xBuilder.Append(" SourceID: ");
            xBuilder.Append(this.source.ID.ToString());
            xBuilder.Append(" IDFromConsumer: ");
            xBuilder.Append(this.IDFromConsumer.ToString());
            xBuilder.Append(" | ");
            return xBuilder.ToString();
        }
    }
}
