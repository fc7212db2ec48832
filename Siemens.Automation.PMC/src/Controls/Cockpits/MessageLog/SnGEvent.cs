/*
 * Base for the message log event classes: it gives a default ISnGEvent answer and shared helpers
 * that the event classes' GetText methods call to turn escort values into display text. The
 * helpers build breaker switch and trip texts, breaker id texts, and channel and property names
 * and values. Channel and property lookups search the MCCB parameter set first and fall back to
 * the BDS one, matching on SourceID. Each helper returns "?" or a default message instead of
 * failing when a lookup finds nothing or an id is blank.
 */
using System;
using System.Linq;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.BDS;
using Siemens.Automation.PMC.Business.Devices.MCCB;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Controls;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
	/// <summary>
	/// This is the default SnG event but it knows about none of the types.
	/// </summary>
	public class SnGEvent : ISnGEvent
	{
		/// <summary>
		/// The invalid SnG message.
		/// </summary>
		public static readonly SnGEvent Invalid = new SnGEvent();

		/// <summary>
		/// Picks the on or off text from one boolean; BreakerSwitched passes its single one-byte
		/// escort value converted with ToBool.
		/// </summary>
		public static string GetTextBreakerSwitched(bool isOn)
		{
            return isOn
                    ? BDSMessages.EventBreakerSwitchedOn
                    : BDSMessages.EventBreakerSwitchedOff;
		}

        /// <summary>
        /// Builds a trip text in two passes: the causation selects a format template, and the
        /// conductor selects the text put into it. Only some causations have a separate test-trip
        /// template; for the others isTestTrip has no effect. gatwayDeviceName is read only for the
        /// transformer test trip case.
        /// </summary>
        public static string GetTextBreakerTripped(TripLogReason tripLogReason, bool isTestTrip, string gatwayDeviceName = null)
        {   
            // Kept when the causation matches none of the cases below, so every causation value
            // yields some template.
            var messageCausationKey = MCCBMessages.TripLogReasonCausationTypeUnknown;
            switch (tripLogReason.Causation)
            {
                case TripLogReason.CausationType.NoTrip:
                    messageCausationKey = isTestTrip ? MCCBMessages.TripLogReasonCausationTypeNoTripIsTestTrip : MCCBMessages.TripLogReasonCausationTypeNoTrip;
                    break;
                      
                case TripLogReason.CausationType.TripInstantaneous:
                    messageCausationKey = isTestTrip ? MCCBMessages.TripLogReasonCausationTypeTripInstantaneousIsTestTrip : MCCBMessages.TripLogReasonCausationTypeTripInstantaneous;
                    break;
                      
                case TripLogReason.CausationType.TripShortTime:
                    messageCausationKey = isTestTrip ? MCCBMessages.TripLogReasonCausationTypeTripShortTimeIsTestTrip : MCCBMessages.TripLogReasonCausationTypeTripShortTime;
                    break;
                      
                case TripLogReason.CausationType.TripDirectedShortTimeForward:
                    messageCausationKey = "TripDirectedShortTimeForward";
                    break;
                      
                case TripLogReason.CausationType.TripDirectedShortTimeBackward:
                    messageCausationKey = "TripDirectedShortTimeBackward";
                    break;
                      
                case TripLogReason.CausationType.TripLongTime:
                // The ELISA long-time causation shares the plain long-time templates, and the same
                // pairing is used for the neutral conductor case further down.
                case TripLogReason.CausationType.TripELISALongTime:
                    messageCausationKey = isTestTrip ? MCCBMessages.TripLogReasonCausationTypeTripLongTimeIsTestTrip : MCCBMessages.TripLogReasonCausationTypeTripLongTime;
                    break;
                      
                case TripLogReason.CausationType.TripMPLongTime:
                    messageCausationKey = isTestTrip ? MCCBMessages.TripLogReasonCausationTypeTripMPLongTimeIsTestTrip : MCCBMessages.TripLogReasonCausationTypeTripMPLongTime;
                    break;
                      
                case TripLogReason.CausationType.TripLongTimeNeutralConductor:
                case TripLogReason.CausationType.TripELISALongTimeNeutralConductor:
                    messageCausationKey = MCCBMessages.TripLogReasonCausationTypeTripLongTimeNeutralConductor;
                    break;
                      
                case TripLogReason.CausationType.TripGroundFault:
                    messageCausationKey = MCCBMessages.TripLogReasonCausationTypeTripGroundFault;
                    break;
                      
                case TripLogReason.CausationType.TripGFClassX:
                    messageCausationKey = "TripGFClassX";
                    break;
                      
                case TripLogReason.CausationType.TripRCD:
                    messageCausationKey = MCCBMessages.TripLogReasonCausationTypeTripRCD;
                    break;
                      
                case TripLogReason.CausationType.TripMPPhaseLoss:
                    messageCausationKey = isTestTrip ? MCCBMessages.TripLogReasonCausationTypeTripMPPhaseLossIsTestTrip : MCCBMessages.TripLogReasonCausationTypeTripMPPhaseLoss;
                    break;
                     
                case TripLogReason.CausationType.TripReasonUnknown:
                    messageCausationKey = isTestTrip ? MCCBMessages.TripLogReasonCausationTypeTripReasonUnknownIsTestTrip : MCCBMessages.TripLogReasonCausationTypeTripReasonUnknown;
                    break;
                    
                case TripLogReason.CausationType.TripMPUnderLoadProtection:
                    messageCausationKey = isTestTrip ? MCCBMessages.TripLogReasonCausationTypeTripMPUnderLoadProtectionIsTestTrip : MCCBMessages.TripLogReasonCausationTypeTripMPUnderLoadProtection;
                    break;
                      
                case TripLogReason.CausationType.TripMPBlockingProtection:
                    messageCausationKey = isTestTrip ? MCCBMessages.TripLogReasonCausationTypeTripMPBlockingProtectionIsTestTrip : MCCBMessages.TripLogReasonCausationTypeTripMPBlockingProtection;
                    break;
                      
                case TripLogReason.CausationType.TripReversePower:
                    messageCausationKey = "TripReversePower";
                    break;
                      
                case TripLogReason.CausationType.TripSetpoints:
                    messageCausationKey = "TripSetpoints";
                break;
                      
                case TripLogReason.CausationType.TripOvertemperature:
                    messageCausationKey = MCCBMessages.TripLogReasonCausationTypeTripOvertemperature;
                    break;
                     
                case TripLogReason.CausationType.TripTransformerTestTrip:
                    // The gateway name is formatted in now, but the result is formatted again at
                    // the end, so its braces are doubled first. Example: a name "A{1}" is inserted
                    // as "A{{1}}", and the final string.Format turns it back into "A{1}" instead
                    // of reading it as a placeholder.
                    messageCausationKey = string.Format(MCCBMessages.TripLogReasonCausationTypeTripTransformerTestTripIsTestTrip, (gatwayDeviceName ?? string.Empty).Replace("{", "{{").Replace("}", "}}"));
                    break;
                      
                case TripLogReason.CausationType.TripRCDTestButton:
                    messageCausationKey = MCCBMessages.TripLogReasonCausationTypeTripRCDTestButton;
                    break;
                      
                case TripLogReason.CausationType.TripRCDRemoteTest:
                    messageCausationKey = MCCBMessages.TripLogReasonCausationTypeTripRCDRemoteTest;
                    break;
                     
                case TripLogReason.CausationType.TripRCDRemoteTestCommunication:
                    messageCausationKey = MCCBMessages.TripLogReasonCausationTypeTripRCDRemoteTestCommunication;
                    break;
                      
                case TripLogReason.CausationType.TripInstantaneousARCFlashMode:
                    messageCausationKey = isTestTrip ? MCCBMessages.TripLogReasonCausationTypeTripInstantaneousARCFlashModeIsTestTrip : MCCBMessages.TripLogReasonCausationTypeTripInstantaneousARCFlashMode;
                    break;
        
                case TripLogReason.CausationType.TripGroundFaultARCFlashMode:
                    messageCausationKey = MCCBMessages.TripLogReasonCausationTypeTripGroundFaultARCFlashMode;
                    break;                    
            }
            // Expanded before formatting, so any macros in the template are resolved before {0}
            // and {1} are filled in.
            messageCausationKey = Macro.Expand(messageCausationKey);

            // "?" is both the text for NoConductor and the fallback for any conductor value that
            // has no case.
            string messageConductorKey = "?";
            switch (tripLogReason.Conductor)
            {
                case TripLogReason.ConductorType.NoConductor:
                    messageConductorKey = "?";
                    break;
                      
                case TripLogReason.ConductorType.L1Conductor:
                    messageConductorKey = MCCBMessages.L1Conductor;
                    break;
                      
                case TripLogReason.ConductorType.L2Conductor:
                    messageConductorKey = MCCBMessages.L2Conductor;
                    break;
                      
                case TripLogReason.ConductorType.L3Conductor:
                    messageConductorKey = MCCBMessages.L3Conductor;
                    break;
                      
                case TripLogReason.ConductorType.NConductor:
                    messageConductorKey = MCCBMessages.NConductor;
                    break;
                      
                case TripLogReason.ConductorType.U12_THD12:
                    messageConductorKey = "U12_THD12";
                    break;
                      
                case TripLogReason.ConductorType.U23_THD23:
                    messageConductorKey = "U23_THD23";
                    break;
                      
                case TripLogReason.ConductorType.U31_THD31:
                    messageConductorKey = "U31_THD31";
                    break;
            }
            messageConductorKey = Macro.Expand(messageConductorKey);
            // In the template, {0} is the conductor text and {1} is the raw numeric causation code
            // taken from the enum through the byte cast.
            return string.Format(messageCausationKey, messageConductorKey, (byte)tripLogReason.Causation);
        }

		/// <summary>
		/// Shared by the breaker events whose escort values hold a plant id and a location id at
		/// the given indices. BreakerActivated passes 2 and 3 of its four values; the config
		/// include and exclude events pass 4 and 5 of their six. Example: plant "  P1 " and
		/// location "" give idMessage filled with "P1" and BDSMessages.UnknownBreakerId.
		/// </summary>
		public string GetTextBreakerId(MessageLogEntry entry, int plantIdIndex, int locationIdIndex, string defaultMessage, string idMessage)
		{
		    // Entries with fewer escort values than either index skip the id lookup and fall
		    // through to the default message instead of indexing past the end.
		    if (entry.EscortValues.Count() > plantIdIndex && entry.EscortValues.Count() > locationIdIndex)
		    {
		        var plantId = entry.EscortValues[plantIdIndex].ToText().Trim();
		        var locationId = entry.EscortValues[locationIdIndex].ToText().Trim();
		        // The id message is used only when at least one id is non-blank after trimming; if
		        // both are blank, the default message is used.
		        if (plantId != string.Empty || locationId != string.Empty)
		        {
		            var formattedPlantId = plantId != string.Empty ? plantId : BDSMessages.UnknownBreakerId;
		            var formattedLocationId = locationId != string.Empty ? locationId : BDSMessages.UnknownBreakerId;
		            return string.Format(idMessage, formattedPlantId, formattedLocationId);

		        }
		    }
			// string.Format is called with no arguments, so a default template may contain doubled
			// braces but no placeholders.
			return string.Format(defaultMessage);
		}

		#region ISnGEvent

		/// <summary>
		/// Implemented explicitly; each event class redeclares ISnGEvent and supplies its own
		/// members. 0xFFFF is the id reported by the base type, including the Invalid instance.
		/// </summary>
		EventId ISnGEvent.Id
		{
			get { return new EventId((ushort) 0xFFFF); }
		}

		string ISnGEvent.Mnemonic
		{
			get { return ""; }
		}

		/// <summary>
		/// The base event declares no escort values, so nothing is read for it.
		/// </summary>
		int[] ISnGEvent.GetSizesOfParameter()
		{
			return new int[0];
		}

		/// <summary>
		/// Text shown for an event that this base type answers for itself.
		/// </summary>
		string ISnGEvent.GetText(MessageLogEntry entry)
		{
			return "?";
		}

		#endregion

        /// <summary>
        /// Converts a source ID escort value to the channel's display name.
        /// </summary>
        /// <param name="sourceId">The source ID of the channel.</param>
        /// <returns>The name or <c>?</c> if not found.</returns>
        protected static string GetChannelName(uint sourceId)
        {
            // Chains the source id lookup and the name lookup, so an unknown source id yields "?".
            return GetChannelName(GetChannel(sourceId));
        }

        /// <summary>
        /// Returns the first channel whose SourceID matches, trying MCCB before BDS; it returns
        /// null when neither set has one.
        /// </summary>
        protected static Channel GetChannel(uint sourceId)
        {
            Channel channel = MCCBDevice.ParameterSet.DictionaryChannels.Values.OfType<Channel>().FirstOrDefault(x => x.SourceID == sourceId);
            if (channel == null)
            {
                channel = BDSDevice.ParameterSet.DictionaryChannels.Values.OfType<Channel>().FirstOrDefault(x => x.SourceID == sourceId);
            }

            return channel;
        }

        /// <summary>
        /// Null-tolerant, so callers can pass the result of GetChannel directly.
        /// </summary>
        protected static string GetChannelName(Channel channel)
        {
            var name = "?";
            if (channel != null)
            {
                name = channel.Text;
            }

            return name;
        }

        /// <summary>
        /// Wraps the channel in a runtime channel instance with a null first argument. It then
        /// formats the float as that channel would show an online value, with
        /// DataTransfer.ValidData and a DateTime.MinValue timestamp. The limit violation events
        /// pass the first escort value converted with ToFloat.
        /// </summary>
        protected static string GetChannelValue(Channel channel, float value)
        {
            IRuntimeInfo runtimeChannel = new ParameterSetItemInstanceChannel(null, channel);
            return runtimeChannel.ToOnlineValue(new ChannelValueEventArgs(value, DateTime.MinValue, runtimeChannel, DataTransfer.ValidData), RuntimeDisplayValue.Default);
        }

	    /// <summary>
	    /// Same MCCB then BDS lookup as GetChannel, but over device properties.
	    /// ConfigurationChanged passes its two-byte escort value read with ToUShort.
	    /// </summary>
	    protected static string GetPropertyName(uint sourceId)
	    {
	        DeviceProperty property = MCCBDevice.ParameterSet.DictionaryProperties.Values.OfType<DeviceProperty>().FirstOrDefault(x => x.SourceID == sourceId);
	        if (property == null)
	        {
	            property = BDSDevice.ParameterSet.DictionaryProperties.Values.OfType<DeviceProperty>().FirstOrDefault(x => x.SourceID == sourceId);          
	        }
	        var name = "?";
	        if (property != null)
	        {
	            // Sub- and superscript tags are removed from the property text before it goes into
	            // the message.
	            name = Macro.RemoveSubSuperscriptTags(property.Text);
	        }
	        return name;
	    }
	}
}
