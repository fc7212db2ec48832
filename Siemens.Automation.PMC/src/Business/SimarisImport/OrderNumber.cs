/*
 * Holds an imported order number with its type fields and formats it for display.
 */
namespace Siemens.Automation.PMC.Business.SimarisImport
{
    internal class OrderNumber : IOrderNumber
    {
        public TypeId TypeId { get; set; }
        public string EtuType { get; set; }
        public string Mlfb { get; set; }

        public string MlfbDisplayString()
        {
            if (Mlfb == null || Mlfb.Length != 16)
            {
                return Mlfb;
            }

            // A 16-character value is split 7-5-4 with dashes, so ABCDEFGHIJKLMNOP becomes
            // ABCDEFG-HIJKL-MNOP; null or any other length is returned unchanged.
            return Mlfb.Substring(0, 7) + "-" + Mlfb.Substring(7, 5) + "-" + Mlfb.Substring(12, 4);
        }

        public OrderNumber()
        {
        }
    }
}
