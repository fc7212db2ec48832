namespace Siemens.Automation.PMC.Protocols
{
    using Siemens.Automation.PMC.Business.Properties;

    /// <summary>
    /// Helper methods for IAddress
    /// </summary>
    public static class IAddressExtensions
    {
        /// <summary>
        /// Determines whether [is equal] [the specified RHS].
        /// </summary>
        /// <param name="lhs">The LHS.</param>
        /// <param name="rhs">The RHS.</param>
        /// <returns>
        ///   <c>true</c> if [is equal] [the specified RHS]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsEqual(this IAddress lhs, IAddress rhs)
        {
            // Compares by field values and not by reference. The HTTP fields and the supported
            // functions are not compared, so two addresses that differ only in those count as
            // equal.
            return lhs.ModbusAddress == rhs.ModbusAddress
                && lhs.PreSelectorAddress == rhs.PreSelectorAddress
                && lhs.PreSelectorId == rhs.PreSelectorId
                && lhs.RegisterAddress == rhs.RegisterAddress
                && lhs.Count == rhs.Count
                && lhs.DataSet == rhs.DataSet
                && lhs.Offset == rhs.Offset
                && lhs.SourceId == rhs.SourceId;
        }


        public static string ToLogString(this IAddress address)
        {
            // When the address is not a device property, the log shows "?" as its name.
            var register = "?";
            if (address is IDeviceProperty property)
            {
                register = property.Name;
            }

            return $"Name {register}, ModbusAddress {address.ModbusAddress}, PreSelectorAddress {address.PreSelectorAddress}, PreSelectorId {address.PreSelectorId}, RegisterAddress {address.RegisterAddress}, Count {address.Count}, DataSet {address.DataSet}, Offset {address.Offset}, ByteCount {address.ByteCount}";
        }
    }
}
