/*
 * Maps each LoadProfileChannel to what the legend and chart need: its caption, its sort rank, its
 * unit, whether it gets an import or export colour, its direction, and which generic min or max
 * entry it falls under. LegendTree.GetColor and GetImageIndex combine IsLegendLeafToColor with
 * IsImport to choose a stripe, and LegendItem.RefreshText calls GetLegendText. Some helpers decide
 * with explicit switch lists and others with substrings of the enum member name. A new channel
 * therefore needs a case in each switch that should know it, and its name decides the substring
 * results on its own.
 */
#region Using Directives

using System;
using System.Diagnostics.CodeAnalysis;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;

#endregion

namespace Siemens.Automation.PMC.Controls.Cockpits.LoadProfile
{
    /// <summary>
    /// Holds no state; each method takes only the channel and returns a value, so the methods can
    /// be called in any order and from any caller.
    /// </summary>
    internal static class LoadProfileChannelExtensions
    {
        // Min/max channels are legend leaves to be displayed with white stripe
        internal static LoadProfileChannel GetLegendChannel(this LoadProfileChannel channel)
        {
            // Collapses the cumulated and average min or max series of one quantity onto that
            // quantity's generic MinValue or MaxValue channel. For example,
            // AverageMaxValueReactivePowerExport returns MaxValueReactivePower. Apparent power has
            // no import or export variants, so its groups have two cases instead of four.
            switch (channel)
            {
                case LoadProfileChannel.CumulatedMinValueActivePowerImport:
                case LoadProfileChannel.CumulatedMinValueActivePowerExport:
                case LoadProfileChannel.AverageMinValueActivePowerImport:
                case LoadProfileChannel.AverageMinValueActivePowerExport:
                    return LoadProfileChannel.MinValueActivePower;

                case LoadProfileChannel.CumulatedMaxValueActivePowerImport:
                case LoadProfileChannel.CumulatedMaxValueActivePowerExport:
                case LoadProfileChannel.AverageMaxValueActivePowerImport:
                case LoadProfileChannel.AverageMaxValueActivePowerExport:
                    return LoadProfileChannel.MaxValueActivePower;

                case LoadProfileChannel.CumulatedMinValueReactivePowerImport:
                case LoadProfileChannel.CumulatedMinValueReactivePowerExport:
                case LoadProfileChannel.AverageMinValueReactivePowerImport:
                case LoadProfileChannel.AverageMinValueReactivePowerExport:
                    return LoadProfileChannel.MinValueReactivePower;

                case LoadProfileChannel.CumulatedMaxValueReactivePowerImport:
                case LoadProfileChannel.CumulatedMaxValueReactivePowerExport:
                case LoadProfileChannel.AverageMaxValueReactivePowerImport:
                case LoadProfileChannel.AverageMaxValueReactivePowerExport:
                    return LoadProfileChannel.MaxValueReactivePower;

                case LoadProfileChannel.CumulatedMinValueApparentPower:
                case LoadProfileChannel.AverageMinValueApparentPower:
                    return LoadProfileChannel.MinValueApparentPower;

                case LoadProfileChannel.CumulatedMaxValueApparentPower:
                case LoadProfileChannel.AverageMaxValueApparentPower:
                    return LoadProfileChannel.MaxValueApparentPower;

                // All other channels map to themselves, including Undefined and the generic
                // MinValue and MaxValue channels, so applying this twice gives the same result as
                // applying it once.
                default:
                    return channel;
            }
        }

        /// <summary>
        /// Returns the localized legend caption. Undefined gives an empty string, and any channel
        /// not listed throws.
        /// </summary>
        internal static String GetLegendText(this LoadProfileChannel channel)
        {
            // The captions are read from the Resource strings on every call. A call made after the
            // language changes returns the new text, while a LegendItem keeps its old Text until
            // RefreshText runs again.
            switch (channel)
            {
                // LegendItem.Empty is constructed with Undefined, and its constructor calls
                // RefreshText. This case lets that static instance be created without reaching the
                // throwing default branch.
                case LoadProfileChannel.Undefined:
                    return "";

                // Numeral
                case LoadProfileChannel.ActivePower:
                    return Resource.LoadProfileLegend_ActivePower;

                case LoadProfileChannel.ReactivePower:
                    return Resource.LoadProfileLegend_ReactivePower;

                case LoadProfileChannel.ApparentPower:
                    return Resource.LoadProfileLegend_ApparentPower;

                case LoadProfileChannel.PowerFactor:
                    return Resource.LoadProfileLegend_PowerFactor;
                
                case LoadProfileChannel.ActiveEnergy:
                    return Resource.LoadProfileLegend_ActiveEnergy;

                case LoadProfileChannel.ActiveEnTariff:
                    return Resource.LoadProfileLegend_ActiveEnergyTariff;
                
                // These two tariff channels get their own captions here but have no case in
                // GetSortOrderId, so they rank 0 there. GetUnit still gives them kWh through the
                // ActiveEn test.
                case LoadProfileChannel.ActiveEnTariff1:
                    return Resource.LoadProfileLegend_Tariff1;
                
                case LoadProfileChannel.ActiveEnTariff2:
                    return Resource.LoadProfileLegend_Tariff2;

                // Folder
                case LoadProfileChannel.AverageActivePower:
                // The same Average caption is shared by three quantities, so the text alone does
                // not show which power quantity an entry belongs to.
                case LoadProfileChannel.AverageReactivePower:
                case LoadProfileChannel.AverageApparentPower:
                    return Resource.LoadProfileLegend_Average;

                // Average and cumulated import or export captions exist only for active and
                // reactive power, because apparent power has no directional channels.
                case LoadProfileChannel.AverageActivePowerImport:
                case LoadProfileChannel.AverageReactivePowerImport:
                    return Resource.LoadProfileLegend_AverageImport;

                case LoadProfileChannel.AverageActivePowerExport:
                case LoadProfileChannel.AverageReactivePowerExport:
                    return Resource.LoadProfileLegend_AverageExport;

                case LoadProfileChannel.CumulatedActivePower:
                case LoadProfileChannel.CumulatedReactivePower:
                case LoadProfileChannel.CumulatedApparentPower:
                    return Resource.LoadProfileLegend_Cumulated;

                case LoadProfileChannel.CumulatedActivePowerImport:
                case LoadProfileChannel.CumulatedReactivePowerImport:
                    return Resource.LoadProfileLegend_CumulatedImport;

                case LoadProfileChannel.CumulatedActivePowerExport:
                case LoadProfileChannel.CumulatedReactivePowerExport:
                    return Resource.LoadProfileLegend_CumulatedExport;

                case LoadProfileChannel.MaxValueActivePower:
                case LoadProfileChannel.MaxValueReactivePower:
                case LoadProfileChannel.MaxValueApparentPower:
                // Apparent power has no import or export split, so its cumulated and average max
                // series take the plain Max caption, the same one the generic max channels use.
                case LoadProfileChannel.CumulatedMaxValueApparentPower:
                case LoadProfileChannel.AverageMaxValueApparentPower:
                    return Resource.LoadProfileLegend_Max;

                // Directional max captions show only max plus the direction. Cumulated and average
                // variants, and active and reactive variants, read the same.
                case LoadProfileChannel.CumulatedMaxValueActivePowerImport:
                case LoadProfileChannel.AverageMaxValueActivePowerImport:
                case LoadProfileChannel.CumulatedMaxValueReactivePowerImport:
                case LoadProfileChannel.AverageMaxValueReactivePowerImport:
                    return Resource.LoadProfileLegend_MaxImport;

                case LoadProfileChannel.CumulatedMaxValueActivePowerExport:
                case LoadProfileChannel.AverageMaxValueActivePowerExport:
                case LoadProfileChannel.CumulatedMaxValueReactivePowerExport:
                case LoadProfileChannel.AverageMaxValueReactivePowerExport:
                    return Resource.LoadProfileLegend_MaxExport;

                case LoadProfileChannel.MinValueActivePower:
                case LoadProfileChannel.MinValueReactivePower:
                case LoadProfileChannel.MinValueApparentPower:
                case LoadProfileChannel.CumulatedMinValueApparentPower:
                // The min captions mirror the max ones: apparent power's cumulated and average min
                // series share the plain Min caption with the generic min channels.
                case LoadProfileChannel.AverageMinValueApparentPower:
                    return Resource.LoadProfileLegend_Min;

                case LoadProfileChannel.CumulatedMinValueActivePowerImport:
                case LoadProfileChannel.AverageMinValueActivePowerImport:
                case LoadProfileChannel.CumulatedMinValueReactivePowerImport:
                case LoadProfileChannel.AverageMinValueReactivePowerImport:
                    return Resource.LoadProfileLegend_MinImport;

                case LoadProfileChannel.CumulatedMinValueActivePowerExport:
                case LoadProfileChannel.AverageMinValueActivePowerExport:
                case LoadProfileChannel.CumulatedMinValueReactivePowerExport:
                case LoadProfileChannel.AverageMinValueReactivePowerExport:
                    return Resource.LoadProfileLegend_MinExport;

                // Leaf
                case LoadProfileChannel.PowerFactorImport:
                    // Power factor leaves use the plain Import and Export captions, while the
                    // energy leaves below use the energy-specific ones.
                    return Resource.LoadProfileLegend_Import;

                case LoadProfileChannel.PowerFactorExport:
                    return Resource.LoadProfileLegend_Export;

                case LoadProfileChannel.ActiveEnergyImport:
                    return Resource.LoadProfileLegend_EnergyImport;

                case LoadProfileChannel.ActiveEnergyExport:
                    return Resource.LoadProfileLegend_EnergyExport;

                // Tariff leaves reuse the same energy import and export captions. The tariff
                // folder above them tells them apart.
                case LoadProfileChannel.ActiveEnImportT1:
                    return Resource.LoadProfileLegend_EnergyImport;

                case LoadProfileChannel.ActiveEnExportT1:
                    return Resource.LoadProfileLegend_EnergyExport;

                case LoadProfileChannel.ActiveEnImportT2:
                    return Resource.LoadProfileLegend_EnergyImport;

                case LoadProfileChannel.ActiveEnExportT2:
                    return Resource.LoadProfileLegend_EnergyExport;

                default:
                    // Also reached for a numeric value that is not a defined enum member. Nothing
                    // in LegendItem or LegendTree.RefreshTexts catches this exception, so it
                    // reaches their callers.
                    throw new ArgumentOutOfRangeException("channel: " + channel);
            }
        }

        /// <summary>
        /// The value of the type LoadProfileChannel is passed as parameter to the Chart Control back as result.
        /// The Chart places the series in the order of these values (from smaller to higher) starting from bottom to top.
        /// </summary>
        internal static int GetSortOrderId(this LoadProfileChannel channel)
        {
            // Tens and hundreds group the series. Each quantity's root is 1 to 5, and its children
            // are that number times 100 plus a position. For example, reactive power is 2, its
            // import children are 201 to 206 and its export children are 211 to 216.
            switch (channel)
            {
                // Undefined and any unlisted channel rank 0, below every real series, so the chart
                // places them at the bottom.
                case LoadProfileChannel.Undefined:
                    return 0;

                // Active power
                case LoadProfileChannel.ActivePower:
                // The generic min and max entries take the quantity's root rank 1, not a rank
                // among the 1xx series they group.
                case LoadProfileChannel.CumulatedActivePower:
                case LoadProfileChannel.AverageActivePower:
                case LoadProfileChannel.MinValueActivePower:
                case LoadProfileChannel.MaxValueActivePower:
                    return 1;

                // Active-power import ranks max, then the value, then min (101 to 106). Export
                // reverses this as min, value, max (111 to 116).
                case LoadProfileChannel.CumulatedMaxValueActivePowerImport:
                    // For example, CumulatedMaxValueActivePowerImport gets 101 and
                    // AverageMinValueActivePowerExport gets 112. Every directional active series
                    // therefore sorts between its root 1 and the reactive root 2.
                    return 101;

                case LoadProfileChannel.AverageMaxValueActivePowerImport:
                    return 102;

                case LoadProfileChannel.CumulatedActivePowerImport:
                    return 103;

                case LoadProfileChannel.AverageActivePowerImport:
                    return 104;

                case LoadProfileChannel.CumulatedMinValueActivePowerImport:
                    return 105;

                case LoadProfileChannel.AverageMinValueActivePowerImport:
                    return 106;

                case LoadProfileChannel.CumulatedMinValueActivePowerExport:
                    return 111;

                case LoadProfileChannel.AverageMinValueActivePowerExport:
                    return 112;

                case LoadProfileChannel.CumulatedActivePowerExport:
                    return 113;

                case LoadProfileChannel.AverageActivePowerExport:
                    return 114;

                case LoadProfileChannel.CumulatedMaxValueActivePowerExport:
                    return 115;

                case LoadProfileChannel.AverageMaxValueActivePowerExport:
                    return 116;

                // Reactive power
                case LoadProfileChannel.ReactivePower:
                case LoadProfileChannel.CumulatedReactivePower:
                case LoadProfileChannel.AverageReactivePower:
                case LoadProfileChannel.MinValueReactivePower:
                case LoadProfileChannel.MaxValueReactivePower:
                    return 2;

                // The reactive import series follow the same max, value, min pattern as active
                // import, offset into the 2xx range.
                case LoadProfileChannel.CumulatedMaxValueReactivePowerImport:
                    return 201;

                case LoadProfileChannel.AverageMaxValueReactivePowerImport:
                    return 202;

                case LoadProfileChannel.CumulatedReactivePowerImport:
                    return 203;

                case LoadProfileChannel.AverageReactivePowerImport:
                    return 204;

                case LoadProfileChannel.CumulatedMinValueReactivePowerImport:
                    return 205;

                case LoadProfileChannel.AverageMinValueReactivePowerImport:
                    return 206;

                // Reactive-power export ranks max first (211 to 216), unlike active-power export.
                case LoadProfileChannel.CumulatedMaxValueReactivePowerExport:
                    return 211;

                case LoadProfileChannel.AverageMaxValueReactivePowerExport:
                    return 212;

                case LoadProfileChannel.CumulatedReactivePowerExport:
                    return 213;

                case LoadProfileChannel.AverageReactivePowerExport:
                    return 214;

                case LoadProfileChannel.CumulatedMinValueReactivePowerExport:
                    return 215;

                case LoadProfileChannel.AverageMinValueReactivePowerExport:
                    return 216;

                // Apparent power
                case LoadProfileChannel.ApparentPower:
                // Apparent power has no direction, so CumulatedApparentPower and
                // AverageApparentPower rank as children (303 and 304) instead of with the root 3.
                // Its six series fill 301 to 306 directly.
                case LoadProfileChannel.MinValueApparentPower:
                case LoadProfileChannel.MaxValueApparentPower:
                    return 3;

                case LoadProfileChannel.CumulatedMaxValueApparentPower:
                    return 301;

                case LoadProfileChannel.AverageMaxValueApparentPower:
                    return 302;

                case LoadProfileChannel.CumulatedApparentPower:
                    return 303;

                case LoadProfileChannel.AverageApparentPower:
                    return 304;

                case LoadProfileChannel.CumulatedMinValueApparentPower:
                    return 305;

                case LoadProfileChannel.AverageMinValueApparentPower:
                    return 306;

                // Power factor
                case LoadProfileChannel.PowerFactor:
                    // Power factor has only two ranked children: import 401 and export 402.
                    return 4;

                case LoadProfileChannel.PowerFactorImport:
                    return 401;

                case LoadProfileChannel.PowerFactorExport:
                    return 402;

                // Active Energy
                case LoadProfileChannel.ActiveEnergy:
                    return 5;

                case LoadProfileChannel.ActiveEnergyImport:
                    return 501;

                case LoadProfileChannel.ActiveEnergyExport:
                    return 502;

                // The tariff folder ranks after energy import and export, and the T1 and T2 leaves
                // follow at 504 to 507. Because higher values are placed higher, the tariff series
                // stack above the total energy series.
                case LoadProfileChannel.ActiveEnTariff:
                    return 503;

                case LoadProfileChannel.ActiveEnImportT1:
                    return 504;

                case LoadProfileChannel.ActiveEnExportT1:
                    return 505;

                case LoadProfileChannel.ActiveEnImportT2:
                    return 506;

                case LoadProfileChannel.ActiveEnExportT2:
                    return 507;
                    
                // Unlisted channels sort together with Undefined at 0.
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Chooses the unit from substrings of the enum member name, tested in this order. Contains
        /// is case-sensitive, so ReactivePower does not pass the ActivePower test, because its
        /// "active" is lower case. For example, AverageMinValueReactivePowerExport gives VAR, and
        /// ActiveEnImportT2 gives kWh through the ActiveEn test.
        /// </summary>
        internal static string GetUnit(this LoadProfileChannel channel)
        {
            if (channel.ToString().Contains("ActivePower"))
                return "W";

            if (channel.ToString().Contains("ReactivePower"))
                return "VAR";

            if (channel.ToString().Contains("ApparentPower"))
                return "VA";

            // The ActiveEn check covers the tariff channels, whose names do not contain "Energy".
            if (channel.ToString().Contains("Energy") || channel.ToString().Contains("ActiveEn"))
                return "kWh";

            // PowerFactor channels and Undefined contain none of these substrings, so they get an
            // empty unit.
            return string.Empty;
        }

        /// <summary>
        /// Marks the leaves that are drawn with an import or export colour. Min/max groupings and
        /// folders are not included, so they stay white.
        /// </summary>
        internal static bool IsLegendLeafToColor(this LoadProfileChannel channel)
        {
            // CumulatedApparentPower and AverageApparentPower are listed here, and their names
            // lack "Export", so IsImport treats them as import.
            // GetImageIndex(CumulatedApparentPower) therefore returns 1, the import stripe.
            switch (channel)
            {
                case LoadProfileChannel.CumulatedActivePowerImport:
                case LoadProfileChannel.CumulatedActivePowerExport:
                case LoadProfileChannel.AverageActivePowerImport:
                case LoadProfileChannel.AverageActivePowerExport:
                case LoadProfileChannel.CumulatedReactivePowerImport:
                case LoadProfileChannel.CumulatedReactivePowerExport:
                case LoadProfileChannel.AverageReactivePowerImport:
                case LoadProfileChannel.AverageReactivePowerExport:
                case LoadProfileChannel.CumulatedApparentPower:
                case LoadProfileChannel.AverageApparentPower:
                case LoadProfileChannel.PowerFactorImport:
                case LoadProfileChannel.PowerFactorExport:
                case LoadProfileChannel.ActiveEnergyImport:
                case LoadProfileChannel.ActiveEnergyExport:
                case LoadProfileChannel.ActiveEnImportT1:
                case LoadProfileChannel.ActiveEnExportT1:
                case LoadProfileChannel.ActiveEnImportT2:
                case LoadProfileChannel.ActiveEnExportT2:
                    return true;

                // Folders, quantity roots, every min or max series and Undefined fall through to
                // false, so GetColor returns white and GetImageIndex returns 0 for them.
                default:
                    return false;
            }
        }

        /// <summary>
        /// For example, PowerFactor and CumulatedApparentPower both count as import even though
        /// they carry no direction.
        /// </summary>
        internal static bool IsImport(this LoadProfileChannel channel)
        {
            // True for every channel whose name lacks "Export", including Undefined and channels
            // that have no direction.
            return !channel.IsExport();
        }

        /// <summary>
        /// For example, ActiveEnExportT1 and PowerFactorExport are export, while ActiveEnTariff and
        /// Undefined are not.
        /// </summary>
        internal static bool IsExport(this LoadProfileChannel channel)
        {
            // Decided from the enum member's name, so renaming an enum member changes the result.
            return channel.ToString().Contains("Export");
        }

        /// <summary>
        /// True for the generic MaxValue channels and for every cumulated and average max series,
        /// because each of those names contains "MaxValue".
        /// </summary>
        internal static bool IsMax(this LoadProfileChannel channel)
        {
            return channel.ToString().Contains("MaxValue");
        }

        /// <summary>
        /// True for the generic MinValue channels and for every cumulated and average min series,
        /// for the same substring reason as IsMax.
        /// </summary>
        internal static bool IsMin(this LoadProfileChannel channel)
        {
            return channel.ToString().Contains("MinValue");
        }
    }
}
