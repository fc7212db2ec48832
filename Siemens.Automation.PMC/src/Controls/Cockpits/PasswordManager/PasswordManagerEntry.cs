/*
 * Wraps a password safe entry for one grid row and links it to the project items whose trimmed
 * order and serial numbers match the entry's key. The identifier and name properties read from the
 * selected item, which starts as the first match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.PasswordHandling;

namespace Siemens.Automation.PMC.Controls.Cockpits.PasswordManager
{
    /// <summary>
    /// Class used to hold information about the password manager entry
    /// used within the gridview
    /// </summary>
    public class PasswordManagerEntry
    {
        public List<IProjectItemHandle> Handles { get; set; }

        public IProjectItemHandle SelectedHandle { get; set; }

        public string PlantIdentifier
        {
            get
            {
                if (SelectedHandle == null)
                {
                    return "";
                }

                return SelectedHandle.Communication.PlantIdentifier;
            }
        }

        public string LocationIdentifier
        {
            get
            {
                if (SelectedHandle == null)
                {
                    return "";
                }

                return SelectedHandle.Communication.LocationIdentifier;
            }
        }

        public string Name
        {
            get
            {
                if (SelectedHandle == null)
                {
                    return "";
                }

                return SelectedHandle.Name;
            }

            // Assigned values are discarded, so Name only reflects SelectedHandle.
            set
            {
            }
        }

        public TypeId TypeId
        {
            get
            {
                // Derived from the safe entry's key rather than the handle, so it works even
                // without a matching item.
                return TypeId.FromMlfb(Data.Key.Mlfb);
            }
        }

        public PasswordSafeEntry Data { get; private set; }

        public PasswordManagerEntry(PasswordSafeEntry data, Index index)
        {
            Data = data;
            // Items with a null order or serial number are skipped; only item values are trimmed,
            // not the key.
            Handles = index.Items.Where(x => x.Communication.OrderNumber != null && x.Communication.OrderNumber.Trim() == data.Key.Mlfb && x.Communication.SerialNumber != null && x.Communication.SerialNumber.Trim() == data.Key.Serial).ToList();
            // With no match, SelectedHandle is null and the text properties return empty strings.
            SelectedHandle = Handles != null && Handles.Any() ? Handles.First() : null;
        }
    }
}
