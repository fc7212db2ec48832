/*
 * Parses fields out of an MLFB string into ints and maps ints back to chars or strings.
 * GetMeasuringFuncFromMlfb also needs the etu value, and GetPolesFromValues combines poles, pole
 * order and draw-out.
 */
namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL10
{
    public interface ISentron3WL10MLFBProvider
    {
        string GetMlfbBase();
        int GetInFromMlfb(string mlfb);
        string GetInFromValue(int value);
        int GetEtuTypeFromMlfb(string mlfb);
        char GetEtuTypeFromValue(int value);
        char GetMeasuringFuncFromMlfb(string mlfb, int etu);
        int GetDrawOutFromMlfb(string mlfb);
        int GetPolesFromMlfb(string mlfb);
        char GetPolesFromValues(int poles, int polesOrder, int drawOut);
        int GetAicFromMlfb(string mlfb);
        char GetAicFromValue(int value);
        int GetPolesOrderFromMlfb(string mlfb);
    }
}
