/*
 * Wraps a native S7 DOS library through P/Invoke so managed code can open a station handle, read
 * and write data sets over it, and run PROFIBUS DP station services: slave diagnosis, life lists
 * and changing a slave address. S7DosApi holds the constants, the sequential and explicit struct
 * layouts that must match the native side byte for byte, and paired 32-bit and 64-bit imports.
 * Every call site picks between those pairs through Environment.Is64BitProcess. S7DosConnection
 * builds on them. Its abstract Connect stores a handle in m_ConnectionHandler, the instance read
 * and write methods need that handle, and Disconnect sets it back to INVALID_HANDLE_VALUE.
 */
namespace Siemens.Automation.PMC.S7DosApi {
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;
    using log4net;

    /// <summary>
    /// Static holder for native constants, marshalled struct layouts and the Import entry points;
    /// none of it keeps state.
    /// </summary>
    public static class S7DosApi {
        internal const Int32 TSAP_CON_TYP_PG = 0x01;
        internal const Int32 TSAP_CON_TYP_OS = 0x02;
        internal const Int32 TSAP_CON_TYP_CR = 0x03;
        internal const Int32 TSAP_CON_TYP_RPC7 = 0xF4;
        /// <summary>
        /// Status codes come back from the native calls as UInt32 values; these are compared
        /// directly against the hres results.
        /// </summary>
        internal const UInt32 DEVICE_NOT_RESPONDING = 0xFFDF_4110;
        internal const UInt32 DEVICE_NOT_RESPONDING_VIA_GATEWAY = 0xFFDF_4116;
        internal const UInt32 ACCESS_POINT_DOES_NOT_EXIST = 0xFFDF_42C2;
        internal const UInt32 DPT_ERROR = 0xFFDF_4430;
        internal const Int32 S7O_DPV1_INFO = 0x010;

        internal const Int32 S7O_NO_S7_PROTOCOL = 0x020;

        internal const Int32 S7O_FLOWCTRL_ON = 0x002;
        internal const Int32 S7O_NO_MUX = 0x004;
        internal const Int32 S7O_SIPROM = 0x008;

        /// <summary>
        /// Used as the status code of the S7DosException raised when ReadDataset or WriteDataSet is
        /// called while Connected is false.
        /// </summary>
        internal const UInt32 NOT_CONNECTED = 0xFFFF_FFEA;

        internal const Int32 S7_NSAP_DESIRED = 0x01;
        internal const Int32 L2_HOST_ID_LEN = 0x01;
        internal const Int32 S7_TSAP_ID_LEN = 0x02;
        /// <summary>
        /// Matches the 12-byte rem_net_addr array that the S7_TABUF constructor builds.
        /// </summary>
        internal const Int32 S7_REM_NET_ADDR_LEN = 0x0C;
        internal const Int32 S7_REM_SUBNET_ID_LEN = 0x06;
        internal const Int32 TCP_IP_ADDR_LEN = 0x04;
        internal const Int32 TCP_IP_REM_NSAP_LEN = 0x0C;
        internal const Int32 L2_REM_NSAP_LEN = 0x09;

        internal const Int32 S7O_TARGET_OBJ_EX = 0x8000;
        internal const Int32 ONLINE_T = 0x0001;
        /// <summary>
        /// Combines ONLINE_T with the extended-target flag: 0x0001 | 0x8000 gives 0x8001.
        /// </summary>
        internal const Int32 ONLINE_EX_T = (ONLINE_T | S7O_TARGET_OBJ_EX);
        internal const Int32 OFFLINE_T = 0x0002;
        internal const Int32 EPROM_T = 0x0003;
        internal const Int32 SIMULATION_T = 0x0004;
        internal const Int32 SOFTCC_T = 0x0005;
        internal const Int32 PNIO_T = 0x0006;
        internal const Int32 PNIO_SETUP_T = 0x0007;
        internal const Int32 PNIO_ENUM_EP_T = 0x0800;

        /// <summary>
        /// Attempt counts for the retry loops below: ReadDataset makes up to 3 reads, SlaveDiagnose
        /// up to 4 rounds and SetSlaveAddress up to 5 rounds.
        /// </summary>
        internal const Int32 RETRY_CONNECT = 3;
        internal const Int32 RETRY_READ_DS = 3;
        internal const Int32 RETRY_DPSLAVE_DIAGNOSE = 4;
        internal const Int32 RETRY_DPSLAVE_DIAGNOSE_CONN = 2;
        internal const Int32 RETRY_SET_SLAVE_ADDRESS = 5;

        internal const UInt32 STATUSCODE_OK = 0x0;
        internal const UInt32 STATUSCODE_FAIL = 0xFFFF_FFFF;

        /// <summary>
        /// Sentinel that the Connected property compares against; Disconnect writes it back after
        /// closing.
        /// </summary>
        internal static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);

        /// <summary>
        /// Sequential layout that is passed to native code, so field order, the reserved padding
        /// bytes and every ByValArray SizeConst fix the byte offsets and must not change.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct S7_TABUF {
            private byte nsap_desired;
            public byte loc_tsap_id_len;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = S7O_NO_S7_PROTOCOL)]
            public byte[] loc_tsap_id;

            public byte rem_net_addr_len;
            private byte reserved_1;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = S7_REM_NET_ADDR_LEN)]
            public byte[] rem_net_addr;

            public byte rem_tsap_id_len;
            private byte reserved_2;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = S7O_NO_S7_PROTOCOL)]
            public byte[] rem_tsap_id;

            private byte loc_nsap_len;
            private byte reserved_3;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
            private byte[] loc_nsap;

            private byte rem_nsap_len;
            private byte reserved_4;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
            private byte[] rem_nsap;

            /// <summary>
            /// Fills every field, including each fixed-size array, so the struct marshals with
            /// arrays whose lengths match their SizeConst. Only the CPU's PROFIBUS address varies
            /// from one instance to another.
            /// </summary>
            public S7_TABUF(byte cpuProfibusAddress) {
                this.nsap_desired = 0x00;

                // local part
                this.loc_tsap_id_len = S7_TSAP_ID_LEN;
                // The TSAP buffers are sized from S7O_NO_S7_PROTOCOL (32 bytes), which is also
                // their SizeConst, while the length byte above marks only the first 2 bytes as
                // used.
                this.loc_tsap_id = new byte[S7O_NO_S7_PROTOCOL];

                // set rack slot to 00 - use standard
                this.loc_tsap_id[0] = 00;


                // remote part
                this.rem_net_addr_len = S7_REM_NET_ADDR_LEN;
                this.reserved_1 = 0x00;
                // Twelve bytes, matching rem_net_addr_len and SizeConst. The host id length 1 is
                // at index 0, the CPU PROFIBUS address at index 4 and the subnet id length 1 at
                // index 10. For address 2, index 4 holds 0x02 and every other byte except 0 and 10
                // is zero.
                this.rem_net_addr =
                    new byte[]
                    {
                        // l2_host_id_len
                        0x01,
                        // 3 reserved bytes
                        0x00, 0x00, 0x00,
                        // cpu_profibus_id
                        cpuProfibusAddress,
                        0x00,
                        // 4 reserved bytes
                        0x00, 0x00, 0x00, 0x00,
                        // s7_rem_subnet_id_len
                        0x01,
                        0x00
                    };

                // Remote TSAP uses the same 2-byte length in a 32-byte buffer, with both used
                // bytes set to zero.
                this.rem_tsap_id_len = S7_TSAP_ID_LEN;
                this.reserved_2 = 0x00;
                this.rem_tsap_id = new byte[S7O_NO_S7_PROTOCOL];

                this.rem_tsap_id[0] = 00;
                this.rem_tsap_id[1] = 00;


                // Both NSAP lengths are zero, so the 20-byte NSAP buffers are sent as all zeros.
                this.loc_nsap_len = 0x00;
                this.reserved_3 = 0x00;
                this.loc_nsap = new byte[20];

                this.rem_nsap_len = 0x00;
                this.reserved_4 = 0x00;
                this.rem_nsap = new byte[20];
            }
        }

        ///////////////////////////////////////////////////////////////////////////
        //        Definition of structur BEREICH_KENN_DAT

        [StructLayout(LayoutKind.Sequential)]
        public struct BEREICH_KENN_DAT {
            /// <summary>
            /// The struct is sequential and sits four times back to back inside ber_kdatType, so
            /// adding, removing or retyping any field here shifts every later offset in INFO_EPR.
            /// </summary>
            byte modul; //Nicht vom Anwender benutzen
            byte mem_typ; //Nicht vom Anwender benutzen
            uint log_cap; //Logische Kapazitaet des Bereiches, vom Anwender
            //nicht direkt beschreibbar. Das hier vorhandene Feld dient nur
            //der Verwaltung durch das Anwenderprogramm von in der LLI vorhandenen
            //Zahlen. Der tatsaechliche Wert muss vom Anwender immer in Abhaengigkeit
            //von dem gemeldeten DB-Typ und der maximal benutzbaren Kapazitaet aller
            //seiner Bereiche ermittelt werden.
            uint sect_cap; //Sectorkapazitaet des Speicherbereiches (vorallem der
            //Load- und Codebereich), vom Anwender nicht beschreibbar:
            //Sector ist in Datenbasis die kleinste mit einem Schritt loeschbare Groesse. Die zu loeschende
            //und zu schreibende Kapazitaet des Datenbasisbereiches sollte ein Vielfaches
            //der Sectorkapazitaet nicht unterschreiten, um eine effektive Nutzung der
            //Datenbasis zu erreichen.
            //moegliche Werte:
            //0x0000 0400  1KByte
            ushort sect_anz; //Anzahl der in diesem Bereich vorhandenen Sectoren,
            //vom Anwender nicht beschreibbar. Das hier vorhandene Feld dient nur
            //der Verwaltung durch das Anwenderprogramm von in der LLI vorhandenen
            //Zahlen. Der tatsaechliche Wert muss vom Anwender immer in Abhaengigkeit
            //von dem gemeldeten DB-Typ und der maximal benutzbaren Kapazitaet aller
            //seiner Bereiche ermittelt werden.
            byte leer_dat; //unversorgter Bereich: !=0: wird geloescht, = 0: bleibt im
            //Urzustand
            res9Type res;

        }

        /// <summary>
        /// Fixed-layout block with 52-byte and 68-byte inline arrays; like the other marshalled
        /// structs, its field order mirrors the native definition.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct LOG_CONN {
            private byte nsap_desired;
            private byte loc_tsap_len;
            private byte VMD_type;
            private byte VMD_strlen;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 52)]
            private byte[] VMD;
            private byte Conn_type;
            private byte Conn_strlen;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 68)]
            private byte[] Connection;
        }

        /////////////////////////////////////////////////////////////////////////
        //  Definition of structure S7PNIO_ADDRESS
        [StructLayout(LayoutKind.Sequential)]
        private struct S7PNIO_ADDRESS {
            /// <summary>
            /// Sequential native layout; the four-uint reserved array adds 16 bytes at the end, so
            /// fields must keep this order and these types.
            /// </summary>
            uint ip_address; /* the target IP address */
            Int32 target_type; /* target_type S7PNIO_T_S7, S7PNIO_T_DP_MASTER, S7PNIO_T_DP_IO_DEVICE , S7PNIO_T_DP_IO_CONTR S7PNIO_T_S7_DEVICE */
            ushort manufacturer_id;/* manufacturer id from IO device of controller (when target is an IO device/controller) */
            ushort device_id; /* device (module) id from device */
            ushort local_index; /* index of local interface, (e.g 0 for standard CP, 1 for CP2, up to 7) */
            uint api; /* the PROFINET api interface */
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            uint[] reserved; /* reserved len must be 16 bytes */
        }

        /// <summary>
        /// Target description for the 32-bit s7db_open import. The object type says what kind of
        /// target it is, and the address union carries the matching pointer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TARGET_OBJ32 {
            public UInt16 db_obj_typ;
            /// <summary>
            /// Marshalled as an ANSI string for the 32-bit library, whereas TARGET_OBJ64 uses
            /// LPTStr.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string device_str;
            /// <summary>
            /// Explicit union: all six pointers sit at offset 0, so the struct holds one pointer
            /// and setting any member replaces the others.
            /// </summary>
            [StructLayout(LayoutKind.Explicit)]
            public struct AddressType {
                [FieldOffset(0)]
                public IntPtr online_tabuf;
                [FieldOffset(0)]
                IntPtr log_conn;
                [FieldOffset(0)]
                IntPtr offline_str;
                [FieldOffset(0)]
                IntPtr eprom_str;
                [FieldOffset(0)]
                IntPtr address_ex_ptr;
                [FieldOffset(0)]
                IntPtr pnio_addr;
            }

            public AddressType address;
        }

        /// <summary>
        /// 64-bit counterpart of TARGET_OBJ32 that is passed to _s7db_open64. Its union members are
        /// all public, so any of the six pointer views can be set from outside.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TARGET_OBJ64 {
            public UInt16 db_obj_typ;
            /// <summary>
            /// LPTStr marshals as a wide-character string on Windows under .NET, unlike the LPStr
            /// used in TARGET_OBJ32.
            /// </summary>
            [MarshalAs(UnmanagedType.LPTStr)]
            public string device_str;
            [StructLayout(LayoutKind.Explicit)]
            public struct AddressType {
                [FieldOffset(0)]
                public IntPtr online_tabuf;
                [FieldOffset(0)]
                public IntPtr log_conn;
                [FieldOffset(0)]
                public IntPtr offline_str;
                [FieldOffset(0)]
                public IntPtr eprom_str;
                [FieldOffset(0)]
                public IntPtr address_ex_ptr;
                [FieldOffset(0)]
                public IntPtr pnio_addr;
            }

            public AddressType address;
        }

        /// <summary>
        /// Has no StructLayout attribute, but C# structs default to sequential layout. WriteDataSet
        /// passes an instance by reference to s7dpt_write with dynmod_flag 1 and timeout 72.
        /// </summary>
        public struct DYNMOD {
            public UInt16 dynmod_flag;
            public UInt16 wCnfID;
            public UInt32 uMsg;
            public IntPtr wUserID;
            public UInt32 timeout;
        }

        /// <summary>
        /// Shared prefix of the info block; INFO_DPT embeds it as its first field, so both views
        /// agree on these bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct INFO_PLC {
            private UInt16 max_pdu_size;
            private byte legitimation_state;
        }

        /// <summary>
        /// DP-specific view of DB_INFO_BLK. Only the poll timeout and feature words are public; the
        /// error bytes that follow mirror DPT_ERROR_SCHEME's decode and two code bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct INFO_DPT {
            private INFO_PLC info_plc;
            private byte station_type;
            private byte flags;
            public UInt16 dpt_poll_timeout;
            public UInt16 dpt_features_supported;
            public UInt16 dpt_profile_features;
            public UInt16 dpt_profile_ident_nr;
            private byte Error_Decode;
            private byte Error_Code_1;
            private byte Error_Code_2;
            private byte Subnet;
            private byte Instance_and_Reason_Code;
            private UInt16 Additional_Detail;
        }


        // ausgelesene Infos der EPROM Datenbasis
        [StructLayout(LayoutKind.Sequential)]
        public struct INFO_EPR {
            /// <summary>
            /// Every field is private; the nested byte-by-byte structs keep the field widths fixed
            /// without needing ByValArray attributes.
            /// </summary>
            private mlfbType mlfb;
            private appl_kenType appl_ken;
            private UInt32 checksum;
            private UInt32 grenze;
            private byte hw_ausg;
            private byte anz_bereich;
            private byte appl_ken_adr;
            private res5Type res;
            private ber_kdatType ber_kdat;
        }

        /// <summary>
        /// Sixteen separate byte fields stand in for a 16-byte inline array, so the struct marshals
        /// as a blittable sequential layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct mlfbType {
            public byte b1; //Nicht vom Anwender benutzen
            public byte b2; //Nicht vom Anwender benutzen
            public byte b3; //Nicht vom Anwender benutzen
            public byte b4; //Nicht vom Anwender benutzen
            public byte b5; //Nicht vom Anwender benutzen
            public byte b6; //Nicht vom Anwender benutzen
            public byte b7; //Nicht vom Anwender benutzen
            public byte b8; //Nicht vom Anwender benutzen
            public byte b9; //Nicht vom Anwender benutzen
            public byte b10; //Nicht vom Anwender benutzen
            public byte b11; //Nicht vom Anwender benutzen
            public byte b12; //Nicht vom Anwender benutzen
            public byte b13; //Nicht vom Anwender benutzen
            public byte b14; //Nicht vom Anwender benutzen
            public byte b15; //Nicht vom Anwender benutzen
            public byte b16; //Nicht vom Anwender benutzen
        }


        [StructLayout(LayoutKind.Sequential)]
        public struct appl_kenType {
            public byte b1; //Kennung der Anwenderapplikation, vom Anwender aus der
            //zugehoerigen Tabelle zu lesen
            public byte b2; //Kennung der Anwenderapplikation, vom Anwender aus der
            //zugehoerigen Tabelle zu lesen
            public byte b3; //Kennung der Anwenderapplikation, vom Anwender aus der
            //zugehoerigen Tabelle zu lesen
            public byte b4; //Kennung der Anwenderapplikation, vom Anwender aus der
            //zugehoerigen Tabelle zu lesen
            public byte b5; //Kennung der Anwenderapplikation, vom Anwender aus der
            //zugehoerigen Tabelle zu lesen
            public byte b6; //Kennung der Anwenderapplikation, vom Anwender aus der
            //zugehoerigen Tabelle zu lesen
            public byte b7; //Kennung der Anwenderapplikation, vom Anwender aus der
            //zugehoerigen Tabelle zu lesen
            public byte b8; //Kennung der Anwenderapplikation, vom Anwender aus der
            //zugehoerigen Tabelle zu lesen
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct res5Type {
            public byte b1; //Nicht vom Anwender benutzen
            public byte b2; //Nicht vom Anwender benutzen
            public byte b3; //Nicht vom Anwender benutzen
            public byte b4; //Nicht vom Anwender benutzen
            public byte b5; //Nicht vom Anwender benutzen
        }

        /// <summary>
        /// Four consecutive area descriptors; with BEREICH_KENN_DAT's own fields this makes up the
        /// tail of INFO_EPR.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct ber_kdatType {
            public BEREICH_KENN_DAT b1;
            public BEREICH_KENN_DAT b2;
            public BEREICH_KENN_DAT b3;
            public BEREICH_KENN_DAT b4;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct res9Type {
            public byte b1; //Nicht vom Anwender benutzen
            public byte b2; //Nicht vom Anwender benutzen
            public byte b3; //Nicht vom Anwender benutzen
            public byte b4; //Nicht vom Anwender benutzen
            public byte b5; //Nicht vom Anwender benutzen
            public byte b6; //Nicht vom Anwender benutzen
            public byte b7; //Nicht vom Anwender benutzen
            public byte b8; //Nicht vom Anwender benutzen
            public byte b9; //Nicht vom Anwender benutzen
        }


        ///////////////////////////////////////////////////////////////////////////
        //    Definition of Union DB_INFO_BLK

        [StructLayout(LayoutKind.Explicit)]
        public struct DB_INFO_BLK {
            /// <summary>
            /// Union of the three info layouts at offset 0. Its size is the largest member's size,
            /// and s7db_open receives it by reference together with an explicit length.
            /// </summary>
            [FieldOffset(0)]
            public INFO_PLC plc;
            [FieldOffset(0)]
            public INFO_EPR epr;
            [FieldOffset(0)]
            public INFO_DPT dpt;
        }

        /// <summary>
        /// Holds the three extra error bytes that ReadDataset and WriteDataSet copy from the first
        /// three bytes of their response buffers when hres equals DPT_ERROR.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct DPT_ERROR_SCHEME {
            public byte Error_Decode;
            public byte Error_Code_1;
            public byte Error_Code_2;
        }

        /// <summary>
        /// Each native function is imported twice under the same entry point, once from the 32-bit
        /// library and once from the 64-bit one. Callers must pick the variant that matches the
        /// process bitness, or the library will fail to load.
        /// </summary>
        internal static class Import {
            [DllImport("s7otbxdx.dll", EntryPoint = "s7db_open")]
            internal static extern uint _s7db_open32(
                IntPtr hWnd,
                IntPtr dynmod_ptr,
                UInt16 openmode,
                [In] ref TARGET_OBJ32 target_obj_ptr,
                [In, Out] ref IntPtr hS7dos_ptr,
                [In, Out] ref DB_INFO_BLK db_info_blk,
                UInt16 info_blk_len);

            [DllImport("s7otbxdx64.dll", EntryPoint = "s7db_open")]
            internal static extern uint _s7db_open64(
                IntPtr hWnd,
                IntPtr dynmod_ptr,
                UInt16 openmode,
                [In] ref TARGET_OBJ64 target_obj_ptr,
                [In, Out] ref IntPtr hS7dos_ptr,
                [In, Out] ref DB_INFO_BLK db_info_blk,
                UInt16 info_blk_len);

            [DllImport("s7otbxdx.dll", EntryPoint = "s7db_close")]
            internal static extern uint _s7db_close32(
                IntPtr hS7dos,
                IntPtr hWnd,
                IntPtr dynmod_ptr);

            [DllImport("s7otbxdx64.dll", EntryPoint = "s7db_close")]
            internal static extern uint _s7db_close64(
                IntPtr hS7dos,
                IntPtr hWnd,
                IntPtr dynmod_ptr);

            /// <summary>
            /// SizeParamIndex 7 points the marshaller at res_buf_len. res_bytes_ptr returns how
            /// many of those bytes are valid, and on a DPT error the buffer starts with the three
            /// error bytes.
            /// </summary>
            [DllImport("s7otbxdx.dll", EntryPoint = "s7dpt_read")]
            internal static extern uint _s7dpt_read32(
                IntPtr hS7dos,
                IntPtr hWnd,
                IntPtr dynmod_ptr,
                UInt32 flags,
                byte slot,
                byte index,
                [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 7), In, Out]
                ref byte[] res_buf_ptr,
                [In]
                UInt32 res_buf_len,
                [In, Out]
                ref UInt32 res_bytes_ptr
                );

            [DllImport("s7otbxdx64.dll", EntryPoint = "s7dpt_read")]
            internal static extern uint _s7dpt_read64(
                IntPtr hS7dos,
                IntPtr hWnd,
                IntPtr dynmod_ptr,
                UInt32 flags,
                byte slot,
                byte index,
                [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 7), In, Out]
                ref byte[] res_buf_ptr,
                [In]
                UInt32 res_buf_len,
                [In, Out]
                ref UInt32 res_bytes_ptr
                );

            /// <summary>
            /// Request data goes in with its length (parameter 7). The response buffer (length
            /// parameter 9) receives error detail, and the DYNMOD block is passed by reference
            /// instead of as a pointer.
            /// </summary>
            [DllImport("s7otbxdx.dll", EntryPoint = "s7dpt_write")]
            internal static extern uint _s7dpt_write32(
                IntPtr hS7dos,
                IntPtr hWnd,
                ref DYNMOD dynmod_ptr,
                UInt32 flags,
                byte slot,
                byte index,
                [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 7), In]
                byte[] req_buf_ptr,
                [In]
                UInt32 req_buf_len,
                [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 9), In, Out]
                ref byte[] res_buf_ptr,
                [In]
                UInt32 res_buf_len,
                [In, Out]
                ref UInt32 res_bytes_ptr
                );

            [DllImport("s7otbxdx64.dll", EntryPoint = "s7dpt_write")]
            internal static extern uint _s7dpt_write64(
                IntPtr hS7dos,
                IntPtr hWnd,
                ref DYNMOD dynmod_ptr,
                UInt32 flags,
                byte slot,
                byte index,
                [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 7), In]
                byte[] req_buf_ptr,
                [In]
                UInt32 req_buf_len,
                [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 9), In, Out]
                ref byte[] res_buf_ptr,
                [In]
                UInt32 res_buf_len,
                [In, Out]
                ref UInt32 res_bytes_ptr
                );

            /// <summary>
            /// The 32-bit variant marshals the device string as ANSI. The request buffer length
            /// comes from parameter 8, which is zero when SetSlaveAddress passes an empty array.
            /// </summary>
            [DllImport("s7otbxdx.dll", EntryPoint = "s7dp_set_slave_address")]
            internal static extern uint _s7dp_set_slave_address32(
                IntPtr hWnd,
                IntPtr dynmod_ptr,
                [MarshalAs(UnmanagedType.LPStr)]
                string device_string_ptr,
                byte old_slave_addr,
                byte new_slave_addr,
                byte no_add_chg,
                UInt16 ident_number,
                [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 8), In]
                byte[] req_buf_ptr,
                UInt32 req_buf_len);

            /// <summary>
            /// Same call for 64-bit processes, with the device string marshalled as wide
            /// characters.
            /// </summary>
            [DllImport("s7otbxdx64.dll", EntryPoint = "s7dp_set_slave_address")]
            internal static extern uint _s7dp_set_slave_address64(
                IntPtr hWnd,
                IntPtr dynmod_ptr,
                [MarshalAs(UnmanagedType.LPWStr)]
                string device_string_ptr,
                byte old_slave_addr,
                byte new_slave_addr,
                byte no_add_chg,
                UInt16 ident_number,
                [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 8), In]
                byte[] req_buf_ptr,
                UInt32 req_buf_len);


            /// <summary>
            /// Fills res_buf_ptr, whose length is parameter 5, with the slave's diagnostic bytes
            /// and reports the byte count through res_bytes_ptr.
            /// </summary>
            [DllImport("s7otbxdx.dll", EntryPoint = "s7dp_slave_diagnose")]
            internal static extern uint _s7dp_slave_diagnose32(
                IntPtr hWnd,
                IntPtr dynmod_ptr,
                [MarshalAs(UnmanagedType.LPStr)]
                string device_string_ptr,
                byte slave_addr,
                [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 5)]
                byte[] res_buf_ptr,
                UInt32 res_buf_len,
                ref UInt32 res_bytes_ptr);


            [DllImport("s7otbxdx64.dll", EntryPoint = "s7dp_slave_diagnose")]
            internal static extern uint _s7dp_slave_diagnose64(
                IntPtr hWnd,
                IntPtr dynmod_ptr,
                [MarshalAs(UnmanagedType.LPWStr)]
                string device_string_ptr,
                byte slave_addr,
                [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 5)]
                byte[] res_buf_ptr,
                UInt32 res_buf_len,
                ref UInt32 res_bytes_ptr);

            /// <summary>
            /// Writes the station life list for the given access point into res_buf_ptr and reports
            /// the valid byte count.
            /// </summary>
            [DllImport("S7otbxdx.dll", EntryPoint = "s7net_get_life_list")]
            internal static extern uint _s7net_get_life_list32(
                IntPtr hWnd,
                IntPtr dynmod_ptr,
                [MarshalAs(UnmanagedType.LPStr)]
                string device_string_ptr,
                [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 4)]
                byte[] res_buf_ptr,
                UInt32 res_buf_len,
                ref UInt32 res_bytes_ptr);

            [DllImport("S7otbxdx64.dll", EntryPoint = "s7net_get_life_list")]
            internal static extern uint _s7net_get_life_list64(
                IntPtr hWnd,
                IntPtr dynmod_ptr,
                [MarshalAs(UnmanagedType.LPWStr)]
                string device_string_ptr,
                [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 4)]
                byte[] res_buf_ptr,
                UInt32 res_buf_len,
                ref UInt32 res_bytes_ptr);
        }
    }

    /// <summary>
    /// Base for concrete connections. Subclasses implement Connect to open a handle into
    /// m_ConnectionHandler, using the protected address, rack/slot, subnet and timeout fields. The
    /// static members work without any handle.
    /// </summary>
    public abstract class S7DosConnection {
        /// <summary>
        /// Native handle shared by ReadDataset, WriteDataSet and Disconnect; INVALID_HANDLE_VALUE
        /// means no connection is open.
        /// </summary>
        protected IntPtr m_ConnectionHandler;
        protected System.Net.IPAddress m_IpAddressOfCpu;
        protected System.Net.IPAddress m_NetMaskOfCpu;
        protected int m_SlaveProfibusAddress;
        protected byte m_CpuProfibusAddress;
        protected UInt16 m_PollTimeOut;
        protected byte m_RackSlot;
        protected string m_SubNetId;

        /// <summary>
        /// One log4net logger for the type, shared by all instances and by the static methods.
        /// </summary>
        protected static readonly ILog logger =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public abstract void Connect();

        /// <summary>
        /// True whenever the handle differs from -1; this is the only check ReadDataset and
        /// WriteDataSet make before using the handle.
        /// </summary>
        public bool Connected {
            get { return this.m_ConnectionHandler != S7DosApi.INVALID_HANDLE_VALUE; }
        }

        /// <summary>
        /// Closes through the library that matches the process bitness. The close status is not
        /// examined.
        /// </summary>
        public void Disconnect() {
            if (System.Environment.Is64BitProcess) {
                S7DosApi.Import._s7db_close64(this.m_ConnectionHandler, IntPtr.Zero, IntPtr.Zero);
            } else {
                S7DosApi.Import._s7db_close32(this.m_ConnectionHandler, IntPtr.Zero, IntPtr.Zero);
            }
            // Resetting the handle after the close makes Connected false and makes later reads and
            // writes throw NOT_CONNECTED.
            this.m_ConnectionHandler = S7DosApi.INVALID_HANDLE_VALUE;
        }

        /// <summary>
        /// Needs no open handle because it goes through the static SlaveDiagnose. It may block for
        /// several retry pauses before throwing with the last status code.
        /// </summary>
        public static UInt16 GetDpSlaveIdentNumber(int slaveAddress) {
            UInt32 hres;
            var diag = SlaveDiagnose(slaveAddress, out hres);
            if (diag == null) {
                throw new S7DosException(hres, 0, 0, 0, new Exception("s7dp_slave_diagnose"));
            }
            // Builds the ident number big-endian from diagnostic bytes 4 and 5; for example, 0x80
            // and 0x3C give 0x803C.
            return Convert.ToUInt16((diag[4] << 8 | diag[5]));
        }

        /// <summary>
        /// Returns the full 244-byte buffer on success, not trimmed to the reported length. It
        /// returns null after all attempts fail, and hres holds the last status code.
        /// </summary>
        public static byte[] SlaveDiagnose(int slaveAddress, out UInt32 hres) {
            var currentAP = S7PGPCInterface.GetCurrentAccessPoint();
            // Index 0 prefixes the current access point with a slash and appends /DPX2; index 1 is
            // the bare access point name.
            var destinations = new[] {$"/{currentAP}/DPX2", currentAP};
            var diag = new byte[244];
            UInt32 diagRetLength = 0;
            hres = UInt32.MaxValue;
            // The loop runs while the last call failed and attempts remain. Starting with hres at
            // MaxValue forces at least one call, and a success leaves through the breaks.
            for (var i = S7DosApi.RETRY_DPSLAVE_DIAGNOSE; hres != 0 && i > 0; --i) {
                // This inner loop runs once per round with j = 0, so every attempt targets
                // destinations[0].
                for (Int32 j = 0; j < 1; j++) {
                    if (System.Environment.Is64BitProcess) {
                        hres = S7DosApi.Import._s7dp_slave_diagnose64(IntPtr.Zero, IntPtr.Zero, destinations[j], (byte) slaveAddress, diag,
                            (uint) diag.Length, ref diagRetLength);
                    } else {
                        hres = S7DosApi.Import._s7dp_slave_diagnose32(IntPtr.Zero, IntPtr.Zero, destinations[j], (byte) slaveAddress, diag,
                            (uint) diag.Length, ref diagRetLength);
                    }

                    if (hres == 0) {
                        break;
                    }

                    logger.ErrorFormat("Unable to get diagnostics from {0}, error code:{1:X}", destinations[j], hres);
                }

                if (hres == 0) {
                    break;
                }
                // A failed round pauses 1.6 seconds before the next check. Four failed rounds
                // therefore block for about 6.4 seconds plus the call times.
                Thread.Sleep(1600); // wait a little before retry
            }
            // A null result is the failure signal that GetDpSlaveIdentNumber turns into an
            // exception.
            if (hres != 0) {
                return null;
            }
            return diag;
        }

        /// <summary>
        /// Static query on a caller-chosen access point with no retry. It returns only the bytes
        /// the driver reported as valid.
        /// </summary>
        public static byte[] GetProfibusLifeList(string accessPoint) {
            // A 130-byte receive buffer; any reported length above this is treated as failure
            // below.
            byte[] lifeList = new byte[130];
            UInt32 hres = 0;
            UInt32 pDiagRetLength = 0;
            if (Environment.Is64BitProcess) {
                hres = S7DosApi.Import._s7net_get_life_list64(IntPtr.Zero, IntPtr.Zero, accessPoint, lifeList, (uint) lifeList.Length,
                    ref pDiagRetLength);
            } else {
                hres = S7DosApi.Import._s7net_get_life_list32(IntPtr.Zero, IntPtr.Zero, accessPoint, lifeList, (uint) lifeList.Length,
                    ref pDiagRetLength);
            }
            // Success needs status 0 and a length from 1 to 130. A reported length of 10 yields a
            // fresh 10-byte copy, while zero, an oversized length or any error yields null.
            return (hres == 0 && (pDiagRetLength > 0) && ((int) pDiagRetLength <= lifeList.Length))
                ? lifeList.Take((int) pDiagRetLength).ToArray() : null;
        }

        /// <summary>
        /// Reads one data set through the open handle and returns it as an uppercase hex string,
        /// two characters per byte. Failures raise S7DosException carrying the status code and, for
        /// DPT errors, the three error bytes.
        /// </summary>
        public string ReadDataset(byte slotNumber, byte datasetNumber) {
            if (!this.Connected) {
                throw new S7DosException(S7DosApi.NOT_CONNECTED, 0x00, 0x00, 0x00,
                    new Exception("The driver not connected! Call the 'Connect' method"));
            }
            UInt32 hres = UInt32.MaxValue;
            // The same 240-byte buffer is passed to the driver on every attempt, and its length
            // sets the upper bound of the returned data.
            var datasetBufferLenght = 240; // max len 244 (see Step7 SDB9)
            var datasetBuffer = new byte[datasetBufferLenght];
            var retryCounter = S7DosApi.RETRY_READ_DS;
            UInt32 returnedLength = 0;
            // Up to three immediate attempts with no pause between them; the loop ends at the
            // first zero status.
            while (hres != 0 && retryCounter > 0) {
                if (Environment.Is64BitProcess) {
                    hres = S7DosApi.Import._s7dpt_read64(this.m_ConnectionHandler, IntPtr.Zero, IntPtr.Zero,
                        0, slotNumber,
                        datasetNumber, ref datasetBuffer, (uint) datasetBufferLenght, ref returnedLength);
                } else {
                    hres = S7DosApi.Import._s7dpt_read32(this.m_ConnectionHandler, IntPtr.Zero, IntPtr.Zero,
                        0, slotNumber,
                        datasetNumber, ref datasetBuffer, (uint) datasetBufferLenght, ref returnedLength);
                }

                retryCounter--;
            }

            if (hres != 0) {
                var eScheme = new S7DosApi.DPT_ERROR_SCHEME() {Error_Decode = 0x00, Error_Code_1 = 0x00, Error_Code_2 = 0x00};
                // if we get a dpt error, read the additional info about the error from s7dpt_read
                if (hres == S7DosApi.DPT_ERROR) {
                    // On DPT_ERROR the driver puts the error detail in the first three buffer
                    // bytes. For any other failure, all three bytes stay zero.
                    eScheme.Error_Decode = datasetBuffer[0];
                    eScheme.Error_Code_1 = datasetBuffer[1];
                    eScheme.Error_Code_2 = datasetBuffer[2];
                }
                throw new S7DosException(hres, eScheme.Error_Decode, eScheme.Error_Code_1, eScheme.Error_Code_2,
                    new Exception("s7dpt_read"));
            } else {
                // Only the first returnedLength bytes are converted; a zero-length read gives an
                // empty string.
                return ConvertUnmanagedByteArrayToManagedStringBytes(datasetBuffer.Take((int) returnedLength));
            }
        }

        /// <summary>
        /// Static and independent of the connection handle. It verifies the slave's ident number
        /// before the change and uses that same number to confirm the change, so the old address
        /// must answer a diagnosis first.
        /// </summary>
        public static void SetSlaveAddress(int oldSlaveAddress, int newSlaveAddress) {
            if (oldSlaveAddress == newSlaveAddress) {
                throw new S7DosException(0x00, 0x00, 0x00, 0x00,
                    new Exception("The old profibus address and the new profibus address are identical!"));
            }

            // Only the new address is range-checked (0 to 125); the old address is cast to byte
            // without a check.
            if ((newSlaveAddress < 0) || (newSlaveAddress > 125)) {
                throw new S7DosException(0x00, 0x00, 0x00, 0x00,
                    new Exception("Invalid profibus address. The valid profibus address is between 0 and 125 !"));
            }
            var currentAP = S7PGPCInterface.GetCurrentAccessPoint();
            var destinations = new[] {"DPONLINE", $"/{currentAP}/DPX2"};
            // Any failure to diagnose the old address throws here, before any set attempt is made.
            var identNumber = GetDpSlaveIdentNumber(oldSlaveAddress);
            UInt16 retries = S7DosApi.RETRY_SET_SLAVE_ADDRESS;
            UInt32 hres = UInt32.MaxValue;
            var newAddrSet = false;
            // The post-decrement test allows five rounds (5 down to 1) with no pause of its own;
            // the only delays come from the diagnose retries inside the round.
            while (retries-- > 0) {
                // One pass per round with i = 0, so each set request goes to destinations[0].
                for (Int32 i = 0; i < 1; i++) {
                    if (Environment.Is64BitProcess) {
                        hres = S7DosApi.Import._s7dp_set_slave_address64(IntPtr.Zero, IntPtr.Zero, destinations[i], (byte) oldSlaveAddress, (byte) newSlaveAddress, 0,
                            identNumber, new byte[0], 0);
                    } else {
                        hres = S7DosApi.Import._s7dp_set_slave_address32(IntPtr.Zero, IntPtr.Zero, destinations[i], (byte) oldSlaveAddress, (byte) newSlaveAddress, 0,
                            identNumber, new byte[0], 0);
                    }

                    // A non-zero status still counts as success if the slave now answers at the
                    // new address with the same ident number.
                    if (hres != 0) {
                        logger.ErrorFormat("Unable to set slave address at {0}, error code:{1:X}", destinations[i], hres);

                        try {
                            // Each check can take up to four diagnosis attempts with 1.6-second
                            // pauses. Five failing rounds can therefore block for tens of seconds.
                            if (GetDpSlaveIdentNumber(newSlaveAddress) == identNumber) {
                                newAddrSet = true;
                                break;
                            }
                        } catch (S7DosException) {
                            // if we can't read the new slave identNumber we've got a timeout exception.
                            // this might happen if the timeout is too small for the diagnostic task
                            // catch the exception and let the hres the same as we've got earlier
                        }
                    } else {
                        newAddrSet = true;
                        break;
                    }
                }
                if (newAddrSet) {
                    break;
                }
            }
            // The exception carries the status of the last set call, which the catch block above
            // leaves unchanged.
            if (!newAddrSet) {
                throw new S7DosException(hres, 0x00, 0x00, 0x00, new Exception("s7dp_set_slave_address"));
            }
        }

        /// <summary>
        /// Sends the data set once, without retries, through the open handle. The data must be a
        /// hex string, two digits per byte.
        /// </summary>
        public void WriteDataSet(byte slotNumber, byte datasetNumber, string data) {
            if (!this.Connected) {
                throw new S7DosException(S7DosApi.NOT_CONNECTED, 0, 0, 0,
                    new Exception("The driver not connected! Call the 'Connect' method"));
            }
            var requestDataLength = 0;
            // Parses the hex text; a null string or a non-hex digit throws before any native call
            // is made.
            var requestData = ConvertManagedStringBytesToUnmanagedByteArray(data, out requestDataLength);
            // Three bytes are enough for the DPT error scheme that the driver returns on failure.
            var errorBuffer = new byte[3];
            UInt32 returnedLength = 0;
            var ptrModule = new S7DosApi.DYNMOD {dynmod_flag = 1, wCnfID = 0, uMsg = 0, wUserID = IntPtr.Zero, timeout = 72};
            UInt32 hres;
            if (Environment.Is64BitProcess) {
                hres = S7DosApi.Import._s7dpt_write64(this.m_ConnectionHandler, IntPtr.Zero, ref ptrModule,
                    0,
                    slotNumber,
                    datasetNumber, requestData, (uint) requestDataLength, ref errorBuffer, (uint) errorBuffer.Length,
                    ref returnedLength);
            } else {
                hres = S7DosApi.Import._s7dpt_write32(this.m_ConnectionHandler, IntPtr.Zero, ref ptrModule,
                    0,
                    slotNumber,
                    datasetNumber, requestData, (uint) requestDataLength, ref errorBuffer, (uint) errorBuffer.Length,
                    ref returnedLength);
            }

            // Error handling mirrors ReadDataset: the three error bytes are taken only for
            // DPT_ERROR, and any other failure reports zeros.
            if (hres != 0) {
                S7DosApi.DPT_ERROR_SCHEME eScheme = new S7DosApi.DPT_ERROR_SCHEME();
                if (hres == S7DosApi.DPT_ERROR) {
                    eScheme.Error_Decode = errorBuffer[0];
                    eScheme.Error_Code_1 = errorBuffer[1];
                    eScheme.Error_Code_2 = errorBuffer[2];
                }
                throw new S7DosException(hres, eScheme.Error_Decode, eScheme.Error_Code_1, eScheme.Error_Code_2, new Exception("s7dpt_write"));
            }
        }

        /// <summary>
        /// Formats each byte as two uppercase hex digits with the invariant culture; for example,
        /// bytes 0x0A and 0xFF become "0AFF".
        /// </summary>
        private string ConvertUnmanagedByteArrayToManagedStringBytes(IEnumerable<byte> byteBuffer) {
            var tStr = new StringBuilder();
            foreach (var t in byteBuffer) {
                // The fixed X2 width keeps every byte two characters long, so the string always
                // has an even length, which the reverse converter relies on.
                var str = t.ToString("X2", CultureInfo.InvariantCulture);
                tStr.Append(str);
            }
            return tStr.ToString();
        }

        /// <summary>
        /// Inverse of the formatter above. It turns hex text into bytes, reading two characters at
        /// a time, and returns the byte count through bufferLength.
        /// </summary>
        private byte[] ConvertManagedStringBytesToUnmanagedByteArray(string byteString, out int bufferLength) {
            var padString = byteString;
            //if not even chars, pad the str with 0
            if (byteString.Length % 2 != 0) {
                // An odd-length string gains a trailing '0', so "ABC" becomes "ABC0" and parses as
                // 0xAB, 0xC0.
                padString = byteString.PadRight(byteString.Length + 1, '0');
            }
            var length = padString.Length / 2;
            var retBytes = new byte[length];

            for (var i = 0; i < length; i++) {
                // HexNumber accepts upper- or lowercase digits; any other character makes
                // byte.Parse throw a FormatException.
                retBytes[i] = byte.Parse(padString.Substring(i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }
            bufferLength = length;
            return retBytes;
        }
    }
}
