/*
 * Fetches the public and internal update inventories over HTTP, decodes each body as UTF-8 and
 * parses it against an embedded schema, caching the resulting XDocument in a static field. Each
 * inventory property drives the whole path: DownloadInventoryFromWebsite with a URL from
 * KernelSettings, then CreateAndValidateXml with that inventory's namespace and schema file name.
 * Failures go to the shared SeverityFeedbackHandler and the log and come back as null instead of
 * an exception. A caller can assign its own handler before the first download; otherwise a default
 * one is built on first use.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using log4net;
using JetBrains.Annotations;
using Siemens.Automation.PMC.Business.SimarisImport;
using Siemens.Automation.PMC.Business.Update;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business
{
    /// <summary>
    /// Holds no state besides the two cached documents and the feedback handler; nothing here
    /// clears a cache, so a document once stored is returned for the rest of the process.
    /// </summary>
    public static class InventoryDownloader
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Handed to XmlFile.Create together with the internal schema file; this namespace and that
        /// schema name must stay paired.
        /// </summary>
        public static readonly XNamespace TargetNameSpaceInternal = "http://www.siemens.com/powerconfig/2015/UpdateInternal";
        /// <summary>
        /// Paired the same way with the public schema file used by Inventory.
        /// </summary>
        public static readonly XNamespace TargetNameSpacePublic = "http://www.siemens.com/powerconfig/2014/Update";

        /// <summary>
        /// Stays null until the property getter or setter touches it.
        /// </summary>
        private static SeverityFeedbackHandler s_SeverityFeedbackHandler;
        /// <summary>
        /// Null means not yet loaded or the last attempt failed; the Inventory getter retries in
        /// both cases.
        /// </summary>
        private static XDocument s_xmlFilePublic;
        private static XDocument s_xmlFileInternal;

        /// <summary>
        /// Downloaded and validated on first access only; a failed download leaves null, so the
        /// next access tries again.
        /// </summary>
        public static XDocument Inventory
        {
            get
            {
                if (s_xmlFilePublic == null)
                {
                    string xmlInventoryContent = DownloadInventoryFromWebsite(KernelSettings.Default.UpdateXmlLocation);
                    if (xmlInventoryContent != null)
                    {
                        // A schema problem is only logged; the document is still cached and
                        // returned.
                        s_xmlFilePublic = CreateAndValidateXml(xmlInventoryContent, TargetNameSpacePublic, "PowerConfigUpdateInventory.xsd");
                    }
                }
                return s_xmlFilePublic;
            }
        }

        /// <summary>
        /// Same lazy pattern as Inventory, using the internal URL, namespace and schema, with a
        /// separate cache so the two inventories load independently.
        /// </summary>
        public static XDocument InventoryInternal
        {
            get
            {
                if (s_xmlFileInternal == null)
                {
                    string xmlInventoryContent = DownloadInventoryFromWebsite(KernelSettings.Default.UpdateXmlLocationInternal);
                    if (xmlInventoryContent != null)
                    {
                        s_xmlFileInternal = CreateAndValidateXml(xmlInventoryContent, TargetNameSpaceInternal, "PowerConfigUpdateInventoryInternal.xsd");
                    }
                }
                return s_xmlFileInternal;
            }
        }

        public static SeverityFeedbackHandler SeverityFeedbackHandler
        {
            get
            {
                if (s_SeverityFeedbackHandler == null)
                {
                    // Created lazily when no handler was assigned.
                    s_SeverityFeedbackHandler = new SeverityFeedbackHandler(Severity.Result, false, true);
                }
                return s_SeverityFeedbackHandler;
            }
            // Assigning null is allowed; the next get then builds the default handler again.
            set
            {
                s_SeverityFeedbackHandler = value;
            }
        }

        [CanBeNull]
        private static string DownloadInventoryFromWebsite(string xmlLocation)
        {
            try
            {
                // The system default proxy is applied so the request goes through the same proxy
                // settings as other web traffic on the machine.
                var proxy = WebRequest.DefaultWebProxy;
                var request = WebRequest.Create(xmlLocation);
                request.Proxy = proxy;
                // Timeout covers getting the response in milliseconds (10 s); the read timeout
                // below limits each stream read (5 s).
                request.Timeout = 10000;

                // Raw bytes are read in 2048-byte chunks and decoded one chunk at a time rather
                // than buffering the whole response.
                var readBuffer = new byte[2048];
                using (WebResponse response = request.GetResponse())
                {
                    var responseStream = response.GetResponseStream();
                    // A missing stream gets the same user message as a network failure.
                    if (responseStream == null)
                    {
                        SeverityFeedbackHandler.Show(Severity.Errors, Resource.PcfgUpdate_Error_DownloadLocationNotAvailable_CAT_MESSAGE, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Error, PmcFeedbackBoxAcceptButton.OK);
                        SeverityFeedbackHandler.Trace(Severity.Errors, () => Resource.PcfgUpdate_Error_DownloadLocationNotAvailable_CAT_MESSAGE, () => TraceMessageType.Error);
                        s_Logger.WarnFormat("UpdateChecker.DownloadInventoryFromWebsite: website returned nothing when trying to download from {0}.", xmlLocation);
                        return null;
                    }
                    responseStream.ReadTimeout = 5000;
                    StringBuilder text = new StringBuilder();
                    Decoder decoder = Encoding.UTF8.GetDecoder();
                    // Sized by GetMaxCharCount so one full chunk, plus any bytes the decoder held
                    // back from the previous chunk, always fits in a single GetChars call.
                    var charBuffer = new char[Encoding.UTF8.GetMaxCharCount(readBuffer.Length)];
                    int numberOfBytesRead;
                    do
                    {
                        // Read returns 0 only at the end of the stream; that last pass still runs
                        // the decode step below before the loop exits.
                        numberOfBytesRead = responseStream.Read(readBuffer, 0, readBuffer.Length);
                        // Each 2048-byte chunk is decoded as UTF-8; the decoder keeps state so
                        // multi-byte characters split across chunks stay intact.
                        int charCount = decoder.GetChars(readBuffer, 0, numberOfBytesRead, charBuffer, 0, numberOfBytesRead == 0);
                        text.Append(charBuffer, 0, charCount);
                    } while (numberOfBytesRead > 0);

                    // An empty body yields an empty string, which CreateAndValidateXml then turns
                    // into null without a message.
                    return text.ToString();
                }
            }
            catch (ConfigurationErrorsException exception)
            {
                // All three catch blocks report the same download message; exception types not
                // listed here are not caught and reach the caller of the inventory property.
                SeverityFeedbackHandler.Show(Severity.Errors, Resource.PcfgUpdate_Error_DownloadLocationNotAvailable_CAT_MESSAGE, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Error, PmcFeedbackBoxAcceptButton.OK);
                SeverityFeedbackHandler.Trace(Severity.Errors, () => Resource.PcfgUpdate_Error_DownloadLocationNotAvailable_CAT_MESSAGE, () => TraceMessageType.Error);
                s_Logger.WarnFormat("UpdateChecker.DownloadInventoryFromWebsite: ConfigurationErrorsException when downloading from {0}. \nException: {1}", xmlLocation, exception);
            }
            catch (WebException exception)
            {
                SeverityFeedbackHandler.Show(Severity.Errors, Resource.PcfgUpdate_Error_DownloadLocationNotAvailable_CAT_MESSAGE, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Error, PmcFeedbackBoxAcceptButton.OK);
                SeverityFeedbackHandler.Trace(Severity.Errors, () => Resource.PcfgUpdate_Error_DownloadLocationNotAvailable_CAT_MESSAGE, () => TraceMessageType.Error);
                s_Logger.WarnFormat("UpdateChecker.DownloadInventoryFromWebsite: WebException when downloading from {0}. \nException: {1}", xmlLocation, exception);
            }
            catch (IOException exception)
            {
                SeverityFeedbackHandler.Show(Severity.Errors, Resource.PcfgUpdate_Error_DownloadLocationNotAvailable_CAT_MESSAGE, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Error, PmcFeedbackBoxAcceptButton.OK);
                SeverityFeedbackHandler.Trace(Severity.Errors, () => Resource.PcfgUpdate_Error_DownloadLocationNotAvailable_CAT_MESSAGE, () => TraceMessageType.Error);
                s_Logger.WarnFormat("UpdateChecker.DownloadInventoryFromWebsite: IOException when downloading from {0}. \nException: {1}", xmlLocation, exception);
            }
            // Every handled failure reports to the user, logs, and returns null so callers treat
            // it as no inventory.
            return null;
        }
        /// <summary>
        /// Returns null for empty content, for a null result from XmlFile.Create and for either
        /// caught exception; schema errors alone do not make it return null.
        /// </summary>
        private static XDocument CreateAndValidateXml([CanBeNull] string inventoryContent, [NotNull] XNamespace targetNamespace, [NotNull] string schemaFileName)
        {
            // Empty content returns null silently, with no user message, unlike the parse failures
            // below.
            if (inventoryContent.IsNullOrEmpty())
            {
                return null;
            }

            try
            {
                // The text is re-encoded as UTF-8, matching how it was decoded during download.
                XmlFile parsedInventory = XmlFile.Create(new MemoryStream(Encoding.UTF8.GetBytes(inventoryContent)), new ResourceFile(schemaFileName).GetStream(), targetNamespace.NamespaceName, new ParseFeedbackCollection());
                // A null parse result falls through to the final return null without any message
                // or log entry.
                if (parsedInventory != null)
                {
                    // An empty or null error text means the document conforms; any other text is
                    // logged together with the document, and the document is still returned.
                    string errorsXml = parsedInventory.ValidateXml();
                    if (!string.IsNullOrEmpty(errorsXml))
                    {
                        s_Logger.ErrorFormat("ParseLatestVersionFromInventory: result xml is not conforming to its schema. \nXml = {0}\nErrors = {1}", parsedInventory.Document, errorsXml);
                    }
                    return parsedInventory.Document;
                }
            }
            catch (XmlException ex)
            {
                // Parse failures use a different user message from download failures, so the user
                // can tell an unreachable server from unreadable content.
                SeverityFeedbackHandler.Show(Severity.Errors, Resource.PcfgUpdate_Error_ErrorDeterminingIfUpdateIsAvailable_CAT_MESSAGE, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Error, PmcFeedbackBoxAcceptButton.OK);
                SeverityFeedbackHandler.Trace(Severity.Errors, () => Resource.PcfgUpdate_Error_ErrorDeterminingIfUpdateIsAvailable_CAT_MESSAGE, () => TraceMessageType.Error);
                s_Logger.ErrorFormat("UpdateChecker.ParseLatestVersionFromInventory: XElement.Parse failed, exception: {0}, inventory:{1}", ex, inventoryContent);
            }
            catch (NullReferenceException ex)
            {
                // Handled exactly like an XmlException, so the user sees the same message for
                // both.
                SeverityFeedbackHandler.Show(Severity.Errors, Resource.PcfgUpdate_Error_ErrorDeterminingIfUpdateIsAvailable_CAT_MESSAGE, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Error, PmcFeedbackBoxAcceptButton.OK);
                SeverityFeedbackHandler.Trace(Severity.Errors, () => Resource.PcfgUpdate_Error_ErrorDeterminingIfUpdateIsAvailable_CAT_MESSAGE, () => TraceMessageType.Error);
                s_Logger.ErrorFormat("UpdateChecker.ParseLatestVersionFromInventory: XElement.Parse failed, exception: {0}, inventory:{1}", ex, inventoryContent);
            }
            // Reached only after a null parse result or a caught exception.
            return null;
        }

        /// <summary>
        /// Accepts 32 to 127 inclusive; 127 is included though it is a control byte.
        /// </summary>
        private static bool IsAscii(byte arg)
        {
            return arg > 31 && arg < 128;   //without the controllbytes, focus on 7bit ascii.
        }
    }
}
