/*
 * Links a data reference in a target container to one in the first source container, keyed by
 * entity type, and records the connection key in the target's "Connections" dictionary. The locks
 * are taken in this order: a read lock on the source, then a write lock on the target to read its
 * dictionary. If the link is missing, the source is asked to acquire a connection with no lock
 * held, and a Guid is returned through an Output argument. A new write lock then re-reads, updates
 * and stores the dictionary.
 */
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ICEngine.Commands
{
    /// <summary>
    /// Implements the command helper for data transfer between data containers.
    /// </summary>
    internal class DataTransferHelper
    {
        /// <summary>
        /// entityStrings.Key is the entity type used for lookups and Value is sent as "DataType";
        /// sources must be non-empty and each lookup must return a reference, or indexing throws.
        /// </summary>
        public static void AcquireDataConnection(DataContainerReference container, List<DataContainerReference> sources, KeyValuePair<string, string> entityStrings, IFullContext context)
        {
            DataReference inputDR, dr;
            Dictionary<DataReference, System.Guid> linkDictionary;
            Output<System.Guid> key = null;

            using(context.ContainerReadLock(sources[0]))
                inputDR = context.Project.GetDataReferencesByType(sources[0], entityStrings.Key)[0];
            using (context.ContainerWriteLock(container))
            {
                dr = context.Project.GetDataReferencesByType(container, entityStrings.Key)[0];
                linkDictionary = (Dictionary<DataReference, System.Guid>)context.Project.GetProperty(dr, "Connections");
            }

            if (!linkDictionary.ContainsKey(inputDR))
            {
                ArgumentDictionary args = new ArgumentDictionary();
                args.Add("Entity", inputDR);
                args.Add("DataType", entityStrings.Value);
                key = new Output<System.Guid>();
                args.Add("ConnectionKey", key);
                context.InvokeMethodAndWait(inputDR, "AcquireDataConnection", args);
            }

            using (context.ContainerWriteLock(container))
            {
                // The dictionary is read again, updated and written back under a new write lock.
                linkDictionary = (Dictionary<DataReference, System.Guid>)context.Project.GetProperty(dr, "Connections");
                // key stays null when the link already existed; the re-check stops Add from
                // throwing if the same source was linked between the two locks.
                if (key != null && !linkDictionary.ContainsKey(inputDR))
                    linkDictionary.Add(inputDR, key.Get());
                context.Project.SetProperty(dr, "Connections", linkDictionary);
            }
        }
    }
}
