/*
 * Translates LED colors for PAC3120 and PAC3220 devices between stored integer codes and Color
 * values, in both directions. setSelectedColorToControl reads the Color_on and Color_off codes and
 * writes matching colors into ColorOnProp and ColorOffProp. setSelectedColorToProperty reads those
 * Color properties back and writes the codes. Both use one table (0 Red, 1 Yellow, 2 Orange, 3
 * Green, 4 Cyan, 5 Blue, 6 Purple, 7 White), so a change to one switch must be copied to the other
 * to keep round trips stable. Other devices are left untouched.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.XPath;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Business
{
    public class LEDColorHandler
    {
        public static void setSelectedColorToControl(Device device)
        {
            // The check is on the device name string, unlike the reverse method, which checks
            // TypeId; any other name leaves the device unchanged.
            if(device.Name == "PAC3120" || device.Name == "PAC3220")
            {
                // The raw stored codes are read as objects, so Convert.ToInt32 accepts any numeric
                // type, and a null value converts to 0, which means Red.
                object color_on = device.GetProperty<Properties.IProperty>("Color_on").Value.Value;
                object color_off = device.GetProperty<Properties.IProperty>("Color_off").Value.Value;
                Properties.IProperty colorOnProp = device.GetProperty<Properties.IProperty>("ColorOnProp");
                Properties.IProperty colorOffProp = device.GetProperty<Properties.IProperty>("ColorOffProp");
                // Example: a stored code of 3 sets ColorOnProp to Color.Green.
                switch(Convert.ToInt32(color_on))
                {
                    case 0:
                        device.SetValue(colorOnProp, Color.Red);
                        break;
                    case 1:
                        device.SetValue(colorOnProp, Color.Yellow);
                        break;
                    case 2:
                        device.SetValue(colorOnProp, Color.Orange);
                        break;
                    case 3:
                        device.SetValue(colorOnProp, Color.Green);
                        break;
                    case 4:
                        device.SetValue(colorOnProp, Color.Cyan);
                        break;
                    case 5:
                        device.SetValue(colorOnProp, Color.Blue);
                        break;
                    case 6:
                        device.SetValue(colorOnProp, Color.Purple);
                        break;
                    case 7:
                        device.SetValue(colorOnProp, Color.White);
                        break;
                    // Codes outside 0..7 fall back to Red, the same as code 0, so the reverse
                    // method will later store 0.
                    default:
                        device.SetValue(colorOnProp, Color.Red);
                        break;
                }

                // The off color goes through the same table, independently of the on color.
                switch (Convert.ToInt32(color_off))
                {
                    case 0:
                        device.SetValue(colorOffProp, Color.Red);
                        break;
                    case 1:
                        device.SetValue(colorOffProp, Color.Yellow);
                        break;
                    case 2:
                        device.SetValue(colorOffProp, Color.Orange);
                        break;
                    case 3:
                        device.SetValue(colorOffProp, Color.Green);
                        break;
                    case 4:
                        device.SetValue(colorOffProp, Color.Cyan);
                        break;
                    case 5:
                        device.SetValue(colorOffProp, Color.Blue);
                        break;
                    case 6:
                        device.SetValue(colorOffProp, Color.Purple);
                        break;
                    case 7:
                        device.SetValue(colorOffProp, Color.White);
                        break;
                    default:
                        device.SetValue(colorOffProp, Color.Red);
                        break;
                }
            }
        }
        public static void setSelectedColorToProperty(ProjectItem device,TypeId typeId)
        {
            // The reverse direction is checked by TypeId rather than by device name.
            if (typeId == TypeId.PAC3120 || typeId == TypeId.PAC3220)
            {
                // The direct casts require both color properties to hold Color values; anything
                // else throws InvalidCastException.
                Color col_on = (Color)device.GetProperty<Properties.IProperty>("ColorOnProp").Value.Value;
                Color col_off = (Color)device.GetProperty<Properties.IProperty>("ColorOffProp").Value.Value;
                Properties.IProperty PropcolorOn = device.GetProperty<Properties.IProperty>("Color_on");
                Properties.IProperty PropcolorOff = device.GetProperty<Properties.IProperty>("Color_off");
                // Matching is by Color.Name, so only named colors hit a case. A Color built from
                // ARGB values has a hex name and falls to the default even when its components
                // equal a named color. Example: Color.Green gives 3.
                switch (col_on.Name)
                {
                    case "Red":
                        PropcolorOn.SetValue(0);
                        break;
                    case "Yellow":
                        PropcolorOn.SetValue(1);
                        break;
                    case "Orange":
                        PropcolorOn.SetValue(2);
                        break;
                    case "Green":
                        PropcolorOn.SetValue(3);
                        break;
                    case "Cyan":
                        PropcolorOn.SetValue(4);
                        break;
                    case "Blue":
                        PropcolorOn.SetValue(5);
                        break;
                    case "Purple":
                        PropcolorOn.SetValue(6);
                        break;
                    case "White":
                        PropcolorOn.SetValue(7);
                        break;
                    // An unrecognized color stores 0, the Red code.
                    default:
                        PropcolorOn.SetValue(0);
                        break;
                }

                // The off color is mapped with the same table.
                switch (col_off.Name)
                {
                    case "Red":
                        PropcolorOff.SetValue(0);
                        break;
                    case "Yellow":
                        PropcolorOff.SetValue(1);
                        break;
                    case "Orange":
                        PropcolorOff.SetValue(2);
                        break;
                    case "Green":
                        PropcolorOff.SetValue(3);
                        break;
                    case "Cyan":
                        PropcolorOff.SetValue(4);
                        break;
                    case "Blue":
                        PropcolorOff.SetValue(5);
                        break;
                    case "Purple":
                        PropcolorOff.SetValue(6);
                        break;
                    case "White":
                        PropcolorOff.SetValue(7);
                        break;
                    default:
                        PropcolorOff.SetValue(0);
                        break;
                }
            }
        }
    }
}
