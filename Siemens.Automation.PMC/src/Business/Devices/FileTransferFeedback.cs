namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// Status a device returns for each written file block (the codes the licence transfer of the
    /// 3WA reads as well).
    /// </summary>
    public enum FileTransferFeedback : ushort
    {
        NoError = 0,
        FileTransferError_Sequence = 1,
        FileTransferError_Timeout = 2,
        FileTransferError_Lock = 3,
        FileTransferError_Protect = 4,
        FileTransferError_UnknownFileType = 5,
        FileTransferError_ProhibitedTransfer = 6,
        FileTransferError_Target = 7,
        FileTransferError_Processing = 8
    }
}
