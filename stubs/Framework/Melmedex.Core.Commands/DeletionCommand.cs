// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Core.Commands
{
    /// <summary>Base of the commands that delete entities: DoExecute gives back the objects to delete (017's charts: the chart
    /// and the data variables it owns, "returned for deletion by the caller"), which are then deleted.</summary>
    public abstract class DeletionCommand : IUndoRedo
    {
        /// <summary>The objects the last run deleted.</summary>
        protected IList<DataObject> DeletedObjects { get; private set; } = new List<DataObject>();

        protected abstract IEnumerable<DataObject> DoExecute(IFullContext context);

        public void Execute(IFullContext context)
        {
            DeletedObjects = DoExecute(context).ToList();
            foreach (DataObject deleted in DeletedObjects) deleted.Container?.Remove(deleted);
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
