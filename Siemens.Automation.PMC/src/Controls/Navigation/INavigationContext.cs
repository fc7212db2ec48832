/*
 * Exchanges navigation state with a NavigationContext through GetContext and SetContext.
 */
using Siemens.Automation.PMC.Business;

namespace Siemens.Automation.PMC.Controls.Navigation
{
    public interface INavigationContext
    {
        void GetContext(NavigationContext context);
        void SetContext(NavigationContext context);
    }
}
