/*
 * An assembly-internal command executor that can also repeat a step through RepeatStep.
 */
namespace Siemens.Automation.PMC.Protocols
{
  internal interface IRepeatableCommandExecutor : ICommandExecutor
  {
    bool RepeatStep();
  }
}
