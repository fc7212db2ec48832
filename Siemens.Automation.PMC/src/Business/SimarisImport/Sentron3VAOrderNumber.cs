/*
 * IsRcd is true when Mlfb has '9' at index 3 and 'R' at index 8.
 */
namespace Siemens.Automation.PMC.Business.SimarisImport
{
    internal class Sentron3VAOrderNumber : OrderNumber
    {
        #region Public Properties
        public bool IsRcd
        {
            get { return (Mlfb[3] == '9') && (Mlfb[8] == 'R');}
        }
        #endregion
    }
}
