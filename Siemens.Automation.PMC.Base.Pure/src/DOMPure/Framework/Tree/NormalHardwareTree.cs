/*
 * Serializes as the contract name NormalHardwareTree and adds nothing beyond the HardwareTree
 * constructor.
 */
namespace Siemens.Automation.PMC.Base.DOMPure.Framework.Tree
{
    [System.Runtime.Serialization.DataContract(Name="NormalHardwareTree")]
    public class NormalHardwareTree : HardwareTree
    {
        public NormalHardwareTree(ConfigurableElement rootData) : base(rootData)
        {
        }
    }
}
