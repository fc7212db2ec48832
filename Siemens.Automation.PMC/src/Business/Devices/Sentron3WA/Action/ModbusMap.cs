namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action
{
    /// <summary>
    /// Register addresses are ushort, so every value must stay at or below 65535.
    /// </summary>
    internal static class ModbusMap
    {
        /// <summary>
        /// Firmware Updates - Gateway Status
        /// </summary>
        public const ushort FIRMWARE_UPDATE_GATEWAY_STATUS = 62523;

        /// <summary>
        /// Firmware Updates - ETU Upload Targets - Upload Target Status
        /// </summary>
        public const ushort FIRMWARE_UPDATE_ETU_UPLOAD_TARGET_STATUS = 25065;

        /// <summary>
        /// Firmware Updates - BSS Upload Targets - Upload Target Status
        /// </summary>
        public const ushort FIRMWARE_UPDATE_BSS_UPLOAD_TARGET_STATUS = 52029;

        /// <summary>
        /// Firmware Updates - IO Module Upload Targe 0 - Upload Target Status
        /// </summary>
        public const ushort FIRMWARE_UPDATE_IOM_UPLOAD_TARGET_STATUS0 = 32531;

        /// <summary>
        /// Firmware Updates - IO Module Upload Targe 1 - Upload Target Status1
        /// </summary>
        public const ushort FIRMWARE_UPDATE_IOM_UPLOAD_TARGET_STATUS1 = 33031;

        /// <summary>
        /// Firmware Updates - IO Module Upload Targe 2 - Upload Target Status
        /// </summary>
        public const ushort FIRMWARE_UPDATE_IOM_UPLOAD_TARGET_STATUS2 = 33531;

        /// <summary>
        /// Firmware Updates - IO Module Upload Targe 3 - Upload Target Status
        /// </summary>
        public const ushort FIRMWARE_UPDATE_IOM_UPLOAD_TARGET_STATUS3 = 34031;

        /// <summary>
        /// Firmware Updates - IO Module Upload Targe 4 - Upload Target Status
        /// </summary>
        public const ushort FIRMWARE_UPDATE_IOM_UPLOAD_TARGET_STATUS4 = 34531;

        /// <summary>
        /// Firmware Updates - BLUE MODULE Upload Targets - Upload Target Status
        /// </summary>
        public const ushort FIRMWARE_UPDATE_BLUE_UPLOAD_TARGET_STATUS = 53064;

        /// <summary>
        /// Firmware Updates - COM Module Com15@A, Com16@A, or Td400@A Upload Targets - Upload Target Status
        /// </summary>
        public const ushort FIRMWARE_UPDATE_COM_UPLOAD_TARGET_STATUSA = 40031;

        /// <summary>
        /// Firmware Updates - COM Module Com15@B, Com16@B, or Td400@B Upload Targets - Upload Target Status
        /// </summary>
        public const ushort FIRMWARE_UPDATE_COM_UPLOAD_TARGET_STATUSB = 41030;

        /// <summary>
        /// Communication Data Exchange - Binary File Write Area - Starting Register Address
        /// </summary>
        public const ushort BINARY_FILE_WRITE_AREA_STARTING_WRITE_ADR = 61139;

        /// <summary>
        /// Firmware Upload BSS - Upload Targets Install/Finalize - Start Address
        /// </summary>
        public const ushort BINARY_FILE_WRITE_AREA_STARTING_READ_ADR = 61381;

        /// <summary>
        /// Communication Data Exchange - Secure File Write Area - Starting Write Address
        /// </summary>
        public const ushort SECURE_FILE_WRITE_AREA_STARTING_WRITE_ADR = 61323;

        /// <summary>
        /// Firmware Upload BSS - Upload Targets Install/Finalize - Start Address
        /// </summary>
        public const ushort SECURE_FILE_WRITE_AREA_STARTING_READ_ADR = 61565;

        /// <summary>
        /// Communication Data Exchange - Active Communication Write Area - Quantity
        /// </summary>
        public const ushort SECURE_FILE_WRITE_AREA_QUANTITY_TO_WRITE = 121;

        /// <summary>
        /// Communication Data Exchange - Active Communication Read Area - Quantity
        /// </summary>
        public const ushort SECURE_FILE_WRITE_AREA_QUANTITY_TO_READ = 2;
    }
}
