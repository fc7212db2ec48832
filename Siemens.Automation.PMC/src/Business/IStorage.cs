/*
 * Internal storage back end that opens a project from a file or a MemoryStream, loads its item
 * handles for an Index, and saves to a file name or a stream; it is IDisposable.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;

namespace Siemens.Automation.PMC.Business
{
    internal interface IStorage : System.IDisposable
    {
        bool IsLocked { get; }
        bool IsOpen { get; }
        IEnumerable<IProjectItemHandle> LoadProjectItemHandles(Index index);
        ProjectErrorCode Open(string fileName, Project project, Project.OpenType openType);
        ProjectErrorCode Open(MemoryStream stream, Project project);
        void Close();
        ProjectErrorCode Save(Project project, string fileName);
        void Save(Project project, Stream stream, Utils.IFeedbackProgressToken progressToken, bool useTempPackage);
    }
}
