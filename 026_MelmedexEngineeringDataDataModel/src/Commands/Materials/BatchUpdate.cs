// Missing from the first commit (the EngineeringData command assembly): written from the calls of the GUI add-in (031).
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>Starts a batch of changes to a property (a paste of many values): its change notices wait for the end
    /// of the batch. Batches nest.</summary>
    [Command("BeginBatchUpdate")]
    public class BeginBatchUpdate : ICommand
    {
        private static readonly Dictionary<DataReference, int> open = new Dictionary<DataReference, int>();

        [Parameter] public DataReference Entity;

        /// <summary>Whether a batch of changes to the entity is open.</summary>
        public static bool IsOpen(DataReference entity)
        {
            lock (open) return entity != null && open.ContainsKey(entity);
        }

        internal static int Change(DataReference entity, int by)
        {
            lock (open)
            {
                int depth;
                open.TryGetValue(entity, out depth);
                depth += by;
                if (depth > 0) open[entity] = depth;
                else open.Remove(entity);
                return depth;
            }
        }

        public void Execute(IFullContext context)
        {
            Change(Entity, 1);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference entity)
        {
            context.InvokeAsync(new BeginBatchUpdate { Entity = entity }).Wait();
        }
    }

    /// <summary>Ends a batch of changes to a property; the last end tells the property's data object that it changed.</summary>
    [Command("EndBatchUpdate")]
    public class EndBatchUpdate : ICommand
    {
        [Parameter] public DataReference Entity;

        public void Execute(IFullContext context)
        {
            if (BeginBatchUpdate.Change(Entity, -1) > 0) return;
            var data = context.Project.GetDataObject(Entity) as DataModel.MaterialPropertyDataObject;
            if (data != null) data.RefreshPropertyValues();
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference entity)
        {
            context.InvokeAsync(new EndBatchUpdate { Entity = entity }).Wait();
        }
    }
}
