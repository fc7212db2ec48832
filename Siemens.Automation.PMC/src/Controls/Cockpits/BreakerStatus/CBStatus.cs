/*
 * Bit-flag status word for a circuit breaker. The low nibble holds position bits, the next nibble
 * holds status bits, and higher single bits carry messages, communication state and
 * remote-operation readiness. Two named combinations are predefined.
 */
using System;

namespace Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus
{
    [Flags]
    public enum CBStatus
    {
        StatusEmpty                             = 0x00,

        PositionNotAvailable                    = 0x01,
        PositionConnected                       = 0x02,
        PositionDisconnected                    = 0x04,
        PositionTest                            = 0x08,
        /// <summary>
        /// Mask for the position nibble, so status &amp; PositionAll isolates the position; for
        /// example 0x22 &amp; 0x0F gives 0x02, PositionConnected.
        /// </summary>
        PositionAll                             = 0x0F,

        StatusNotReady                          = 0x10,
        StatusClosed                            = 0x20,
        StatusOpened                            = 0x40,
        StatusTripped                           = 0x80,
        /// <summary>
        /// Mask for bits 0x10 to 0x80; 0x22 &amp; 0xF0 gives 0x20, StatusClosed.
        /// </summary>
        StatusAll                               = 0xf0,

        MessageWarningOrSetpoint                = 0x100,
        MessageTripped                          = 0x200,

        PositionDrawAs3VL                       = 0x400,
        CBStatusOffline                         = 0x800,

        TripTripUnitOffline                     = 0x1000,

        ConnectedViaTD                          = 0x2000,
        NotReadyToRemoteOpen                    = 0x4000,
        NotReadyToRemoteClose                   = 0x8000,

        PositionUnknown3WL10                    = 0x10000,

        ConnectedViaTD400                       = 0x20000,

        TestTripEligible                        = 0x40000,
        BreakerMisconfigured                    = 0x80000,

        /// <summary>
        /// No status bit known yet.
        /// </summary>
        Undefined                               = StatusEmpty,

        /// <summary>
        /// Works out to 0x02 | 0x10 | 0x400 | 0x20000 = 0x20412.
        /// </summary>
        PositionConnectedStatusNotReadyConnectedViaTD400 = PositionConnected | StatusNotReady | PositionDrawAs3VL | ConnectedViaTD400,

        /// <summary>
        /// Works out to 0x02 | 0x10 | 0x400 | 0x2000 = 0x2412; it differs from the combination
        /// above only in its connection bit.
        /// </summary>
        PositionConnectedStatusNotReadyConnectedViaTD = PositionConnected | StatusNotReady | PositionDrawAs3VL | ConnectedViaTD
    }
}
