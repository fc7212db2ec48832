/*
 * Builds the request strings for connect, disconnect, read and write as separate XML documents.
 * Each method creates a fresh document with the same root element and prefix declarations, and one
 * request element whose attributes come straight from the string arguments, with no conversion or
 * checks. The methods share no state, so they can be called in any order.
 */
using System.Xml.Linq;

namespace Siemens.Automation.PMC.Protocols.Step7
{
    /// <summary>
    /// Builds the FDT request documents. The root element is in the communication schema namespace,
    /// and the fdt and fdtparam prefixes are declared on it.
    /// </summary>
    public static class RequestXml
    {
        /// <summary>
        /// The device reference goes into systemTag in the data types namespace. Because the root
        /// binds the fdt prefix to that same URI, it is written as fdt:systemTag, while api and
        /// busAddress stay unprefixed. A null argument makes the XAttribute constructor throw
        /// ArgumentNullException.
        /// </summary>
        public static string ConnectXml(string deviceReferenceString, string busAddress, string api)
        {
            XNamespace ns = "x-schema:FDTDataTypesSchema.xml";
            XNamespace nsCommDtm = "x-schema:FDTProfibusDPV1CommunicationSchema.xml";

            // XDocument.ToString returns indented XML with no XML declaration, and the attributes
            // appear in the order they are added here.
            return new XDocument(
                new XElement(nsCommDtm + "FDT",
                    new XAttribute(XNamespace.Xmlns + "fdt", "x-schema:FDTDataTypesSchema.xml"),
                    new XAttribute(XNamespace.Xmlns + "fdtparam", "x-schema:DTMParameterSchema.xml"),
                    new XElement("ConnectRequest",
                        new XAttribute("api", api),
                        new XAttribute("busAddress", busAddress),
                        new XAttribute(ns + "systemTag", deviceReferenceString)))).ToString();
        }

        /// <summary>
        /// Builds the same shape as the connect request, but the target is named by a communication
        /// reference instead of a device reference.
        /// </summary>
        public static string DisconnectXml(string communicationReferenceString, string busAddress, string api)
        {
            XNamespace nsCommDtm = "x-schema:FDTProfibusDPV1CommunicationSchema.xml";

            return new XDocument(
                    new XElement(nsCommDtm + "FDT",
                        new XAttribute(XNamespace.Xmlns + "fdt", "x-schema:FDTDataTypesSchema.xml"),
                        new XAttribute(XNamespace.Xmlns + "fdtparam", "x-schema:DTMParameterSchema.xml"),
                        new XElement("DisconnectRequest",
                            new XAttribute("api", api),
                            new XAttribute("busAddress", busAddress),
                            new XAttribute("communicationReference", communicationReferenceString)))).ToString();
        }

        /// <summary>
        /// A read is addressed only by slot, index and communication reference, and carries no api
        /// or bus address.
        /// </summary>
        public static string ReadXml(string communicationReferenceString, string slot, string index)
        {
            XNamespace nsCommDtm = "x-schema:FDTProfibusDPV1CommunicationSchema.xml";

            return new XDocument(
                new XElement(nsCommDtm + "FDT",
                    new XAttribute(XNamespace.Xmlns + "fdt", "x-schema:FDTDataTypesSchema.xml"),
                    new XAttribute(XNamespace.Xmlns + "fdtparam", "x-schema:DTMParameterSchema.xml"),
                    new XElement("ReadRequest",
                        new XAttribute("slot", slot),
                        new XAttribute("index", index),
                        new XAttribute("communicationReference", communicationReferenceString)))).ToString();
        }


        /// <summary>
        /// The data string is copied as given into the byteArray attribute, so any byte encoding
        /// must already be applied. CommunicationData is in the data types namespace and so is
        /// written as fdt:CommunicationData.
        /// </summary>
        public static string WriteXml(string communicationReferenceString, string slot, string index, string data)
        {
            XNamespace nsCommDtm = "x-schema:FDTProfibusDPV1CommunicationSchema.xml";
            XNamespace nsFdt = "x-schema:FDTDataTypesSchema.xml";
            return new XDocument(
                    new XElement(nsCommDtm + "FDT",
                        new XAttribute(XNamespace.Xmlns + "fdt", "x-schema:FDTDataTypesSchema.xml"),
                        new XAttribute(XNamespace.Xmlns + "fdtparam", "x-schema:DTMParameterSchema.xml"),
                        new XElement("WriteRequest",
                            new XAttribute("slot", slot),
                            new XAttribute("index", index),
                            new XAttribute("communicationReference", communicationReferenceString),
                            new XElement(nsFdt + "CommunicationData",
                                new XAttribute("byteArray", data))))).ToString();
        }
    }
}
