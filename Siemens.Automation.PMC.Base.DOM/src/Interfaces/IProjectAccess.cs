/*
 * Project-level server operations: identity, locking, download and upload of a ProjectBase, log
 * files, server state, version and reset. Download reports progress to an IDownloadListener, and
 * DownloadSuccessful is a separate get-only flag. AreDevicesPreparedForDownload returns device
 * names through an out list.
 */
using System;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.Runtime.Entities;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Base.Interfaces
{
    public interface IProjectAccess
    {
        Guid ProjectGuid { get; }
        Int32 ProjectID { get; }
        bool IsLocked { get; }
        void Lock();
        void Unlock();
        void Download(ProjectBase newProject, IDownloadListener downloadListener);
        ProjectBase UploadProject();
        System.IO.Stream GetLogFile(string filePath);
        System.Collections.ArrayList GetConfiguredLogFiles();
        ServerStateEnum GetServerState();
        void Reset();
        ServerVersionInfo GetServerVersionInfo();
        bool AreDevicesPreparedForDownload(out IList<string> deviceNames);
        bool DownloadSuccessful { get; }
    }
}
