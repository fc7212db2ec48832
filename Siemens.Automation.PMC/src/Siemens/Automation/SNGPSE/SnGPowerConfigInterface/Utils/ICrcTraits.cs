namespace Siemens.Automation.SNGPSE.SnGPowerConfigInterface.Utils
{
    /// <summary>
    /// Crc traits: register width, polynom and seed of one CRC
    /// </summary>
    /// <typeparam name="T">unsigned integer type</typeparam>
    interface ICrcTraits<T>
    {
        T Poly { get; }

        T Seed { get; }

        bool OverflowOccures(T register);

        T ShiftRegister(T register);

        T ApplyPoly(T register);
    }
}
