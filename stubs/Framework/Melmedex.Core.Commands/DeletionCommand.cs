// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Core.Commands
{
    /// <summary>Base of the commands that delete entities: DoExecute deletes them and gives back the deleted objects.</summary>
    public abstract class DeletionCommand : IUndoRedo
    {
        /// <summary>The objects the last run deleted.</summary>
        protected IList<DataObject> DeletedObjects { get; private set; } = new List<DataObject>();

        protected abstract IEnumerable<DataObject> DoExecute(IFullContext context);

        public void Execute(IFullContext context)
        {
            DeletedObjects = DoExecute(context).ToList();
        }

        /// <summary>The stand-in keeps no undo history: a deletion can't be undone.</summary>
        public void Undo(IFullContext context)
        {
            throw new NotSupportedException("Undo is not available.");
        }

        public void Redo(IFullContext context)
        {
            Execute(context);
        }
    }
}
