/*
 * Implements IStorage and IProjectItemStorage with no backing store. It reports itself open and
 * unlocked, loads no project item handles, and answers Open and the path-based Save with
 * ProjectErrorCode.Empty without touching any file or stream. Close, Dispose and the stream-based
 * Save do nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Siemens.Automation.PMC.Business
{
  internal class StorageInMemory : IStorage, IDisposable, IProjectItemStorage
  {
    #region Implementation of IStorage

    void IDisposable.Dispose()
    {
    }

    bool IStorage.IsLocked { get { return false; } }

    bool IStorage.IsOpen { get { return true; } }

    IEnumerable<IProjectItemHandle> IStorage.LoadProjectItemHandles(Index index)
    {
      return new ProjectItemHandle[0];
    }

    ProjectErrorCode IStorage.Open(string fileName, Project project, Project.OpenType openType)
    {
      return ProjectErrorCode.Empty;
    }

    ProjectErrorCode IStorage.Open(MemoryStream stream, Project project)
    {
      return ProjectErrorCode.Empty;
    }

    void IStorage.Close()
    {
    }

    ProjectErrorCode IStorage.Save(Project project, string fileName)
    {
      return ProjectErrorCode.Empty;
    }

    void IStorage.Save(Project project, Stream stream, Utils.IFeedbackProgressToken progressToken, bool useTempPackage)
    {
    }

    #endregion

    #region Implementation of IProjectItemStorage

    CommunicationParameters IProjectItemStorage.LoadCommunicationParameter(TypeId typeId, ObjectId objectId)
    {
      // Returns fresh default parameters from CommunicationParameters.Create for the type;
      // objectId is ignored.
      return CommunicationParameters.Create(typeId);
    }

    ProjectItem IProjectItemStorage.LoadProjectItem(ObjectId objectId)
    {
      // Nothing is stored, so callers always receive null.
      return null;
    }

    #endregion
  }
}
