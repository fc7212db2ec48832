using System;
using System.IO;
using System.Net.Sockets;
namespace Siemens.Automation.PMC.Powerconfig.Base
{
    /// <summary>
    /// Serves files below BasePath over TFTP to devices; read requests are answered only through
    /// GetFileHandler.
    /// </summary>
    public class TFTPServer
    {
        private TFTPCore server;

        private string basepath = "";

        /// <summary>
        /// Directory to access through TFTP
        /// </summary>
        public string BasePath
        {
            get
            {
                return basepath;
            }
            set
            {
                // Always keeps a trailing backslash, so BasePath + filename forms a path inside
                // the directory.
                basepath = value;
                if (!basepath.EndsWith("\\"))
                    basepath += "\\";
            }
        }

        public bool IsRunning
        {
            get { return server.IsRunning; }
        }

        /// <summary>
        /// Last error code
        /// </summary>
        public TFTPCore.ErrorCodes ErrorCode
        {
            get { return server.ErrorCode; }
        }

        public TFTPServer()
        {
            server = new TFTPCore();
            BasePath = "C:\\";
        }

        /// <summary>
        /// Starts the server
        /// </summary>
        public void Start()
        {
            // The handler is attached after Start and detached after Stop.
            server.Start();
            server.GetFileHandler = GetFileHandler;
        }

        /// <summary>
        /// stops server
        /// </summary>
        public void Stop()
        {
            server.Stop();
            server.GetFileHandler = null;
        }

        /// <summary>
        /// Handles the Download requests
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        private Stream GetFileHandler(string filename, string mode)
        {
            // We allow downloads in octet mode (binary) of *.bin files only!
            if (mode == "octet" && filename.EndsWith(".bin", StringComparison.OrdinalIgnoreCase))
            {
                // Both paths are normalised, so ".." segments cannot point outside the base
                // directory; such requests get null.
                string baseFullPath = Path.GetFullPath(BasePath);
                string fullPath = Path.GetFullPath(BasePath + filename);
                if (!fullPath.StartsWith(baseFullPath, StringComparison.OrdinalIgnoreCase))
                    return null;
                // The caller owns the returned stream and must close it.
                return File.OpenRead(fullPath);
            }
            else
                return null;
        }
    }
}
