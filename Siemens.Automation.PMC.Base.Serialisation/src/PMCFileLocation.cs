/*
 * Reads and writes content as files under one folder. Identify reports that folder as a FileSystem
 * partner, and both handlers join it with the content's Location to build the file path. As sender
 * it loads the whole file into a MemoryStream and sets it as the content's source data; as
 * receiver it writes the content's destination MemoryStream to that file.
 */
using System;
using System.IO;

namespace Siemens.Automation.PMC.Base.Serialisation
{
    /// <summary>
    /// PMCFileLocation Class
    /// </summary>
    [Serializable]
    public class PMCFileLocation : IPMCPartner, IPMCContentHandler
    {
        /// <summary>
        /// Private variables
        /// </summary>
        private string m_Location;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="location"></param>
        public PMCFileLocation(string location)
        {
            m_Location = location;
        }

        #region public interface implementation

        /// <summary>
        /// Identify
        /// </summary>
        /// <returns></returns>
        public IPMCIdentification Identify()
        {
            // Each call builds a new identification, so changing the returned object does not
            // affect later calls.
            IPMCIdentification ident = PMCSerialisationFactory.GetIdentification();
            ident.Partner = PMCEnumerations.PMCSerialisationPartner.FileSystem;
            ident.Name = "NTFS";
            ident.Version = new Version("5.0.0.0");
            ident.Location = m_Location;
            return ident;
        }

        /// <summary>
        /// HandleContentAsSender
        /// </summary>
        /// <param name="content"></param>
        public void HandleContentAsSender(IPMCContent content)
        {
            String path = Identify().Location;
            // Path.Combine turns "projects" and "a.bin" into "projects\a.bin"; a rooted
            // content.Location replaces the folder entirely.
            path = System.IO.Path.Combine(path, content.Location);
            // FileMode.Open requires that the file already exists.
            FileStream fstream = new FileStream(path, FileMode.Open);
            int len;
            byte[] m_rBufread;
            try
            {
                len = (int)fstream.Length;
                m_rBufread = new byte[len];
                fstream.Read(m_rBufread, 0, len);
            }
            finally
            {
                fstream.Close();
            }
            MemoryStream sourceStream = new MemoryStream();
            sourceStream.Write(m_rBufread, 0, len);
            // Rewinds after writing so the consumer reads from the first byte rather than from the
            // end.
            sourceStream.Position = 0;
            content.SetSourceData((object)sourceStream);
            content.Header.ContentType = PMCEnumerations.PMCContentType.PowerControlProject;
       }

        /// <summary>
        /// HandleContentAsReceiver
        /// </summary>
        /// <param name="content"></param>
        public void HandleContentAsReceiver(IPMCContent content)
        {
            String path = Identify().Location;
            path = System.IO.Path.Combine(path, content.Location);

            // FileMode.Create makes a new file or truncates an existing one, so the earlier
            // contents are lost.
            FileStream fstream = new FileStream(path, FileMode.Create);
            try
            {
                MemoryStream destinationStream = content.DestinationData as MemoryStream;
                // GetBuffer can return an array longer than the data, so only Length bytes are
                // written.
                fstream.Write(destinationStream.GetBuffer(), 0, (int)destinationStream.Length);
                fstream.Flush();
            }
            finally
            {
                fstream.Close();
            }
        }

        #endregion
   }
}
