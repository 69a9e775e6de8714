using System;
using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.Simulation.Core.Commands
{
/// <summary>
/// Handles GetAddinTaskInformationQuery; override GetAddinTaskInformation to replace or augment the
/// dictionary it returns.
/// </summary>
public class AddinTaskInformationQueryProvider 
{
    /// <summary>
    /// This provider is used to handle the query GetAddinTaskInformationQuery. It can be overridden to replace or augment
    /// the result of the query.
    /// </summary>
    public virtual Dictionary<string, string> GetAddinTaskInformation(IQueryContext context, System.String addinTaskInfoKey)
    {
        // Blocks until the query completes and passes its dictionary back unchanged.
        return GetAddinTaskInformationQuery.InvokeAndWait(context, addinTaskInfoKey);
    }
}
}
