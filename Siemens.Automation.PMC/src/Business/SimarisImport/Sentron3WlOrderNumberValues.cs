/*
 * Order number that also carries settable integer FrameSize, Poles and Aic values.
 */
namespace Siemens.Automation.PMC.Business.SimarisImport
{
    // ReSharper disable once InconsistentNaming
    internal class Sentron3WLOrderNumberValues : OrderNumber
    {
        public int FrameSize { get; set; }
        public int Poles { get; set; }
        public int Aic { get; set; }
    }
}
