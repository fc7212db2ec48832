/*
 * Small option enums for controls. Each starts at 0 with its first member, so a default field
 * takes that member, for example Auto or Standard.
 */
namespace Siemens.Automation.PMC.Controls
{
    public enum OperativeModeChangeDialogMode
    {
        OperationModeChange = 0,
        LockKeyboard,
        KeystrokeSimulation
    }

    public enum ProgressBarUpdateMode
    {
        Auto = 0,
        Manual
    }

    public enum SiemensButtonType
    {
        Standard = 0,
        Image
    }

    public enum SysCommand
    {
        Cut = 0,
        Copy,
        Paste
    }

    /// <summary>
    /// None is 0 and is therefore the default tooltip location.
    /// </summary>
    public enum ToolTipLocationEnum
    {
        None = 0,
        Control,
        MousePointer,
        FixPosition
    }
}
