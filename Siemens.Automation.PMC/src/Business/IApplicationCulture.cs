/*
 * Sets the application language; isInitializing tells whether the call happens during
 * initialisation.
 */
namespace Siemens.Automation.PMC.Business
{
    public interface IApplicationCulture
    {
        void SetCulture(Language language, bool isInitializing);
    }
}
