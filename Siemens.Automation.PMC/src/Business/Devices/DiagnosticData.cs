/*
 * Holds exported diagnostic data: the device entities plus numbered raw data chunks, each with a
 * name, an encoding label and its bytes. The With methods set a property on the same instance and
 * return it for chaining; properties stay null until set.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    using System.Collections.Generic;

    public class DiagnosticData
    {
        public class Chunk
        {
            public string Name { get; private set; }
            public string Encoding { get; private set; }
            public byte[] ChunkData { get; private set; }

            public Chunk(string name, string encoding, byte[] chunkData)
            {
                this.Name = name;
                this.Encoding = encoding;
                this.ChunkData = chunkData;
            }
        }

        public IEnumerable<DeviceEntity> Entities { get; private set; }
        public IEnumerable<Chunk> Data { get; private set; }

        public DiagnosticData WithEntities(IEnumerable<DeviceEntity> entities)
        {
            this.Entities = entities;
            return this;
        }

        public DiagnosticData WithData(IEnumerable<Chunk> data)
        {
            this.Data = data;
            return this;
        }
    }
}
