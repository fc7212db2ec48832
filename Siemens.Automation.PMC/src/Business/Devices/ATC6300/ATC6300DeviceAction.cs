namespace Siemens.Automation.PMC.Business.Devices.ATC6300
{
   public class ATC6300DeviceAction : ATC6x00DeviceAction
   {
      /// <summary>
      /// The identifier and address container are passed to the ATC6x00DeviceAction base class,
      /// which holds the shared logic. Only these values are specific to the ATC6300.
      /// </summary>
      private static readonly ATC6x00DeviceIdentifier m_Identifier
         = new ATC6x00DeviceIdentifier(
            /*Name      */"ATC6300",
            /*Order ID  */"3KC9000-8TL40",
            /*VendorName*/"Siemens (42)",
            /*Device code*/118);

      /// <summary>
      /// Returns the "address container" for the device.
      /// Contains all the addresses needed to communicate with the device (including those of the exansion modules).
      /// </summary>
      private static readonly ATC6x00RegisterAddressContainer m_AddressContainer = new ATC6x00RegisterAddressContainer() {
         Menu = 0x5000,                //20480
         Submenu = 0x5001,             //20481
         Parameter = 0x5002,           //20482
         ParameterContent = 0x5004,    //20484
         DeviceExpansionModule = 0x20f1,      //8433 => ATC expert module
         Password = 0x1FEE,                  //8182
         DeviceExpansionModule1 = 0x800E,    //32782
         DeviceExpansionModule2 = 0x8010,    //32784
         DeviceExpansionModule3 = 0x8012     //32786
      };

      /// <summary>
      /// Gets the device code.
      /// </summary>
      /// <value>The device code.</value>
      public static byte DeviceCode => m_Identifier.DeviceCode;
      /// <summary>
      /// Gets the device order ID.
      /// </summary>
      /// <value>The device order ID.</value>
      public static string DeviceOrderID => m_Identifier.OrderID;
      /// <summary>
      /// Returns an instance of the address container for the device.
      /// Contains all the addresses needed to communicate with the device (including those of the exansion modules).
      /// </summary>
      public static ATC6x00RegisterAddressContainer AddressContainer => m_AddressContainer;
      /// <summary>
      /// Gets the device expansion module3. This Module does not exist. For compatibility reasons only
      /// </summary>
      /// <value>The device expansion module3.</value>
      public override byte DeviceExpansionModule3 => 0;

      /// <summary>
      /// Initializes a new instance of the <see cref="ATC6300DeviceAction"/> class.
      /// </summary>
      /// <param name="device">Device to generate action for.</param>
      /// <param name="actionText">Action text</param>
      public ATC6300DeviceAction(Device device, string actionText) : base(device, actionText, m_Identifier, m_AddressContainer) {}
   }
}
