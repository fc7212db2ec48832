/*
 * Builds identifiers for system files from a device id and a stream id. It can render them as a
 * "{device,stream}" string, a two-byte array or one ushort. It also keeps named device-id
 * constants and maps a device id to the code strings that identify it.
 */
using System.Linq;
using NodaTime.Text;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;

namespace Siemens.Automation.PMC.Business.Devices
{
   /// <summary>
   /// Immutable pair of ids. Equality and hashing use the default struct behavior over both fields.
   /// </summary>
   public struct SystemFileFileId
   {
      private readonly SystemFileDeviceId m_DeviceId;
      private readonly SystemFileStreamId m_StreamId;

      public SystemFileDeviceId DeviceId
      {
         get { return m_DeviceId; }
      }

      public SystemFileStreamId StreamId
      {
         get { return m_StreamId; }
      }

      public SystemFileFileId(SystemFileDeviceId deviceId, SystemFileStreamId streamId)
      {
         m_DeviceId = deviceId;
         m_StreamId = streamId;
      }

      public override string ToString()
      {
         // Example: device 3 with stream 5 gives "{3,5}".
         return "{" + m_DeviceId.ToByte() + "," + m_StreamId.ToByte() + "}";
      }

      public byte[] ToByteArray()
      {
         // The device byte comes first, then the stream byte.
         return new byte[] { m_DeviceId.ToByte(), m_StreamId.ToByte() };
      }

      /// <summary>
      /// Writes the device byte into B1 and the stream byte into B0 of the shared union and reads
      /// back the overlaid ushort. The byte order of the result depends on that union's layout.
      /// </summary>
      public ushort ToUShort()
      {
         var u = new TransportValueConverter.Union();
         u.B1 = m_DeviceId.ToByte();
         u.B0 = m_StreamId.ToByte();
         return u.UShort;
      }
   }

   /// <summary>
   /// Constants are ordered by name, not by byte value. Gaps such as 19 and 23 have no constant.
   /// </summary>
   internal static class SystemFileDeviceIds
   {
      internal static readonly SystemFileDeviceId NO_DEVICE = new SystemFileDeviceId(0);
      internal static readonly SystemFileDeviceId MCCB = new SystemFileDeviceId(1);
      internal static readonly SystemFileDeviceId ACB = new SystemFileDeviceId(2);
      internal static readonly SystemFileDeviceId TD500 = new SystemFileDeviceId(3);
      internal static readonly SystemFileDeviceId TD800 = new SystemFileDeviceId(4);
      internal static readonly SystemFileDeviceId COM800 = new SystemFileDeviceId(5);
      internal static readonly SystemFileDeviceId COM060 = new SystemFileDeviceId(6);
      internal static readonly SystemFileDeviceId COM120 = new SystemFileDeviceId(7);
      internal static readonly SystemFileDeviceId RCD = new SystemFileDeviceId(8);
      internal static readonly SystemFileDeviceId SEO = new SystemFileDeviceId(9);
      /// <summary>
      /// Byte 255 has no case in ToCode, so it yields the default result.
      /// </summary>
      internal static readonly SystemFileDeviceId DIPS = new SystemFileDeviceId(255);
      internal static readonly SystemFileDeviceId DSP800 = new SystemFileDeviceId(10);
      internal static readonly SystemFileDeviceId PAC3200T = new SystemFileDeviceId(11);
      internal static readonly SystemFileDeviceId PAC2200 = new SystemFileDeviceId(12);
      internal static readonly SystemFileDeviceId NCONDUCTOR = new SystemFileDeviceId(13);
      internal static readonly SystemFileDeviceId PAC4200 = new SystemFileDeviceId(14);
      internal static readonly SystemFileDeviceId COM35 = new SystemFileDeviceId(18);
      internal static readonly SystemFileDeviceId TD400 = new SystemFileDeviceId(17);
      internal static readonly SystemFileDeviceId PAC3220 = new SystemFileDeviceId(15);
      internal static readonly SystemFileDeviceId PAC3120 = new SystemFileDeviceId(16);
      internal static readonly SystemFileDeviceId CDC = new SystemFileDeviceId(22);
      internal static readonly SystemFileDeviceId PROFINET = new SystemFileDeviceId(21);
      internal static readonly SystemFileDeviceId PAC1020 = new SystemFileDeviceId(20);

      internal static readonly SystemFileDeviceId AUXCOM = new SystemFileDeviceId(25);
      internal static readonly SystemFileDeviceId MCBADDEM = new SystemFileDeviceId(28);
      internal static readonly SystemFileDeviceId MCBEM = new SystemFileDeviceId(27);
      internal static readonly SystemFileDeviceId SMARTFUSE = new SystemFileDeviceId(26);

      /// <summary>
      /// All five module constants share byte 24. They cannot be told apart by value, and ToCode
      /// returns the same five codes for each.
      /// </summary>
      internal static readonly SystemFileDeviceId Sentron3WABlueModule = new SystemFileDeviceId(24);
      internal static readonly SystemFileDeviceId Sentron3WAETUModule = new SystemFileDeviceId(24);
      internal static readonly SystemFileDeviceId Sentron3WABSSModule = new SystemFileDeviceId(24);
      internal static readonly SystemFileDeviceId Sentron3WACOM190Module = new SystemFileDeviceId(24);
      internal static readonly SystemFileDeviceId Sentron3WAIOMModule = new SystemFileDeviceId(24);

      
      /// <summary>
      /// Maps by byte value, so any SystemFileDeviceId with the same byte gets the same codes.
      /// Several ids return more than one code.
      /// </summary>
      internal static string[] ToCode(this SystemFileDeviceId deviceId)
      {
         switch (deviceId.ToByte())
         {
            case 3: return new[] { "TD500" };
            case 5: return new[] { "COM800", "COMx00", "COM100" };
            case 6: return new[] { "COM060" };
            case 10: return new[] { "DSP800" };
            case 11: return new[] { "PAC3200T", "ALMOSHOF" };
            case 12: return new[] { "PAC2200" };
            case 13: return new[] { "E017" };
            case 14: return new[] { "PAC4200" };
            case 18: return new[] { "COM35" };
            case 17: return new[] { "TD400" };
            case 15: return new[] { "PAC3220" };
            case 22: return new[] { "POC1000", "7KN Powercenter 1000" };
            case 16: return new[] { "PAC3120" };
            case 21: return new[] { "E024-PNIO" };
            case 20: return new[] { "PAC1020" };
            case 24: return new[] { "3WA_TUI600", "3WA_ETU600", "3WA_BSS200", "3WA_COM190", "3WA_IOM230"};
            case 26: return new[] { "3NA FUSE Com", "3NA_FUSE_Com" };
            case 27: return new[] { "5SL6 COM MCB" };
            case 28: return new[] { "5SV6 COM AFDD" };
            case 25: return new[] { "5ST3 COM AS+FC", "AUX_COM" };
         }

         // Bytes without a case, such as 0, 1, 2, 4 and 255, give a one-element array instead of
         // an empty one, so callers can always read element 0.
         return new[] {""};
      }
   }
}
