/*
 * Abstracts two file operations: checking that a path exists and opening a StreamWriter for a new
 * text file.
 */
using System.IO;

namespace Siemens.Automation.PMC.Business
{
    public interface IFile
    {
        bool Exists(string path);
        StreamWriter CreateText(string path);
    }
}
