/*
 * Computes a breaker's combined CBStatus flag value from the multiplexed status, position,
 * trip-unit warning, trip-unit trip and setpoint channels, and turns that value into display text.
 * GetBreakerStatus reads the current channel values and marks an offline status channel. When the
 * values are usable, it runs three steps in order: position in frame, switching state, then
 * messages. Each step ORs flags onto the result of the step before. Later steps depend on the
 * position flags set first: switching state and the 3WA messages are added only when Connected or
 * Test was set. GetBreakerStatusText then picks a mapping by parameter set and looks up the text
 * in the display's drop-down collection.
 */
using System;
using System.Linq;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.AUXCOM;
using Siemens.Automation.PMC.Business.Devices.MCCB;
using Siemens.Automation.PMC.Business.Devices.Sentron3VL;
using Siemens.Automation.PMC.Business.Devices.Sentron3WA;
using Siemens.Automation.PMC.Business.Devices.Sentron3WL;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.Cockpits;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Utils.Converter;

namespace Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus
{
	/// <summary>
	/// A Breaker Status Logic with a <see cref="BreakerOverviewLogic"/> for 3VL and 3WL Breaker
	/// </summary>
	public class BreakerStatusLogic : BreakerOverviewLogic
	{
		/// <summary>
		/// Status channel value from the most recent GetBreakerStatus call. The 3WA position and
		/// status helpers decode its raw value instead of their own arguments, so they rely on
		/// GetBreakerStatus having stored it first.
		/// </summary>
		private ChannelValue m_breakerStatusChannel;

		/// <summary>
		/// Starts from StatusEmpty and adds CBStatusOffline when the status channel is missing or
		/// offline. The evaluation steps run only when every defined channel has a value, or, for a
		/// 3WA device, when position or status alone has one. Otherwise the result stays empty, or
		/// offline only.
		/// </summary>
		internal virtual CBStatus GetBreakerStatus(IBreakerStatus display)
		{
			CBStatus result = CBStatus.StatusEmpty;

			// retrieve channel data for 3VL calculation
			var valueArguments_PositionInFrameIsAvailable = m_ChannelMultiplexer[display.ChannelPositionInFrameIsAvailableName];
			var valueArguments_PositionInFrame = m_ChannelMultiplexer[display.ChannelPositionInFrameName];
			var valueArguments_StatusCB = m_ChannelMultiplexer[display.ChannelStatusCBName];
			var valueArguments_TripTripUnit = m_ChannelMultiplexer[display.ChannelTripTripUnitName];
			var valueArguments_WarningTripUnit = m_ChannelMultiplexer[display.ChannelWarningTripUnitName];
			var valueArguments_Setpoints = m_ChannelMultiplexer[display.ChannelSetpointsName];
			// Stored before any mapping so that GetBreakerPositionInFrameFor3WA and
			// MapBreakerStatusFor3WA, called below, see this call's status value.
			m_breakerStatusChannel = valueArguments_StatusCB;


			// A null value means the multiplexer has nothing for that name. The flag is ORed in
			// here so that it remains in the result even when the evaluation block below is
			// skipped.
			if (valueArguments_StatusCB == null || valueArguments_StatusCB.DataTransfer == DataTransfer.Offline)
			{
				result |= CBStatus.CBStatusOffline;
			}

			// Calct all the information. If one value is not valid return CBStatus.StatusEmpty 
			if ((ChannelIsDefinedAndHasValue(display.ChannelPositionInFrameIsAvailableName, valueArguments_PositionInFrameIsAvailable)) &&
				(ChannelIsDefinedAndHasValue(display.ChannelPositionInFrameName, valueArguments_PositionInFrame)) &&
				(ChannelIsDefinedAndHasValue(display.ChannelStatusCBName, valueArguments_StatusCB)) &&
				(ChannelIsDefinedAndHasValue(display.ChannelTripTripUnitName, valueArguments_TripTripUnit)) &&
				(ChannelIsDefinedAndHasValue(display.ChannelWarningTripUnitName, valueArguments_WarningTripUnit)) &&
				(ChannelIsDefinedAndHasValue(display.ChannelSetpointsName, valueArguments_Setpoints))
				||
				(m_Device is Sentron3WADevice) &&
				((ChannelIsDefinedAndHasValue(display.ChannelPositionInFrameName, valueArguments_PositionInFrame)) ||
				(ChannelIsDefinedAndHasValue(display.ChannelStatusCBName, valueArguments_StatusCB))
				))
			{
				// Reached when all six channels pass ChannelIsDefinedAndHasValue, where undefined
				// names count as passing. Because && binds tighter than ||, it is also reached for
				// a 3WA device with only a valid position or status. Position must be computed
				// first, because both following steps read its flags.
				result = GetBreakerPositionInFrame(display, valueArguments_PositionInFrameIsAvailable, valueArguments_PositionInFrame, result);
				// Adds Closed, Opened, Tripped or NotReady only if the position step set Connected
				// or Test.
				result = GetBreakerStatusCB(display, valueArguments_StatusCB, result);
				// Message flags are also gated by the position flags, except for MCCB devices.
				result = GetBreakerMessages(display, valueArguments_Setpoints, valueArguments_WarningTripUnit, valueArguments_TripTripUnit, result);
			}
			return result;
		}

		/// <summary>
		/// Parameter sets named "Sentron3WL10" and "3WA" use fixed mappings from flag combinations
		/// to item value members. Every other set looks up the filtered flag value directly.
		/// </summary>
		internal static string GetBreakerStatusText(IBreakerStatus breakerStatusDisplay, CBStatus value)
		{
			if (breakerStatusDisplay.ParentParameterSet != null && breakerStatusDisplay.ParentParameterSet.Name == "Sentron3WL10")
			{
				return GetBreakerBreakerStatusText(breakerStatusDisplay, value);
			}

			if (breakerStatusDisplay.ParentParameterSet != null && breakerStatusDisplay.ParentParameterSet.Name == "3WA")
			{
				return GetBreakerBreakerStatusTextfor3WA(breakerStatusDisplay, value);
			}

			// Removes flags that are not part of any item's value member: test-trip eligibility,
			// misconfiguration, TD or TD400 connection and 3VL drawing. For example, Connected
			// plus PositionDrawAs3VL is looked up as Connected alone.
			CBStatus filteredStatus = value & ~CBStatus.TestTripEligible & ~CBStatus.BreakerMisconfigured & ~CBStatus.ConnectedViaTD & ~CBStatus.ConnectedViaTD400 & ~CBStatus.PositionDrawAs3VL;
			DropDownCollection col = breakerStatusDisplay.DropDownCollection;
			if (col != null)
			{
				// The value member is the filtered flag combination written as a decimal integer.
				DropDownListItem item = col.FindItemByValueMember(((int)filteredStatus).ToString("d"));
				if (item != null)
				{
					string resultStr = item.Text;
					// When the trip unit is offline and the text holds more than one period, only
					// the text up to and including the first period is kept. For example, "A. B."
					// becomes "A.".
					if ((value & CBStatus.TripTripUnitOffline) != 0)
					{
						if (resultStr.Count(x => x == '.') > 1)
						{
							return resultStr.Substring(0, resultStr.IndexOf('.') + 1);
						}
					}
					return resultStr;
				}
			}
			// Used when the display has no drop-down collection or no item matches the filtered
			// value.
			return Siemens.Automation.PMC.Properties.Resource.DataTransferOfflineNoLeadingSpace;
		}

		private static string GetBreakerBreakerStatusText(IBreakerStatus breakerStatusDisplay, CBStatus value)
		{
			// 1 is the value member returned when none of the branches below match, for example
			// when no position or switching flag is set.
			int resultValue = 1;
			//if the position is unkown (mech. position, no inductive sw. position), then no other status can be signalled - actually mech. position can be derived from inductive switch position!
			if ((value & CBStatus.PositionUnknown3WL10) == CBStatus.PositionUnknown3WL10)
			{
				// An unknown 3WL10 position takes precedence over every other flag. In each branch
				// tripped is tested before warning or setpoint, so a tripped breaker with a
				// warning still maps to the tripped item.
				if ((value & CBStatus.StatusTripped) == CBStatus.StatusTripped)
				{
					resultValue = 530;
				}
				else if ((value & CBStatus.MessageWarningOrSetpoint) == CBStatus.MessageWarningOrSetpoint)
				{
					resultValue = 274;
				}
				else
				{
					resultValue = 18;
				}
			}
			else if ((value & CBStatus.PositionDisconnected) == CBStatus.PositionDisconnected)
			{
				if ((value & CBStatus.StatusOpened) == CBStatus.StatusOpened)
				{
					if ((value & CBStatus.StatusTripped) == CBStatus.StatusTripped)
					{
						resultValue = 580;
					}
					else if ((value & CBStatus.MessageWarningOrSetpoint) == CBStatus.MessageWarningOrSetpoint)
					{
						resultValue = 324;
					}
					else
					{
						resultValue = 68;
					}
				}
				else if ((value & CBStatus.StatusClosed) == CBStatus.StatusClosed)
				{
					if ((value & CBStatus.StatusTripped) == CBStatus.StatusTripped)
					{
						resultValue = 548;
					}
					else if ((value & CBStatus.MessageWarningOrSetpoint) == CBStatus.MessageWarningOrSetpoint)
					{
						resultValue = 292;
					}
					else
					{
						resultValue = 36;
					}
				}
				else
				{
					resultValue = 4; // "disconnected"
				}
			}
			else if ((value & CBStatus.StatusClosed) == CBStatus.StatusClosed)
			{
				// Without a disconnected or unknown position, closed is tested before opened, so a
				// value carrying both flags maps to a closed item.
				if ((value & CBStatus.StatusTripped) == CBStatus.StatusTripped)
				{
					resultValue = 552;
				}
				else if ((value & CBStatus.MessageWarningOrSetpoint) == CBStatus.MessageWarningOrSetpoint)
				{
					resultValue = 296;
				}
				else
				{
					resultValue = 40;
				}
			}
			else if ((value & CBStatus.StatusOpened) == CBStatus.StatusOpened)
			{
				if ((value & CBStatus.StatusTripped) == CBStatus.StatusTripped)
				{
					resultValue = 578;
				}
				else if ((value & CBStatus.MessageWarningOrSetpoint) == CBStatus.MessageWarningOrSetpoint)
				{
					resultValue = 322;
				}
				else
				{
					resultValue = 66;
				}
			}
			// The found item is dereferenced directly, so the collection must contain an item for
			// every value chosen above, including the default 1.
			return breakerStatusDisplay.DropDownCollection.FindItemByValueMember(resultValue.ToString("d")).Text;
		}


		/// <summary>
		/// The disconnected branch detects tripping through StatusTripped. The test and non-test
		/// branches below use MessageTripped, which GetBreakerMessages sets from the trip unit.
		/// </summary>
		private static string GetBreakerBreakerStatusTextfor3WA(IBreakerStatus breakerStatusDisplay, CBStatus value)
		{
			int resultValue = 1;
			if ((value & CBStatus.PositionDisconnected) == (CBStatus.PositionDisconnected))
			{
				if ((value & (CBStatus.StatusOpened)) == (CBStatus.StatusOpened))
				{
					if ((value & CBStatus.StatusTripped) == CBStatus.StatusTripped)
					{
						resultValue = 580;
					}
					else if ((value & CBStatus.MessageWarningOrSetpoint) == CBStatus.MessageWarningOrSetpoint)
					{
						resultValue = 324; 
					}
					else
					{
						resultValue = 68;
					}
				}else if ((value & (CBStatus.StatusClosed)) == (CBStatus.StatusClosed))
				{
					if ((value & CBStatus.StatusTripped) == CBStatus.StatusTripped)
					{
						resultValue = 548;  
					}
					else if ((value & CBStatus.MessageWarningOrSetpoint) ==
						     CBStatus.MessageWarningOrSetpoint)
					{
						resultValue = 292; 
					}
					else
					{
						resultValue = 36;   
					}
				}
				else
				{
					resultValue = 4;  
				}
			}

			// 1. test
				if ((value & CBStatus.PositionTest) == (CBStatus.PositionTest))
				{
					// In test position, open is tested before closed. A test position with neither
					// flag maps to 24.
					if ((value & (CBStatus.StatusOpened)) == (CBStatus.StatusOpened))
					{
						if ((value & CBStatus.MessageTripped) == CBStatus.MessageTripped)
						{
							resultValue = 584;  
						}
						else if ((value & CBStatus.MessageWarningOrSetpoint) ==
								 CBStatus.MessageWarningOrSetpoint)
						{
							resultValue = 328;  
						}
						else
						{
							resultValue = 72; 
						}
					}
					else if ((value & (CBStatus.StatusClosed)) == (CBStatus.StatusClosed))
					{
						if ((value & CBStatus.MessageTripped) == CBStatus.MessageTripped)
						{
							resultValue = 552; 
						}
						else if ((value & CBStatus.MessageWarningOrSetpoint) ==
								 CBStatus.MessageWarningOrSetpoint)
						{
							resultValue = 296; 
						}
						else
						{
							resultValue = 40; 
						}
					}
					else if ((value & (CBStatus.StatusClosed)) != (CBStatus.StatusClosed))
					{
						resultValue = 24;  
					}
				}

				else
				{
					// Outside test position, closed is tested before opened.
					if ((value & (CBStatus.StatusClosed)) == (CBStatus.StatusClosed))
					{
						if ((value & CBStatus.MessageTripped) == CBStatus.MessageTripped)
						{
							resultValue = 546; 
						}
						else if ((value & CBStatus.MessageWarningOrSetpoint) ==
						         CBStatus.MessageWarningOrSetpoint)
						{
							resultValue = 290;  
						}
						else
						{
							resultValue = 34; 
						}
					}
					else if ((value & (CBStatus.StatusOpened)) == (CBStatus.StatusOpened))
					{
						if ((value & CBStatus.MessageTripped) == CBStatus.MessageTripped)
						{
							resultValue = 578; 
						}
						else if ((value & CBStatus.MessageWarningOrSetpoint) ==
						         CBStatus.MessageWarningOrSetpoint)
						{
							resultValue = 322;  
						}
						else
						{
							resultValue = 66;  
						}
					}
				}
				// As with the 3WL10 mapping, every chosen value must exist in the drop-down
				// collection.
				return breakerStatusDisplay.DropDownCollection.FindItemByValueMember(resultValue.ToString("d")).Text;
		}

		/// <summary>
		/// The checks run in order. An undefined position channel counts as connected. Invalid data
		/// on either channel gives PositionNotAvailable. A false availability reading counts as
		/// connected, with a gateway marker for TD500 or TD400 parents. Only after these checks is
		/// the position decoded by device type.
		/// </summary>
		protected virtual CBStatus GetBreakerPositionInFrame(IBreakerStatus display,
			ChannelValue valueArguments_PositionInFrameIsAvailable,
			ChannelValue valueArguments_PositionInFrame,
			CBStatus value)
		{
			// if the channel positionInFrame is not defined, the position by default is connected
			if (string.IsNullOrEmpty(display.ChannelPositionInFrameName))
			{
				return value | CBStatus.PositionConnected | CBStatus.PositionDrawAs3VL;
			}

			// the channel position in frame is defined, but the value is invalid
			if (valueArguments_PositionInFrameIsAvailable != null &&
			    valueArguments_PositionInFrameIsAvailable.DataTransfer.IsInvalidData() ||
			    valueArguments_PositionInFrame != null && valueArguments_PositionInFrame.DataTransfer.IsInvalidData())
			{
				// The && pairs bind before ||, so each null check guards only its own channel's
				// data-transfer test.
				return CBStatus.PositionNotAvailable;
			}

			// DevType=1 : while the device is in connected state, the channel position in frame is not available
			// do not raise the errors here for WL10, if PA01 response has not received while X1.AS1 is disconnected
			if (!string.IsNullOrEmpty(display.ChannelPositionInFrameIsAvailableName) &&
			    valueArguments_PositionInFrameIsAvailable != null &&
			    !Convert.ToBoolean(valueArguments_PositionInFrameIsAvailable.CurrentValue))
			{
				// The gateway lookup is done only for devices that belong to a project. Otherwise
				// the plain connected result below applies.
				if (m_Device.Project != null)
				{
					var parentGateway = m_Device.Handle.GetGatewayParent();
					if ((parentGateway != null) && (parentGateway.TypeId == TypeId.TD500))
					{
						return value | CBStatus.ConnectedViaTD | CBStatus.PositionConnected | CBStatus.PositionDrawAs3VL;
					}
					else if ((parentGateway != null) && (parentGateway.TypeId == TypeId.TD400))
					{
						return value | CBStatus.ConnectedViaTD400 | CBStatus.PositionConnected | CBStatus.PositionDrawAs3VL;
					}
				}

				return value | CBStatus.PositionConnected | CBStatus.PositionDrawAs3VL;
			}

			// For 3VL, 3WL, MCCB or no device, the compound element's bit-crumb value of the
			// current reading is mapped by the ushort overload. CurrentValue must hold a value
			// here.
			var positionInFrame = display.ChannelPositionInFrame as ICompoundElement;
			if (positionInFrame != null)
			{
				if (m_Device == null ||
					m_Device is Sentron3VLDevice ||
					m_Device is Sentron3WLDevice ||
					m_Device is MCCBDevice
				)
				{
					return GetBreakerPositionInFrame(Convert.ToUInt16(positionInFrame.GetBitCrumbValue(valueArguments_PositionInFrame.CurrentValue.Value)), value);
				}
			}

			// For 3WA, the numeric position code is used, or the stored status channel when that
			// code is missing.
			if (m_Device is Sentron3WADevice)
			{
				return GetBreakerPositionInFrameFor3WA(valueArguments_PositionInFrame, value);
			}

			// Other device types get no position flag, so the switching-state step adds nothing
			// for them.
			return value;
		}

		protected virtual CBStatus GetBreakerStatusCB(IBreakerStatus display, ChannelValue valueArguments_StatusCB, CBStatus value)
		{
			// Switching state is added only for no device, AUXCOM, 3VL, 3WL or 3WA, and only when
			// Connected or Test is already set. MCCB devices and disconnected breakers return the
			// value unchanged.
			if (!((m_Device == null || m_Device is AUXCOMDevice || m_Device is Sentron3VLDevice || m_Device is Sentron3WLDevice || m_Device is Sentron3WADevice) && (value.HasFlag(CBStatus.PositionConnected) || value.HasFlag(CBStatus.PositionTest))))
				return value;

			var compoundElement = display.ChannelStatusCB as ICompoundElement;
			if (compoundElement != null)
			{
				// When the display's status channel is a compound element, its bit-crumb value is
				// mapped with the 1/2/4/5/6 codes.
				return MapBreakerStatus(Convert.ToUInt16(compoundElement.GetBitCrumbValue(valueArguments_StatusCB.CurrentValue.Value)), value);
			}

			// POC end devices behind a CDC gateway
			if (!(m_Device is Sentron3WADevice) && m_Device?.Handle.GetGatewayParent()?.TypeId == TypeId.CDC)
			{
				// For non-3WA devices behind a CDC gateway, the plain numeric value is mapped with
				// the 1/2/3 codes. A NaN reading adds no flag.
				if (!double.IsNaN(valueArguments_StatusCB.CurrentValue.Value))
				{
					return MapBreakerStatusForPocEndDevices(Convert.ToUInt16(valueArguments_StatusCB?.CurrentValue), value);
				}
			}

			if (m_Device is Sentron3WADevice)
			{
				// The 3WA status value is byte-swapped as an Int32 and split into crumbs before
				// mapping.
				return MapBreakerStatusFor3WA(TransportValueConverter.TransportValueToCrumbs(TransportValueConverter.Int32ToTransportValue_BytesSwaped(Convert.ToInt32(valueArguments_StatusCB?.CurrentValue))), value);
			}
			return value;
		}

		protected virtual CBStatus GetBreakerMessages(IBreakerStatus display, ChannelValue valueArguments_Setpoints, ChannelValue valueArguments_WarningTripUnit, ChannelValue valueArguments_TripTripUnit, CBStatus value)
		{
			// This block covers connected or test breakers and every MCCB. A nonzero trip crumb
			// sets MessageTripped and skips the warning and setpoint checks. Otherwise a nonzero
			// warning crumb or a nonzero setpoint crumb sets MessageWarningOrSetpoint.
			if ((value & CBStatus.PositionConnected) == CBStatus.PositionConnected || (value & CBStatus.PositionTest) == CBStatus.PositionTest || m_Device is MCCBDevice)
			{
				var tripTripUnit = display.ChannelTripTripUnit as ICompoundElement;
				if (tripTripUnit != null)
				{
					if (Convert.ToUInt16(tripTripUnit.GetBitCrumbValue(valueArguments_TripTripUnit.CurrentValue.Value)) != 0)
					{
						value |= CBStatus.MessageTripped;
					}
					else
					{
						var warningTripUnit = display.ChannelWarningTripUnit as ICompoundElement;
						if (warningTripUnit != null)
						{
							if (Convert.ToUInt16(warningTripUnit.GetBitCrumbValue(valueArguments_WarningTripUnit.CurrentValue.Value)) != 0)
							{
								value |= CBStatus.MessageWarningOrSetpoint;
							}
						}
						var setpoints = display.ChannelSetpoints as ICompoundElement;
						if (setpoints != null)
						{
							if (Convert.ToUInt16(setpoints.GetBitCrumbValue(valueArguments_Setpoints.CurrentValue.Value)) != 0)
							{
								value |= CBStatus.MessageWarningOrSetpoint;
							}
						}
					}
				}
			}

			// For 3WA, the trip value is read as a plain number, and a missing raw value counts as
			// 0. The warning crumb is read only when a current value exists.
			if (((value & CBStatus.PositionConnected) == CBStatus.PositionConnected || (value & CBStatus.PositionTest) == CBStatus.PositionTest) && m_Device is Sentron3WADevice)
			{
				if (Convert.ToUInt16(valueArguments_TripTripUnit?.RawValue != null ? valueArguments_TripTripUnit.CurrentValue.Value : 0) != 0)
				{
					value |= CBStatus.MessageTripped;
				}
				else
				{
					var warningTripUnit = display.ChannelWarningTripUnit as ICompoundElement;
					if (warningTripUnit != null && valueArguments_WarningTripUnit != null)
					{
						if (valueArguments_WarningTripUnit.CurrentValue.HasValue)
						{
							if (Convert.ToUInt16(warningTripUnit.GetBitCrumbValue(valueArguments_WarningTripUnit.CurrentValue.Value)) != 0)
							{
								value |= CBStatus.MessageWarningOrSetpoint;
							}
						}
					}
				}
			}

			return value;
		}


		/// <summary>
		/// Maps 0 to disconnected, 1 to connected and 2 to test. For example, a crumb value of 3
		/// adds PositionNotAvailable.
		/// </summary>
		protected CBStatus GetBreakerPositionInFrame(ushort channelValue, CBStatus value)
		{
			switch (channelValue)
			{
				case 0:
					value |= CBStatus.PositionDisconnected;
					break;
				case 1:
					value |= CBStatus.PositionConnected;
					break;
				case 2:
					value |= CBStatus.PositionTest;
					break;
				default:
					value |= CBStatus.PositionNotAvailable;
					break;
			}
			return value;
		}

		protected CBStatus GetBreakerPositionInFrameFor3WA(ChannelValue channelValue, CBStatus value)
		{
			// Numeric codes 0 and 5 mean connected, 1 means test and 2 means disconnected. Any
			// other code is not available. Without a numeric reading, the stored status channel is
			// decoded instead; if that channel is offline or has no value, value is returned
			// unchanged.
			if (channelValue != null && channelValue.CurrentValue.HasValue)
			{
				switch (Convert.ToInt16(channelValue.CurrentValue.Value))
				{
					case 0:
					case 5:
						value |= CBStatus.PositionConnected;
						break;
					case 1:
						value |= CBStatus.PositionTest;
						break;
					case 2:
						value |= CBStatus.PositionDisconnected;
						break;
					default:
						value |= CBStatus.PositionNotAvailable;
						break;
				}
			}
			else if (m_breakerStatusChannel?.DataTransfer != DataTransfer.Offline && 
			         m_breakerStatusChannel?.CurrentValue != null)
			{
				// The raw status value is read as a UInt32 with registers swapped, split into
				// crumbs and wrapped big-endian for BSS decoding. The decoded status can add
				// Connected, Test or both.
				BssStatusStructureFactory bssstructure =
					new BssStatusStructureFactory(
						new BigEndianByteArray(
							TransportValueConverter.Int64ToCrumbs(TransportValueConverter.TransportValueToUInt32_RegistersSwapped(m_breakerStatusChannel?.RawValue))));
				BssStatus status = bssstructure.GetBssStatus();
				if (status.Connected)
					value |= CBStatus.PositionConnected;
				if (status.Test)
					value |= CBStatus.PositionTest;
			}
			return value;
		}

		/// <summary>
		/// Codes 2 and 6 mean closed, 1 means opened, and 4 and 5 mean tripped. Any other code,
		/// including 0 and 3, adds StatusNotReady.
		/// </summary>
		protected virtual CBStatus MapBreakerStatus(ushort channelValue, CBStatus value)
		{
			switch (channelValue)
			{
				case 2:
				case 6:
					value |= CBStatus.StatusClosed;
					break;
				case 1:
					value |= CBStatus.StatusOpened;
					break;
				case 4:
				case 5:
					value |= CBStatus.StatusTripped;
					break;
				default:
					value |= CBStatus.StatusNotReady;
					break;
			}
			return value;
		}

		protected virtual CBStatus MapBreakerStatusFor3WA(byte[] channelValue, CBStatus value)
		{
			// A null status channel also takes the else branch, because the null-conditional
			// comparison alone would pass. Tripped is set independently of the contacts, so a
			// tripped breaker also gets Closed or Opened.
			if (m_breakerStatusChannel?.DataTransfer != DataTransfer.Offline && m_breakerStatusChannel != null)
			{
				BssStatusStructureFactory bssstructure = new BssStatusStructureFactory(new BigEndianByteArray(TransportValueConverter.Int64ToCrumbs(TransportValueConverter.TransportValueToUInt32_RegistersSwapped(m_breakerStatusChannel?.RawValue))));
				BssStatus status = bssstructure.GetBssStatus();
				if (status.BreakerTripped)
					value |= CBStatus.StatusTripped;
				if (status.MainContactsAreClosed)
				{
					value |= CBStatus.StatusClosed;
				}
				else
				{
					value |= CBStatus.StatusOpened;
				}
			}
			else
			{
				value |= CBStatus.CBStatusOffline;
			}

			return value;
		}

		/// <summary>
		/// Unlike MapBreakerStatus, code 3 means tripped here, and codes 4, 5 and 6 give
		/// StatusNotReady.
		/// </summary>
		protected virtual CBStatus MapBreakerStatusForPocEndDevices(long channelValue, CBStatus value)
		{
			switch (channelValue)
			{
				case 2:
					value |= CBStatus.StatusClosed; break;
				case 1:
					value |= CBStatus.StatusOpened; break;
				case 3:
					value |= CBStatus.StatusTripped; break;
				default:
					value |= CBStatus.StatusNotReady;
					break;
			}
			return value;
		}

	}
}
