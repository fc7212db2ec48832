/*
 * Ordered index of project item handles with add, rename, re-id, move and remove operations.
 * BeginUpdate returns an IDisposable that scopes a batch of changes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System;

namespace Siemens.Automation.PMC.Business
{
    public interface IIndexHandles
    {
        int Add(IProjectItemHandle handle);
        void AddRange(IEnumerable<IProjectItemHandle> handles, IEnumerable<int> insertPositions = null);
        IDisposable BeginUpdate();
        void Update(IProjectItemHandle handle, string newName);
        void Update(IProjectItemHandle handle, ObjectId newObjectId);
        ListChangedType Update(IProjectItemHandle handle, InsertPosition insertPosition, IProjectItemHandle target);
        /// <summary>
        /// Performs the same move as the overload above and also reports the old and new positions
        /// through out.
        /// </summary>
        ListChangedType Update(IProjectItemHandle handle, InsertPosition insertPosition, IProjectItemHandle target, out int removedFrom, out int insertedAt);
        List<int> Remove(IEnumerable<IProjectItemHandle> handles);
    }
}
