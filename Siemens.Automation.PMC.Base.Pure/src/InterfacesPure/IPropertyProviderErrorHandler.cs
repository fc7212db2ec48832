/*
 * Receives error notifications, with or without a message; the SetParameter overloads of
 * IPropertyProvider accept one.
 */
namespace Siemens.Automation.PMC.Base.InterfacesPure
{
    public interface IPropertyProviderErrorHandler
    {
        void Notify();
        void Notify(string message);
    }
}
