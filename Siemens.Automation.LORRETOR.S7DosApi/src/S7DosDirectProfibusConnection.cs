using log4net;
using System;
using System.Runtime.InteropServices;

namespace Siemens.Automation.PMC.S7DosApi
{
    public class S7DosDirectProfibusConnection : S7DosConnection
    {
        /// <summary>
        /// CSharp wrapper for direct profibus connection
        /// </summary>
        /// <param name="profibusAddress">Profibus address in STEP7</param>
        /// <param name="pollTimeOut">Poll timeout in STEP7</param>
        public S7DosDirectProfibusConnection(int profibusAddress, ushort pollTimeOut)
        {
            // The handle stays invalid until Connect succeeds, so Connected can report false
            // before the first open.
            m_ConnectionHandler = S7DosApi.INVALID_HANDLE_VALUE;
            // Only the low byte is kept: 130 stays 130, while 300 becomes 44.
            m_CpuProfibusAddress = (byte)profibusAddress;
            m_PollTimeOut = pollTimeOut;
        }

        public override void Connect()
        {
            // Calling Connect again on an open connection does nothing and does not reopen the
            // handle.
            if (Connected)
                return;

            IntPtr connectionHandler = IntPtr.Zero;
            S7DosApi.DB_INFO_BLK dbInfo = new S7DosApi.DB_INFO_BLK();
            dbInfo.dpt.dpt_poll_timeout = m_PollTimeOut;
            dbInfo.dpt.dpt_features_supported = 0;
            dbInfo.dpt.dpt_profile_features = 1; //1 DP master class 1
            dbInfo.dpt.dpt_profile_ident_nr = 32768;         //identify the CPU of CPU315-2DP-6ES7315-2AG10-0AB0
                        
            // This starts non-zero so the loop runs at least once. There are at most three
            // attempts.
            uint dllResult = uint.MaxValue;
            for (int i = 3; dllResult != 0 && i > 0; i--)
            {
                // The 32-bit and 64-bit runtimes use separate target structures and entry points.
                // Both branches must stay in step.
                if (Environment.Is64BitProcess)
                {
                    S7DosApi.TARGET_OBJ64 target_obj64 = new S7DosApi.TARGET_OBJ64();
                    target_obj64.db_obj_typ = 1;
                    // The access point is read again on every attempt, so a DefaultAccessPoint
                    // change between attempts takes effect.
                    target_obj64.device_str = S7PGPCInterface.GetCurrentAccessPoint();
                    var tabuf = new S7DosApi.S7_TABUF(m_CpuProfibusAddress);
                    // The address block is marshalled into unmanaged memory for each attempt and
                    // freed right after the open call. The native side therefore must not keep
                    // this pointer beyond _s7db_open.
                    target_obj64.address.online_tabuf = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(S7DosApi.S7_TABUF)));
                    Marshal.StructureToPtr(tabuf, target_obj64.address.online_tabuf, false);
                    dllResult = S7DosApi.Import._s7db_open64(IntPtr.Zero, IntPtr.Zero,   //Bususage =NULL,  hcbfunc = NULL
                        52,    //DP Master and S7-Connection
                        ref target_obj64, //target object to connect
                        ref connectionHandler,
                        ref dbInfo,
                        (ushort)Marshal.SizeOf(typeof(S7DosApi.DB_INFO_BLK))   //dwSize
                        );
                    Marshal.FreeHGlobal(target_obj64.address.online_tabuf);
                }
                else
                {
                    S7DosApi.TARGET_OBJ32 target_obj32 = new S7DosApi.TARGET_OBJ32();
                    target_obj32.db_obj_typ = 1;
                    target_obj32.device_str = S7PGPCInterface.GetCurrentAccessPoint();
                    var tabuf = new S7DosApi.S7_TABUF(m_CpuProfibusAddress);
                    target_obj32.address.online_tabuf = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(S7DosApi.S7_TABUF)));
                    Marshal.StructureToPtr(tabuf, target_obj32.address.online_tabuf, false);
                    dllResult = S7DosApi.Import._s7db_open32(IntPtr.Zero, IntPtr.Zero,   //Bususage =NULL,  hcbfunc = NULL
                        52,    //DP Master and S7-Connection
                        ref target_obj32, //target object to connect
                        ref connectionHandler,
                        ref dbInfo,
                        (ushort)Marshal.SizeOf(typeof(S7DosApi.DB_INFO_BLK))   //dwSize
                        );
                    Marshal.FreeHGlobal(target_obj32.address.online_tabuf);
                }

                // Only result 0xFFDF4110 leads to another attempt. Success and every other error
                // stop the loop at once.
                if (dllResult == 0 || dllResult != 0xFFDF4110u)
                {
                    // This only raises a flag for the caller to act on. The connection still fails
                    // and throws below.
                    if (dllResult == 0xFFDF42C2u)
                    {
                        //access point not configured properly, invoke PC/PG-interface (open profibus settings only one time) - provide access point and communication type (PROFIBUS)
                        //s7epatsx 2AC Schnittstelleneinstellung eines PC programmieren
                        S7PGPCInterface.OpenProfibusSettings = true;
                    }
                    break;
                }
            } //try one more time, hw config not loaded properly the first time in TIA-Portal

            // Once the attempts run out on 0xFFDF4110, that last code is thrown.
            if (dllResult != 0)
            {
                throw new S7DosException(dllResult, 0, 0, 0, new Exception("s7db_open"));
            }

            // The handle is stored only on success, so a failed Connect leaves the previous
            // invalid handle in place.
            m_ConnectionHandler = connectionHandler;
        }
    }
}
