namespace Siemens.Automation.PMC.Business
{
    internal static class HostAddressExtensions
    {
        /// <summary>
        /// Two nulls are equal; otherwise the storage string forms are compared.
        /// </summary>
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
