using System;
using System.Globalization;
using System.Linq;

namespace Siemens.Automation.PMC.Business.Properties.TypeConverters
{
    public class FloatConverter
    {
        /// <summary>
        /// Versuch, den Wert mittels der verschiedenen Sprachabhängigen CultureInfo zu parsen
        /// Dies ist nötig da verschiedene Teilsysteme WinCC Unterstützung (Maschinendaten), hmi scada (Conversion der Visu), Deutsch (Maske zum Editieren der Maschinendaten) verwenden
        /// </summary>
        /// <param name="value">Maschinendatums-Wert der zu konvertieren ist.</param>
        /// <returns>Der konvertierte Wert oder 0f, falls Konvertierung nicht möglich war.</returns>
        public static float ConvertToFloat(string value)
        {
            float result = 0f;

            var parsed = false;
            
            // Tries each UI culture in turn and stops at the first one that parses, so when
            // cultures disagree on a value, the order of the language list decides which reading
            // wins.
            foreach (var ci in Languages.Instance.GetLanguages().Select(x => x.CultureInfoUi))
            {
                parsed = float.TryParse(value, NumberStyles.Float, ci, out result);
                if (parsed)
                {
                    break;
                }
            }

            if (!parsed)
            {
                var erg = string.Empty;

                // Salvage pass: scans right to left, keeping digits and '-' and turning the first
                // other character left of a digit into a decimal point, so the invariant parse below can read it.
                // Example: "1,5 mm" gives "1.5".
                for (var i = value.Length - 1; i >= 0; i--)
                {
                    if (char.IsNumber(value[i]) || value[i] == '-')
                    {
                        erg = value[i] + erg;
                    }
                    else
                    {
                        // Only one '.' is allowed, so any separators further left than the first
                        // one are simply dropped. Example: "1.234,5" gives "1234.5".
                        if (!erg.Contains(".") && erg.Any(c => char.IsNumber(c)))
                        {
                            erg = "." + erg;
                        }
                    }
                }

                // Whatever this parse produces is final; if it fails as well, result ends up as
                // 0f.
                float.TryParse(erg, NumberStyles.Float, CultureInfo.InvariantCulture, out result);
            }

            return result;
        }

        /// <summary>
        /// Konvertiert einen Wert des Float Datentyps von Value-DPS-Float in einen float
        /// </summary>
        /// <param name="value">Maschinendatums-Wert der zu konvertieren ist.</param>
        /// <param name="ci">Die CultureInfo mit der der Wert konvertiert werden soll.</param>
        /// <returns>Der konvertierte Wert oder 0f, falls Konvertierung fehlgeschlagen ist.</returns>
        public static float ConvertToFloat(string value, CultureInfo ci)
        {
            float.TryParse(value, NumberStyles.Float, ci, out var result);

            return result;
        }

        /// <summary>
        /// Prüft in allen unterstützen Sprachen ob der Wert in einen double konvertiert werden kann
        /// Anlass, HMI kodiert immer als CultureInfo.InvariantCulture, der Tooltip in WinCC kann aber auch in anderen Sprachen angezeigt werden und somit schlägt die Konvertierung in den default double fehl
        /// </summary>
        public static bool CanConvertToFloat(string value)
        {
            // Uses the same culture loop as ConvertToFloat, but does not fall back to salvaging
            // digits.
            foreach (var ci in Languages.Instance.GetLanguages().Select(x => x.CultureInfoUi))
            {
                if (float.TryParse(value, NumberStyles.Float, ci, out _))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Konvertiert einen Float-Wert mit den gegeben CultureInfo ins string, 
        /// anders als über den Member "ToString" können Nachkommastellen mit bis zum '#' Symbol berücksichtigt werden.
        /// </summary>
        /// <param name="value">Float-Wert der übergeben wird</param>
        /// <param name="ci">CultureInfo gegen die der Float formatiert wird.</param>
        /// <returns>string des bis zu 2 Nachkommastellen</returns>
        public static string ConvertToString(float value, CultureInfo ci)
        {
            return value.ToString("0.##", ci);
        }
    }
}
