/*
 * Describes a third-party device whose measuring channels and categories come from user-entered
 * data-point and category properties rather than from a fixed definition. Its parameter data loads
 * once on a background task, and the static ParameterSet is shared by every instance, so
 * CreateNewChannels and GenerateDynamicDropdown change the channel tree, dropdowns and resource
 * texts for all of them. CreateNewChannels reads the DataPoint{n} properties named in
 * ThirdPartyDeviceHandler._properties and files each channel that has a register address under its
 * category. SetValue and AdjustProperty rebuild the category dropdown when the category count or a
 * category text changes, and loading to and from the device is switched off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Devices.ThirdPartyDevice;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.ThirdPartyDevice
{
  /// <summary>
  /// Device implementation for third-party devices with custom data points.
  /// </summary>
  public class ThirdPartyDevice : Device, ICloudDataProvider
  {
    /// <summary>
    /// Started in the static constructor; ParameterSet and ParameterDependencies wait on its
    /// result.
    /// </summary>
    private static readonly Task<Tuple<Properties.ParameterSet, ParameterDependencies>> m_ParameterTask;
    public static Dictionary<string, string> _dictionary { get; set; } = new Dictionary<string, string>();

    static ThirdPartyDevice()
    {
      // This uses the current language, as the resource strings
      // are part of the ParameterSet, so they can only be translated
      // at the time it is loaded.
      Language language = Languages.GetCurrentLanguage();

      // Load Parameter data async when type is loaded to use time before first call of new Item.
      m_ParameterTask = Task<Tuple<Properties.ParameterSet, ParameterDependencies>>.Factory.StartNew(() => InitializeParameterData(language, "ThirdPartyDevice"));
	    
      // Add factory method
      DeviceFactory.Add(TypeId.ThirdPartyDevice, () =>
      {
        Device device = new ThirdPartyDevice();
        device.InitializeNewDevice(ParameterSet);
        return device;
      });
    }

    /// <summary>
    /// Empty; calling it forces the static constructor, which starts the load and registers the
    /// factory.
    /// </summary>
    [UsedImplicitly]
    public static void Initialize()
    {}

        /// <summary>
        /// Dependencies between properties.
        /// </summary>
        internal static ParameterDependencies ParameterDependencies
        {
            get { return m_ParameterTask.Result.Item2; }
        }

	    /// <summary>
	    /// parameterset of the device
	    /// </summary>
	    public static Properties.ParameterSet ParameterSet
	    {
		    get { return m_ParameterTask.Result.Item1; }
	    }


	    /// <summary>
	    /// returns true is the parameter set is loaded
	    /// </summary>
	    [UsedImplicitly]
	    public static bool IsParameterSetLoaded => m_ParameterTask.IsCompleted;


	    /// <summary>
	    /// Unlike the factory path, this builds the device directly, gives it a fresh Guid and
	    /// names it after the type id.
	    /// </summary>
	    public static ThirdPartyDevice NewItem()
    {
        ThirdPartyDevice item = new ThirdPartyDevice() {ID = Guid.NewGuid()};
        item.InitializeNewDevice(ParameterSet);
        item.Name = TypeId.ThirdPartyDevice.ToString();
        return item;
    }
        
	  /// <summary>
	  /// Uses the device's own TCP settings and its Name property; a gateway is only followed when
	  /// the direct parent is a UDC.
	  /// </summary>
	  public override EthernetInterface GetEthernetInterface()
    {
	    EthernetInterface ethInterface = new EthernetInterface()
	    {
			DeviceName = ParameterSetProperties.Get("Name").ToString(),
		    HostAddress = Handle.Communication.Tcp.HostAddress,
            Port = Handle.Communication.Tcp.Port
		};

      if (Handle.GetGatewayParent().IsNotNull() && Handle.GetGatewayParent().TypeId == TypeId.UDC)
      {
        string pcInterface = Handle.Communication.PCInterface;
        IProjectItemHandle udc = Handle.GetGatewayParent();
        // If the UDC has its own parent, that parent becomes the target and the UDC's PC interface
        // is used.
        if (udc != null && udc.GetGatewayParent() != null)
        {
          pcInterface = udc.Communication.PCInterface;
          udc = udc.GetGatewayParent();
        }
        ethInterface.ExternalIdentifier = Handle.Communication.ExternalIdentifier;
        return GetEthernetGatewayInterface(ethInterface, pcInterface, udc);
      }
      return ethInterface;
    }

    internal override ParameterDependencies GetParameterDependencies()
    {
        return ParameterDependencies;
    }

    public override Properties.ParameterSet GetParameterSet()
    {
        return ParameterSet;
    }

    /// <summary>
    /// Neither direction of loading between PC and device is offered for this type.
    /// </summary>
    public override bool IsLoadToPCSupported => false;


    public override bool IsLoadToDeiceSupported => false;

    /// <summary>
    /// After the base adjustment, adjusting the category count rebuilds the category dropdown.
    /// </summary>
    public override void AdjustProperty(Properties.IParameterSetItem item)
    {
      base.AdjustProperty(item);
      if (item.Name == "NumberOfCustomCategories")
      {
        GenerateDynamicDropdown();
      }
    }

        
    /// <summary>
    /// Rebuilds ParameterSet.ChannelTree from scratch, with one pass per custom data point.
    /// </summary>
    public void CreateNewChannels()
    {
      ParameterSet.ChannelTree.Items.Clear();
      // Declared outside the loop, so a data point with no _CategoryName property is filed under
      // the category of the previous one.
      string categoryNameFound = "";
      string englishCategorie = "";
      string strLanguage = "DataPoint{0}_Name";
      // With NumberOfCustomDataPoints at 0 the loop does not run and the tree stays empty; with 3,
      // data points 1 to 3 are read.
      for (int count = Convert.ToInt32(ParameterSetProperties.Get<Properties.IProperty>("NumberOfCustomDataPoints").Value.ToString()), i = 1; i <= count; i++)
      {
        Channel channel = Channel.NewItem();
        // An existing instance channel for DataPoint{i}_Name is reused in place of the new
        // channel, keeping the same object.
        ParameterSetItemInstanceChannel instanceChannel = ParameterSetChannels.Get<ParameterSetItemInstanceChannel>(string.Format(strLanguage, i));
        if (instanceChannel != null && instanceChannel.Channel != null)
        {
          channel = instanceChannel.Channel;
        }
        // A fresh category is made for each data point and is replaced below by an existing
        // category of the same name.
        Item category = Category.NewItem();
        channel.MeasurementType = MeasurementType.None;
        // Each template is formatted with i, so DataPoint{0}_Unit becomes DataPoint2_Unit for i =
        // 2; templates with no matching property are skipped.
        foreach (string propName in ThirdPartyDeviceHandler._properties)
        {
          string nameofproperty = string.Format(propName, i);
          Properties.IProperty property = ParameterSetProperties.Get<Properties.IProperty>(nameofproperty);
          if (property == null) continue;
          // Only an internal _Name property sets the channel name; it comes first in the template
          // list, so the language entries below already see that name.
          if (property.Internal && string.Format(strLanguage, i) == nameofproperty)
          {
            channel.Name = property.Value.ToString();
            continue;
          }
          // The English text becomes the channel Text only when the current language is not
          // German; the German text is stored as a resource but never set as Text.
          if (property.Name.EndsWith("_Language_English") && Languages.GetCurrentLanguage().ToLanguageString() != "de")
          {
            englishCategorie = property.Value.ToString();
                            SetResource(Language.EN, channel.Name, englishCategorie);
            channel.Text = englishCategorie;
            continue;
          }
          else if (property.Name.EndsWith("_Language_German"))
          {
            englishCategorie = property.Value.ToString();
                            SetResource(Language.DE, channel.Name, englishCategorie);
            continue;
          }
          if (property.Name.EndsWith("_RegisterAddress"))
          {
            channel.RegisterAddress = property.Value.ToUShort();
            continue;
          }
          if (property.Name.EndsWith("_RegisterCount"))
          {
            channel.RegisterCount = property.Value.ToUShort();
            continue;
          }
          // These three suffixes are not used to build the channel and are skipped.
          if (property.Name.EndsWith("_ByteOffset") || property.Name.EndsWith("_ByteCount") || property.Name.EndsWith("_BitOffset"))
          {
            continue;
          }
          if (property.Name.EndsWith("_CategoryName"))
          {
            // An empty value or the default text leaves the category unnamed, with the default
            // text stored as its English resource.
            if (property.Value.ToString().IsNullOrEmpty() || property.Value.ToString() == "Custom measuring values")
            {
              category.Name = "";
                                    ParameterSet.SetResourceValue(Language.EN, category.Name + "_Text", "Custom measuring values");
            }
            else
            {
              // The value is mapped to a dropdown item name when one matches; otherwise the raw
              // value becomes the name.
              string categoryItemName = property.GetDropDownList().FindItemByValueMember(property.Value.ToString())?.Name ?? property.Value.ToString();
              Item existingCategory = ParameterSet.ChannelTree.Items.GetAllItems().Where(x => x.Name == categoryItemName).FirstOrDefault();
              // Reusing an existing Category lets several data points share one category object.
              if (existingCategory != null && existingCategory is Category)
              {
                category = existingCategory;
              }
              category.Name = categoryItemName;
            }
                            UpdateResx(category.Name);
            categoryNameFound = category.Name;
            continue;
          }
          // No continue follows, but none of the later suffix checks match a scale-factor name.
          if (property.Name.EndsWith("_ScaleFactor"))
          {
            channel.Scale = Convert.ToInt32(property.Value.ToString());
          }
          if (property.Name.EndsWith("_ValueFormat"))
          {
            string valueFormat = property.Value.ToString();
            // The mapping reads the channel's current ByteCount, which this loop does not set.
            channel.FormatType = SetChannelValueFormat(channel, valueFormat);
            continue;
          }
          if (property.Name.EndsWith("_DisplayFormat"))
          {
            string displayFormat = property.Value.ToString();
            channel.DisplayFormat = SetDisplayFormatType(channel, displayFormat);
            continue;
          }
          if (property.Name.EndsWith("_Unit"))
          {
            channel.Unit = property.Value.ToString();
            continue;
          }
        }
        // Channels without a register address are left out of the tree.
        if (channel.RegisterAddress > 0)
        {
          // For example, take two points that are both in category Pumps: the first finds none, so
          // its category is added at the top level with its channel; the second finds it and its
          // channel is appended there.
          if (ParameterSet.ChannelTree.Items.Cast<Category>().Where(x => x.Name == categoryNameFound).ToList().Count > 0)
          {
            if (instanceChannel == null)
            {
              // The channel goes into the first item anywhere in the tree with that name, which
              // may be a nested item.
              ParameterSet.ChannelTree.Items.GetAllItems().Where(x => x.Name == categoryNameFound).FirstOrDefault().Items.Add(channel);
            }
            else
            {
              ParameterSet.ChannelTree.Items.GetAllItems().Where(x => x.Name == categoryNameFound).FirstOrDefault().Items.Add(instanceChannel.Channel);
            }
          }
          else
          {
            category.Items.Add(channel);
            ParameterSet.ChannelTree.Items.Add(category);
          }
        }
      }
    }

        /// <summary>
        /// Existing keys are left untouched, so the first text stored for a name is kept.
        /// </summary>
        private void UpdateResx(string value)
        {
            if (!ParameterSet.LanguagePackActive.ContainsKey(value + "_Text"))
            {
                ParameterSet.LanguagePackActive.Add(value + "_Text", value);
            }
        }
        
        /// <summary>
        /// Maps the display-format index to a type: "1" and "4" both give X, and "3" also attaches
        /// the YesNo dropdown to the channel. A null channel, an empty index or an unknown index
        /// gives Scale.
        /// </summary>
        private DisplayFormatType SetDisplayFormatType(Channel ch, string indexValue)
    {
      if (ch != null && !indexValue.IsNullOrEmpty())
      {
        switch (indexValue)
        {
          case "0":
            return DisplayFormatType.Scale;
          case "1":
            return DisplayFormatType.X;
          case "2":
            return DisplayFormatType.X_XXkUnit;
          case "3":
            ch.DropDownListName = ParameterSet.GetDropDownCollection("YesNo").Name;
            return DisplayFormatType.Dropdown;
          case "4":
            return DisplayFormatType.X;
          case "5":
            return DisplayFormatType.Timestamp;
        }
      }
      return DisplayFormatType.Scale;
    }
    /// <summary>
    /// The index picks the kind and the channel's ByteCount picks the width: "1" with 2 bytes gives
    /// Integer16_ModbusDevice, "0" with 4 gives Float_ModbusDevice, and "0" with 2 falls back to
    /// Text. Text is also the result for "3", for unknown indexes, for empty input and for a null
    /// channel.
    /// </summary>
    private MeasurementFormatType SetChannelValueFormat(Channel ch, string indexValue)
    {
      if (ch != null && indexValue.IsNotNullOrEmpty())
      {
        ushort channelByteCount = ch.ByteCount;
        switch (indexValue)
        {
          case "0":
            switch (channelByteCount)
            {
              case 4:
                return MeasurementFormatType.Float_ModbusDevice;
              case 8:
                return MeasurementFormatType.Double;
              default:
                return MeasurementFormatType.Text;
            }

          case "1":
            switch (channelByteCount)
            {
              case 1:
                return MeasurementFormatType.Byte;
              case 2:
                return MeasurementFormatType.Integer16_ModbusDevice;
              case 4:
                return MeasurementFormatType.Integer32_ModbusDevice;
              case 8:
                return MeasurementFormatType.Integer64_ModbusDevice;
              default:
                return MeasurementFormatType.Text;
            }
          case "2":
            switch (channelByteCount)
            {
              case 1:
                return MeasurementFormatType.Byte;
              case 2:
                return MeasurementFormatType.Unsigned16_ModbusDevice;
              case 4:
                return MeasurementFormatType.Unsigned32_ModbusDevice;
              case 8:
                return MeasurementFormatType.Unsigned64_ModbusDevice;
              default:
                return MeasurementFormatType.Text;
            }
          case "3":
            return MeasurementFormatType.Text;
          case "4":
            return MeasurementFormatType.Timestamp;
        }
      }
      return MeasurementFormatType.Text;
    }

			/// <summary>
			/// Generates the DropdownCollection for the category dropdownlist
			/// </summary>
		private void GenerateDynamicDropdown()
		{
			// After trimming, the collection keeps at most custCategories_Number + 1 items, and
			// any missing custom category items are then appended.
			DropDownCollection ddc_Category = ParameterSet.GetDropDownCollection("DDC_Category");

			int custCategories_Number = int.Parse(ParameterSetProperties.Get<Properties.IProperty>("NumberOfCustomCategories").ToString());


            //Delete the remaining custom categories if necessary
            if (custCategories_Number + 1 < ParameterSet.GetDropDownCollection("DDC_Category").Items.Count)
            {
                // For example, with 5 items and 2 categories, the items from index 3 on are
                // removed, leaving 3.
                ParameterSet.GetDropDownCollection("DDC_Category").Items.RemoveRange((custCategories_Number + 1) ,
                    ParameterSet.GetDropDownCollection("DDC_Category").Items.Count - (custCategories_Number + 1));
            }

			if (custCategories_Number > 0)
			{
				// Categories are numbered from 1, matching the Category{n}_Language_* property
				// names.
				for (int dnCcategoriesPropIndex = 1; dnCcategoriesPropIndex <= custCategories_Number; dnCcategoriesPropIndex++)
				{
					string eName = ParameterSetProperties.Get<Properties.IProperty>("Category" + dnCcategoriesPropIndex + "_Language_English").Value.ToString();
					string eText = ParameterSetProperties.Get<Properties.IProperty>("Category" + dnCcategoriesPropIndex + "_Language_English").Value.ToString();
                    Property property;
                    Property gProp;

					string gText = ParameterSetProperties.Get<Properties.IProperty>("Category" + dnCcategoriesPropIndex + "_Language_German").Value.ToString();
                    string categoryName = ParameterSetProperties.Get<Properties.IProperty>("Category" + dnCcategoriesPropIndex + "_Language_English").Name;

                    property = ParameterSet.DictionaryProperties.Values.OfType<Property>()
                        .SingleOrDefault(x => x.Name == "Category" + dnCcategoriesPropIndex + "_Language_German");
                    gProp = ParameterSet.DictionaryProperties.Values.OfType<Property>()
                        .SingleOrDefault(x => x.Name == "Category" + dnCcategoriesPropIndex + "_Language_English");

                    // Item names are built from the English property name, such as
                    // DDL_Category1_Language_English, so each category is added only once.
                    if (ParameterSet.GetDropDownCollection("DDC_Category").FindItemByName("DDL_" + categoryName) == null)
					{
						DropDownListItem item = DropDownListItem.NewItem();
						item.Name = "DDL_" + categoryName;
						item.SupportedFirmware = ParameterSetProperties.Get<Properties.IProperty>("Firmware").Value.ToString();
						// Splitting the property name on '_' gives Category{n}, so the value
						// member comes from the Category{n}_Name property.
						item.ValueMember = ParameterSetProperties.Get<Properties.IProperty>(categoryName.Split('_')[0] + "_Name").Value.ToString();
						ddc_Category.Items.Add(item);

						ParameterSet.SetResourceValue(Language.EN, item.Name + "_Text", eName);
						ParameterSet.SetResourceValue(Language.DE, item.Name + "_Text", gText);
					}
					else if(gProp.Default != eText || property.Default != gText)
					{
                        //Update resx file

						string itemName = ParameterSet.GetDropDownCollection("DDC_Category").FindItemByName("DDL_" + categoryName).Name;
						// Existing items get their EN and DE texts refreshed only when either
						// language property differs from its default.
						ParameterSet.SetResourceValue(Language.EN, itemName + "_Text", eName);
						ParameterSet.SetResourceValue(Language.DE, itemName + "_Text", gText);
					}
				}
			}

			// Reapplies the current language so the new or changed texts take effect.
			ParameterSet.SetCulture(Languages.GetCurrentLanguage());
		}

		/// <summary>
		/// Resource keys are the name with _Text appended, which matches the keys used elsewhere in
		/// this class.
		/// </summary>
		private void SetResource(Language lang, string name, string value)
		{
			ParameterSet.SetResourceValue(lang, name + "_Text", value);
		}

                internal override void SetValue(Siemens.Automation.PMC.Business.Properties.IProperty property, object value)
                {
                    // The value change and any dropdown rebuild both happen inside one update
                    // scope, which ends when the using block disposes it.
                    using (BeginUpdate())
                    {
                        base.SetValue(property, value);

                        switch (property.Name)
                        {
                            case "NumberOfCustomCategories":
                                GenerateDynamicDropdown();
                                break;
                        }

                        // A change to any Category…_Language_… property rebuilds the dropdown, so
                        // edited texts reach its items.
                        if (property.Name.StartsWith("Category") && property.Name.Contains("_Language_"))
                        {
                            GenerateDynamicDropdown();
                        }
                    }
                }

    public ICloudData CloudData
    {
      // Created on first access and reused afterwards.
      get { return m_CloudData ?? (m_CloudData = new CloudData()); }
    }
    private ICloudData m_CloudData;
  }
}
