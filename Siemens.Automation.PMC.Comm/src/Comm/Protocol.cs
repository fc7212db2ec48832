using System;
using System.IO.Ports;

namespace Siemens.Automation.PMC.Comm
{
	/// <summary>
	/// Base of the framing classes: holds the port the frames go to, the CRC they share and the
	/// reply check each protocol overrides.
	/// </summary>
	[Serializable]
	public class Protocol
	{
		protected Port P;

		public Protocol(Port P)
		{
			this.P = P;
		}

		public virtual bool IsValid(RawPacket Pkt)
		{
			return true;
		}

		public ushort Crc16(byte[] Buf, int Len)
		{
			return Crc16(Buf, 0, Len);
		}

		/// <summary>
		/// CRC-16 as Modbus RTU uses it (polynomial 0xA001 reflected, start 0xFFFF) over Len bytes
		/// from Start.
		/// </summary>
		public ushort Crc16(byte[] Buf, int Start, int Len)
		{
			ushort crc = 0xFFFF;
			for (int i = Start; i < Start + Len; i++)
			{
				crc ^= Buf[i];
				for (int j = 0; j < 8; j++)
				{
					if ((crc & 1) != 0)
					{
						crc = (ushort)((crc >> 1) ^ 0xA001);
					}
					else
					{
						crc = (ushort)(crc >> 1);
					}
				}
			}
			return crc;
		}

		/// <summary>
		/// Hands Pkt to the SendPacket that this protocol declares for Pkt's packet type (the DDI
		/// drivers hold their protocol as a plain Protocol).
		/// </summary>
		public void SendPacket(object Pkt, LLICallback CB, object CBP, object CBP2, string Name)
		{
			GetType().GetMethod("SendPacket", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly,
				null, new Type[] { Pkt.GetType(), typeof(LLICallback), typeof(object), typeof(object), typeof(string) }, null)
				.Invoke(this, new object[] { Pkt, CB, CBP, CBP2, Name });
		}
	}
}
