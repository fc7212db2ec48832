/*
 * Declares ProjectSaveHandler, a void delegate taking a sender and plain EventArgs.
 */
namespace Siemens.Automation.PMC.Client.Base
{
    using System;

    public delegate void ProjectSaveHandler(object sender, EventArgs e);
}
