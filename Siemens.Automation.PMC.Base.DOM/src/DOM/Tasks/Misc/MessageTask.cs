/*
 * Models a task tied to one message ID and one manual measuring point, and it also stores an owner
 * task ID. The main constructor makes it a time-triggered task and takes its activation flag from
 * the measuring point. The copy constructors take the rest from the base Task, and the
 * three-argument variant swaps in a different point and message ID. UpdateFrom copies the ID and
 * the point before the base update. PMCClone throws, so copies come only from the constructors.
 */
using System;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tasks;
using MeasuringPoints = Siemens.Automation.PMC.Base.DOM.MeasuringPoints;

namespace Siemens.Automation.PMC.Base.DOM.Tasks.Misc
{
    [Serializable]
    public class MessageTask : Task
    {
        public int MessageID
        {
            get
            {
                return this.messageID;
            }
            set
            {
                this.messageID = value;
            }
        }

        public int OwnerOfTheTaskID
        {
            get
            {
                return this.ownerOfTheTaskID;
            }
            set
            {
                this.ownerOfTheTaskID = value;
            }
        }

        public MeasuringPoints.ManualMeasuringPoint MMPoint
        {
            get
            {
                return this.manualMeasuringPoint;
            }
            set
            {
                this.manualMeasuringPoint = value;
            }
        }

        private int ownerOfTheTaskID;
        private int messageID;
        private MeasuringPoints.ManualMeasuringPoint manualMeasuringPoint;

        public MessageTask(
            int messageId
            , MeasuringPoints.ManualMeasuringPoint mmp
            , string name
            , string description)
            : base(name, description)
        {

            this.messageID = messageId;
            this.manualMeasuringPoint = mmp;


            // Every task built this way is time-triggered, whatever the measuring point says.
            this.triggerType = TriggerTypeEnum.Time;
            // The activation flag is read from mmp once, here, and a null mmp throws at this line.
            this.activate = mmp.Active;
        }

        public MessageTask(MessageTask from)
           : base(from)
        {
            this.messageID = from.messageID;
            this.manualMeasuringPoint = from.manualMeasuringPoint;
        }

        public MessageTask(MessageTask from, MeasuringPoints.ManualMeasuringPoint mmp, int messageID)
            : base(from)
        {
            // Takes the message ID and point from the arguments and not from the source task.
            this.messageID = messageID;
            this.manualMeasuringPoint = mmp;
        }


        public override void UpdateFrom(ConfigurableElement updateFrom)
        {

            MessageTask mt = updateFrom as MessageTask;
            if (mt == null)
            {
                // A null argument or any non-MessageTask element throws before any field is
                // overwritten.
                throw new ArgumentOutOfRangeException();
            }
            this.messageID = mt.messageID;
            this.manualMeasuringPoint = mt.manualMeasuringPoint;
            base.UpdateFrom(updateFrom);
        }

        public override ConfigurableElement PMCClone()
        {
            throw new Exception("Not supported");

        }
    }
}
