/*
 * Client-side executor handed out by CommunicationMasterStep7PcfgClient.GetExecutor. It passes
 * step, repeat, step count and result calls straight back to that master, which talks to the
 * helper process. Addresses coming back as AddressCom32 are turned into IAddress objects with
 * transport values, so callers get the values read for each address.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Protocols.Com32
{
    internal class CommandExecutorPcfgClient : ICommandExecutorWithReturnValues, ICommandExecutor, IRepeatableCommandExecutor
    {
        private readonly CommunicationMasterStep7PcfgClient m_Step7CommandExecutorCom32;

        int ICommandExecutor.NumberOfSteps
        {
            get
            {
                return m_Step7CommandExecutorCom32.ExecutorNumberOfSteps;
            }
        }

        /// <summary>
        /// The master returns a non-nullable state here, so this Result is never null even though
        /// the interface allows it.
        /// </summary>
        CallStateEnum? ICommandExecutor.Result
        {
            get
            {
                return m_Step7CommandExecutorCom32.ExecutorCallStateEnumResult;
            }
        }

        public CommandExecutorPcfgClient(CommunicationMasterStep7PcfgClient step7CommandExecutorCom32)
        {
            this.m_Step7CommandExecutorCom32 = step7CommandExecutorCom32;
        }

        bool ICommandExecutor.Step()
        {
            return m_Step7CommandExecutorCom32.ExecutorStep();
        }

        public bool RepeatStep()
        {
            return m_Step7CommandExecutorCom32.ExecutorRepeatStep();
        }


        List<Tuple<IAddress, ushort[]>> ICommandExecutorWithReturnValues.GetReturnValues()
        {
            // Each AddressCom32 is rebuilt as an address with its transport value, which lets
            // callers match it against their own property objects.
            return m_Step7CommandExecutorCom32.ExecutorGetReturnValues().
                Select(x => Tuple.Create((IAddress)x.Item1.ToAddressWithTransportValue(), x.Item2)).ToList();
        }
    }
}
