using System;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Driver.Util;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Driver.PAC3200.Enums;
using System.Globalization;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Base.DOM;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Driver.PAC3200
{
	/// <summary>
	/// DeviceParameterProvider class for the PAC3200 Driver
	/// </summary>
	public partial class PAC3200SDeviceParameterProvider : DeviceParameterProvider
	{
		/**
		*  Checks the Synchronizsation via digitial inputs
		*/
        private void CheckSyncViaDigitalInputs()
        {
            bool valSyncViaBusPrev    = ((bool)(GetParameter(PAC3200SParameterEnum.ParamSyncViaBusPrev.ToString()).Value));
            bool valSyncViaBus        = ((bool)(GetParameter(PAC3200SParameterEnum.ParamSyncViaBus.ToString()).Value));

            bool valSyncViaDIPrev     = ((bool)(GetParameter(PAC3200SParameterEnum.ParamSyncViaDIPrev.ToString()).Value));
            bool valSyncViaDI         = ((bool)(GetParameter(PAC3200SParameterEnum.ParamSyncViaDI.ToString()).Value));

            ulong valDIActionPrev     = ((ulong)(GetParameter(PAC3200SParameterEnum.ParamDIActionPrev.ToString()).Value));
            ulong valDIAction         = ((ulong)(GetParameter(PAC3200SParameterEnum.ParamDIAction.ToString()).Value));

            // Each Prev parameter holds the value stored at the end of the last run; if none of
            // the three differ, nothing was edited and the Prev copies stay as they are.
            if(
                (valSyncViaBusPrev == valSyncViaBus) &&
                (valSyncViaDIPrev == valSyncViaDI) &&
                (valDIActionPrev == valDIAction) 
            )
                // No Parameter changed!!
                return;

            //
            // check if SyncViaBus changed
            //
            if((valSyncViaBusPrev == false) && (valSyncViaBus != false))
            {   // switched to SyncViaBus, so disable SyncViaDI and Action
                // Bus sync and DI sync exclude each other, so turning bus sync on clears DI sync
                // and resets the DI action to 0.
                GetParameter(PAC3200SParameterEnum.ParamSyncViaDI.ToString()).Value = false;
                GetParameter(PAC3200SParameterEnum.ParamDIAction.ToString()).Value = (ulong) 0;
            }

            //
            // check if SyncViaDI bit Changed
            //
            else if((valSyncViaDIPrev == false) && (valSyncViaDI != false))
            {   // switched to SyncViaDI, so disable SyncViaBus and set Action
                // DI action 3 is the value this method pairs with DI sync: it is written here and,
                // when it is later changed away from 3, DI sync is cleared below.
                GetParameter(PAC3200SParameterEnum.ParamSyncViaBus.ToString()).Value = false;
                GetParameter(PAC3200SParameterEnum.ParamDIAction.ToString()).Value = (ulong) 3;
            }
            else if(valSyncViaDIPrev == true && valSyncViaDI == false)
            {   // switched from DI Sync to Bus Sync
                // Turning DI sync off also drops the DI action back to 0, so action 3 never stays
                // set without DI sync.
                GetParameter(PAC3200SParameterEnum.ParamDIAction.ToString()).Value = 0ul;
            }

                //
            // check if Action changed
            //
            else if((valDIActionPrev == 3) && (valDIAction != 3))
            {   // swtiched from SyncViaDI, so disable SyncViaDI
                // Reached only when neither sync flag was switched on or DI sync off in this run,
                // so a manual change of the action away from 3 is what clears DI sync.
                GetParameter(PAC3200SParameterEnum.ParamSyncViaDI.ToString()).Value = false;

            }
            else if(valDIActionPrev != 3)
            {// Nothing to do  switched to  High / Low / Neg hysteresis action.
            }

            // store the current values to determine what parameter changed next time.
            GetParameter(PAC3200SParameterEnum.ParamSyncViaBusPrev.ToString()).Value = GetParameter(PAC3200SParameterEnum.ParamSyncViaBus.ToString()).Value;
            // The Prev values are read back from the parameters after the adjustments above, so a
            // value forced here is not seen as a new user change on the next run.
            GetParameter(PAC3200SParameterEnum.ParamSyncViaDIPrev.ToString()).Value = GetParameter(PAC3200SParameterEnum.ParamSyncViaDI.ToString()).Value;
            GetParameter(PAC3200SParameterEnum.ParamDIActionPrev.ToString()).Value = GetParameter(PAC3200SParameterEnum.ParamDIAction.ToString()).Value;

        }

		
		/// <summary>
		/// Checks the language Pack.
		/// </summary>
		private void CheckLangPack()
		{
			IDeviceParameter langPackVer = null;
            // Without a language-pack version the language list and its texts are left untouched.
            TryGetParameter(PAC3200SParameterEnum.ParamLangPackVer.ToString(), out langPackVer);
            if (null == langPackVer)
            {
                return;
            }
			
			// Get the object of the parameter "active language".
			IDeviceParameter activeLanguage = null;
            TryGetParameter(PAC3200SParameterEnum.ParamActiveLang.ToString(), out activeLanguage);
			
			// Create the PAC3200SParameterFormatProvider, that is used to format
			// the value of the parameter "active language".
			PAC3200SParameterFormatProvider formatActiveLanguage;
			// A new format provider is built on every call, so texts from an earlier call are not
			// carried over.
			formatActiveLanguage = new PAC3200SParameterFormatProvider(ParameterFormatType.LocalizedStrings);

			ulong val = (ulong)langPackVer.Value;

            // Only the three consecutive pack versions in this range get a reduced language list;
            // any other value, including one outside the range, falls through to the full list
            // below.
            if ((long)val <= 1442906114 && (long)val >= 1442906112)
            {
                // The offset from the lowest version selects the case: 0 for the lowest, 1 or 2
                // for the next two, which share one list.
                switch ((int)(val - 1442906112))
                {
                    case 0:
                        // The allowed values have gaps (no 2, 4, 5 here), so the range must be
                        // listed value by value rather than as a span; each value also needs a
                        // matching AddValue text below.
                        activeLanguage.StateProvider.SetRange(0ul, 1ul, 3ul, 6ul, 7ul, 8ul);

                        // The provider is assigned before its texts are added; AddValue fills the
                        // same instance the parameter now uses.
                        activeLanguage.FormatProvider = formatActiveLanguage;

                        // Description texts of the language items used in the method "ToString()"
                        // of the PAC3200SParameterFormatProvider.
                        formatActiveLanguage.AddValue(0ul, Resources.strActiveLanguageGerman);
                        formatActiveLanguage.AddValue(1ul, Resources.strActiveLanguageEnglish);
                        formatActiveLanguage.AddValue(3ul, Resources.strActiveLanguageTurkish);
                        formatActiveLanguage.AddValue(6ul, Resources.strActiveLanguageRussian);
                        formatActiveLanguage.AddValue(7ul, Resources.strActiveLanguageFrench);
                        formatActiveLanguage.AddValue(8ul, Resources.strActiveLanguageChinese);
                        // Return so the full default list below is not applied over the reduced
                        // one.
                        return;
                    case 1:
                    case 2:
                        // Same list as the default except that 6 is left out.
                        activeLanguage.StateProvider.SetRange(0ul, 1ul, 2ul, 3ul, 4ul, 5ul, 7ul, 8ul);

                        activeLanguage.FormatProvider = formatActiveLanguage;

                        // Description texts of the language items used in the method "ToString()"
                        // of the PAC3200SParameterFormatProvider.
                        formatActiveLanguage.AddValue(0ul, Resources.strActiveLanguageGerman);
                        formatActiveLanguage.AddValue(1ul, Resources.strActiveLanguageEnglish);
                        formatActiveLanguage.AddValue(2ul, Resources.strActiveLanguagePortugese);
                        formatActiveLanguage.AddValue(3ul, Resources.strActiveLanguageTurkish);
                        formatActiveLanguage.AddValue(4ul, Resources.strActiveLanguageSpanish);
                        formatActiveLanguage.AddValue(5ul, Resources.strActiveLanguageItalian);
                        formatActiveLanguage.AddValue(7ul, Resources.strActiveLanguageFrench);
                        formatActiveLanguage.AddValue(8ul, Resources.strActiveLanguageChinese);
                        return;
                }
            }

            // default: all languages
            activeLanguage.StateProvider.SetRange(0ul, 1ul, 2ul, 3ul, 4ul, 5ul, 6ul, 7ul, 8ul);

            activeLanguage.FormatProvider = formatActiveLanguage;

            // Description texts of the language items used in the method "ToString()"
            // of the PAC3200SParameterFormatProvider.
            formatActiveLanguage.AddValue(0ul, Resources.strActiveLanguageGerman);
            formatActiveLanguage.AddValue(1ul, Resources.strActiveLanguageEnglish);
            formatActiveLanguage.AddValue(2ul, Resources.strActiveLanguagePortugese);
            formatActiveLanguage.AddValue(3ul, Resources.strActiveLanguageTurkish);
            formatActiveLanguage.AddValue(4ul, Resources.strActiveLanguageSpanish);
            formatActiveLanguage.AddValue(5ul, Resources.strActiveLanguageItalian);
            formatActiveLanguage.AddValue(6ul, Resources.strActiveLanguageRussian);
            formatActiveLanguage.AddValue(7ul, Resources.strActiveLanguageFrench);
            formatActiveLanguage.AddValue(8ul, Resources.strActiveLanguageChinese);
        }

		
		/// <summary>
		/// Gets or sets the culture information that
		/// will be used for localization.
		/// </summary>
		/// <value>The culture.</value>
		public override CultureInfo CultureInfo
		{
			get
			{
				return cultureInfo;
			}
			set
			{
				// The field is stored first because the localisation and the category rebuild
				// below run after it and use the new culture.
				cultureInfo = value;

				// do Localize
				LocalizePAC3200Parameters();
				
				// rebuild category list
				RebuildCategoryList();
			}
		}
	}
}
