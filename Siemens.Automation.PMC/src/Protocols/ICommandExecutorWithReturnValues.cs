/*
 * Adds return values to a command executor as pairs of an address and a ushort array.
 */
using System;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Protocols
{
  public interface ICommandExecutorWithReturnValues : ICommandExecutor
  {
    List<Tuple<IAddress, ushort[]>> GetReturnValues();
  }
}
