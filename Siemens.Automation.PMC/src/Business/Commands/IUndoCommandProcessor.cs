/*
 * Internal undo control with Undo, Redo and Clear, all returning nothing.
 */
namespace Siemens.Automation.PMC.Business.Commands
{
    internal interface IUndoCommandProcessor
    {
        void Undo();
        void Redo();
        void Clear();
    }
}
