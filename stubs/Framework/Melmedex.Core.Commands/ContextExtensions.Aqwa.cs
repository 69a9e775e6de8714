// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.Commands
{
    /// <summary>Data model access through a context or a reference, as the contexts and references offer it.</summary>
    public static partial class ContextExtensions
    {
        public static void SetProperty<T>(this IProtectedContext context, DataReference reference, string property, T value)
        {
            DataModelHelper.SetProperty(context, reference, property, value);
        }

        public static T GetProperty<T>(this DataReference reference, IQueryContext context, string property)
        {
            return DataModelHelper.GetProperty<T>(context, reference, property);
        }

        public static void SetProperty(this DataReference reference, IProtectedContext context, string property, object value)
        {
            DataModelHelper.SetProperty(context, reference, property, value);
        }

        public static IEnumerable<DataReference> GetDataReferencesByType(this IQueryContext context, DataContainerReference container, string type)
        {
            return ProjectSchematicHelper.GetDataReferencesByType(context, container, type);
        }

        /// <summary>Invokes the command with those of the arguments that it takes.</summary>
        public static CommandAsyncResult InvokeWithValidArgs(this IQueryContext context, string name, ArgumentDictionary arguments)
        {
            var valid = new ArgumentDictionary();
            var parameters = CommandManager.GetParameters(Melmedex.Core.Framework.Session.Current.CommandManager.FindCommandType(name)).Select(m => m.Name).ToList();
            foreach (KeyValuePair<string, object> argument in arguments)
                if (parameters.Contains(argument.Key))
                    valid.Add(argument.Key, argument.Value);
            CommandAsyncResult result = context.InvokeAsync(name, valid);
            result.Wait();
            return result;
        }
    }
}
