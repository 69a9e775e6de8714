// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Data;

namespace Melmedex.Addins.Infrastructure.Providers.Objects
{
    /// <summary>Reads a component's extended remote-update settings; none: no remote update.</summary>
    public class ExtendedComponentSettingsForRsmDpUpdateProvider : IComponentSettingsForRsmDpUpdateProvider
    {
        private readonly ExtendedComponentSettingsForRsmDpUpdateEntity entity;

        public ExtendedComponentSettingsForRsmDpUpdateProvider(ExtendedComponentSettingsForRsmDpUpdateEntity entity)
        {
            this.entity = entity;
        }

        public bool UpdateOnRemote { get { return entity != null && entity.UpdateOnRemote; } }
    }
}
