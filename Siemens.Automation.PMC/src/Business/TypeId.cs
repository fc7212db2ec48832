/*
 * Defines TypeId, a value type that wraps one byte naming a kind of project item: the project, a
 * folder, or one of 37 device models, with 0 meaning Empty. Static methods build an id from a
 * stored byte or its decimal text, from a name, from a device class, or from an MLFB string.
 * Instance methods turn an id back into the byte, a display name or a device class. Equality and
 * hashing use only the byte, so equal ids are interchangeable as set and dictionary keys. The
 * s_Devices set is the device list that GetAll, GetAllDevices, IsDevice, IsUnknown and the variant
 * search in FromMlfb all read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business
{
   #region Type identifier

   /// <summary>
   /// Defines an identifier for project items like
   /// folders, projects and different kinds of devices.
   /// </summary>
   public struct TypeId
   {
      #region Type identifiers

      // NOTE: Do not change these mappings! For instance, because data is persisted
      //       using these identifiers.

      /// <summary>
      /// No specific type identifier value.
      /// </summary>
      public static readonly TypeId Empty = new TypeId(0);

      /// <summary>
      /// Defines the "Project".
      /// </summary>
      public static readonly TypeId Project = new TypeId(1);

      /// <summary>
      /// Defines the "Folder".
      /// </summary>
      public static readonly TypeId Folder = new TypeId(2);

      /// <summary>
      /// Defines the "PAC3000 (PAC3100)".
      /// </summary>
      public static readonly TypeId PAC3100 = new TypeId(3);

      /// <summary>
      /// Defines the "PAC 3200".
      /// </summary>
      public static readonly TypeId PAC3200 = new TypeId(4);

      /// <summary>
      /// Defines the "PAC 4200".
      /// </summary>
      public static readonly TypeId PAC4200 = new TypeId(5);

      /// <summary>
      /// Defines the "Sentron WL".
      /// </summary>
      public static readonly TypeId Sentron3WL = new TypeId(6);

      /// <summary>
      /// Defines the "Sentron VL".
      /// </summary>
      public static readonly TypeId Sentron3VL = new TypeId(7);

      /// <summary>
      /// Defines the "Sentron VA".
      /// </summary>
      public static readonly TypeId Sentron3VA = new TypeId(8);

      /// <summary>
      /// Defines the "BSD (COM100)".
      /// </summary>
      public static readonly TypeId COM100 = new TypeId(9);

      /// <summary>
      /// Defines the "BSD".
      /// </summary>
      public static readonly TypeId COM800 = new TypeId(10);

      /// <summary>
      /// Defines the "TD 500".
      /// </summary>
      public static readonly TypeId TD500 = new TypeId(11);

      /// <summary>
      /// Defines the "DSP 800".
      /// </summary>
      public static readonly TypeId DSP800 = new TypeId(12);

      /// <summary>
      /// Defines the "ATC 5300".
      /// </summary>
      public static readonly TypeId ATC5300 = new TypeId(13);

      /// <summary>
      /// Defines the "UMG".
      /// </summary>
      public static readonly TypeId UMG = new TypeId(14);

      /// <summary>
      /// Defines the "PAC5100".
      /// </summary>
      public static readonly TypeId PAC5100 = new TypeId(15);

      /// <summary>
      /// Defines the "PAC5200".
      /// </summary>
      public static readonly TypeId PAC5200 = new TypeId(16);

      /// <summary>
      /// Defines the "PAC1500".
      /// </summary>
      public static readonly TypeId PAC1500 = new TypeId(17);

      /// <summary>
      /// Defines the "PAC3200 T".
      /// </summary>
      public static readonly TypeId PAC3200T = new TypeId(18);

      /// <summary>
      /// Defines the "PAC1200".
      /// </summary>
      public static readonly TypeId PAC1200 = new TypeId(19);

      /// <summary>
      /// Defines the "PAC2200 CLP".
      /// </summary>
      public static readonly TypeId PAC2200 = new TypeId(20);

      /// <summary>
      /// Defines the "Sentron WL10".
      /// </summary>
      public static readonly TypeId Sentron3WL10 = new TypeId(21);

      /// <summary>
      /// Defines the "Sentron VA27". (Chianti 3VA27)
      /// </summary>
      public static readonly TypeId Sentron3VA27 = new TypeId(22);

      /// <summary>
      /// Defines the "ATC 6300".
      /// </summary>
      public static readonly TypeId ATC6300 = new TypeId(23);

      /// <summary>
      /// Defines the "SEM3".
      /// </summary>
      public static readonly TypeId SEM3 = new TypeId(24);

      /// <summary>
      /// Defines the "PAC1600".
      /// </summary>
      public static readonly TypeId PAC1600 = new TypeId(25);

      /// <summary>
      /// Defines the "TD 400".
      /// </summary>
      public static readonly TypeId TD400 = new TypeId(26);

      /// <summary>
      /// Defines the "ATC 6500".
      /// </summary>
      public static readonly TypeId ATC6500 = new TypeId(27);

      /// <summary>
      /// Defines the "UDC".
      /// </summary>
      public static readonly TypeId UDC = new TypeId(28);

      /// <summary>
      /// Defines the "Sentron WT".
      /// </summary>
      public static readonly TypeId Sentron3WT = new TypeId(29);

      /// <summary>
      /// Defines the "PAC3220".
      /// </summary>
      public static readonly TypeId PAC3220 = new TypeId(30);

      /// <summary>
      /// Defines the "PAC3120".
      /// </summary>
      public static readonly TypeId PAC3120 = new TypeId(31);

      /// <summary>
      /// Defines the "POWERcenter 1000 (POC1000)".
      /// </summary>
      public static readonly TypeId CDC = new TypeId(32);

      /// <summary>
      /// Defines the "AUXCOM".
      /// </summary>
      public static readonly TypeId AUXCOM = new TypeId(33);

      /// <summary>
      /// Defines the "Smart Fuse".
      /// </summary>
      public static readonly TypeId SMARTFUSE = new TypeId(34);

      /// <summary>
      /// Defines the "MCB-EM".
      /// </summary>
      public static readonly TypeId MCBEM = new TypeId(35);

      /// <summary>
      /// Defines the "MCB-AFDD-EM".
      /// </summary>
      public static readonly TypeId MCBAFDDEM = new TypeId(36);

      /// <summary>
      /// Values jump from 36 to 40 here, and no field uses 37 to 39. A stored byte in that gap
      /// reads back as an id whose IsUnknown is true, whose ToString gives an empty description and
      /// whose ToType throws.
      /// </summary>
      public static readonly TypeId Sentron3WA = new TypeId(40);

      /// <summary>
      /// Shown as "Modbus Device" by ToString, and FromString maps that same text back to this
      /// value.
      /// </summary>
      public static readonly TypeId ThirdPartyDevice = new TypeId(41);

      /// <summary>
      /// Highest assigned value. New ids must be declared above s_Devices: static initializers run
      /// in text order, so a field declared below the set would still hold its default (byte 0,
      /// equal to Empty) when the set is built.
      /// </summary>
      public static readonly TypeId PAC1020 = new TypeId(42);

      #endregion

      /// <summary>
      /// Set of device type identifiers.
      /// </summary>
      private static readonly HashSet<TypeId> s_Devices = new HashSet<TypeId>
      {
         PAC3100, PAC3120, PAC3200, PAC4200,
         Sentron3WL, Sentron3VL, Sentron3VA,
         COM100, COM800,
         TD500, DSP800, ATC5300, UMG,
         PAC5100, PAC5200,
         PAC3200T, PAC3220, PAC1200, PAC2200, Sentron3WL10, Sentron3VA27,
         ATC6300, SEM3, PAC1600, TD400, ATC6500, UDC, Sentron3WT,
         PAC1500, CDC, AUXCOM, SMARTFUSE, MCBEM, MCBAFDDEM,
         Sentron3WA, ThirdPartyDevice, PAC1020
      };

      /// <summary>
      /// Device types which have a (TCP/IP) communication address
      /// </summary>
      private static readonly TypeId[] s_QueryableTypes = {
         PAC3100, PAC3120, PAC3200, PAC4200,
         COM100, COM800, DSP800, TD500,
         PAC3200T, PAC2200, TD400
      };

      /// <summary>
      /// Stores the type identifier.
      /// </summary>
      private readonly byte m_Id;

      /// <summary>
      /// Initialize.
      /// </summary>
      /// <param name="id">Type identifier.</param>
      private TypeId(byte id)
      {
         // The constructor is private, so values come only from the static fields and
         // FromStorageId; default(TypeId) also holds byte 0 and therefore equals Empty.
         m_Id = id;
      }

      /// <summary>
      /// Resolves an MLFB string in four stages and stops at the first hit: a fixed table of exact
      /// strings, a substring test for CDC, a search of each device's visible VariantList entries,
      /// and a substring test against the MCCB breaker variants; anything else gives Empty.
      /// </summary>
      public static TypeId FromMlfb(string mlfb)
      {
         // Exact, case-sensitive matches are checked first, so these strings win over any later
         // search. A null argument matches no case here and then throws at the Contains call
         // below.
         switch (mlfb)
         {
            case "3VA9187-0TB10":
            case "3VA9387-0TB10":
            case "3VA9177-0TB10":
            case "3VA9377-0TB10":
               return Sentron3VA;

            case "3WL9111-0AT65-0AA0":
               return Sentron3WL;

            case "3WA9111-0EC13":
               return Sentron3WA;
         }

         // This is a substring test, not equality, so any longer string containing this text also
         // maps to CDC; because it runs before the variant search, a variant entry equal to such a
         // string is never reached.
         if (mlfb.Contains("7KN1110-0MC00"))
         {
            return CDC;
         }

         // Only device types whose parameter set has a "VariantList" drop-down take part; the
         // query is lazy and runs as the loop below enumerates it.
         var queryableDevices = GetAllDevices().Where(x => x.GetParameterSet().DictionaryDropDown.ContainsKey("VariantList"));

         foreach (var queryableDevice in queryableDevices)
         {
            // The list items are cast to DropDownListItem; an item of any other type would make
            // the cast throw during enumeration.
            var knownVariants = queryableDevice.GetParameterSet().DictionaryDropDown["VariantList"].Items.Cast<DropDownListItem>();
            // Hidden variants are ignored, and the test is whole-value equality with ValueMember,
            // unlike the substring tests before and after this loop.
            var deviceHasMLFB = knownVariants.Any(variant => !variant.Hidden && variant.ValueMember == mlfb);

            if (deviceHasMLFB)
            {
               // The first device in the set's enumeration order that lists the string wins, and
               // no later device is checked.
               return queryableDevice;
            }
         }

         // Last resort: the input matches if it contains any breaker variant's MLFB as a
         // substring, so a longer string embedding a known variant still resolves to Sentron3VA,
         // the same id FromType gives for MCCBDevice.
         if (Devices.MCCB.MCCBDevice.BreakerVariants.Variants.Any(x => mlfb.Contains(x.MLFB)))
         {
            return Sentron3VA;
         }

         // No stage matched; callers can detect this through IsUnknown.
         return Empty;
      }

      /// <summary>
      /// Convert a type to a type identifier.
      /// </summary>
      /// <param name="projectItemType">Type of project item to convert.</param>
      /// <returns>Type identifier of the type.</returns>
      public static TypeId FromType(Type projectItemType)
      {
         // Project / Folder

         if (projectItemType == typeof(Devices.MasterData.MasterDataDevice))
         {
            // Every test compares exact type identity with ==, so a class derived from a listed
            // class matches none of them and the method returns Empty.
            return Project;
         }
         if (projectItemType == typeof(Devices.Folder.FolderDevice))
         {
            return Folder;
         }

         // Devices

         if (projectItemType == typeof(Devices.PAC1500.PAC1500Device))
            return PAC1500;

         if (projectItemType == typeof(Devices.PAC2200.PAC2200Device))
            return PAC2200;

         if (projectItemType == typeof(Devices.PAC3100.PAC3100Device))
            return PAC3100;

         if (projectItemType == typeof(Devices.PAC3120.PAC3120Device))
            return PAC3120;

         if (projectItemType == typeof(Devices.PAC3200.PAC3200Device))
            return PAC3200;

         if (projectItemType == typeof(Devices.PAC3200T.PAC3200TDevice))
            return PAC3200T;

         if (projectItemType == typeof(Devices.PAC3220.PAC3220Device))
            return PAC3220;

         if (projectItemType == typeof(Devices.PAC4200.PAC4200Device))
            return PAC4200;

         // The BCM class maps to PAC1200; ToType and the "BCM" alias in FromString use the same
         // pairing.
         if (projectItemType == typeof(Devices.BCM.BCMDevice))
            return PAC1200;

         if (projectItemType == typeof(Devices.PAC5100.PAC5100Device))
            return PAC5100;

         // PAC5200Device lives in the PAC5100 namespace, and ToType builds that same path for
         // PAC5200.
         if (projectItemType == typeof(Devices.PAC5100.PAC5200Device))
            return PAC5200;

         if (projectItemType == typeof(Devices.Sentron3WL.Sentron3WLDevice))
            return Sentron3WL;

         if (projectItemType == typeof(Devices.Sentron3VL.Sentron3VLDevice))
            return Sentron3VL;

         if (projectItemType == typeof(Devices.MCCB.MCCBDevice))
            return Sentron3VA;

         // MCCB1600Device in the Sentron3WL10 namespace maps to Sentron3VA27, not to Sentron3WL10;
         // ToType mirrors this pairing.
         if (projectItemType == typeof(Devices.Sentron3WL10.MCCB1600Device))
            return Sentron3VA27;

         if (projectItemType == typeof(Devices.Sentron3WL10.Sentron3WL10Device))
            return Sentron3WL10;

         // Sentron3WTDevice shares the Sentron3WL namespace but has its own id.
         if (projectItemType == typeof(Devices.Sentron3WL.Sentron3WTDevice))
            return Sentron3WT;

         if (projectItemType == typeof(Devices.BDS.COM100Device))
            return COM100;

         // BDSDevice maps to COM800, while COM100 has its own class in the same namespace, checked
         // just above.
         if (projectItemType == typeof(Devices.BDS.BDSDevice))
            return COM800;

         if (projectItemType == typeof(Devices.TD400.TD400Device))
            return TD400;

         // TDDevice maps to TD500; TD400 has a separate class, checked just above.
         if (projectItemType == typeof(Devices.TD.TDDevice))
            return TD500;

         if (projectItemType == typeof(Devices.DSP800.DSP800Device))
            return DSP800;

         if (projectItemType == typeof(Devices.ATC5300.ATC5300Device))
            return ATC5300;

         if (projectItemType == typeof(Devices.ATC6300.ATC6300Device))
            return ATC6300;

         if (projectItemType == typeof(Devices.ATC6500.ATC6500Device))
            return ATC6500;

         if (projectItemType == typeof(Devices.UniversalModbusGateway.UniversalModbusGatewayDevice))
            return UMG;

         if (projectItemType == typeof(Devices.SEM3.SEM3Device))
            return SEM3;

         if (projectItemType == typeof(Devices.PAC1600.PAC1600Device))
            return PAC1600;

         if (projectItemType == typeof(Devices.UDC.UDCDevice))
            return UDC;

         if (projectItemType == typeof(Devices.CDC.CDCDevice))
            return CDC;

         if (projectItemType == typeof(Devices.AUXCOM.AUXCOMDevice))
            return AUXCOM;

         if (projectItemType == typeof(Devices.SMARTFUSE.SMARTFUSEDevice))
            return SMARTFUSE;

         if (projectItemType == typeof(Devices.MCBEM.MCBEMDevice))
            return MCBEM;

         if (projectItemType == typeof(Devices.MCBAFDDEM.MCBAFDDEMDevice))
            return MCBAFDDEM;

         if (projectItemType == typeof(Devices.Sentron3WA.Sentron3WADevice))
            return Sentron3WA;

         if (projectItemType == typeof(Devices.ThirdPartyDevice.ThirdPartyDevice))
            return ThirdPartyDevice;

         if (projectItemType == typeof(Devices.PAC1020.PAC1020Device))
            return PAC1020;

         // A type not listed, null included, returns Empty instead of throwing.
         return Empty;
      }

      /// <summary>
      /// Convert from a stored identifier value.
      /// </summary>
      /// <param name="value">Stored identifier value.</param>
      /// <returns>Type identifier.</returns>
      public static TypeId FromStorageId(byte value)
      {
         // Any byte is accepted without checking. An assigned byte gives a value equal to its
         // field, while for example 200 gives a value whose IsUnknown is true.
         return new TypeId(value);
      }

      public static TypeId FromStorageId(string value)
      {
         byte tmp;
         // On failure TryParse leaves tmp at 0, so null, "abc" or "300" (above the byte range) all
         // give Empty, while "5" gives PAC4200.
         byte.TryParse(value, out tmp);

         return new TypeId(tmp);
      }

      /// <summary>
      /// Maps a name to an id by exact, case-sensitive match, with several aliases per id. Every
      /// text ToString produces is accepted here, so FromString(id.ToString()) returns id for every
      /// defined id, Empty included.
      /// </summary>
      public static TypeId FromString(string value)
      {
         // A null value matches no case and falls to default, giving Empty.
         switch (value)
         {
            // Project / folders

            case "Project":
               return Project;

            case "Folder":
               return Folder;

            // Devices

            case "PAC1020":
               return PAC1020;

            case "PAC1500":
               return PAC1500;

            // Both spellings map here; ToString emits only "PAC2200".
            case "PAC2200CLP":
            case "PAC2200":
               return PAC2200;

            case "PAC3100":
               return PAC3100;

            case "PAC3120":
               return PAC3120;

            case "PAC3200":
               return PAC3200;

            case "PAC3200T":
               return PAC3200T;

            case "PAC3220":
               return PAC3220;

            case "PAC4200":
               return PAC4200;

            // "BCM" is an alias of PAC1200, matching the BCM class that FromType and ToType pair
            // with it.
            case "BCM":
            case "PAC1200":
               return PAC1200;

            case "PAC5100":
               return PAC5100;

            case "PAC5200":
               return PAC5200;

            case "3WL":
            case "SENTRON WL":
            case "Sentron3WL":
               return Sentron3WL;

            case "3WT":
            case "Sentron3WT":
               return Sentron3WT;

            case "3VL":
            case "Sentron3VL":
               return Sentron3VL;

            case "3WA":
            case "Sentron3WA":
               return Sentron3WA;

            case "3VA":
            case "3VA2":
            case "Sentron3VA":
               return Sentron3VA;

            // Sentron3VA27 has three aliases; "Chianti3VA27" is the one ToString produces.
            case "3VA27":
            case "3VA1600":
            case "Chianti3VA27":
               return Sentron3VA27;

            case "3WL10":
            case "Sentron3WL10":
               return Sentron3WL10;

            case "COM100":
               return COM100;

            case "COM800":
               return COM800;

            case "TD500":
               return TD500;

            case "DSP800":
               return DSP800;

            case "ATC5300":
               return ATC5300;

            case "ATC6300":
               return ATC6300;

            case "ATC6500":
               return ATC6500;

            // UMG is reached only through this display name; the text "UMG" itself is not a case
            // and returns Empty.
            case "Modbus Gateway":
               return UMG;

            case "SEM3":
               return SEM3;

            case "PAC1600":
               return PAC1600;

            case "TD400":
               return TD400;

            // Matching is case-sensitive, so each spelling needs its own label.
            case "powercenter3000":
            case "POWERCENTER 3000":
            case "7KN POWERCENTER 3000":
            case "UDC":
               return UDC;

            case "powercenter1000":
            case "POWERCENTER 1000":
            case "POC1000":
            case "CDC":
               return CDC;

            case "5ST3 AS+FC COM":
            case "AUXCOM":
               return AUXCOM;

            case "3NA Fuse COM":
            case "Smart Fuse":
               return SMARTFUSE;

            case "5SV6 AFDD COM":
            case "MCB-AFDD-EM":
               return MCBAFDDEM;

            // ThirdPartyDevice is reached only through this display name.
            case "Modbus Device":
               return ThirdPartyDevice;

            case "5SL6 MCB COM":
            case "MCB-EM":
               return MCBEM;

            // Unrecognised names are not an error: they and "Empty" both return Empty.
            case "Empty":
            default:
               return Empty;
         }
      }

      /// <summary>
      /// Returns an enumerable list of all type identifiers.
      /// </summary>
      /// <returns>Enumerable list of type identifiers.</returns>
      public static IEnumerable<TypeId> GetAll()
      {
         // Project and Folder come first, then every device id; Empty is never yielded.
         yield return Project;
         yield return Folder;
         // Devices follow the HashSet's enumeration order, not declaration order.
         foreach (var device in s_Devices)
         {
            yield return device;
         }
      }

      /// <summary>
      /// Returns an enumerable list of all type identifiers that represent devices.
      /// </summary>
      /// <returns>Enumerable list of device type identifiers.</returns>
      public static IEnumerable<TypeId> GetAllDevices()
      {
         // Returns the shared set itself, not a copy, holding all 37 device ids.
         return s_Devices;
      }

      /// <summary>
      /// Returns 'true' if the type identifier represents a device.
      /// </summary>
      public bool IsDevice
      {
         // Set lookup relies on GetHashCode and Equals below, both based only on the byte.
         get { return s_Devices.Contains(this); }
      }

      /// <summary>
      /// Returns 'true' if the type identifier is not set to something meaningful.
      /// </summary>
      public bool IsUnknown
      {
         // True for Empty and for any byte with no field (37 to 39 and 43 to 255), since none of
         // those is Project, Folder or in the device set.
         get { return !(this == Project || this == Folder || s_Devices.Contains(this)); }
      }

      /// <summary>
      /// Returns description that can be printed out as-is.
      /// </summary>
      /// <returns>Description string.</returns>
      public override string ToString()
      {
         // An id with no branch below keeps this empty description.
         var description = "";
         // Most branches yield the field name. UMG, ThirdPartyDevice, SMARTFUSE, MCBEM, MCBAFDDEM
         // and Sentron3VA27 yield display or alias names instead, and FromString accepts each of
         // them.
         if (this == Empty) { description = "Empty"; }
         else if (this == Project) { description = "Project"; }
         else if (this == Folder) { description = "Folder"; }
         else if (this == PAC1200) { description = "PAC1200"; }
         else if (this == PAC1500) { description = "PAC1500"; }
         else if (this == PAC2200) { description = "PAC2200"; }
         else if (this == PAC3100) { description = "PAC3100"; }
         else if (this == PAC3120) { description = "PAC3120"; }
         else if (this == PAC3200) { description = "PAC3200"; }
         else if (this == PAC3200T) { description = "PAC3200T"; }
         else if (this == PAC3220) { description = "PAC3220"; }
         else if (this == PAC4200) { description = "PAC4200"; }
         else if (this == PAC5100) { description = "PAC5100"; }
         else if (this == PAC5200) { description = "PAC5200"; }
         else if (this == Sentron3WL) { description = "Sentron3WL"; }
         else if (this == Sentron3VL) { description = "Sentron3VL"; }
         else if (this == Sentron3VA) { description = "Sentron3VA"; }

         // One reason behind the following code is a facelift approach: the name might be changed in the future
         else if (this == Sentron3VA27) { description = "Chianti3VA27"; }

         else if (this == Sentron3WL10) { description = "Sentron3WL10"; }
         else if (this == Sentron3WT) { description = "Sentron3WT"; }
         else if (this == COM100) { description = "COM100"; }
         else if (this == COM800) { description = "COM800"; }
         else if (this == TD500) { description = "TD500"; }
         else if (this == DSP800) { description = "DSP800"; }
         else if (this == ATC5300) { description = "ATC5300"; }
         else if (this == ATC6300) { description = "ATC6300"; }
         else if (this == ATC6500) { description = "ATC6500"; }
         else if (this == UMG) { description = "Modbus Gateway"; }
         else if (this == SEM3) { description = "SEM3"; }
         else if (this == PAC1600) { description = "PAC1600"; }
         else if (this == TD400) { description = "TD400"; }
         else if (this == UDC) { description = "UDC"; }
         else if (this == CDC) { description = "CDC"; }
         else if (this == AUXCOM) { description = "AUXCOM"; }
         else if (this == SMARTFUSE) { description = "Smart Fuse"; }
         else if (this == MCBEM) { description = "MCB-EM"; }
         else if (this == MCBAFDDEM) { description = "MCB-AFDD-EM"; }
         else if (this == Sentron3WA) { description = "Sentron3WA"; }
         else if (this == ThirdPartyDevice) { description = "Modbus Device"; }
         else if (this == PAC1020) { description = "PAC1020"; }

         // Formatting with a single "{0}" returns the description unchanged.
         return string.Format("{0}", description);
      }

      /// <summary>
      /// The attribute marks the method as free of side effects: it reads only m_Id and static
      /// data.
      /// </summary>
      [Pure]
      public Type ToType()
      {
         // Builds the full type name as text and resolves it by reflection. The names mirror the
         // classes FromType tests for, so both lists must change together.
         var sourceCode = "Siemens.Automation.PMC.Business.Devices.";

         // Project / Folder

         if (m_Id == Project.m_Id) sourceCode += "MasterData.MasterDataDevice";
         else if (m_Id == Folder.m_Id) sourceCode += "Folder.FolderDevice";

         // Devices

         else if (m_Id == PAC1500.m_Id) sourceCode += "PAC1500.PAC1500Device";
         else if (m_Id == PAC2200.m_Id) sourceCode += "PAC2200.PAC2200Device";
         else if (m_Id == PAC3100.m_Id) sourceCode += "PAC3100.PAC3100Device";
         else if (m_Id == PAC3120.m_Id) sourceCode += "PAC3120.PAC3120Device";
         else if (m_Id == PAC3200.m_Id) sourceCode += "PAC3200.PAC3200Device";
         else if (m_Id == PAC3200T.m_Id) sourceCode += "PAC3200T.PAC3200TDevice";
         else if (m_Id == PAC3220.m_Id) sourceCode += "PAC3220.PAC3220Device";
         else if (m_Id == PAC4200.m_Id) sourceCode += "PAC4200.PAC4200Device";
         else if (m_Id == PAC1200.m_Id) sourceCode += "BCM.BCMDevice";
         else if (m_Id == PAC5100.m_Id) sourceCode += "PAC5100.PAC5100Device";
         else if (m_Id == PAC5200.m_Id) sourceCode += "PAC5100.PAC5200Device";
         else if (m_Id == Sentron3WL.m_Id) sourceCode += "Sentron3WL.Sentron3WLDevice";
         else if (m_Id == Sentron3WT.m_Id) sourceCode += "Sentron3WL.Sentron3WTDevice";
         else if (m_Id == Sentron3VL.m_Id) sourceCode += "Sentron3VL.Sentron3VLDevice";
         else if (m_Id == Sentron3VA.m_Id) sourceCode += "MCCB.MCCBDevice";
         else if (m_Id == Sentron3VA27.m_Id) sourceCode += "Sentron3WL10.MCCB1600Device";
         else if (m_Id == Sentron3WL10.m_Id) sourceCode += "Sentron3WL10.Sentron3WL10Device";
         else if (m_Id == COM100.m_Id) sourceCode += "BDS.COM100Device";
         else if (m_Id == COM800.m_Id) sourceCode += "BDS.BDSDevice";
         else if (m_Id == TD500.m_Id) sourceCode += "TD.TDDevice";
         else if (m_Id == DSP800.m_Id) sourceCode += "DSP800.DSP800Device";
         else if (m_Id == ATC5300.m_Id) sourceCode += "ATC5300.ATC5300Device";
         else if (m_Id == ATC6300.m_Id) sourceCode += "ATC6300.ATC6300Device";
         else if (m_Id == ATC6500.m_Id) sourceCode += "ATC6500.ATC6500Device";
         else if (m_Id == UMG.m_Id) sourceCode += "UniversalModbusGateway.UniversalModbusGatewayDevice";
         else if (m_Id == SEM3.m_Id) sourceCode += "SEM3.SEM3Device";
         else if (m_Id == PAC1600.m_Id) sourceCode += "PAC1600.PAC1600Device";
         else if (m_Id == TD400.m_Id) sourceCode += "TD400.TD400Device";
         else if (m_Id == UDC.m_Id) sourceCode += "UDC.UDCDevice";
         else if (m_Id == CDC.m_Id) sourceCode += "CDC.CDCDevice";
         else if (m_Id == AUXCOM.m_Id) sourceCode += "AUXCOM.AUXCOMDevice";
         else if (m_Id == SMARTFUSE.m_Id) sourceCode += "SMARTFUSE.SMARTFUSEDevice";
         else if (m_Id == MCBEM.m_Id) sourceCode += "MCBEM.MCBEMDevice";
         else if (m_Id == MCBAFDDEM.m_Id) sourceCode += "MCBAFDDEM.MCBAFDDEMDevice";
         else if (m_Id == Sentron3WA.m_Id) sourceCode += "Sentron3WA.Sentron3WADevice";
         else if (m_Id == ThirdPartyDevice.m_Id) sourceCode += "ThirdPartyDevice.ThirdPartyDevice";
         else if (m_Id == PAC1020.m_Id) sourceCode += "PAC1020.PAC1020Device";

         // Looks only in the assembly holding this code. For an id with no branch, the name stays
         // at the bare namespace prefix, which matches no type.
         var t = Assembly.GetExecutingAssembly().GetType(sourceCode);
         if (t == null)
         {
            // Unknown ids, Empty included, throw here instead of returning null. The message uses
            // ToString, which is empty for ids without a name.
            throw new ArgumentException("Unknown TypeId: " + this);
         }

         return t;
      }

      /// <summary>
      /// Convert the type identifier back to stored value.
      /// </summary>
      /// <returns>Stored identifier value.</returns>
      public byte ToStorageId()
      {
         // Inverse of FromStorageId(byte): FromStorageId(x.ToStorageId()) equals x for every
         // value.
         return m_Id;
      }

      #region IEquality<TypeId>

      public bool Equals(TypeId other)
      {
         // Only the byte is compared, so two separately created values with the same byte are
         // equal.
         return m_Id == other.m_Id;
      }

      public override bool Equals(object obj)
      {
         if (ReferenceEquals(null, obj))
         {
            return false;
         }
         // A boxed TypeId is unboxed and compared by byte; any other object type gives false.
         return obj is TypeId && Equals((TypeId)obj);
      }

      public override int GetHashCode()
      {
         // The byte widened to int is distinct for each of the 256 possible values, so different
         // ids never share a hash code.
         return m_Id;
      }

      public static bool operator ==(TypeId left, TypeId right)
      {
         // Both operators delegate to Equals, so ==, != and Equals always agree.
         return left.Equals(right);
      }

      public static bool operator !=(TypeId left, TypeId right)
      {
         return !left.Equals(right);
      }

      #endregion
   }

   #endregion
}
