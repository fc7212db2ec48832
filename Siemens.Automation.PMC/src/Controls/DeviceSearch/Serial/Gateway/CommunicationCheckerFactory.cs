/*
 * Picks the parameter checker for a gateway handle by its device type. A PAC4200 gets a checker
 * backed by one of two readers: an offline reader built from the handle alone, or an online reader
 * that is given the first timeout value. A UMG gets its own checker. Any other type throws
 * ArgumentOutOfRangeException.
 */
using System;
using System.Net.Sockets;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Gateway.CommunicationParameterCheckers;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Gateway
{
    class CommunicationCheckerFactory
    {
        internal IDeviceCommunicationParameterChecker Create(IProjectItemHandle handle, Tuple<int, int> timeoutMillisecs,bool onLineParameters = true)
        {
            if (handle.TypeId == TypeId.PAC4200)
            {
                IPac4200CommunicationParameterReader pac4200CommunicationParameterReader;
                // The second timeout value is never read. Online reading is the default unless the
                // caller passes false.
                if (!onLineParameters)
                {
                    pac4200CommunicationParameterReader = new Pac4200CommunicationParameterReaderOffLine(handle);
                }
                else
                {
                    pac4200CommunicationParameterReader = new Pac4200CommunicationParameterReaderOnLine(handle,
                        timeoutMillisecs.Item1);
                }
                return new Pac4200CommunicationParameterChecker(handle,
                    pac4200CommunicationParameterReader);
            }
            if (handle.TypeId == TypeId.UMG)
            {
                return new UmgCommunicationParameterChecker(handle);
            }
            throw new ArgumentOutOfRangeException();
        }
    }
}
