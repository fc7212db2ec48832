/*
 * Exposes a password and whether display access and Modbus access are protected.
 */
namespace Siemens.Automation.PMC.Business.PasswordHandling
{
    internal interface IIExtendedPasswordProtection
    {
        bool DisplayProtected { get; }

        bool ModbusProtected { get; }

        string Password { get; }
    }
}
