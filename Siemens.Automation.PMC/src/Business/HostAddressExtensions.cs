namespace Siemens.Automation.PMC.Business
{
    internal static class HostAddressExtensions
    {
        /// <summary>
        /// Two nulls are equal; otherwise the storage string forms are compared.
        /// </summary>
        /// <summary>
        /// Two nulls are equal; otherwise the addresses are compared.
        /// </summary>
        internal static bool IsEqualTo(this System.Net.IPAddress lhs, System.Net.IPAddress rhs)
        {
            return lhs == null ? rhs == null : lhs.Equals(rhs);
        }

        internal static bool IsEqualTo(this HostAddress lhs, HostAddress rhs)
        {
            if (lhs == null)
            {
                return rhs == null;
            }

            if (rhs == null)
            {
                return false;
            }

            return lhs.ToStorageString() == rhs.ToStorageString();
        }
    }
}
