/*
 * Answers whether a named tag evaluates to true.
 */
namespace Siemens.Automation.PMC.Business.Properties.TagExpressions
{
    public interface ITagEvaluator
    {
        bool GetValue(string tag);
    }
}
