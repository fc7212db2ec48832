/*
 * Declares ProjectCreatedHandler, a void delegate taking a sender and plain EventArgs.
 */
namespace Siemens.Automation.PMC.Client.Base
{
    using System;

    public delegate void ProjectCreatedHandler(object sender, EventArgs e);
}
