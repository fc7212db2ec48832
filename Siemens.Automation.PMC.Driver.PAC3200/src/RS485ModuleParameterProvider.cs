/*
 * Builds and localizes the parameter set of an RS-485 module. The constructor creates eleven
 * parameters in three categories, sets their defaults and allowed ranges, and marks the
 * identification entries read-only. LocalizeParameters is the shared step that runs after
 * construction, after deserialization, on every culture change and after the module config loads a
 * configuration. It switches the thread's UI culture to the provider's culture and reapplies
 * names, descriptions, category labels and the index-to-text lists of the coded values. It then
 * restores the culture, rebuilds the category list and fires ConfigurationChanged. NotifyError
 * uses the same culture swap to build error messages, and OnlineHelp picks a help file by
 * language.
 */
using System;
using System.Text;
using System.Globalization;
using Siemens.Automation.PMC.Base.Driver.Util;
using Siemens.Automation.PMC.Base.Interfaces;
using System.Runtime.Serialization;
using System.Threading;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Util;
using ParameterErrorEnum = Siemens.Automation.PMC.Base.Properties.ParameterErrorEnum;

namespace Siemens.Automation.PMC.Driver.PAC3200
{
    /// <summary>
    /// Declares no fields of its own, so all serialized state belongs to the base class; the
    /// protected constructor below exists for deserialization.
    /// </summary>
    [Serializable]
    public class RS485ModuleParameterProvider : DeviceParameterProvider
    {
        public RS485ModuleParameterProvider()
        {
            IDeviceParameter dp;
            string category;

            category = RS485ModuleParameterCategoryEnum.CatMiscellaneous.ToString();
            // Name 
            string id = RS485ModuleParameterEnum.Name.ToString();
            CreateDeviceParameter(id, Properties.Resources.strName, "SENTRON PAC RS-485", category, Properties.Resources.strMiscellaneous, typeof(string), true);

            /* Category Communication */
            category = RS485ModuleParameterCategoryEnum.CatCommunication.ToString();
            // RS485Address
            id = RS485ModuleParameterEnum.Address.ToString();
            // The address defaults to 126 and is limited to 1 through 247.
            CreateDeviceParameter(id, Properties.Resources.strRS485Address, (uint)126, category, Properties.Resources.strCommunication, typeof(uint), true);
            dp = GetParameter(id);
            dp.StateProvider.State = ParameterState.Enabled;
            dp.StateProvider.RangeType = RangeType.Range;
            dp.StateProvider.SetRange((uint)1, (uint)247);

            // Baudrate
            id = RS485ModuleParameterEnum.BaudRate.ToString();
            // Stored as an index from 0 to 3, not as a rate. LocalizeParameters maps each index to
            // a text, so the default 2 shows as the strBaud19200 entry.
            CreateDeviceParameter(id, Properties.Resources.strBaudRate, 
                (uint)2, category, Properties.Resources.strCommunication, typeof(uint), true);
            dp = GetParameter(id);
            dp.StateProvider.State = ParameterState.Enabled;
            dp.StateProvider.RangeType = RangeType.Range;
            dp.StateProvider.SetRange((uint)0, (uint)3);

            // Databits
            id = RS485ModuleParameterEnum.DatabitsParityStopbits.ToString();
            // One coded index covers data bits, parity and stop bits together. Its range 0 to 3
            // matches the four list entries in LocalizeParameters, and the default 3 shows as the
            // strDatabits8N1 entry.
            CreateDeviceParameter(id, Properties.Resources.strDatabits,
                (uint)3, category, Properties.Resources.strCommunication, typeof(uint), true);
            dp = GetParameter(id);
            dp.StateProvider.State = ParameterState.Enabled;
            dp.StateProvider.RangeType = RangeType.Range;
            dp.StateProvider.SetRange((uint)0, (uint)3);

            // RS485Protocol
            id = RS485ModuleParameterEnum.Protocol.ToString();
            // Index 0 or 1, with default 0, which is shown as the strProtocolModbusRTU entry.
            CreateDeviceParameter(id, Properties.Resources.strRS485Protocol,
                (uint)0, category, Properties.Resources.strCommunication, typeof(uint), true);
            dp = GetParameter(id);
            dp.StateProvider.State = ParameterState.Enabled;
            dp.StateProvider.RangeType = RangeType.Range;
            dp.StateProvider.SetRange((uint)0, (uint)1);

            // ResponseTime
            id = RS485ModuleParameterEnum.ResponseTime.ToString();
            // Range 0 to 255 with default 0. It gets no format list, so it appears as a plain
            // number.
            CreateDeviceParameter(id, Properties.Resources.strResponseTime, 
                (uint)0, category, Properties.Resources.strCommunication, typeof(uint), true);
            dp = GetParameter(id);
            dp.StateProvider.State = ParameterState.Enabled;
            dp.StateProvider.RangeType = RangeType.Range;
            dp.StateProvider.SetRange((uint)0, (uint)255);

            /* Category Device Information */
            category = RS485ModuleParameterCategoryEnum.CatDeviceInformation.ToString();

            // The identification entries start empty and read-only. Because they were just
            // created, they are reached directly through the parameters dictionary.
            id = RS485ModuleParameterEnum.Im1AKZ.ToString();
            CreateDeviceParameter(id, Properties.Resources.strIM1AKZ,
                "", category, Properties.Resources.strIdentification, typeof(string), false);
            parameters[id].StateProvider.State = ParameterState.ReadOnly;

            id = RS485ModuleParameterEnum.Im1OKZ.ToString();
            CreateDeviceParameter(id, Properties.Resources.strIM1OKZ,
                "", category, Properties.Resources.strIdentification, typeof(string), false);
            parameters[id].StateProvider.State = ParameterState.ReadOnly;

            id = RS485ModuleParameterEnum.Im2InstallationDate.ToString();
            CreateDeviceParameter(id, Properties.Resources.strIM2InstallationDate,
                "", category, Properties.Resources.strIdentification, typeof(string), true);
            parameters[id].StateProvider.State = ParameterState.ReadOnly;

            id = RS485ModuleParameterEnum.Im3Descriptor.ToString();
            CreateDeviceParameter(id, Properties.Resources.strIM3Descriptor,
                "", category, Properties.Resources.strIdentification, typeof(string), true);
            parameters[id].StateProvider.State = ParameterState.ReadOnly;

            id = RS485ModuleParameterEnum.Im4Signature.ToString();
            CreateDeviceParameter(id, Properties.Resources.strIM4Signature,
                "", category, Properties.Resources.strIdentification, typeof(string), false);
            parameters[id].StateProvider.State = ParameterState.ReadOnly;

            // Runs last so that every parameter already exists when names and lists are applied.
            // The change event it fires comes before RS485ModuleConfig attaches its handler, since
            // that happens only after this constructor returns.
            LocalizeParameters();
        }

        /// <summary>
        /// Relocalizes once the base constructor has run, so the texts and the format lists follow
        /// the culture in effect after deserialization.
        /// </summary>
        protected RS485ModuleParameterProvider(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // No serialized fields present!
            LocalizeParameters();
        }

        /// <summary>
        /// The setter relocalizes on every assignment, even when the same culture is set again.
        /// Each assignment therefore also rebuilds the categories and raises a change event.
        /// </summary>
        public override CultureInfo CultureInfo
        {
            get
            {
                return cultureInfo;
            }

            set
            {
                cultureInfo = value;
                LocalizeParameters();
            }
        }

        /// <summary>
        /// Builds a message for the error kind in the provider's culture. The thread's UI culture
        /// is swapped because the generated resource accessors read their strings in that culture.
        /// </summary>
        protected override void NotifyError(string name, object val, IDeviceParameterProviderErrorHandler errorHandler, ParameterErrorEnum error)
        {
            CultureInfo savedCulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            try
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = this.CultureInfo;

                // With no handler nothing is reported, but the finally block still restores the
                // culture.
                if (errorHandler != null)
                {
                    StringBuilder sb = new StringBuilder();
                    switch (error)
                    {
                        // parameterNotFound and parameterExistsAlready put the parameter name into
                        // the message. nameUsedAlready, nameTooLong and
                        // nameContainsInvalidCharacters put val, the rejected value, into it
                        // instead. nameNullOrEmpty has no argument.
                        case ParameterErrorEnum.parameterNotFound:
                            sb.Append(String.Format(Properties.Resources.errParameterNotFound, name));
                            break;
                        case ParameterErrorEnum.nameUsedAlready:
                            sb.Append(String.Format(Properties.Resources.errNameUsedAlready, val));
                            break;
                        case ParameterErrorEnum.parameterExistsAlready:
                            sb.Append(String.Format(Properties.Resources.errParameterExistsAlready, name));
                            break;
                        case ParameterErrorEnum.nameNullOrEmpty:
                            sb.Append(Properties.Resources.errNameNullOrEmpty);
                            break;
                        case ParameterErrorEnum.nameTooLong:
                            sb.Append(String.Format(Properties.Resources.errNameTooLong, val));
                            break;
                        case ParameterErrorEnum.nameContainsInvalidCharacters:
                            sb.Append(String.Format(Properties.Resources.errNameInvalidCharacters, val));
                            break;
                        case ParameterErrorEnum.undefined:
                        default:
                            // A null val is written as the text <null>; for example name "Address"
                            // with val null formats errUnknownError with "Address" and "<null>".
                            if (val != null)
                                sb.Append(String.Format(Properties.Resources.errUnknownError, name, val));
                            else
                                sb.Append(String.Format(Properties.Resources.errUnknownError, name, "<null>"));
                            break;
                    }
                    errorHandler.Notify(sb.ToString());
                }
            }
            finally
            {
                // Restores the caller's UI culture even if formatting or the handler throws.
                System.Threading.Thread.CurrentThread.CurrentUICulture = savedCulture;
            }
        }


        /// <summary>
        /// Public because RS485ModuleConfig calls it after loading a configuration. Each call
        /// replaces the texts and format lists, so it can be repeated.
        /// </summary>
        public void LocalizeParameters()
        {
            CultureInfo savedCulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            try
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = this.CultureInfo;

                /* Category Miscellaneous */

                // Name 
                LocalizeParameter(RS485ModuleParameterEnum.Name.ToString(), Properties.Resources.strName, Properties.Resources.strName_Desc, Properties.Resources.strMiscellaneous);

                /* Category Communication */

                // RS485Protocol
                LocalizeParameter(RS485ModuleParameterEnum.Protocol.ToString(), Properties.Resources.strRS485Protocol, Properties.Resources.strRS485Protocol_Desc, Properties.Resources.strCommunication);
                // The guard skips the list when the parameter is missing. A new format provider is
                // built on each call, so the entry texts are read in the current culture: 0 maps
                // to strProtocolModbusRTU and 1 to strProtocolSEAbusSerial.
                if (parameters.ContainsKey(RS485ModuleParameterEnum.Protocol.ToString()))
                {
                    PAC3200SParameterFormatProvider pf = new PAC3200SParameterFormatProvider(ParameterFormatType.ListIndexed);
                    pf.AddValue((uint)0, Properties.Resources.strProtocolModbusRTU);
                    pf.AddValue((uint)1, Properties.Resources.strProtocolSEAbusSerial);
                    IDeviceParameter dp = GetParameter(RS485ModuleParameterEnum.Protocol.ToString());
                    dp.FormatProvider = pf;
                }

                // RS485Address
                LocalizeParameter(RS485ModuleParameterEnum.Address.ToString(), Properties.Resources.strRS485Address, Properties.Resources.strRS485Address_Desc, Properties.Resources.strCommunication);

                // Baudrate
                LocalizeParameter(RS485ModuleParameterEnum.BaudRate.ToString(), Properties.Resources.strBaudRate, Properties.Resources.strBaudRate_Desc, Properties.Resources.strCommunication);
                // The four indexes must match the range 0 to 3 set in the constructor. Adding a
                // baud rate means widening that range and adding an entry here.
                if (parameters.ContainsKey(RS485ModuleParameterEnum.BaudRate.ToString()))
                {
                    PAC3200SParameterFormatProvider pf = new PAC3200SParameterFormatProvider(ParameterFormatType.ListIndexed);
                    pf.AddValue((uint)0, Properties.Resources.strBaud4800);
                    pf.AddValue((uint)1, Properties.Resources.strBaud9600);
                    pf.AddValue((uint)2, Properties.Resources.strBaud19200);
                    pf.AddValue((uint)3, Properties.Resources.strBaud38400);
                    IDeviceParameter dp = GetParameter(RS485ModuleParameterEnum.BaudRate.ToString());
                    dp.FormatProvider = pf;
                }

                // Databits, parity, stopbits
                LocalizeParameter(RS485ModuleParameterEnum.DatabitsParityStopbits.ToString(), Properties.Resources.strDatabits, Properties.Resources.strDatabits_Desc, Properties.Resources.strCommunication);
                // The indexes 0 to 3 line up with the range set in the constructor; the default 3
                // resolves to strDatabits8N1.
                if (parameters.ContainsKey(RS485ModuleParameterEnum.DatabitsParityStopbits.ToString()))
                {
                    PAC3200SParameterFormatProvider pf = new PAC3200SParameterFormatProvider(ParameterFormatType.ListIndexed);
                    pf.AddValue((uint)0, Properties.Resources.strDatabits8N2);
                    pf.AddValue((uint)1, Properties.Resources.strDatabits8E1);
                    pf.AddValue((uint)2, Properties.Resources.strDatabits8O1);
                    pf.AddValue((uint)3, Properties.Resources.strDatabits8N1);
                    IDeviceParameter dp = GetParameter(RS485ModuleParameterEnum.DatabitsParityStopbits.ToString());
                    dp.FormatProvider = pf;
                }

                // ResponseTime
                LocalizeParameter(RS485ModuleParameterEnum.ResponseTime.ToString(), Properties.Resources.strResponseTime, Properties.Resources.strResponseTime_Desc, Properties.Resources.strCommunication);

                /* Category Device Information */

                LocalizeParameter(RS485ModuleParameterEnum.Im1AKZ.ToString(), Properties.Resources.strIM1AKZ, Properties.Resources.strIM1AKZ_Desc, Properties.Resources.strDeviceInformation);

                LocalizeParameter(RS485ModuleParameterEnum.Im1OKZ.ToString(), Properties.Resources.strIM1OKZ, Properties.Resources.strIM1OKZ_Desc, Properties.Resources.strDeviceInformation);

                LocalizeParameter(RS485ModuleParameterEnum.Im2InstallationDate.ToString(), Properties.Resources.strIM2InstallationDate, Properties.Resources.strIM2InstallationDate_Desc, Properties.Resources.strDeviceInformation);

                LocalizeParameter(RS485ModuleParameterEnum.Im3Descriptor.ToString(), Properties.Resources.strIM3Descriptor, Properties.Resources.strIM3Descriptor_Desc, Properties.Resources.strDeviceInformation);

                LocalizeParameter(RS485ModuleParameterEnum.Im4Signature.ToString(), Properties.Resources.strIM4Signature, Properties.Resources.strIM4Signature_Desc, Properties.Resources.strDeviceInformation);
            }
            finally
            {
                // The culture is restored before the category rebuild and the event, so handlers
                // of ConfigurationChanged run under the caller's UI culture.
                System.Threading.Thread.CurrentThread.CurrentUICulture = savedCulture;
            }

            // The categories are rebuilt after the labels change, and only then is
            // ConfigurationChanged fired.
            RebuildCategoryList();
            FireChangedConfiguration(new Siemens.Automation.PMC.Base.Datatypes.Events.ParameterProviderChangedEventArgs(false));
        }


        /// <summary>
        /// The category argument is not used. The file is chosen by the two-letter language of
        /// cultureInfo: de-AT gives "de" and the German file, while fr-FR falls through to the
        /// English one.
        /// </summary>
        public override OnlineHelpInfo OnlineHelp(string category)
        {
            OnlineHelpInfo info = new OnlineHelpInfo();
            // Any German culture, neutral or specific such as de-DE, gets the German help file.
            if (cultureInfo.TwoLetterISOLanguageName == "de") //german
            {
                info.Url = @"SENTRON-powerconfig-PAC3200-DE.chm";
            }
            else
            {
                info.Url = @"SENTRON-powerconfig-PAC3200-EN.chm";
            }
            // The same keyword is used for both languages and for every category.
            info.Keyword = "7210302603/9879379339.htm";
            return info;
        }
    }
}
