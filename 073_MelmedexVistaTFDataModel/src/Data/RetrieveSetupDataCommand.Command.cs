using Melmedex.Core.Commands;

namespace Melmedex.VistaTF.DataModel.Data
{
    public partial class RetrieveSetupDataCommand : ICommand
    {
    }
}
