using System;
using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Util;

namespace Siemens.Automation.PMC.Driver.SEA.Datatypes {
	/// <summary>
	/// Adapts a general measuring point configuration together with the SEA-specific parameters.
	/// Almost every member reads through to generalMP.
	/// </summary>
	[Serializable]
	public class SEAMeasuringPoint : BusinessObject, IMeasuringPointConfig, IProjectElement 
	{

		#region members
		protected static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Must be set before any delegating member is used. While it is null, those members throw
		/// NullReferenceException.
		/// </summary>
		Siemens.Automation.PMC.Base.Interfaces.IMeasuringPointConfig generalMP;
		Siemens.Automation.PMC.Driver.SEA.Datatypes.SEAMeasuringPointParams seaParams;
		/// <summary>list of rules common for all the instances of the type</summary>
		/// <remarks>rules for the specif instances are stored in RulesToCheck</remarks>
		[NonSerialized] static RulesList typeRulesList = new RulesList();



		#endregion

		#region properties

		public Siemens.Automation.PMC.Base.Interfaces.IMeasuringPointConfig GeneralMP
		{
			get { return generalMP; }
            set {generalMP = value;}
		}


		public Siemens.Automation.PMC.Driver.SEA.Datatypes.SEAMeasuringPointParams SEAParams
		{
			get { return seaParams; }
            set { seaParams = value; }
		}


		#endregion

		#region constructors

		/// <summary>
		///Default (empty) constructor for serialization purpose. Not to be used otherwise.
		/// </summary>
		protected SEAMeasuringPoint()
		{
		}

		/// <summary>
		/// Both arguments are stored as given, with no null check.
		/// </summary>
		public SEAMeasuringPoint(Siemens.Automation.PMC.Base.Interfaces.IMeasuringPointConfig generalMP, Siemens.Automation.PMC.Driver.SEA.Datatypes.SEAMeasuringPointParams seaParams)
		{
			this.generalMP = generalMP;
			this.seaParams = seaParams;
		}


		#endregion

		#region methods

		#region class creation

		/// <summary>
		/// static constructor, for creating type related validation rules
		/// </summary>
		static SEAMeasuringPoint()
		{
			// Runs once per type, so the rules in typeRulesList are shared by all instances.
			// CreateRules currently adds none.
			CreateRules();
		}

		/// <summary>
		/// Called in the static constructor.
		/// </summary>
		private static void CreateRules()
		{
		}
		
		/// <summary>
		/// adds the type-related rules, also the ones created in static constructor, to the rules to check for the object
		/// </summary>
		/// <param name="rulesToCheck"></param>
		protected override void AddTypeRules(RulesList rulesToCheck)
		{
			// The base rules go in first and the shared type rules after them.
			base.AddTypeRules(rulesToCheck);

			// add all the typeRules created in static constructor
			rulesToCheck.AddRange(typeRulesList);
		}


		#endregion class creation

		#region business logic

		#endregion business logic



		#endregion

		#region IMeasuringPointConfig members

		/// <summary>
		/// Gets if the MP is active or not. 
		/// Inactive MP won't get any notifications.
		/// </summary>
		public bool Active
		{
		    get { return generalMP.Active; }
		}

        /// <summary>
        /// Gets if the MP should be archived or not. 
        /// Inactive MP won't be archived.
        /// </summary>
        public bool Archived
        {
			// Fixed value. It does not read through to generalMP, unlike the other flags.
			get { return true; }
        }

		/// <summary>
		/// Gets if the MP should use RingBuffer or not.
		/// </summary>
		public bool UseRingBuffer
		{
			get { return generalMP.UseRingBuffer; }
		}

	    /// <summary>
	    /// The parameters are stored as XML. The getter serializes the current seaParams and the
	    /// setter replaces the whole object.
	    /// </summary>
	    public string Configuration
		{
			 get { return SerializerHelpers.SerializeObjectToXML(seaParams); }
			 set {
					seaParams = (SEAMeasuringPointParams) SerializerHelpers.DeserializeObjectFromXML(
						typeof(SEAMeasuringPointParams), value);
					// Rules are checked only after seaParams has been replaced, so they see the
					// new parameters.
					CheckRules();
				 }

		}

		public string Description
		{
			get { return generalMP.Description; }
		}

		public DriverInfo OwnerInfo
		{
			get { return generalMP.OwnerInfo; }
		}

		/// <summary>
		/// for drivers, that want to identify their MP by using their own id for identifing MP
		/// </summary>
		public int IDFromConsumer
		{
			get { return generalMP.IDFromConsumer; }
		}

		/// <summary>
		/// primary key
		/// </summary>
		public Int32 ID
		{
			get { return generalMP.ID; }
		}

		public int IDFromProvider
		{
			get { return generalMP.IDFromProvider; }
		}

		public IMessageConfigProvider MessageProvider
		{
			get { return generalMP.MessageProvider; }
		}

		public LimitSet LimitSet
		{
			get { return generalMP.LimitSet; }
		}

	    public double ScaleMinValue
		{
			get { return generalMP.ScaleMinValue; }
		}

	    public double ScaleMaxValue
		{
			get { return generalMP.ScaleMaxValue; }
		}

		/// <summary>
		/// Name of the MP. The combination (name, medium, unit, type) has to be unique.
		/// </summary>
		public string Name
		{
		    get { return generalMP.Name; }
		}

	    public HysteresisTypeEnum HysteresisType
		{
			get { return generalMP.HysteresisType; }
			set { generalMP.HysteresisType = value; }
				 
		}

	    public double HysteresisValue
		{
			get { return generalMP.HysteresisValue; }
			set {generalMP.HysteresisValue = value;}
		}

	    public AcquisitionPriorityEnum AcquisitionPriority
		{
			get { return generalMP.AcquisitionPriority; }
		}

	    public double SubstituteValueFixed
		{
			get { return generalMP.SubstituteValueFixed; }
		}

	    public SubstituteValueTypeEnum SubstituteValueType
		{
			get { return generalMP.SubstituteValueType; }
		}

	    public Siemens.Automation.PMC.Base.DOM.Common.Entities.Device Device
		{
			get { return generalMP.Device; }
		}

		public Siemens.Automation.PMC.Base.DOM.Common.Entities.Unit Unit
		{
			get { return generalMP.Unit; }
		}

		public Siemens.Automation.PMC.Base.DOM.Common.Entities.Medium Medium
		{
			get { return generalMP.Medium; }
		}

		public LimitCheckAgainst ValueType
		{
			get { return generalMP.ValueType; }
		}

		/// <summary>
		/// True if the value is a counter which never decreases in normal operations.
		/// </summary>
		public Boolean IsCounter
		{
			get { return generalMP.IsCounter; }
		}

		/// <summary>
		/// used to notify subscribers that configuration of MP has changed
		/// should be called even when unknown property changed, becouse the configuration changed nevertheless
		/// </summary>
		public void ConfigurationPropertyChanged(Object propertyOldValue, Object propertyNewValue) 
		{
			// Rules are checked before the change is passed on, so the general point is notified
			// only after this object has been revalidated.
			CheckRules();
			generalMP.ConfigurationPropertyChanged(propertyOldValue, propertyNewValue);
		}

		public ReadOnlyDictionary<int, IRawMessageConfig> RawMessages
		{
			// Always an empty dictionary, built fresh on every call. This point never exposes raw
			// messages.
			get { return ReadOnlyDictionary<int, IRawMessageConfig>.ReadOnly(new System.Collections.Generic.Dictionary<int,IRawMessageConfig>()); }
		}
		#endregion IMeasuringPointConfig members
		#region IProjectElement members

		public BusinessObject GetBusinessObject()
		{
			return this;
		}

		#endregion IProjectElement members

		/// <summary>
		/// Never throws. If a member fails, for example because generalMP is null, the exception is
		/// logged as a warning and the text built so far is returned, which may be empty.
		/// </summary>
		public override string ToString()
		{
			String toString = String.Empty;
			try
			{
				toString = "IDFromConsumer=" + IDFromConsumer.ToString()
					+ ",IDFromProvider=" + IDFromProvider.ToString()
					+ ",Active=" + Active.ToString()
                    + ",UseRingBuffer=" + UseRingBuffer.ToString()
					+ ",Description=" + Description + ",";
				// OwnerInfo is optional and is left out of the text when null.
				if (OwnerInfo != null)
				{
					toString = toString + "OwnerInfo=" + OwnerInfo.ToString() + ",";
				}
				toString = toString + "ScaleMinValue=" + ScaleMinValue.ToString()
					+ ",ScaleMaxValue=" + ScaleMaxValue.ToString()
					+ ",Name=" + Name
					+ ",HysteresisType=" + HysteresisType.ToString()
					+ ",HysteresisValue=" + HysteresisValue.ToString()
					+ ",AcquisitionPriority=" + AcquisitionPriority.ToString()
					+ ",SubstituteValueFixed=" + SubstituteValueFixed.ToString()
					+ ",SubstituteValueType=" + SubstituteValueType.ToString()
				+ ",ValueType=" + ValueType.ToString();

				if(seaParams != null)
				{
					toString = toString + ", webParams: " + seaParams.ToString();
				}
			}
			catch(Exception e)
			{
				logger.Warn(e.Message, e);
			}
			return toString;
		}

	}
}
