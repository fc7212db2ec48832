/*
 * Models a limit on a measuring point: a value and a limit type, paired with a LimitMessage that
 * the limit creates and holds. Each constructor builds that message, subscribes to its
 * PropertyChanged event and adds it to BrokenRules as a member. OnLoad repeats the subscription
 * and registration after loading. Message changes mark the limit modified and are passed on as its
 * own property change events. PMCClone and UpdateFrom always throw, so copies are made only
 * through the copy constructors.
 */
using System;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.Common.Entities.Messages;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.DOM.Common.Entities.Settings;

namespace Siemens.Automation.PMC.Base.DOM.MeasuringPoints
{
    [Serializable]
    public class Limit : ConfigurableElement
    {
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        private double limitValue;

        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        private LimitTypeEnum limitType;

        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [ShouldFireProperyChanged]
        [MakesTheObjectDirty]
        private LimitMessage limitMessage;

        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static ResourceText typeName = new ResourceText("LimitTypeName");

        [CloneBehaviour(CloneBehaviourEnum.Shallow)]
        private MeasuringPointWithMeasurement measuringPoint;

        public Limit(MeasuringPointWithMeasurement measuringPoint, string limitName, string limitDescription, LimitTypeEnum ltType,
            double limitValue)
            : base(limitName, limitDescription)
        {
            this.measuringPoint = measuringPoint;
            this.limitType = ltType;
            this.limitValue = limitValue;
            // GetRawMessage reads LimitType, so limitType must be assigned before this line.
            this.limitMessage = new LimitMessage(measuringPoint, this.GetRawMessage());
            this.limitMessage.PropertyChanged += new EventHandler<PropertyChangedEventArgs>(OnMessagePropertyChanged);
            BrokenRules.AddMemberBrokenRules(this.limitMessage);
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="from"></param>
        public Limit(Limit from)
            : base(from)
        {
            this.limitValue = from.limitValue;
            this.limitType = from.limitType;
            // The message is built from the source limit's message, and the source's measuring
            // point is kept.
            this.limitMessage = new LimitMessage(from.limitMessage);
            this.limitMessage.PropertyChanged += new EventHandler<PropertyChangedEventArgs>(OnMessagePropertyChanged);
            BrokenRules.AddMemberBrokenRules(this.limitMessage);
            this.measuringPoint = from.measuringPoint;
        }


        public Limit(MeasuringPointWithMeasurement measuringPoint, Limit from)
            : base(from)
        {
            this.limitValue = from.limitValue;
            this.limitType = from.limitType;
            // This variant builds a fresh raw message for the copied type and binds the new
            // message to the given measuring point. limitType is copied first because
            // GetRawMessage reads it.
            this.limitMessage = new LimitMessage(from.limitMessage, this.GetRawMessage(), measuringPoint);
            this.limitMessage.PropertyChanged += new EventHandler<PropertyChangedEventArgs>(OnMessagePropertyChanged);
            BrokenRules.AddMemberBrokenRules(this.limitMessage);
            this.measuringPoint = measuringPoint;
        }

        #region ICloneable Members


        /// <summary>
        /// Always throws NotSupportedException; a copy constructor is used instead.
        /// </summary>
        public override ConfigurableElement PMCClone()
        {
            #region Sanity check
            //Limit cloning is never expected as the Limit is always internal or part of Measurement:-(
            throw new NotSupportedException();
            #endregion
        }

        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            #region Sanity check
            //Limit cloning is never expected as the Limit is always internal or part of Measurement:-(
            throw new NotSupportedException();
            #endregion
        }
        #endregion

        #region IConfigurableElement Members

        public override ResourceText TypeName
        {
            get { return Limit.typeName; }
        }

        #endregion

        public double LimitValue
        {
            get { return this.limitValue; }
            set
            {
                // The old value is read before assignment so the event carries both values. The
                // setter marks the limit modified and fires even when the value is unchanged.
                double oldVal = this.LimitValue;
                this.limitValue = value;
                this.Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.LimitValue.ToString(), oldVal, value);
            }
        }

        public LimitTypeEnum LimitType
        {
            get { return this.limitType; }
        }

        public Message Message
        {
            get { return this.limitMessage; }
        }

        public bool Active
        {
            // Taken from the message on each read; the limit stores no active flag of its own.
            get { return this.limitMessage.Active; }
        }

        public MeasuringPointWithMeasurement MeasuringPoint
        {
            get { return this.measuringPoint; }
            internal set
            {
                // Only a different object triggers the update, which keeps the message's Source on
                // the same measuring point as the limit.
                if (!object.ReferenceEquals(this.measuringPoint, value))
                {
                    this.measuringPoint = value;
                    this.limitMessage.Source = this.measuringPoint;
                }
            }
        }

        public override bool Dirty
        {
            get { return base.Dirty; }
            set
            {
                // Clearing the flag also clears the message's flag; setting it to true is not
                // passed on to the message.
                if (value == false)
                {
                    this.limitMessage.Dirty = false;
                }
                base.Dirty = value;
            }
        }

        /// <summary>
        /// Value, type and message are compared before the base comparison, and the measuring point
        /// is not compared. Values use exact double equality.
        /// </summary>
        public override bool PMCEquals(ConfigurableElement obj)
        {
            Limit objCmp = obj as Limit;
            if (objCmp == null)
            {
                return false;
            }
            if (Object.ReferenceEquals(this, objCmp))
            {
                return true;
            }
            if (this.limitValue != objCmp.limitValue)
            {
                return false;
            }
            if (this.limitType != objCmp.limitType)
            {
                return false;
            }
            if (!this.limitMessage.PMCEquals(objCmp.limitMessage))
            {
                return false;
            }

            return base.PMCEquals(obj);
        }


        /// <summary>
        /// get the limit message using the current limit type.
        /// </summary>
        /// <returns></returns>
        public LimitRawMessage GetRawMessage()
        {
            // Scans the configured limit messages for entries of this limit type. When several
            // match, the last one is used, and null is returned when none match.
            LimitMessageSectionHandler lmsh = SPCPreferences.Instance.GetSection(LimitMessageSectionHandler.SECTIONNAME,
                "siemens.automation.pmc.base.dom.dll") as LimitMessageSectionHandler;
           
            LimitRawMessage rawMsg = null;
            foreach (LimitMessageElement lmsge in lmsh.LimitMessageCollection)
            {
                if (lmsge.LimitMessageType == this.LimitType)
                {
                    rawMsg = new LimitRawMessage(lmsge);
                }
            }


            return rawMsg;
        }


        internal override void UpdateProjectRef(ProjectBase prj)
        {
            base.UpdateProjectRef(prj);
            // Keeps the held message's project reference in step with the limit's own.
            this.limitMessage.UpdateProjectRef(prj);
        }

        public override void OnLoad(ProjectBase prj)
        {
            base.OnLoad(prj);
            this.limitMessage.OnLoad(prj);
            // The handler and the BrokenRules member are attached again here, as in the
            // constructors.
            this.limitMessage.PropertyChanged += new EventHandler<PropertyChangedEventArgs>(OnMessagePropertyChanged);
            BrokenRules.AddMemberBrokenRules(this.limitMessage);
        }

        private void OnMessagePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any message change marks the limit modified and re-raises the event with the message
            // as sender.
            Modified = true;
            FirePropertyChangeEvent(sender, e);
        }
    }
}
