namespace Siemens.Automation.PMC.Controls.Cockpits.Security
{
    internal enum RequestType
    {
        Lock = 0,   // change to Net
        Unlock,     // change to Run
    }
}
