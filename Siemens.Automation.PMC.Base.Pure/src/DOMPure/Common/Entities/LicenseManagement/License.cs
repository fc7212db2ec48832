/*
 * Holds a pair of granted counts, clients and license points, which are fixed at construction,
 * read back through getters and listed together by ToString.
 */
namespace Siemens.Automation.PMC.Base.DOMPure.Common.Entities.LicenseManagement
{
    public class License
    {
        private int grantedClients;
        private int grantedLicensePoints;

        /// <summary>
        /// This constructor is private, so outside code must supply both counts. Nothing here
        /// checks them for zero or negative values.
        /// </summary>
        private License()
        {
        }

        public License(int grantedClients, int grantedLicensePoints)
        {
            this.grantedClients = grantedClients;
            this.grantedLicensePoints = grantedLicensePoints;
        }
        
        public int GrantedClients
        {
            get
            {
                return grantedClients;
            }
        }

        public int GrantedLicensePoints
        {
            get
            {
                return grantedLicensePoints;
            }
         }

        public override string ToString()
        {
            return "granted clients=" + grantedClients + ", granted license points=" + grantedLicensePoints;
        }
    }
}
