/*
 * Event description contract; the using aliases only rename string and uint, so Mnemonic is a
 * plain string, and GetText renders text for an entry.
 */
using System;
using MnemonicIdentifyer = System.String;
using EventKeyIdentifyer = System.UInt32;
using EventTextIdentifyer = System.String;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    public interface ISnGEvent
    {
        EventId Id { get; }

        /// <summary>
        /// The Mnemonic of the Event.
        /// </summary>
        MnemonicIdentifyer Mnemonic { get; }

        int[] GetSizesOfParameter();

        string GetText(MessageLogEntry entry);
    }
}
