using System;

using Siemens.Automation.PMC.Base.Datatypes.Enums.LicenseSystem;

namespace Siemens.Automation.PMC.Base.Datatypes.RuntimeData
{
    /// <summary>
    /// Represents license information.
    /// </summary>
    [Serializable]
    public class LicenseInfo
    {
        /// <summary>
        /// Gets how many licenses are available.
        /// </summary>
        public readonly int GrantedLicensePoints;

        /// <summary>
        /// Gets how many points are consumed.
        /// </summary>
        public readonly int ConsumedLicensePoints;

        /// <summary>
        /// Gets how many client licenses are available.
        /// </summary>
        public readonly int GrantedClients;

        /// <summary>
        /// Gets how many clients are connected.
        /// </summary>
        public readonly int ConnectedClients;

        /// <summary>
        /// Gets which PMC addOn licenses are missing.
        /// </summary>
        public readonly LicenseAddOnEnum[] MissingAddOnLicenses;

        /// <summary>
        /// Gets which clients licenses are available.
        /// </summary>
        public readonly LicenseClientsEnum LicenseClients;

        /// <summary>
        /// Gets which PMC product license is available.
        /// </summary>
        public readonly LicenseProductEnum LicenseProduct;

        /// <summary>
        /// This field has no setter and is written only by the constructor.
        /// </summary>
        private LicenseAddOnEnum[] licenseAddOn;

        /// <summary>
        /// Gets which PMC addOn licenses are available.
        /// </summary>
        public LicenseAddOnEnum[] LicenseAddOn
        {
            get
            {
                return licenseAddOn;
            }
        }

        /// <summary>
        /// Initializes a new instance of the LicenseInfo class based on a newGrantedLicensePoints, a newConsumedLicensePoints
        /// a newConnectedClients, an array of LicenseAddOnEnums
        /// </summary>
        /// <param name="newGrantedLicensePoints">Holds how many licenses are available.</param>
        /// <param name="newConsumedLicensePoints">Holds how many points are consumed.</param>
        /// <param name="newGrantedClients">Holds how many client licenses are available.</param>
        /// <param name="newConnectedClients">Holds how many clients are connected.</param>
        /// <param name="newMissingAddOnLicenses">Holds which PMC addOn licenses are missing.</param>
        /// <param name="newLicenseProduct">Holds which PMC product license is available.</param>
        /// <param name="newLicenseClients">Holds which clients licenses are available.</param>
        /// <param name="newLicenseAddons">Holds which addOn licenses are available.</param>
        public LicenseInfo(int newGrantedLicensePoints, int newConsumedLicensePoints, int newGrantedClients, int newConnectedClients, LicenseAddOnEnum[] newMissingAddOnLicenses, LicenseProductEnum newLicenseProduct,
                           LicenseClientsEnum newLicenseClients,  LicenseAddOnEnum[] newLicenseAddons)
        {
            GrantedLicensePoints = newGrantedLicensePoints;
            ConsumedLicensePoints = newConsumedLicensePoints;
            GrantedClients = newGrantedClients;
            ConnectedClients = newConnectedClients;
            LicenseProduct = newLicenseProduct;
            LicenseClients = newLicenseClients;
            
            // If the input is null, MissingAddOnLicenses stays null rather than empty, so readers
            // must check for null. An empty input gives an empty array.
            if (newMissingAddOnLicenses != null)
            {
                // Each element is copied into a new array, so later writes to the caller's array
                // do not reach this instance.
                MissingAddOnLicenses = new LicenseAddOnEnum[newMissingAddOnLicenses.Length];

                for (int i = 0; i < MissingAddOnLicenses.Length; i++)
                {
                    MissingAddOnLicenses[i] = newMissingAddOnLicenses[i];
                }
            }

            // The same rule as for missing add-ons applies here: a null input leaves licenseAddOn
            // and the LicenseAddOn property null, and an empty input gives an empty array.
            if (newLicenseAddons != null)
            {
                // This is a new array filled element by element, so the caller can reuse or change
                // its own array afterwards.
                licenseAddOn = new LicenseAddOnEnum[newLicenseAddons.Length];

                for (int i = 0; i < licenseAddOn.Length; i++)
                {
                    licenseAddOn[i] = newLicenseAddons[i];
                }
            }
        }
 
        /// <summary>
        /// Gets a string representation of this instance.
        /// </summary>
        /// <returns>A String that represents this instance.</returns>
        public override System.String ToString()
        {
            // Only the two point counts are printed. Client counts, product, client license and
            // both add-on arrays are left out.
            return "GrantedLicensePoints=" + GrantedLicensePoints + ", ConsumedLicensePoints=" + ConsumedLicensePoints;
        }
    }
}
