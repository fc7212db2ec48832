/*
 * Stores a project as a binary stream of two objects, the content header followed by the project
 * itself, and reads it back in the same order. SerialiseImpl takes the project from the content's
 * source data and leaves the filled MemoryStream as its destination data; DeSerialiseImpl expects
 * that stream as source data, restores header and project onto the content, then closes the
 * stream. PMCDomFactory.GetSerialiser returns this class for both the DotNetBinary and
 * PMCProject20BinarySerialiser types.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using Siemens.Automation.PMC.Base.Serialisation;

namespace Siemens.Automation.PMC.Base.DomRepository
{
    class PMCProject20BinarySerialiser : PMCSerialiser
    {
        public PMCProject20BinarySerialiser(IPMCContent content) : base(content)
        {
        }
        protected override void SerialiseImpl()
        {
            BinaryFormatter formater = new BinaryFormatter();
            MemoryStream serializedProject = new MemoryStream();
            try
            {
                IPMCContent content = this.Content;
                object source = content.SourceData;
                
                // The stream is attached before writing, so the destination holds whatever was
                // written even if serialisation fails partway.
                content.SetDestinationData(serializedProject);
                formater.Serialize(serializedProject, content.Header);
                formater.Serialize(serializedProject, source);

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
                    // Rewinding lets a reader of the destination stream start at the header.
                    serializedProject.Position = 0;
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

                // Order matches SerialiseImpl: header first, then the project.
                content.SetHeader(formater.Deserialize(serializedProject));
                content.SetDestinationData(formater.Deserialize(serializedProject));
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
                    serializedProject.Close();
                }
            }
        }
    }
}
