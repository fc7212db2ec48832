using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;

using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace Siemens.Automation.PMC.Base.DOMPure.Framework
{
    /// <summary>
    /// The ImageLibrary is a ram only class that allows the storage of images.
    /// <strong>All Images in the library will be cloned as a reference</strong>
    /// </summary>
    /// <example><span class="code">PMCImageLibrary imgLibrary = new PMCImageLibrary();</span></example>
    [System.Runtime.Serialization.DataContractAttribute(Name = "PMCImageLibrary")]
    public class PMCImageLibrary
    {
        /// <summary>
        /// Add an image file to the library
        /// </summary>
        /// <param name="fileName">The path of the image file</param>
        /// <returns>An integer representing the reference to the image added</returns>
        /// <example><span class="code">int id = imgLibrary.AddImage(filepath);</span></example>
        public int AddImage(string fileName)
        {
            // The whole file is read into memory, so the library keeps its own copy of the bytes
            // and no longer depends on the file once the add returns.
            byte[] bytesToAdd;
            using (FileStream inStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                long fileLen = inStream.Length;
                bytesToAdd = new byte[fileLen];
                int buf = inStream.Read(bytesToAdd, 0, (int)fileLen);
                // A short read throws before an id is drawn, so a failed add takes no id and
                // stores nothing.
                if (buf != fileLen)
                {
                    throw new PMCException("Could not read everything in. FIXME.");
                }
            }
            int id = idGenerator.GetNextId();
            images.Add(id, bytesToAdd);
            return id;
        }

        /// <summary>
        /// Get an image from the image library.
        /// </summary>
        /// <param name="imageID">An integer reference id to the image requested</param>
        /// <returns>A cloned Image of the one stored in the library</returns>
        public Image GetImage(int imageID)
        {
            return this[imageID];
        }

        /// <summary>
        /// Each call decodes a new Image from the stored bytes, so callers never share one Image
        /// instance. An unknown id gives null, not an exception.
        /// </summary>
        public Image this[int imageID]
        {
            get
            {
                if (images.ContainsKey(imageID))
                {
                    // The MemoryStream stays open because an Image made by Image.FromStream needs
                    // its stream for as long as the Image lives.
                    MemoryStream mstr = new MemoryStream(images[imageID]);
                    return Image.FromStream(mstr, true, true);
                }
                return null;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Name = "PMCImageLibraryIdGenerator")]
        private IDGenerator idGenerator = new IDGenerator();

        /// <summary>
        /// Raw file bytes are stored rather than Image objects, so the library is kept as plain
        /// data keyed by generated id.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "PMCImageLibraryImages")]
        private Dictionary<int, byte[]> images = new Dictionary<int, byte[]>();
    }
}
