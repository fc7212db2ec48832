/*
 * Two alignments; Center is the default value.
 */
namespace Siemens.Automation.PMC.Business.Properties
{
    public enum AlignmentType
    {
        Center,
        Left
    }
}
