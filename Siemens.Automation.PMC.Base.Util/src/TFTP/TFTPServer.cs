/*
 * Wraps a TFTPCore so that read requests are served only from files under one base directory. The
 * constructor starts the core at once. Start and Stop attach and detach the file handler that the
 * core calls for requests. That handler accepts only octet mode and names containing ".bin",
 * resolves the name against the base path, and returns null when the result lies outside that
 * directory.
 */
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;


namespace Siemens.Automation.PMC.Base.Util.TFTP
{
    public class TFTPServer : IDisposable
    {
        private bool disposed;
        private TFTPCore server;

        #region Properties

        private readonly string basePath;

        public string BasePath
        {
            get
            {
                return basePath;
            }
        }

        public bool IsRunning
        {
            get
            {
                return server.IsRunning;
            }
        }

        public TFTPCore.ErrorCodes ErrorCode
        {
            get
            {
                return server.ErrorCode;
            }
        }

        public IPEndPoint LocalEndpoint
        {
            get
            {
                return server.LocalEndpoint;
            }
        }
        #endregion

        public TFTPServer(string basePath)
        {
            server = new TFTPCore();
            this.basePath = basePath;

            Start();
        }

        public void Start()
        {
            server.Start();
            // The core looks up files through this delegate; Stop sets it back to null.
            server.GetFileHandler = new TFTPCore.GetFileDelegate(GetFileHandler);
        }

        public void Stop()
        {
            server.Stop();
            server.GetFileHandler = null;
        }

        private Stream GetFileHandler(string filename, string mode)
        {
            // ".bin" may appear anywhere in the name, not only as its extension; any other request
            // gets null.
            if (mode == "octet" && filename.Contains(".bin"))
            {
                // A relative name such as ..\x.bin resolves outside the base path and is refused
                // below; an absolute name replaces the base path in Path.Combine and faces the
                // same check.
                string fullPath = Path.GetFullPath(Path.Combine(basePath, filename));
                if (!IsInsideBasePath(fullPath))
                {
                    return null;
                }
                return File.OpenRead(fullPath);
            }
            return null;
        }

        private bool IsInsideBasePath(string fullPath)
        {
            // An empty or null base path means the current directory.
            string root = Path.GetFullPath(string.IsNullOrEmpty(basePath) ? "." : basePath);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal) &&
                !root.EndsWith(Path.AltDirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                // The trailing separator keeps a root of C:\data from matching C:\data2\a.bin.
                root += Path.DirectorySeparatorChar;
            }
            // The prefix comparison ignores case.
            return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        #region IDisposable members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // The core is disposed only on an explicit Dispose call; either way the
                    // reference is dropped and later calls do nothing.
                    server.Dispose();
                }
                server = null;
                disposed = true;
            }
        }
        #endregion
    }
}
