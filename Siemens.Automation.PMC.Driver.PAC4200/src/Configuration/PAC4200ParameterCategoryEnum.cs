using System;
using Siemens.Automation.PMC.Base.InterfacesPure;

namespace Siemens.Automation.PMC.Driver.PAC4200.Configuration // namespace unchanged for reasons of compatibility
{
    /// <summary>
    /// Enumeration containing the names of all available property categories
    /// </summary>
    [Serializable]
    public enum PAC4200ParameterCategoryEnum
    {
        /// <summary>
        /// Enum positions are the stored values; append new categories only.
        /// </summary>
        CatIdentification,    
        CatLanguage,    
        CatBasicSettings,    
        CatPowerDemand,    
        CatIntegratedIO,    
        CatCommunication,    
        CatDisplay,    
        CatAdvanced,    
        CatMiscellaneous,    
    }
}
