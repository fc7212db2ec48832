/*
 * Builds and checks a full registration string: a 17-character partial registration, a hyphen, and
 * a five-character extension computed from characters inside the partial. CreateFullRegistration
 * appends the extension that CreateEncryptedRegExtension computes. IsRegistrationValid rebuilds
 * the full string from its first 17 characters and compares. GetNbrDevicesAllowed maps characters
 * 4–5 to a device count. Every failure is rethrown wrapped in a new Exception that names the
 * method.
 */
using System;

namespace Siemens.Automation.PMC.Driver.SEA.Utils
{
	/// <summary>
	/// Summary description for AEMRegistration.
	/// </summary>
	public class AEMRegistration
	{
        #region Private Fields

        /// <summary>
        /// 17 partial characters + 1 hyphen + 5 extension characters = 23.
        /// </summary>
        private const int MIN_FULL_REGISTRATION_LEN = 23;

        #endregion Private Fields

        #region Public Methods

        #region Method CreateEncryptedRegExtension

        /// <summary>
        /// Computes the five character extension that is concatenated onto the partial
        /// registration to create the complete full registration
        /// </summary>
        /// <param name="strRegistrationID"></param>
        /// <returns></returns>
        public static string CreateEncryptedRegExtension(string strRegistrationID)
		{
            //AEM_RegID
            string nMinor;
            string[] strParts;
            string strCustomerNumber = "";
            string strTemp = "";
            string RegExt;

            try
            {           
                // A null input fails here with a NullReferenceException, which the catch wraps
                // like any other failure.
                if ( strRegistrationID.Length < 17 )
                {
                    throw new System.ArgumentException("strRegistrationID is too short");
                }
             
                // These are the same two characters that GetNbrDevicesAllowed reads as the minor
                // version.
                nMinor = strRegistrationID.Substring(4,2);
                strParts = strRegistrationID.Split('-');
                // The input needs at least four hyphen-separated parts, and the fourth part needs
                // at least five characters; otherwise indexing or Substring throws and the error
                // is wrapped.
                strCustomerNumber = strParts[3];

                // Reorders characters into an eight-character string: minor "03" and customer part
                // "12345" give "3"+"3"+"5"+"0"+"4"+"12"+"3" = "33504123".
                strTemp = nMinor.Substring(1, 1) + nMinor.Substring(1, 1) + strCustomerNumber.Substring(4, 1) + 
                    nMinor.Substring(0, 1) + strCustomerNumber.Substring(3, 1) + strCustomerNumber.Substring(0, 2) + strCustomerNumber.Substring(2, 1);
                // ToInt32 fails on non-digits. The *2 and /3 are integer operations done before
                // the double multiply, so 33504123 becomes 67008246 and then 22336082, with the
                // remainder dropped. Eight digits times 2 stays below Int32.MaxValue.
                strTemp = Convert.ToString(Convert.ToInt32(strTemp) * 2 / 3 * 3.141592653589793);
                // Keeps the first five characters of the double's string form; a shorter string
                // makes Substring throw.
                RegExt = strTemp.Substring(0, 5);
            }
            catch (Exception e)
            {
                throw new Exception("AEMRegistration : CreateEncryptedRegExtension failed", e);
            }
            return RegExt;
        }

        #endregion Method CreateEncryptedRegExtension

        #region Method CreateFullRegistration

        /// <summary>
        /// This call will create the full Registration string to be placed inside the Registry. Call is followed by
        /// IsRegistrationValid to make sure that AEM_RegID is valid.
        /// </summary>
        /// <param name="strPartialRegistration"></param>
        /// <returns></returns>
        public static string CreateFullRegistration(string strPartialRegistration)
        {
            // The input is not trimmed, so a partial longer than 17 characters still gets an
            // extension appended, while IsRegistrationValid rebuilds only from the first 17.
            try
            {
                { return strPartialRegistration + "-" + CreateEncryptedRegExtension(strPartialRegistration); }
          
            }
            catch (Exception e)
            {
                throw new Exception("AEMRegistration : CreateFullRegistration failed", e);
            }
        }

        #endregion Method CreateFullRegistration

        #region Method GetNbrDevicesAllowed

        /// <summary>
        /// MinorVer of 00 returns 0 to indicate error
        /// </summary>
        /// <param name="strFullRegistration"></param>
        /// <returns></returns>
        public static int GetNbrDevicesAllowed(string strFullRegistration)
        {
            int nNbrDevsAllowed;
            try
            {
                // Only the length is checked here, not the extension, so a correct count depends
                // on the string also passing IsRegistrationValid.
                if (strFullRegistration.Length < MIN_FULL_REGISTRATION_LEN)
                {
                    throw new System.ArgumentException("strRegistrationID is too short");
                }

                string sMinorVer;
                sMinorVer = strFullRegistration.Substring(4,2);
                // Any other code, including "00", gives 0 rather than throwing.
                switch (sMinorVer)
                {
                    case "01": { nNbrDevsAllowed = 32768;  break; }
                    case "02": { nNbrDevsAllowed = 2;      break; }
                    case "03": { nNbrDevsAllowed = 12;     break; }
                    case "04": { nNbrDevsAllowed = 25;     break; }
                    case "05": { nNbrDevsAllowed = 50;     break; }
                    case "06": { nNbrDevsAllowed = 100;    break; }
                    default:   { nNbrDevsAllowed = 0;      break; }
                }
            }
            catch (Exception e)
            {
                throw new Exception("AEMRegistration : GetNbrDevicesAllowed failed", e);
            }
            return nNbrDevsAllowed;
        }
        #endregion Method GetNbrDevicesAllowed

        #region Method IsRegistrationValid

        public static bool IsRegistrationValid(string strFullRegistration)
        { 
            try
            {
                // The comparison is exact, so a different extension or extra trailing characters
                // return false; input shorter than 17 characters throws from Substring and is
                // wrapped.
                if (CreateFullRegistration(strFullRegistration.Substring(0,17)) != strFullRegistration) 
                { 
                    return false; 
                }	
                return true;
            }
            catch (Exception e)
            {
                // Errors from the nested calls arrive already wrapped, so the inner-exception
                // chain can be several levels deep.
                throw new Exception("AEMRegistration : IsRegistrationValid failed", e);
            }
        }

        #endregion Method IsRegistrationValid

        #endregion Public Methods 

	} //end of class AEMRegistration

} //end of namespace Siemens.Automation.PMC.Driver.SEA.Utils
