/*
 * Enumerations for access routes, data point kinds, data sources, protection items and types,
 * standards and system types. Except for the ProtectionType flags, each starts with a default
 * member at 0.
 */
using System;

namespace Siemens.Automation.PMC.Copacabana
{
    public enum AccessRoute
    {
        Invalid,
        ETU,
        ETURadio,
        COM,
        EFB,
        SEO,
        PIDO,
        RCD
    }

    public enum DataPointTypes
    {
        None,
        Channel,
        StatusChannel,
        Parameter,
        /// <summary>
        /// Property is an alias for Parameter's value 3, so Command continues at 4. ToString on 3
        /// may return either name.
        /// </summary>
        Property = Parameter,
        Command,
        VirtualParameter,
        ExternalChannelLink,
        ExternalParameterLink
    }

    public enum DataSources
    {
        None,
        Pf,
        Mf,
        Efb,
        Mod,
        Can,
        Bds,
        Td,
        It,
        Seo,
        Rcd,
        Pido,
        CanMod,
        TDUdc,
        ACCToNftsDeviceRackUnit,
        UDC_Variable,
        TDUdcNftsTempMeas,
        TDUdcNftsVoltageMeas,
        TDUdcNftsCurrentMeas,
        TDUdcNftsPowerMeas
    }

    public enum ProtectionItems
    {
        Invalid,
        Line,
        Motor
    }

    [Flags]
    public enum ProtectionType
    {
        Undefined = 0,
        ELISA = 1,
        L = 2,
        S = 4,
        I = 8,
        N = 16,
        G = 32
    }

    public enum Standards
    {
        Invalid,
        IEC,
        UL
    }

    public enum SystemTypeEnum
    {
        Invalid,
        Mccb,
        Bds
    }
}
