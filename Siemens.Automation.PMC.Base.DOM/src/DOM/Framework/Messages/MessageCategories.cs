using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Common.Entities.Settings;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;

namespace Siemens.Automation.PMC.Base.DOM.Framework.Messages
{
    /// <summary>
    /// The message categories of a project, keyed by ID. It is also the root data of the
    /// message system tree.
    /// </summary>
    [Serializable]
    public class MessageCategories : ConfigurableElement
    {
        /// <summary>
        /// Stands for the absence of a category.
        /// </summary>
        [NonSerialized]
        public static readonly MessageCategory NullMessageCategory = new NullMessageCategory();

        private static ResourceText typeName = new ResourceText("MessageCategories");

        [CloneBehaviour(CloneBehaviourEnum.None)]
        private Dictionary<int, MessageCategory> messageCategories = new Dictionary<int, MessageCategory>();

        public MessageCategories()
            : base(String.Empty, String.Empty)
        {
        }

        public ReadOnlyDictionary<int, MessageCategory> ConfiguredMessageCategories
        {
            get { return ReadOnlyDictionary<int, MessageCategory>.ReadOnly(messageCategories); }
        }

        /// <summary>
        /// Adds one category for each category type of the MessageCategories configuration section.
        /// </summary>
        public void CreateDefaultMessageCategories()
        {
            MessageCategorySectionHandler section = SPCPreferences.Instance.GetSection(
                MessageCategorySectionHandler.SECTIONNAME) as MessageCategorySectionHandler;
            foreach (MessageCategoryPreferencesElement element in section.MessageCategoryPreferencesCollection)
            {
                Project.AddEntity(MessageCategory.Create(element.MessageCategoryType));
            }
        }

        public void AddMessageCategory(MessageCategory messageCategory)
        {
            messageCategories.Add(messageCategory.ID, messageCategory);
        }

        public void RemoveMessageCategory(int id)
        {
            messageCategories.Remove(id);
        }

        /// <summary>
        /// Throws KeyNotFoundException when no category has this type.
        /// </summary>
        public MessageCategory GetMessageCategory(MessageCategoryTypeEnum type)
        {
            foreach (MessageCategory messageCategory in messageCategories.Values)
            {
                if (messageCategory.Type == type)
                    return messageCategory;
            }
            throw new KeyNotFoundException(type.ToString());
        }

        /// <summary>
        /// Throws KeyNotFoundException when no category has this name.
        /// </summary>
        public MessageCategory GetMessageCategory(string name)
        {
            foreach (MessageCategory messageCategory in messageCategories.Values)
            {
                if (messageCategory.Name == name)
                    return messageCategory;
            }
            throw new KeyNotFoundException(name);
        }

        public override ConfigurableElement PMCClone()
        {
            throw new NotSupportedException();
        }

        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            throw new NotSupportedException("The method or operation is not supported for this class.");
        }

        public override ResourceText TypeName
        {
            get { return typeName; }
        }
    }
}
