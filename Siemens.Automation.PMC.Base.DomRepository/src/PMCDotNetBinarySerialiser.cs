/*
 * Reads a binary stream laid out as header, project, object count and then type/object pairs, and
 * turns it into content whose destination data is an array holding the project and each data
 * object of a known version. The PMCSerialiser base supplies Content; DeSerialiseImpl takes the
 * source stream from it, sets the header and the resulting array on it, and closes the stream when
 * done. Version checks go through PMCDomFactory.IsVersionKnown using the header's content version.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using Siemens.Automation.PMC.Base.Serialisation;

namespace Siemens.Automation.PMC.Base.DomRepository
{
    class PMCDotNetBinarySerialiser : Serialisation.PMCSerialiser
    {
        public PMCDotNetBinarySerialiser(Serialisation.IPMCContent content)
            : base(content)
        {
        }
        protected override void SerialiseImpl()
        {
            BinaryFormatter formater = new BinaryFormatter();
            MemoryStream storage = new MemoryStream();
            try
            {
                IPMCContent content = this.Content;
            }
            catch (SerializationException e)
            {
                Console.WriteLine("An error occurred:\n" + e.ToString());
            }
            finally
            {
                if (storage != null)
                {
                    storage.Position = 0;
                }
            }
        }
        protected override void DeSerialiseImpl()
        {
            BinaryFormatter formater = new BinaryFormatter();
            MemoryStream serializedProject = null;
            //Prepare data
            try
            {
                IPMCContent content = this.Content;
                serializedProject = content.SourceData as MemoryStream;

                // Reads must follow the writer's order (header, then project, then count), because
                // each Deserialize call takes the next object graph from the current stream
                // position.
                content.SetHeader(formater.Deserialize(serializedProject));

                Version version = content.Header.ContentVersion;
                content.SetDestinationData(formater.Deserialize(serializedProject));
                int numberOfObjects = (int)formater.Deserialize(serializedProject);
                // The destination data becomes the project followed by the data objects of known
                // versions; objects of unknown versions are read past.
                List<object> dataObjects = new List<object>();
                dataObjects.Add(content.DestinationData);
                for (int i = 0; i < numberOfObjects; i++)
                {

                    DataObjectType type = (DataObjectType)formater.Deserialize(serializedProject);
                    if (PMCDomFactory.IsVersionKnown(type, version))
                    {

                        dataObjects.Add(formater.Deserialize(serializedProject));
                    }
                    else
                    {
                        // The rejected object is still read so the stream advances to the next
                        // type entry.
                        formater.Deserialize(serializedProject);
                    }
                }
                content.SetDestinationData(dataObjects.ToArray());
            }
            catch (SerializationException e)
            {
                Console.WriteLine("An error occurred:\n" + e.ToString());
                throw;
            }
            finally
            {
                if (serializedProject != null)
                {
                    // Closing here also closes the content's source stream, so it cannot be read
                    // again afterwards.
                    serializedProject.Close();
                }
            }
        }
    }
}
