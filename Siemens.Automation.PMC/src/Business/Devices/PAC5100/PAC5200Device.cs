using System;
using System.Threading.Tasks;

using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices.PAC5100 {
	/// <summary>
	/// Device representation of the PAC5200
	/// </summary>
	public class PAC5200Device : PAC5100Device {
		#region Static fields
		private static readonly Task<Tuple<ParameterSet, ParameterDependencies>>m_ParameterTask;

		#endregion

		#region Properties
		/// <summary>
		/// Reading Result blocks until loading has finished, and it rethrows any loading failure
		/// wrapped in an AggregateException.
		/// </summary>
		internal static ParameterDependencies ParameterDependencies { get { return m_ParameterTask.Result.Item2; } } 

		/// <summary>
		/// The actual parameter set of this device family
		/// </summary>
		public static ParameterSet ParameterSet { get { return m_ParameterTask.Result.Item1; } }

		/// <summary>
		/// Gets a value indicating whether the parameter set of the derived device family has already been loaded 
		/// </summary>
		[UsedImplicitly]
		public static bool IsParameterSetLoaded => m_ParameterTask.IsCompleted;

		#endregion

		#region Constructor
		/// <summary>
		/// Starts loading the parameter set on a background task as soon as the type is first
		/// touched, so the first device created usually finds it ready. The language is read here,
		/// before the task starts, and passed into the lambda.
		/// </summary>
		static PAC5200Device() {
			Language language = Languages.GetCurrentLanguage();
			var parameterTask = Task<Tuple<ParameterSet, ParameterDependencies>>.Factory.StartNew(() => {
				// Loads the PAC5100 data, and the PAC5200 changes are applied to that same set
				// before the task completes. Readers of Result therefore never see the unadjusted
				// predecessor defaults.
				Tuple<ParameterSet, ParameterDependencies> derivedTask = ProjectItem.InitializeParameterData(language, "PAC5100");
				InitializeParameterSetPAC5200(derivedTask.Item1);
				return derivedTask;
			});
			m_ParameterTask = parameterTask;
			// The factory delegate reads ParameterSet, so creating a device blocks until loading
			// is done.
			DeviceFactory.Add(TypeId.PAC5200, () => {
				var device = new PAC5200Device();
				device.InitializeNewDevice(ParameterSet);
				device.Tags.Add("PAC5200");
				return device;
			});
		}

		///<summary>
		/// Calls the static constructors and registers the device in the DeviceFactory with addition of the name in the Tags
		/// </summary>
		[UsedImplicitly]
		public static void Initialize() {
		}

		private static void InitializeParameterSetPAC5200(ParameterSet p) {
			((Property)p.DictionaryProperties["Name"]).Default = "PAC5200";
			((Property)p.DictionaryProperties["DeviceType"]).Default = "PAC5200";
			Property variant = (Property)p.DictionaryProperties["Variant"];
			variant.Default = variant.DropDownCollection.FindItemByName("VariantList_PAC5200_NoDisplay").ValueMember;

			DropDownCollection dropDownCollection = (DropDownCollection)p.DictionaryDropDown["VariantList"];
			// Only the PAC5200 variants stay selectable. The default variant set above must be one
			// of the visible items.
			dropDownCollection.FindItemByName("VariantList_PAC5100_NoDisplay").Hidden = true;
			dropDownCollection.FindItemByName("VariantList_PAC5100_WithDisplay").Hidden = true;
			dropDownCollection.FindItemByName("VariantList_PAC5200_NoDisplay").Hidden = false;
			dropDownCollection.FindItemByName("VariantList_PAC5200_WithDisplay").Hidden = false;
			// The voltage range cannot be edited or sent for this model.
			DeviceProperty property = (DeviceProperty)p.DictionaryProperties["VoltageMeasurementRange"];
			property.ReadOnly = true;
			property.CanSend = false;
			((DeviceProperty)p.DictionaryProperties["PrimaryNominalVoltage"]).Active = true;
		}


		#endregion

		///<summary>
		/// Returns a new instance of the device
		///</summary>
		public static PAC5200Device NewItem() {
			return DeviceFactory.GetNewItem<PAC5200Device>();
		}

		#region Methods

		#region Overrides
		internal override ParameterDependencies GetParameterDependencies() {
			return ParameterDependencies;
		}

		/// <summary>
		/// Returns the parameter set
		/// </summary>
		public override ParameterSet GetParameterSet() {
			return ParameterSet;
		}

		#endregion

		#endregion
	}
}
