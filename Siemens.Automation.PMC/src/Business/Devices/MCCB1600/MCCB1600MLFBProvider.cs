/*
 * Maps fields of a 3VA27 order number in both directions, overriding the Sentron3WL10 provider.
 * The character at index 8 encodes a value from 3 to 9, and the two characters at index 5 encode
 * an In value from 800 to 1600. Order numbers shorter than 12 characters give -1, and unknown
 * codes give -1, a space or null.
 */
namespace Siemens.Automation.PMC.Business.Devices.MCCB1600
{
    using Siemens.Automation.PMC.Business.Devices.Sentron3WL10;

    internal class MCCB1600MLFBProvider : Sentron3WL10MLFBProvider
    {
        public override string GetMlfbBase()
        {
            return "3VA27";
        }

        public override int GetAicFromMlfb(string mlfb)
        {
            if (mlfb.Length < 12)
                return -1;

            // Index 8 is the ninth character; '4' has no mapping, so '5' maps to 7 and any
            // unlisted character maps to -1.
            return mlfb[8] switch
            {
                '0' => 3,
                '1' => 4,
                '2' => 5,
                '3' => 6,
                '5' => 7,
                '6' => 8,
                '7' => 9,
                _ => -1,
            };
        }

        public override char GetAicFromValue(int value)
        {
            // Inverse of GetAicFromMlfb; values outside 3 to 9 give a space.
            return value switch
            {
                3 => '0',
                4 => '1',
                5 => '2',
                6 => '3',
                7 => '5',
                8 => '6',
                9 => '7',
                _ => ' ',
            };
        }

        public override int GetInFromMlfb(string mlfb)
        {
            if (mlfb.Length < 12)
                return -1;

            // Two characters from index 5: for "3VA2716…", the characters "16" give 1600.
            return mlfb.Substring(5, 2) switch
            {
                "80" => 800,
                "10" => 1000,
                "12" => 1250,
                "16" => 1600,
                _ => -1,
            };
        }

        public override string GetInFromValue(int value)
        {
            // Inverse of GetInFromMlfb; unlisted values give null instead of a code.
            return value switch
            {
                800 => "80",
                1000 => "10",
                1250 => "12",
                1600 => "16",
                _ => null,
            };
        }
    }
}
