namespace Siemens.Automation.PMC.Business.Devices.PAC5100.Modbus
{
    /// <summary>
    /// Specifies the set of commands to be used for HWT communication with the <see cref="PAC5100Device"/>.
    /// </summary>
    public static class PAC5100MessageIds
    {
        /// <summary>
        /// Command for entering HWT mode.
        /// </summary>
        public const ushort MESSAGEID_ENTERHWT = 0x0101; /* 257D */
        /// <summary>
        /// Command for getting backed up parameters from the <see cref="PAC5100Device"/>.
        /// </summary>
        public const ushort MESSAGEID_GETPARAM = 0x0601; /* 1537D */
        /// <summary>
        /// Command for getting valid HWT mode entry data from the <see cref="PAC5100Device"/>.
        /// </summary>
        public const ushort MESSAGEID_GETMACCADDR = 0x0202; /* 514D */
        /// <summary>
        /// Command for exiting HWT mode.
        /// </summary>
        public const ushort MESSAGEID_EXITHWT = 0x0102; /* 258D */
        /// <summary>
        /// Command for starting backup parameter update procedure with the <see cref="PAC5100Device"/>.
        /// </summary>
        public const ushort MESSAGEID_STARTPARAM = 0x8601; /* 34305D */
        /// <summary>
        /// Command for setting backup parameters to the <see cref="PAC5100Device"/>.
        /// </summary>
        public const ushort MESSAGEID_SETPARAM = 0x8602; /* 34306D */
        /// <summary>
        /// Command for finishing backup parameter update procedure with the <see cref="PAC5100Device"/>.
        /// </summary>
        public const ushort MESSAGEID_FINISHPARAM = 0x8603;/* 34307D */
    }
}
