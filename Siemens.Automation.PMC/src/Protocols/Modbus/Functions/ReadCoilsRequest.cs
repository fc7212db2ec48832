using System;

namespace Siemens.Automation.PMC.Protocols.Modbus.Functions
{
    /// <summary>
    /// A read coils request.
    /// </summary>
	class ReadCoilsRequest : ReadDiscreteInputsRequest
	{
        private const byte functionCode = 0x01;
        private const byte exceptionCode = 0x81;
        /// <summary>
        /// 2000 coils pack into 250 bytes of the reply, 8 coils per byte.
        /// </summary>
        private const int maxNumberOfRegisters = 2000;

		#region C'tor
		/// <summary>
		/// Generates a request to read from a range of coils.
		/// </summary>
		/// <param name="slaveId">The slave ID (1..255)</param>
		/// <param name="responseTimeout">The expected response timeout in milliseconds. Must be greater or equal to zero.</param>
        /// <param name="startAddress">The start range address to read from.</param>
        /// <param name="numberOfCoils">The number of coils to read. Less or equal than 2000 (MaxNumberOfRegisters).</param>
        public ReadCoilsRequest(byte slaveId, int responseTimeout, ushort startAddress, ushort numberOfCoils)
            : base(slaveId, responseTimeout, numberOfCoils)
		{
            // This check runs after the base constructor has already received the count.
            if (numberOfCoils > maxNumberOfRegisters)
            {
                throw new ArgumentOutOfRangeException("numberOfCoils", "The maximum number of coils to be read was exceeded.");
            }

            PduFrame = new byte[5];

			// Function code
			PduFrame[0] = 0x01;

            // Loads the start address and transforms it to a valid number that can be sent to the device
			PduFrame[1] = (byte)(startAddress / 256);
			PduFrame[2] = (byte)(startAddress % 256);

			// Number of registers
            PduFrame[3] = (byte)(numberOfCoils / 256);
            PduFrame[4] = (byte)(numberOfCoils % 256);
		}

		#endregion

        protected override ResponseCaseEnum ConvertFunctionCodeByte(byte pduFunctionCodeByte)
        {
            // Tells the base parser whether the first reply byte is a normal answer (0x01), a
            // device exception (0x81) or corrupt data.
            switch (pduFunctionCodeByte)
            {
                case functionCode:
                    return ResponseCaseEnum.RegularCase;
                case exceptionCode:
                    return ResponseCaseEnum.ExceptionCase;
                default:
                    return ResponseCaseEnum.ErrorCase;
            }
        }
    }
}
