/*
 * Declares ProjectCloseHandler, the void delegate type used for ProjectClosed subscriptions.
 */
namespace Siemens.Automation.PMC.Client.Base
{
    using System;

    public delegate void ProjectCloseHandler(object sender, EventArgs e);
}
