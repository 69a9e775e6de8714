using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.IcePak.Queries
{
    /// <summary>
    /// The rest of the IsIcepakBusy query: the GUI add-in asks it of each setup container before the application exits.
    /// </summary>
    public partial class IsIcepakBusy
    {
        public static bool InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            IsIcepakBusy query = new IsIcepakBusy { Container = Container, IcepakBusy = new Output<bool>() };
            context.InvokeAsync(query).Wait();
            return query.IcepakBusy.Get();
        }
    }
}
