/*
 * Serializable enumeration of nine parameter categories, valued from 0 (CatIdentification) to 8
 * (CatMiscellaneous) in declaration order.
 */
using System;

namespace Siemens.Automation.PMC.Driver.PAC3200.Configuration
{
    [Serializable]
    public enum PAC3200ParameterCategoryEnum
    {        
        CatIdentification, 
        CatLanguage, 
        CatBasicSettings, 
        CatPowerDemand, 
        CatIntegratedIO, 
        CatCommunication, 
        CatDisplay,
        CatAdvanced,
        CatMiscellaneous 
    }
}
