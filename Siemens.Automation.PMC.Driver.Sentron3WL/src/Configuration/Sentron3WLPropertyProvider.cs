/*
 * Exposes the 3WL parameter set as a property provider. Construction loads the parameter set file
 * through Initialize and then builds the property dictionary from the set's root entry, so
 * Initialize must run first. OnlineHelp points every category at the same help file and looks up
 * the category's keyword among the resource strings.
 */
using log4net;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Driver.Sentron3WL.Configuration;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Driver.Sentron3WL.Configuration
{
    using Siemens.Automation.PMC.Base.InterfacesPure;
    using Siemens.Automation.PMC.Base.Properties;
    using Siemens.Automation.PMC.Base.Util;

    [DataContract(Name = "Sentron3WLPropertyProvider")]
    public class Sentron3WLPropertyProvider : PropertyProvider
    {
        #region Construction
        public Sentron3WLPropertyProvider()
            : base()
        {
            Initialize();
            PropertyRoot = ParameterSet.DictionaryProperties[""];
            m_Properties = PropertyRoot.CreateDictionary();
        }
        #endregion

        #region IInitializable interface Implementation
        protected override void Initialize()
        {
            string parameterSetFilePath = InitializeParameterSet("ParameterSet_Sentron3WL");
            ParameterSet = Sentron3WLParameterSet.Open(parameterSetFilePath);
        }
        #endregion

        #region Online Help
        public override OnlineHelpInfo OnlineHelp(string category)
        {
            OnlineHelpInfo helpInfo = new OnlineHelpInfo();
            helpInfo.Url = Siemens.Automation.PMC.Properties.Resources.strHelpFileName;

            System.Resources.ResourceManager rm = Siemens.Automation.PMC.Properties.Resources.ResourceManager;
            // ResourceManager.GetString returns null for a category with no matching resource,
            // which leaves Keyword null.
            helpInfo.Keyword = rm.GetString(category);
            return helpInfo;
        }
        #endregion
    }
}
