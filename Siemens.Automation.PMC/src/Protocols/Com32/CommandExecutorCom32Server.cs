/*
 * Adapts an ICommandExecutor for the Com32 server side so that its state and results can be sent
 * back over the pipe. Each member forwards to the wrapped executor and converts what comes back. A
 * missing result is reported as Finished. A non-repeatable executor refuses repeats. Returned
 * addresses are wrapped as AddressCom32, and any transport value they carry is kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Profibus;


namespace Siemens.Automation.PMC.Protocols.Com32
{
    public class CommandExecutorCom32Server
    {
        private readonly ICommandExecutor m_CommandExecutor;

        public int NumberOfSteps
        {
            get { return m_CommandExecutor.NumberOfSteps; }
        }

        public CallStateEnum CallStateEnumResult
        {
            // A null Result means the executor has not set a state, and callers see Finished in
            // that case.
            get { return m_CommandExecutor.Result ?? CallStateEnum.Finished; }
        }

        public CommandExecutorCom32Server(ICommandExecutor commandExecutor)
        {
            this.m_CommandExecutor = commandExecutor;
        }

        public bool Step()
        {
            return m_CommandExecutor.Step();
        }

        public bool RepeatStep()
        {
            // Executors that do not implement IRepeatableCommandExecutor always answer false, so
            // the remote side sees the repeat as not done.
            return m_CommandExecutor is IRepeatableCommandExecutor && ((IRepeatableCommandExecutor)m_CommandExecutor).RepeatStep();
        }

        public List<Tuple<AddressCom32, ushort[]>> GetReturnValues()
        {
            var returnValuesExecutor = m_CommandExecutor as ICommandExecutorWithReturnValues;
            if (returnValuesExecutor != null)
            {
                // Addresses that carry a transport value use the constructor that includes it, so
                // written values survive the trip. Other addresses are sent as plain addresses.
                // Executors without return values give null rather than an empty list.
                return
                    returnValuesExecutor.GetReturnValues().Select(
                        x => Tuple.Create(x.Item1 is IAddressWithTransportValue ? new AddressCom32((IAddressWithTransportValue)x.Item1) : new AddressCom32(x.Item1), x.Item2)).ToList();
            }

            return null;
        }
    }
}
