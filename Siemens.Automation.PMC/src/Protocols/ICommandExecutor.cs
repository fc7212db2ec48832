/*
 * A command run step by step through Step, with a step count and a nullable CallStateEnum result.
 */
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Protocols
{
  public interface ICommandExecutor
  {
    int NumberOfSteps { get; }
    CallStateEnum? Result { get; }
    bool Step();
  }
}
