using System.Drawing.Design;

using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.InterfacesPure;

namespace Siemens.Automation.PMC.Driver.PAC4200.Configuration // namespace unchanged for reasons of compatibility
{
    // Order id string is supposed to consist of the library order number (or  second order number of individual instrument) extended by
    // "-" and the device defined 5 character long sequence identifying unambiguously the module type (3 chars) and unique version (2 chars).     
    // Here no '-' and no 5 char module / version identifier at index 12 - 16
    internal struct PAC4200OrderID
    {
        /// <summary>
        /// The trailing two blanks are part of the value, so trimming it would break any exact
        /// comparison against the order id from the device description.
        /// </summary>
        public static readonly string OrderID = "7KM4212-0BA00-3AA0  "; // the two blanks at de end belong to order id in EDS file
    }
}
