/*
 * Port with no serial I/O: Startup arms the Ta timer, and each tick fires the buffer-empty
 * callbacks and re-arms the timer, so the callbacks repeat until Dispose stops it.
 */
using System;
using System.Timers;
using QClass = System.Collections.Queue;

namespace Siemens.Automation.PMC.Comm
{
	public class MathPort : Port
	{
		public MathPort(ConnectionTypes ConnectionType) : base(ConnectionType)
		{
			PortType = PortTypes.MathLogic;
		}

		public override void Dispose()
		{
			StopT();
		}

		public override void Startup()
		{
			this.SetT(Config.Ta, 1);
		}

		protected override void UpdateName()
		{
			Name = "Math / Logic";
		}

		public override void SetPortConfig(PortConfig P)
		{
		}

		/// <summary>
		/// No reply is expected, so receive length and state are left unchanged.
		/// </summary>
		public override void GetResponseInfo(ValidPacket Pkt, ref int nRcvLen, ref RcvState RxState)
		{
		}


		#region Timer Callbacks
		/// <summary>
		/// Ta ticks are the only timer event this port acts on; Tc and demo ticks are ignored.
		/// </summary>
		protected override void TaCall(object source, ElapsedEventArgs e)
		{
			MathTickCall(source, e);
		}

		protected override void TcCall(object source, ElapsedEventArgs e)
		{
		}

		protected override void TDemoCall(Object source, ElapsedEventArgs e)
		{
		}

		protected void MathTickCall(Object source, ElapsedEventArgs e)
		{
			CallBufferEmptyCallbacks();
			this.SetT(Config.Ta, 1);
		}
		#endregion
		#region serialPort Callbacks
		public override void RxLen(uint Err, uint numBytes)
		{
		}

		public override void RxPacket(uint Err, uint numBytes)
		{
		}

		#endregion
		protected override void GetDemoData(ref RawPacket P, int DType, string DeviceTypeName)
		{

		}

	}
}
