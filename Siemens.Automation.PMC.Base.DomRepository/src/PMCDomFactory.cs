using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Serialisation;

namespace Siemens.Automation.PMC.Base.DomRepository
{
    /// <summary>
    /// The Dom factory provides all dom object creators.
    /// </summary>
    public class PMCDomFactory
    {
        /// <summary>
        /// Gets or sets the default serialiser implementation.
        /// </summary>
        /// <value>The default serialiser.</value>
        public PMCEnumerations.PMCSerialiserType DefaultSerialiser
        {
            get { return m_defaultSerialiser; }
            set { m_defaultSerialiser = value; }
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="PMCDomFactory"/> class from being created.
        /// </summary>
        private PMCDomFactory()
        {
        }

        //############################################################################################################
        //
        //                                          Dom serialisers
        //
        //############################################################################################################

        //------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Returns the serialiser implementation matching the given serialiser type.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        public static IPMCSerialiser GetSerialiser(PMCEnumerations.PMCSerialiserType type, IPMCContent content)
        {
            IPMCSerialiser serialiser = null;

            switch (type)
            {
                case PMCEnumerations.PMCSerialiserType.DotNetBinary:
                case PMCEnumerations.PMCSerialiserType.PMCProject20BinarySerialiser:
                    serialiser = new PMCProject20BinarySerialiser(content);
                    break;
                default:
                    break;
            }

            return serialiser;
        }

        /// <summary>
        /// Determines whether the specified version is known.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="version">The version.</param>
        /// <returns><c>true</c> if the version is known; otherwise, <c>false</c>.</returns>
        public static bool IsVersionKnown(DataObjectType type, Version version)
        {
            bool known = false;

            switch (type)
            {
                case DataObjectType.MP:
                    switch (version.ToString())
                    {
                        case "2.0.0.0":
                        case "2.5.0.0":
                        case "3.1.0.0":
                            known = true;
                            break;
                        default:
                            break;
                    }
                    break;
                case DataObjectType.None:
                    break;
                case DataObjectType._Root:
                    break;
                case DataObjectType.PLC:
                    break;
                case DataObjectType.MD:
                    break;
                case DataObjectType.Switch:
                    break;
                case DataObjectType.Unknown:
                    break;
                default:
                    break;
            }

            return known;
        }

        private static PMCEnumerations.PMCSerialiserType m_defaultSerialiser = PMCEnumerations.PMCSerialiserType.PMCProject20BinarySerialiser;

        //############################################################################################################
        //
        //                                          Session management
        //
        //############################################################################################################
        private static Dictionary<int, IPMCSession> m_Sessions = new Dictionary<int, IPMCSession>();
        /// <summary>
        /// Loads the project.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="filename">The filename.</param>
        /// <returns></returns>
        public static IPMCContent LoadProject(string path, string filename)
        {
            IPMCContent content = PMCSerialisationFactory.GetContent();
            content.Location = filename;

            IPMCSession session = PMCSerialisationFactory.GetNewSession(content);
            m_Sessions.Add(session.SessionId, session);

            PMCFileLocation source = new PMCFileLocation(path);
            IPMCIdentification id = source.Identify();

            session.SetRequester(id);
            id = null;
            session.SetTarget(id);

            IPMCAction loadAction = new Actions.PMCActionLoadProject(source, content);
            loadAction.Execute();

            id = (content as IPMCPartner).Identify();

            return content;
        }

        /// <summary>
        /// Saves the project.
        /// </summary>
        /// <param name="session">The session.</param>
        /// <returns></returns>
        public static IPMCContent SaveProject(IPMCSession session)
        {
            IPMCContent content = null;

            return content;
        }

        /// <summary>
        /// Saves the project.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <param name="path">The path.</param>
        /// <param name="filename">The filename.</param>
        /// <returns>
        /// the saved project header
        /// </returns>
        public static IPMCContent SaveProject(object project, string path, string filename)
        {
            PMCFileLocation targetContainer = new PMCFileLocation(path);
            targetContainer.Identify();

            IPMCContent content = PMCSerialisationFactory.GetContent();
            content.Location = filename;
            content.Header.ContentVersion = new Version("2.0.0.0");
            content.Header.ContentType = PMCEnumerations.PMCContentType.PMCProject20;

            content.Header.CreatorVersion = new Version("2.0.0.0");
            content.Header.Creator = PMCEnumerations.PMCSerialisationPartner.PMCSFile;

            content.SetSourceData(project);
            (content as IPMCPartner).Identify();

            IPMCAction exportAction = new Actions.PMCActionSaveProject(targetContainer, content);
            exportAction.Execute();
            return content;
        }
        /// <summary>
        /// Closes the project.
        /// </summary>
        /// <param name="session">The session.</param>
        public static void CloseProject(IPMCSession session)
        {
        }
    }
}
