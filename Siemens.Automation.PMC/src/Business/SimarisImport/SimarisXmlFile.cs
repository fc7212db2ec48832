/*
 * Opens a zip archive from disk for reading, looks up the entries "TransferFile.xml" and
 * "TransferFile.xsd", and passes both entry streams with a fixed target namespace to
 * XmlFile.Create, returning whatever that builds. On a missing entry or on one of the caught
 * exceptions it returns null. Each of those failures adds a user-facing error to the caller's
 * feedback collection. The caught exceptions also write their message and inner-exception message
 * to the class log.
 */
using System;
using System.IO;
using System.IO.Compression;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Properties;
using System.Reflection;
using log4net;

namespace Siemens.Automation.PMC.Business.SimarisImport
{
  class SimarisXmlFile
  {
    /// <summary>
    /// Returns null instead of throwing for the handled failures, so callers must null-check the
    /// result and read the feedback collection to learn why; exceptions of other types propagate.
    /// </summary>
    public static XmlFile Create(string zipFileName, ParseFeedbackCollection logger)
    {
      try
      {
        // The archive owns the FileStream and closes it when disposed; FileShare.Read lets other
        // readers keep the file open at the same time.
        using (ZipArchive archive = new ZipArchive(new FileStream(zipFileName,
                                                                  FileMode.Open,
                                                                  FileAccess.Read,
                                                                  FileShare.Read)))
        {
          ZipArchiveEntry xmlEntry = archive.GetEntry("TransferFile.xml");
          ZipArchiveEntry xsdEntry = archive.GetEntry("TransferFile.xsd");
          if (xmlEntry == null || xsdEntry == null)
          {
            logger.Add(() => { return string.Format(Resource.SimarisOpenXmlError_DataMissingFromFile_CAT_MESSAGE); },
                       ParseFeedbackCollection.Severity.Error);
            return null;
          }
          // The entry streams belong to the archive, which is disposed as soon as this call
          // returns and the using block ends, so XmlFile.Create has to finish reading them before
          // it returns.
          return XmlFile.Create(xmlEntry.Open(),
                                xsdEntry.Open(),
                                "http://www.vendor.example/simaris/TransferFile",
                                logger);
        }
      }
      catch (InvalidDataException e)
      {
        // ZipArchive raises InvalidDataException when the file cannot be read as a zip archive.
        logger.Add(() => { return string.Format(Resource.SimarisOpenXmlError_ErrorOpeningFile_CAT_MESSAGE); },
                   ParseFeedbackCollection.Severity.Error);
        s_Logger.ErrorFormat("SimarisXmlFile.Create: XmlException, InvalidDataException message={0}, innerException message={1}",
                                 e.Message, (e.InnerException != null ? e.InnerException.Message : ""));
      }
      catch (NotSupportedException e)
      {
        logger.Add(() => { return string.Format(Resource.SimarisOpenXmlError_FileInvalidFormat_CAT_MESSAGE); },
                   ParseFeedbackCollection.Severity.Error);
        s_Logger.ErrorFormat("SimarisXmlFile.Create: NotSupportedException, InvalidDataException message={0}, innerException message={1}",
                                 e.Message, (e.InnerException != null ? e.InnerException.Message : ""));

      }
      catch (FileNotFoundException e)
      {
        // This handler must stay ahead of the IOException one, because FileNotFoundException
        // derives from IOException and would otherwise get the generic opening-error message.
        logger.Add(() => { return string.Format(Resource.SimarisOpenXmlError_FileNotFound_CAT_MESSAGE); },
                   ParseFeedbackCollection.Severity.Error);
        s_Logger.ErrorFormat("SimarisXmlFile.Create: FileNotFoundException, InvalidDataException message={0}, innerException message={1}",
                                 e.Message, (e.InnerException != null ? e.InnerException.Message : ""));
      }
      catch (IOException e)
      {
        logger.Add(() => { return string.Format(Resource.SimarisOpenXmlError_ErrorOpeningFile_CAT_MESSAGE); },
                   ParseFeedbackCollection.Severity.Error);
        s_Logger.ErrorFormat("SimarisXmlFile.Create: IOException message={0}, innerException message={1}",
                                 e.Message, (e.InnerException != null ? e.InnerException.Message : ""));
      }
      catch (UnauthorizedAccessException e)
      {
        logger.Add(() => { return string.Format(Resource.SimarisOpenXmlError_ErrorOpeningFile_CAT_MESSAGE); },
                   ParseFeedbackCollection.Severity.Error);
        s_Logger.ErrorFormat("SimarisXmlFile.Create: UnauthorizedAccessException message={0}, innerException message={1}",
                                 e.Message, (e.InnerException != null ? e.InnerException.Message : ""));
      }
      return null;
    }

    private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
  }
}
