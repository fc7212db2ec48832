/*
 * A disposable byte stream that can be opened, closed, written, read and cleared. Writes and
 * control calls return a CommunicationError, and reads of at most a given number of bytes return a
 * CommunicationResponse. It also exposes an id, its open state and its read and write timeouts.
 */
using System;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Protocols.Bluetooth.Interface
{
    public interface ICommunicationStream : IDisposable
    {
        // ReSharper disable once InconsistentNaming
        CommunicationStream.CommunicationResponse ReadAvailable(int maxNumberOfBytesToRead);
        CommunicationStream.CommunicationError Write(List<byte> data);
        CommunicationStream.CommunicationError Open();
        CommunicationStream.CommunicationError Close();
        CommunicationStream.CommunicationError ClearCommunicationBuffers();
        string Id { get; }
        bool IsOpen { get; }
        int ReadTimeout { get; }
        int WriteTimeout { get; }
    }
}
