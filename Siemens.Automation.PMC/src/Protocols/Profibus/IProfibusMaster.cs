namespace Siemens.Automation.PMC.Protocols.Profibus
{
    using Modbus;

    /// <summary>
    /// A dataset-oriented fieldbus master behind the register-style ICommunicationMaster: the error of
    /// its dispatcher and of the last request, and the dataset length reads start from.
    /// </summary>
    public interface IProfibusMaster : ICommunicationMaster
    {
        ushort DefaultDatasetLength { get; set; }

        ProfibusError DispatcherError { get; }

        ProfibusError LastError { get; }

        void Close();
    }
}
