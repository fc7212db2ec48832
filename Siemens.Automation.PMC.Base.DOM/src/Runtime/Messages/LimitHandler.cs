/*
 * Tracks which of five bands an analog value lies in (lower alarm, lower warning, OK, upper
 * warning, upper alarm) against four limits. It reports each limit crossed through a callback that
 * the caller supplies. SetLimits stores the thresholds. Check classifies a new value with
 * FindState, and when the band differs from the stored one, it records the new band and makes one
 * callback per limit crossed between the two bands. Both take the instance lock, so limit changes
 * and checks never interleave, and the callbacks run while that lock is held.
 */
using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;

namespace Siemens.Automation.PMC.Base.Runtime.Messages
{
    /// <summary>
    /// Handles analog limit violations. Send <see cref="LimitHandler.SendDelegate"/> calls to handler.
    /// </summary>
    public class LimitHandler
    {
        /// <summary>
        /// Definition of Callback for sending messages.
        /// </summary>
        /// <param name="newValue">Value that caused the event.</param>
        /// <param name="limit">Exceeded limit value.</param>
        /// <param name="type">Type of exceeded limit.</param>
        /// <param name="messageState">State reached.</param>
        public delegate void SendDelegate(double newValue, double limit, LimitTypeEnum type, MessageStateTypeEnum messageState);

        /// <summary>
        /// Called once per crossed limit from inside Check's lock. Because the lock is reentrant
        /// for the same thread, a callback that calls back into this handler does not block.
        /// </summary>
        private SendDelegate sender;
        /// <summary>
        /// Until SetLimits runs, the limits sit at the extremes of double, so every finite value
        /// between them is OK. Only exactly Double.MinValue, Double.MaxValue or an infinity falls
        /// into an alarm band.
        /// </summary>
        private double upperAlarm = Double.MaxValue;
        private double lowerAlarm = Double.MinValue;
        private double upperWarning = Double.MaxValue;
        private double lowerWarning = Double.MinValue;
        private LimitStateEnum currentState = LimitStateEnum.OK;

        /// <summary>
        /// initialState is taken as the band already reported, so the first Check only sends
        /// messages for the crossings from it. With a value already in upper alarm, starting at OK
        /// gives two messages and starting at LimitUpperAlarm gives none.
        /// </summary>
        public LimitHandler(
            SendDelegate callback,
            LimitStateEnum initialState)
        {
            this.sender = callback;
            this.currentState = initialState;
        }

        public LimitStateEnum State
        {
            get
            {
                return currentState;
            }
        }

        /// <summary>
        /// Stores the four thresholds without re-evaluating currentState, so a value that now falls
        /// into another band is reported only on the next Check. The values are not compared with
        /// each other; where they overlap, FindState's check order decides the band.
        /// </summary>
        public void SetLimits(
            double upperAlarm,
            double upperWarning,
            double lowerWarning,
            double lowerAlarm)
        {
            lock (this)
            {
                this.upperAlarm = upperAlarm;
                this.lowerAlarm = lowerAlarm;
                this.upperWarning = upperWarning;
                this.lowerWarning = lowerWarning;
            }
        }

        public void Check(double newValue)
        {
            lock (this)
            {
                LimitStateEnum newState = FindState(newValue);
                // An unchanged band sends nothing, so repeated values inside one band stay silent
                // however much they vary.
                if (newState == currentState)
                {
                    return;
                }

                LimitStateEnum oldState = currentState;
                // currentState is replaced before any callback runs. If a callback throws, the
                // remaining messages of this transition are skipped, while the new band stays
                // recorded.
                currentState = newState;

                // Messages follow the path between the two bands. First, each limit being left is
                // reported with InMsgsOutAck, working from the old band back toward OK. Then each
                // limit being entered is reported with OutMsgsInAck, working from OK out to the
                // new band. Each call carries the new value, the threshold of that limit and its
                // LimitTypeEnum.
                switch (oldState)
                {
                    case LimitStateEnum.LimitLowerAlarm:
                        switch (newState)
                        {
                            case LimitStateEnum.LimitLowerWarning:
                                sender(newValue, lowerAlarm, LimitTypeEnum.LimitLowerAlarm, MessageStateTypeEnum.InMsgsOutAck);
                                break;
                            // A jump from lower alarm to upper alarm crosses all four limits in
                            // one step. It gives four calls, in order: lower alarm left, lower
                            // warning left, upper warning entered, upper alarm entered.
                            case LimitStateEnum.LimitUpperAlarm:
                                sender(newValue, lowerAlarm, LimitTypeEnum.LimitLowerAlarm, MessageStateTypeEnum.InMsgsOutAck);
                                sender(newValue, lowerWarning, LimitTypeEnum.LimitLowerWarning, MessageStateTypeEnum.InMsgsOutAck);
                                sender(newValue, upperWarning, LimitTypeEnum.LimitUpperWarning, MessageStateTypeEnum.OutMsgsInAck);
                                sender(newValue, upperAlarm, LimitTypeEnum.LimitUpperAlarm, MessageStateTypeEnum.OutMsgsInAck);
                                break;
                            case LimitStateEnum.LimitUpperWarning:
                                sender(newValue, lowerAlarm, LimitTypeEnum.LimitLowerAlarm, MessageStateTypeEnum.InMsgsOutAck);
                                sender(newValue, lowerWarning, LimitTypeEnum.LimitLowerWarning, MessageStateTypeEnum.InMsgsOutAck);
                                sender(newValue, upperWarning, LimitTypeEnum.LimitUpperWarning, MessageStateTypeEnum.OutMsgsInAck);
                                break;
                            case LimitStateEnum.OK:
                                sender(newValue, lowerAlarm, LimitTypeEnum.LimitLowerAlarm, MessageStateTypeEnum.InMsgsOutAck);
                                sender(newValue, lowerWarning, LimitTypeEnum.LimitLowerWarning, MessageStateTypeEnum.InMsgsOutAck);
                                break;
                        }
                        break;
                    case LimitStateEnum.LimitLowerWarning:
                        switch (newState)
                        {
                            // Going deeper from lower warning into lower alarm only enters the
                            // alarm limit, so the lower warning is not re-sent.
                            case LimitStateEnum.LimitLowerAlarm:
                                sender(newValue, lowerAlarm, LimitTypeEnum.LimitLowerAlarm, MessageStateTypeEnum.OutMsgsInAck);
                                break;
                            case LimitStateEnum.LimitUpperAlarm:
                                sender(newValue, lowerWarning, LimitTypeEnum.LimitLowerWarning, MessageStateTypeEnum.InMsgsOutAck);
                                sender(newValue, upperWarning, LimitTypeEnum.LimitUpperWarning, MessageStateTypeEnum.OutMsgsInAck);
                                sender(newValue, upperAlarm, LimitTypeEnum.LimitUpperAlarm, MessageStateTypeEnum.OutMsgsInAck);
                                break;
                            case LimitStateEnum.LimitUpperWarning:
                                sender(newValue, lowerWarning, LimitTypeEnum.LimitLowerWarning, MessageStateTypeEnum.InMsgsOutAck);
                                sender(newValue, upperWarning, LimitTypeEnum.LimitUpperWarning, MessageStateTypeEnum.OutMsgsInAck);
                                break;
                            case LimitStateEnum.OK:
                                sender(newValue, lowerWarning, LimitTypeEnum.LimitLowerWarning, MessageStateTypeEnum.InMsgsOutAck);
                                break;
                        }
                        break;
                    case LimitStateEnum.LimitUpperAlarm:
                        switch (newState)
                        {
                            // The mirror of the full jump above: both upper limits are left, upper
                            // alarm first, then both lower limits are entered, lower warning
                            // first.
                            case LimitStateEnum.LimitLowerAlarm:
                                sender(newValue, upperAlarm, LimitTypeEnum.LimitUpperAlarm, MessageStateTypeEnum.InMsgsOutAck);
                                sender(newValue, upperWarning, LimitTypeEnum.LimitUpperWarning, MessageStateTypeEnum.InMsgsOutAck);
                                sender(newValue, lowerWarning, LimitTypeEnum.LimitLowerWarning, MessageStateTypeEnum.OutMsgsInAck);
                                sender(newValue, lowerAlarm, LimitTypeEnum.LimitLowerAlarm, MessageStateTypeEnum.OutMsgsInAck);
                                break;
                            case LimitStateEnum.LimitLowerWarning:
                                sender(newValue, upperAlarm, LimitTypeEnum.LimitUpperAlarm, MessageStateTypeEnum.InMsgsOutAck);
                                sender(newValue, upperWarning, LimitTypeEnum.LimitUpperWarning, MessageStateTypeEnum.InMsgsOutAck);
                                sender(newValue, lowerWarning, LimitTypeEnum.LimitLowerWarning, MessageStateTypeEnum.OutMsgsInAck);
                                break;
                            // Dropping from upper alarm back to upper warning only leaves the
                            // alarm limit; the upper warning stays active and is not re-sent.
                            case LimitStateEnum.LimitUpperWarning:
                                sender(newValue, upperAlarm, LimitTypeEnum.LimitUpperAlarm, MessageStateTypeEnum.InMsgsOutAck);
                                break;
                            case LimitStateEnum.OK:
                                sender(newValue, upperAlarm, LimitTypeEnum.LimitUpperAlarm, MessageStateTypeEnum.InMsgsOutAck);
                                sender(newValue, upperWarning, LimitTypeEnum.LimitUpperWarning, MessageStateTypeEnum.InMsgsOutAck);
                                break;
                        }
                        break;
                    case LimitStateEnum.LimitUpperWarning:
                        switch (newState)
                        {
                            case LimitStateEnum.LimitLowerAlarm:
                                sender(newValue, upperWarning, LimitTypeEnum.LimitUpperWarning, MessageStateTypeEnum.InMsgsOutAck);
                                sender(newValue, lowerWarning, LimitTypeEnum.LimitLowerWarning, MessageStateTypeEnum.OutMsgsInAck);
                                sender(newValue, lowerAlarm, LimitTypeEnum.LimitLowerAlarm, MessageStateTypeEnum.OutMsgsInAck);
                                break;
                            case LimitStateEnum.LimitLowerWarning:
                                sender(newValue, upperWarning, LimitTypeEnum.LimitUpperWarning, MessageStateTypeEnum.InMsgsOutAck);
                                sender(newValue, lowerWarning, LimitTypeEnum.LimitLowerWarning, MessageStateTypeEnum.OutMsgsInAck);
                                break;
                            case LimitStateEnum.LimitUpperAlarm:
                                sender(newValue, upperAlarm, LimitTypeEnum.LimitUpperAlarm, MessageStateTypeEnum.OutMsgsInAck);
                                break;
                            case LimitStateEnum.OK:
                                sender(newValue, upperWarning, LimitTypeEnum.LimitUpperWarning, MessageStateTypeEnum.InMsgsOutAck);
                                break;
                        }
                        break;
                    case LimitStateEnum.OK:
                        switch (newState)
                        {
                            // From OK straight into lower alarm, the lower warning is reported
                            // before the lower alarm, so receivers see the bands entered in the
                            // order the value passes them.
                            case LimitStateEnum.LimitLowerAlarm:
                                sender(newValue, lowerWarning, LimitTypeEnum.LimitLowerWarning, MessageStateTypeEnum.OutMsgsInAck);
                                sender(newValue, lowerAlarm, LimitTypeEnum.LimitLowerAlarm, MessageStateTypeEnum.OutMsgsInAck);
                                break;
                            case LimitStateEnum.LimitLowerWarning:
                                sender(newValue, lowerWarning, LimitTypeEnum.LimitLowerWarning, MessageStateTypeEnum.OutMsgsInAck);
                                break;
                            case LimitStateEnum.LimitUpperAlarm:
                                sender(newValue, upperWarning, LimitTypeEnum.LimitUpperWarning, MessageStateTypeEnum.OutMsgsInAck);
                                sender(newValue, upperAlarm, LimitTypeEnum.LimitUpperAlarm, MessageStateTypeEnum.OutMsgsInAck);
                                break;
                            case LimitStateEnum.LimitUpperWarning:
                                sender(newValue, upperWarning, LimitTypeEnum.LimitUpperWarning, MessageStateTypeEnum.OutMsgsInAck);
                                break;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Classifies a value with inclusive bounds, testing the lower limits before the upper
        /// ones. With upperAlarm 100, upperWarning 80, lowerWarning 20 and lowerAlarm 0: 0 gives
        /// LimitLowerAlarm, 20 gives LimitLowerWarning, 50 gives OK, 80 gives LimitUpperWarning and
        /// 100 gives LimitUpperAlarm. If the limits overlap, the lower band wins. NaN fails every
        /// comparison and lands in OK.
        /// </summary>
        private LimitStateEnum FindState(double forValue)
        {
            if (forValue <= lowerAlarm)
            {
                return LimitStateEnum.LimitLowerAlarm;
            }

            if (forValue <= lowerWarning)
            {
                return LimitStateEnum.LimitLowerWarning;
            }

            if (forValue >= upperAlarm)
            {
                return LimitStateEnum.LimitUpperAlarm;
            }

            if (forValue >= upperWarning)
            {
                return LimitStateEnum.LimitUpperWarning;
            }

            return LimitStateEnum.OK;
        }

        /// <summary>
        /// Maps a violated band to the limit type of the same name. OK, and any other value, has no
        /// limit type and throws ArgumentException.
        /// </summary>
        private static LimitTypeEnum StateToType(LimitStateEnum state)
        {
            switch (state)
            {
                case LimitStateEnum.LimitLowerAlarm:
                    return LimitTypeEnum.LimitLowerAlarm;
                case LimitStateEnum.LimitLowerWarning:
                    return LimitTypeEnum.LimitLowerWarning;
                case LimitStateEnum.LimitUpperAlarm:
                    return LimitTypeEnum.LimitUpperAlarm;
                case LimitStateEnum.LimitUpperWarning:
                    return LimitTypeEnum.LimitUpperWarning;
                default:
                    throw new ArgumentException("No type for this: "+state);
            }
        }
    }
}
