namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL10
{
    /// <summary>
    /// This class parses the MLFB number and returns the corresponding values.
    /// </summary>
    internal class Sentron3WL10MLFBProvider : ISentron3WL10MLFBProvider
    {
        public virtual string GetMlfbBase()
        {
            return "3WL10";
        }

        /// <summary>
        /// Returns the EtuType value from the given MLFB.
        /// The etu type code is parsed from the MLFB:
        /// i.e. 3WL10xx-yAEz, where E is the etu type
        /// </summary>
        /// <param name="mlfb">the MLFB</param>
        /// <returns>the etu-type value from the MLFB, else -1</returns>
        public int GetEtuTypeFromMlfb(string mlfb)
        {
            // Only 12-character order numbers are decoded. For example, "3WL1006-2AE0" has index
            // 10 = 'E', which gives 3.
            if (mlfb.Length != 12)
            {
                return -1;
            }
            switch (mlfb[10])
            {
                case 'B':
                    return 0;
                case 'C':
                    return 1;
                case 'D':
                    return 2;
                case 'E':
                    return 3;
                case 'F':
                    return 4;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Returns the code of the etu type part of the MLFB for a given value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The appropriate code, else a blank</returns>
        public char GetEtuTypeFromValue(int value)
        {
            // This is the inverse of GetEtuTypeFromMlfb. Values outside 0..4 give a blank, not an
            // exception.
            switch (value)
            {
                case 0:
                    return 'B';
                case 1:
                    return 'C';
                case 2:
                    return 'D';
                case 3:
                    return 'E';
                case 4:
                    return 'F';
                default:
                    return ' ';
            }
        }

        /// <summary>
        /// Returns the Measuring Function from a given MLFB for a defined ETU type.
        /// The measuring function code is parsed from the MLFB:
        /// i.e. 3WL10xx-yAEz, where A is the measuring function
        /// </summary>
        /// <param name="mlfb">the MLFB</param>
        /// <param name="etu">the MLFBs etu type</param>
        /// <returns>the MLFB's measuring function char, else x</returns>
        public char GetMeasuringFuncFromMlfb(string mlfb, int etu)
        {
            // The etu argument is never read. Index 9 is returned unchecked, so any character can
            // come back.
            if (mlfb.Length != 12)
            {
                return 'x';
            }
            return mlfb[9];
        }


        public virtual int GetInFromMlfb(string mlfb)
        {
            const int LowIndex = 5;
            const int Count = 2;

            // Unlike the other parsers, a 13-character number is also accepted. Characters 5 and 6
            // hold the rating, so "3WL1012-..." gives 1250.
            if (mlfb.Length != 12 && mlfb.Length != 13)
            {
                return -1;
            }

            var inString = mlfb.Substring(LowIndex, Count);
            switch (inString)
            {
                case "06":
                    return 630;
                case "08":
                    return 800;
                case "10":
                    return 1000;
                case "12":
                    return 1250;
                default:
                    return -1;
            }
        }
        
        /// <summary>
        /// Returns the code of the In part of the MLFB for a given value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The appropriate code, else null</returns>
        public virtual string GetInFromValue(int value)
        {
            switch (value)
            {
                case 630:
                    return "06";
                case 800:
                    return "08";
                case 1000:
                    return "10";
                case 1250:
                    return "12";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns the Poles from a given MLFB.
        /// The poles value is parsed from the MLFB:
        /// i.e. 3WL10xx-yAEz, where z holds the poles
        /// </summary>
        /// <param name="mlfb">the MLFB</param>
        /// <returns>the MLFB's poles int value, else -1</returns>
        public int GetPolesFromMlfb(string mlfb)
        {
            // In the last character, '0' and '3' mean 0, and '1', '2', '4', '5' mean 1.
            // GetPolesFromValues must stay consistent with this, GetPolesOrderFromMlfb and
            // GetDrawOutFromMlfb.
            if (mlfb.Length != 12)
            {
                return -1;
            }

            switch (mlfb[11])
            {
                case '0':
                case '3':
                    return 0;
                case '1':
                case '2':
                case '4':
                case '5':
                    return 1;
                default:
                    return -1;
            }
        }

        public virtual int GetAicFromMlfb(string mlfb)
        {
            const int AicIndex = 8;
            
            if (mlfb.Length != 12 && mlfb.Length != 13)
            {
                return -1;
            }

            // Index 8 holds the code, so "1".."3" map to 0..2. Other digits give -1.
            switch (mlfb[AicIndex])
            {
                case '1':
                    return 0;
                case '2':
                    return 1;
                case '3':
                    return 2;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Returns the code of the Aic part of the MLFB for a given value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The appropriate code, else a blank</returns>
        public virtual char GetAicFromValue(int value)
        {
            switch (value)
            {
                case 0:
                    return '1';
                case 1:
                    return '2';
                case 2:
                    return '3';
                default:
                    return ' ';
            }
        }

        /// <summary>
        /// Returns the polesOrder from a given MLFB.
        /// The polesOrder value is parsed from the MLFB:
        /// i.e. 3WL10xx-yAEz, where z is the polesOrder 
        /// </summary>
        /// <param name="mlfb">the MLFB</param>
        /// <returns>the MLFB's polesOrder int value, else -1</returns>
        public int GetPolesOrderFromMlfb(string mlfb)
        {
            if (mlfb.Length != 12)
            {
                return -1;
            }

            // '0' and '3' give 2 here, which pairs with poles 0 from GetPolesFromMlfb.
            switch (mlfb[11])
            {
                case '1':
                case '4':
                    return 0;

                case '2':
                case '5':
                    return 1;

                case '0':
                case '3':
                    return 2;

                default:
                    return -1;
            }
        }

        /// <summary>
        /// Returns the drawOut value from a given MLFB.
        /// The drawOut value is parsed from the MLFB:
        /// i.e. 3WL10xx-yAEz, where z is the polesOrder which contains drawOut info.
        /// </summary>
        /// <param name="mlfb">the MLFB</param>
        /// <returns>the MLFB's drawOut int value, else -1</returns>
        public int GetDrawOutFromMlfb(string mlfb)
        {
            const int polesOrderAndDraw = 11;

            if (mlfb.Length != 12)
            {
                return -1;
            }

            // '0' to '2' give 0 and '3' to '5' give 1. This is the split GetPolesFromValues uses
            // for its second character.
            switch (mlfb[polesOrderAndDraw])
            {
                case '0':
                case '1':
                case '2':
                    return 0;

                case '3':
                case '4':
                case '5':
                    return 1;

                default:
                    return -1;
            }
        }

        /// <summary>
        /// Converts the combinination of poles, polesOrder and drawOut
        /// values into the corresponding MLFB character.
        /// </summary>
        /// <param name="poles">The poles configuration</param>
        /// <param name="polesOrder">The order of the poles.</param>
        /// <param name="drawOut">The draw-out type</param>
        /// <returns>The MLFB character.</returns>
        public char GetPolesFromValues(int poles, int polesOrder, int drawOut)
        {
            // three poles
            if (poles == 0)
            {
                // When poles is 0, polesOrder is ignored. For example, (1, 1, 1) gives '5', and
                // decoding '5' gives poles 1, order 1, drawOut 1 again.
                return drawOut == 0 ? '0' : '3';
            }
            // poles order is power_pole
            if (polesOrder == 0)
            {
                return drawOut == 0 ? '1' : '4';
            }
            return drawOut == 0 ? '2' : '5';
        }
    }
}
