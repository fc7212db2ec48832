/*
 * Internal hook that is called with a ProjectBase when loading.
 */
using Siemens.Automation.PMC.Base.DOM.Common.Entities;

namespace Siemens.Automation.PMC.Base.DOM.Framework
{
    internal interface ILifecycle
    {
        void OnLoad(ProjectBase prj);
    }
}
