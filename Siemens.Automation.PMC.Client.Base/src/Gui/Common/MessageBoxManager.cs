namespace Siemens.Automation.PMC.Client.Base.Gui.Common
{
    /// <summary>
    /// Registered while the main form is open so message boxes could show replaced button texts;
    /// nothing in the program sets other texts, so the boxes keep their standard buttons.
    /// </summary>
    public static class MessageBoxManager
    {
        private static bool registered;

        public static void Register()
        {
            registered = true;
        }

        public static void Unregister()
        {
            registered = false;
        }
    }
}
