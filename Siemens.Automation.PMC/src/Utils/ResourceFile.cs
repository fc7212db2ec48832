using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Siemens.Automation.PMC.Utils
{
    /// <summary>
    /// A file embedded in this assembly, found by its file name (the manifest name ends with it).
    /// </summary>
    public class ResourceFile
    {
        private readonly string m_FileName;

        public ResourceFile(string fileName)
        {
            m_FileName = fileName;
        }

        public Stream GetStream()
        {
            Assembly assembly = typeof(ResourceFile).Assembly;
            string name = assembly.GetManifestResourceNames().FirstOrDefault(x => x == m_FileName || x.EndsWith("." + m_FileName, StringComparison.OrdinalIgnoreCase));
            if (name == null)
            {
                throw new FileNotFoundException("Resource not found", m_FileName);
            }
            return assembly.GetManifestResourceStream(name);
        }

        public StreamReader CreateReader()
        {
            return new StreamReader(GetStream());
        }
    }
}
