/*
 * Turns an order-number string into an OrderNumber object and decides whether it is usable.
 * CreateOrderNumber chooses the object type and TypeId from the prefix. TryParseValue then stores
 * the raw string as Mlfb and, for strings of at least 16 characters, either validates the short
 * form through s_3Wl10MlfbProvider or runs SetEtuType, SetFrameSize, SetPoles and SetAic in turn.
 * Each setter reads fixed character positions, and the first failure ends parsing, so later fields
 * stay unset. The static tables map character codes to ETU type names.
 */
using Siemens.Automation.PMC.Business.Devices.MCCB;
using Siemens.Automation.PMC.Business.Devices.Sentron3WL10;
using Siemens.Automation.PMC.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using log4net;

namespace Siemens.Automation.PMC.Business.SimarisImport.ValueParsers
{
  class OrderNumberParser : IValueParser
  {
    /// <summary>
    /// parsedValue always receives the built OrderNumber, even when false is returned, so callers
    /// also see Mlfb and TypeId for rejected strings.
    /// </summary>
    public bool TryParseValue(string valueToParse, out object parsedValue)
    {
      OrderNumber parsedOrderNumber = CreateOrderNumber(valueToParse);
      parsedOrderNumber.Mlfb = valueToParse;
      parsedValue = parsedOrderNumber;
      // Rejecting anything shorter than 16 characters guarantees that the fixed indexes up to 10
      // read by the setters exist.
      if (valueToParse.Length < 16)
      {
        return false;
      }

      // Strings with the provider's base prefix are only validated; no fields beyond TypeId and
      // Mlfb are filled for them.
      if (parsedOrderNumber.TypeId == TypeId.Sentron3WL10)
      {
        return CanSentron3WL10OrderNumberMembersBeValid(valueToParse);
      }

      // Order matters: the later setters cast to Sentron3WLOrderNumberValues for "3WL" strings,
      // and they run only after SetEtuType has accepted a "3VL", "3WL" or "3VA" prefix.
      if (!SetEtuType(valueToParse, parsedOrderNumber))
      {
        return false;
      }
      if (!SetFrameSize(valueToParse, parsedOrderNumber))
      {
        return false;
      }
      if (!SetPoles(valueToParse, parsedOrderNumber))
      {
        return false;
      }
      if (!SetAic(valueToParse, parsedOrderNumber))
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Valid only when none of the six provider lookups on the short form returns -1; the first -1
    /// ends the checks.
    /// </summary>
    private bool CanSentron3WL10OrderNumberMembersBeValid(string orderNumber)
    {
      string shortMLFB = Get_MLFB_ShortForm(orderNumber);
      if (s_3Wl10MlfbProvider.GetEtuTypeFromMlfb(shortMLFB) == -1)
      {
        return false;
      }
      if (s_3Wl10MlfbProvider.GetDrawOutFromMlfb(shortMLFB) == -1)
      {
        return false;
      }
      if (s_3Wl10MlfbProvider.GetPolesOrderFromMlfb(shortMLFB) == -1)
      {
        return false;
      }
      if (s_3Wl10MlfbProvider.GetAicFromMlfb(shortMLFB) == -1)
      {
        return false;
      }
      if (s_3Wl10MlfbProvider.GetPolesFromMlfb(shortMLFB) == -1)
      {
        return false;
      }
      if (s_3Wl10MlfbProvider.GetInFromMlfb(shortMLFB) == -1)
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Null or empty input gets a plain OrderNumber with the default TypeId. The provider base
    /// prefix is tested before the three-character switch, so it takes precedence over any case
    /// there.
    /// </summary>
    protected static OrderNumber CreateOrderNumber(string valueToParse)
    {
      if (string.IsNullOrEmpty(valueToParse))
      {
        return new OrderNumber();
      }

      if (valueToParse.StartsWith(s_3Wl10MlfbProvider.GetMlfbBase()))
      {
        return new OrderNumber { TypeId = TypeId.Sentron3WL10 };
      }

      // Values shorter than three characters, unknown prefixes, and 3VA with '9' at index 3, become
      // Folder.
      switch (valueToParse.Length < 3 ? valueToParse : valueToParse.Substring(0, 3))
      {
        case "3WL":
          return new Sentron3WLOrderNumberValues { TypeId = TypeId.Sentron3WL };
        case "3VA":
          Sentron3VAOrderNumber orderNumber = new Sentron3VAOrderNumber();
          // The object stays a Sentron3VAOrderNumber either way; only its TypeId differs.
          if (valueToParse.Length > 3 && valueToParse[3] == '9')
          {
            orderNumber.TypeId = TypeId.Folder;
          }
          else
          {
            orderNumber.TypeId = TypeId.Sentron3VA;
          }
          return orderNumber;
        case "3VL":
          return new OrderNumber { TypeId = TypeId.Sentron3VL };
        default:
          return new OrderNumber { TypeId = TypeId.Folder };
      }
    }

    /// <summary>
    /// Clears EtuType first, so a failed lookup leaves an empty string. A prefix whose lookup
    /// misses falls past the other prefix tests and returns false.
    /// </summary>
    private static bool SetEtuType(string valueToParse, OrderNumber parsedOrderNumber)
    {
      parsedOrderNumber.EtuType = "";
      string etuType;
      // For example characters 8 and 9 "S" and "B" form the key "SB", giving "ETU10".
      if (valueToParse.StartsWith("3VL"))
      {
        //For 3VL, the ETU is defined as characters 8 an 9 of the order number.
        if (m_3VL_MLFB_ETU_Mapping.TryGetValue(valueToParse[8].ToString() + valueToParse[9], out etuType))
        {
          parsedOrderNumber.EtuType = etuType;
          return true;
        }
      }

      if (valueToParse.StartsWith("3WL"))
      {
        //For 3WL, the ETU is defined as characters 3 and 8 of the order number.
        var etuTuple = new Tuple<char, char>(valueToParse[3], valueToParse[8]);

        // For example characters 3 and 8 '2' and 'G' give "ETU748"; Tuple compares by value, so
        // this freshly built key finds the entry.
        if (m_3WL_MLFB_ETU_Mapping.TryGetValue(etuTuple, out etuType))
        {
          parsedOrderNumber.EtuType = etuType;
          return true;
        }
      }

      if (valueToParse.StartsWith("3VA"))
      {
        // An unmatched short form yields m_UnknownETU, which counts as failure here.
        parsedOrderNumber.EtuType = Get_MCCB_ETU_From_MLFB(valueToParse);

        if (parsedOrderNumber.EtuType != m_UnknownETU)
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// For "3WL" strings the digit at index 4 becomes FrameSize when it is 1, 2 or 3; any other
    /// character sets -1 and fails. "3VL" and "3VA" strings pass and leave FrameSize untouched.
    /// </summary>
    private static bool SetFrameSize(string valueToParse, OrderNumber parsedOrderNumber)
    {
      if (valueToParse.StartsWith("3VL") || valueToParse.StartsWith("3VA"))
      {
        return true;
      }

      if (valueToParse.StartsWith("3WL"))
      {
        switch (valueToParse[4])
        {
          case '1':
          case '2':
          case '3':
            ((Sentron3WLOrderNumberValues)parsedOrderNumber).FrameSize = (int)(char.GetNumericValue(valueToParse[4]));
            return true;
        }
      }
      ((Sentron3WLOrderNumberValues)parsedOrderNumber).FrameSize = -1;
      return false;
    }

    /// <summary>
    /// For "3WL" strings index 10 decides Poles: '3', '6' or '7' give 1, '1', '4', '5' or '8' give
    /// 2, and anything else gives -1 and fails.
    /// </summary>
    private static bool SetPoles(string valueToParse, OrderNumber parsedOrderNumber)
    {
      if (valueToParse.StartsWith("3VL") || valueToParse.StartsWith("3VA"))
      {
        return true;
      }

      if (valueToParse.StartsWith("3WL"))
      {
        switch (valueToParse[10])
        {
          case '3':
          case '6':
          case '7':
            ((Sentron3WLOrderNumberValues)parsedOrderNumber).Poles = 1;
            return true;
          case '1':
          case '4':
          case '5':
          case '8':
            ((Sentron3WLOrderNumberValues)parsedOrderNumber).Poles = 2;
            return true;
          default:
            break;
        }
      }
      ((Sentron3WLOrderNumberValues)parsedOrderNumber).Poles = -1;
      return false;
    }

    /// <summary>
    /// For "3WL" strings index 7 is checked against index 4: '2' or '3' is kept as its digit only
    /// when index 4 is '1' or '2', '4' always gives 4, and '5' gives 5 only when index 4 is '2' or
    /// '3'. For example index 7 '3' with index 4 '3' yields -1 and false.
    /// </summary>
    private static bool SetAic(string valueToParse, OrderNumber parsedOrderNumber)
    {
      //Aic values are set based on a simple explanation.
      //The explanation isn't 100% accurate but should be accurate for most
      //cases.
      if (valueToParse.StartsWith("3VL") || valueToParse.StartsWith("3VA"))
      {
        return true;
      }

      if (valueToParse.StartsWith("3WL"))
      {
        switch (valueToParse[7])
        {
          case '2':
          case '3':
            if (valueToParse[4] == '1' || valueToParse[4] == '2')
            {
              ((Sentron3WLOrderNumberValues)parsedOrderNumber).Aic = (int)(char.GetNumericValue(valueToParse[7]));
              return true;
            }
            break;
          case '4':
            ((Sentron3WLOrderNumberValues)parsedOrderNumber).Aic = 4;
            return true;
          case '5':
            if (valueToParse[4] == '2' || valueToParse[4] == '3')
            {
              ((Sentron3WLOrderNumberValues)parsedOrderNumber).Aic = 5;
              return true;
            }
            break;
        }
      }
      ((Sentron3WLOrderNumberValues)parsedOrderNumber).Aic = -1;
      return false;
    }

    /// <summary>
    /// Joins the first seven characters, a hyphen and the next four, so "3VA1234567890ABC" becomes
    /// "3VA1234-5678"; input shorter than 11 characters throws.
    /// </summary>
    public static string Get_MLFB_ShortForm(string orderNumber)
    {
      return orderNumber.Substring(0, 7) + "-" + orderNumber.Substring(7, 4);
    }

    /// <summary>
    /// Uses an 11-character string as given and shortens a 16-character one. Null or any other
    /// length returns an empty string. The first variant whose MLFB equals the short form supplies
    /// EtuType; otherwise m_UnknownETU is returned.
    /// </summary>
    private static string Get_MCCB_ETU_From_MLFB(string orderNumber)
    {
      if (orderNumber == null || (orderNumber.Length != 11 && orderNumber.Length != 16))
      {
        return string.Empty;
      }

      if (orderNumber.Length == 16)
      {
        orderNumber = Get_MLFB_ShortForm(orderNumber);
      }

      MCCBVariant myBreaker = m_MCCB_MLFB_ETU_Mapping.FirstOrDefault(x => x.MLFB == orderNumber);
      if (myBreaker != null)
      {
        return myBreaker.EtuType;
      }

      return m_UnknownETU;
    }

    private static readonly ILog s_Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    private static Dictionary<Tuple<char, char>, string> m_3WL_MLFB_ETU_Mapping =
  new Dictionary<Tuple<char, char>, string>()
  {
    {Tuple.Create('1', 'E'), "ETU45B"},
    {Tuple.Create('1', 'F'), "ETU45B"},
    {Tuple.Create('1', 'M'), "ETU45B"},
    {Tuple.Create('5', 'E'), "ETU45B"},
    {Tuple.Create('5', 'F'), "ETU45B"},
    {Tuple.Create('5', 'M'), "ETU45B"},
    {Tuple.Create('2', 'E'), "ETU745"},
    {Tuple.Create('2', 'F'), "ETU745"},
    {Tuple.Create('3', 'E'), "ETU745"},
    {Tuple.Create('3', 'F'), "ETU745"},
    {Tuple.Create('2', 'G'), "ETU748"},
    {Tuple.Create('2', 'D'), "ETU748"},
    {Tuple.Create('3', 'G'), "ETU748"},
    {Tuple.Create('3', 'D'), "ETU748"},
    {Tuple.Create('1', 'J'), "ETU55B"},
    {Tuple.Create('2', 'J'), "ETU755"},
    {Tuple.Create('3', 'J'), "ETU755"},
    {Tuple.Create('1', 'N'), "ETU76B"},
    {Tuple.Create('2', 'N'), "ETU776"},
    {Tuple.Create('3', 'N'), "ETU776"}
  };
    private static Dictionary<string, string> m_3VL_MLFB_ETU_Mapping =
      new Dictionary<string, string>()
      {
    { "SB", "ETU10" },
    { "MB", "ETU10" },
    { "LB", "ETU10" },
    { "TA", "ETU10" },
    { "NA", "ETU10" },
    { "LA", "ETU10" },
    { "TB", "ETU10" },
    { "NB", "ETU10" },
    { "SL", "ETU12" },
    { "ML", "ETU12" },
    { "SF", "ETU12" },
    { "MF", "ETU12" },
    { "TN", "ETU12" },
    { "NN", "ETU12" },
    { "SE", "ETU20" },
    { "ME", "ETU20" },
    { "LE", "ETU20" },
    { "TE", "ETU20" },
    { "NE", "ETU20" },
    { "TF", "ETU20" },
    { "NF", "ETU20" },
    { "LF", "ETU20" },
    { "SG", "ETU22" },
    { "MG", "ETU22" },
    { "SH", "ETU22" },
    { "MH", "ETU22" },
    { "TH", "ETU22" },
    { "NH", "ETU22" },
    { "SP", "ETU10M_ETU30M" },
    { "MP", "ETU10M_ETU30M" },
    { "SS", "ETU10M_ETU30M" },
    { "MS", "ETU10M_ETU30M" },
    { "LS", "ETU10M_ETU30M" },
    { "UH", "ETU40" },
    { "UJ", "ETU40" },
    { "UL", "ETU42" },
    { "UM", "ETU42" },
    { "UN", "ETU42" }
      };
    //Only valid types have a MLFB to ETU mapping defined
    private static readonly MCCBVariant[] m_MCCB_MLFB_ETU_Mapping =
                                                          MCCBDevice.BreakerVariants.Variants;
    /// <summary>
    /// Display text of the "ETU_TYPE" drop-down item whose value member is "-1".
    /// </summary>
    private static readonly string m_UnknownETU =
      ((Properties.DropDownCollection)MCCBDevice.ParameterSet.DictionaryDropDown["ETU_TYPE"])
                                      .FindItemByValueMember("-1").DisplayMember;

    static private readonly ISentron3WL10MLFBProvider s_3Wl10MlfbProvider = new Sentron3WL10MLFBProvider();
  }
}
