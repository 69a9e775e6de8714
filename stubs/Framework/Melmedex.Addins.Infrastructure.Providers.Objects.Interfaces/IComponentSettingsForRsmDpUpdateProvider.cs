// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces
{
    /// <summary>Gives a remote design-point update the component's settings.</summary>
    public interface IComponentSettingsForRsmDpUpdateProvider
    {
        bool UpdateOnRemote { get; }
    }
}
