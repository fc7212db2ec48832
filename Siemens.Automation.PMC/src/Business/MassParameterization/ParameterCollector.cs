/*
 * Builds a MassParameterCollection from devices of the open project, stamped with the current time
 * and the current thread culture. For each handle it gathers the parameter-set properties that are
 * neither internal nor hidden and have a storage id other than Name, turns each into a
 * MassParameter with a slash-separated path and its CSV value string, and adds the device together
 * with its communication settings as strings. An optional callback is invoked twice per device to
 * report progress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.MassParameterization.Data;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.MassParameterization
{
	internal class ParameterCollector
	{
		internal MassParameterCollection Collect( IEnumerable<IProjectItemHandle> handles, string projectName, System.Action progressAction = null )
		{
			var massParameterCollectionBuilder = new MassParameterCollectionBuilder( projectName, DateTime.Now, System.Threading.Thread.CurrentThread.CurrentCulture );
			foreach ( var handle in handles ) {
				// Materialized before the first progress call, so the callback follows the tree
				// walk.
				var properties = CollectProperties( handle ).ToArray();

				// With the second call below, N handles produce 2N progress calls.
				progressAction?.Invoke();

				// Select is lazy, but AddDevice enumerates it immediately, so the conversion runs
				// inside this call.
				massParameterCollectionBuilder.AddDevice( handle.Name, properties.Select( y => new MassParameter( y.StorageId, GetParameterPath( y ), CsvExportFormatter.PropertyToCsvSaveString( y ) ) ), GetCommunicationParameters( handle ) );
				progressAction?.Invoke();
			}
			return massParameterCollectionBuilder.Build();
		}

		private MassParameterCommunicationParameters GetCommunicationParameters( IProjectItemHandle handle )
		{
			// Passed only to the numeric ToString calls; the other settings are formatted by
			// ToDisplayString or the parameterless ToString.
			var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
			return new MassParameterCommunicationParameters
				       {
					       PCInterface = handle.Communication.PCInterface,
					       ModbusAddress = handle.Communication.ModbusAddress.ToString( culture ),
					       ProfibusAddress = handle.Communication.Profibus.Address.ToString( culture ),
					       Rs485BaudRate = handle.Communication.Rs485.BaudRate.ToDisplayString(),
					       Rs485Bits = handle.Communication.Rs485.Format.ToDisplayString(),
					       Rs485Protocol = handle.Communication.Rs485.Protocol.ToDisplayString(),
					       TcpHostAddress = handle.Communication.Tcp.HostAddress.ToDisplayString(),
					       TcpPort = handle.Communication.Tcp.Port.ToString(),
					       TcpGateway = handle.Communication.Tcp.Gateway.ToString(),
					       TcpGatewayPort = handle.Communication.Tcp.GatewayPort.ToString(),
					       TcpSubnetMask = handle.Communication.Tcp.SubnetMask.ToString(),
					       TcpMacAddress = handle.Communication.Tcp.MacAddress,
					       TcpProtocol = handle.Communication.Tcp.Protocol.ToDisplayString(),
					       DeviceInterface = handle.Communication.DeviceInterface.ToString( culture )
				       };
		}

		public static IEnumerable<IProperty> CollectProperties( IProjectItemHandle handle )
		{
			// Filters on the flat item list of the whole parameter tree, keeping only IProperty
			// items with a non-empty storage id other than Name.
			return handle.GetBody<Device>().ParameterSetProperties.GetTree().GetAllItems( x => !x.Internal && !x.Hidden )
				.OfType<IProperty>()
				.Where( x => !x.StorageId.IsEmpty && x.StorageId != StorageId.Name );
		}

		protected string GetParameterPath( IProperty property )
		{
			var pathStringBuilder = new StringBuilder();
			IParameterSetItem parameterSetItem = property;
			// Walks from the property up to the root, prepending "/" and the markup-free text each
			// step; Speed under Motor under Params gives "/Params/Motor/Speed". The do-while
			// always includes the property itself.
			do {
				pathStringBuilder.Insert( 0, Macro.RemoveSubSuperscriptTags( parameterSetItem.Text ) );
				pathStringBuilder.Insert( 0, @"/" );
				parameterSetItem = parameterSetItem.Parent;
			} while ( parameterSetItem != null );

			// Drops the leading slash, turning "/Params/Motor/Speed" into "Params/Motor/Speed".
			pathStringBuilder.Remove( 0, 1 );
			return pathStringBuilder.ToString();
		}
	}
}
