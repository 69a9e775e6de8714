/*
 * Internal contract for initializing data of a type named by a string, given a full context.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Persistence;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.UI.Toolkit;
using Melmedex.WBDBMigrate;
using UI = Melmedex.UI.Toolkit;

namespace Melmedex.FEModeler.Core.DataModel
{
    internal interface IInitializeDataIfNeeded
    {
        void Initialize(IFullContext context, string dataType);
    }
}
