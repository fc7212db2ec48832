/*
 * Drop-down list property type that adds nothing to DropDownList beyond its own data contract
 * name.
 */
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Drawing.Design;

namespace Siemens.Automation.PMC.Base.Properties
{
    [DataContract(Name = "InputPulseUnit")]
    public class InputPulseUnit : DropDownList
    {
        #region Construction
        /// <summary>
        /// Standard constructor.
        /// </summary>
        public InputPulseUnit()
        {
        }
        #endregion
    }
}
