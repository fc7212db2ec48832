using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;
using Siemens.Automation.PMC.Base.Interfaces;
using System;
using System.Globalization;

namespace Siemens.Automation.PMC.Driver.SEA.Datatypes
{
    /// <summary>Default message wrapper class for the raw device messages.
    /// </summary>
    [Serializable]
    public class SEADeviceRawMessage : IRawMessageConfig
    {
        /// <summary>
        /// The logger. 
        /// </summary>
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Changing this prefix changes every resource key that GetText looks up.
        /// </summary>
        private const string msgPrefix = "SEADeviceMsg";

        private Int32 rawMessageID;
        private string name = string.Empty;
        private string description = string.Empty;
        /// <summary>
        /// Used when a constructor gets no category.
        /// </summary>
        private MessageCategoryTypeEnum categoryType = MessageCategoryTypeEnum.RAISEANDREDUCEONLY;

        /// <summary>
        /// For Serializable purpose only
        /// </summary>
        protected SEADeviceRawMessage()
        {
        }

        /// <summary>
        /// For default category type only, and no description.
        /// </summary>
        /// <param name="messageID"></param>
        public SEADeviceRawMessage(Int32 messageID)
        {
            this.rawMessageID = messageID;
            // The name is the prefix plus the ID formatted in the current culture, so ID 17 gives
            // "SEADeviceMsg17". The same name is used as the resource key in GetText.
            this.name = msgPrefix + messageID.ToString();
        }

        /// <summary>
        /// Default constructor with messagecategoryType.
        /// </summary>
        /// <param name="messageID">The message ID.</param>
        /// <param name="categoryType">The type of the category.</param>
        public SEADeviceRawMessage(Int32 messageID, MessageCategoryTypeEnum categoryType) : this(messageID)
        {
            this.categoryType = categoryType;
        }

        /// <summary>
        /// Default constructor with messagecategoryType.
        /// </summary>
        /// <param name="messageID">The message ID.</param>
        /// <param name="categoryType">The type of the category.</param>
        /// <param name="description">The message description.</param>
        public SEADeviceRawMessage(Int32 messageID, MessageCategoryTypeEnum categoryType, string description) : this(messageID, categoryType)
        {
            // A null description is stored as passed; only the shorter constructors keep the
            // empty-string default.
            this.description = description;
        }

        /// <summary>The name of the message</summary>
        public string Name
        {
            get
            {
                return this.name;
            }
        }

        /// <summary>The description of the message</summary>
        public string Description
        {
            get
            {
                return this.description;
            }
        }

        /// <summary>The type of the message category</summary>
        public MessageCategoryTypeEnum CategoryType
        {
            get
            {
                return this.categoryType;
            }
        }

        /// <summary>
        /// The ID from the message provider (driver)
        /// </summary>
        public int IDFromProvider
        {
            get
            {
                return this.rawMessageID;
            }
        }

        /// <summary>Geting the text of the message corresponding to a given culture info</summary>
        /// <param name="cultureInfo">The culture informaiton</param>
        /// <returns>The text of the message</returns>
        public string GetText(CultureInfo cultureInfo)
        {
            // Start with the resource key as the text so a failed lookup still returns something
            // readable instead of null.
            string txt = this.name;

            try
            {
                // The key is the derived name, so every message ID needs a resource entry named
                // SEADeviceMsg followed by its number. A key with no entry returns null here
                // without throwing, and then the name is kept as the text.
                txt = global::Driver.SEA_DDI.Properties.Resources.ResourceManager.GetString(this.name, cultureInfo) ?? this.name;
            }
            catch (ArgumentNullException Ex)
            {
                logger.Error("The name parameter is a null reference.", Ex);
            }
            catch (System.InvalidOperationException e)
            {
                logger.Error("The value of the specified resource is not a String.", e);
            }
            catch (System.Resources.MissingManifestResourceException e)
            {
                logger.Error(e.Message, e);
                // Falls back to a lookup without an explicit culture, which uses the current UI
                // culture. If that also fails, only the log records it and the name is returned.
                if (logger.IsInfoEnabled) logger.Info("Try to get the resource in the current culture.");
                try
                {
                    txt = global::Driver.SEA_DDI.Properties.Resources.ResourceManager.GetString(this.name) ?? this.name;
                }
                catch (Exception Ex) { logger.Error(Ex.Message, Ex); }
            }
            return txt;
        }

    }
}
