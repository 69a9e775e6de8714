// Missing from the first commit (the EngineeringData command assembly): the command add-in's state the GUI add-in
// (031) reads: whether it has started, its libraries and favourites, and the master material (the definitions of
// every property the toolbox offers).
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.Commands
{
    public partial class Addin
    {
        private static readonly FavoriteManager favorite = new FavoriteManager();

        private static IMaterial masterMaterial;

        /// <summary>Set once the Engineering Data add-in has loaded (its commands registered).</summary>
        public static bool HasInitialized { get; private set; }

        /// <summary>The command add-in once loaded: the GUI hands it the framework's events (Addin.Events.cs).</summary>
        public static Addin Instance { get; private set; }

        public static LibraryManager LibraryManager { get { return LibraryManager.Instance; } }

        public static FavoriteManager Favorite { get { return favorite; } }

        /// <summary>The material holding the definition of every property: the data providers' property metadata,
        /// read once.</summary>
        public static IMaterial MasterMaterial
        {
            get { return masterMaterial ?? (masterMaterial = MigrationAssistant.Get120MaterialPropertyMetadata()); }
        }

        /// <summary>Makes the filter stored for an Engineering Data container (its solvers, physics and analyses) the
        /// active one, which the toolbox and the outline apply; the all-empty filter ("no selection": nothing filtered)
        /// when the container has no filter.</summary>
        public static void SetContainerFilters(IFullContext context, DataContainerReference container)
        {
            FilterInformation.FilterData none = new FilterInformation.FilterData(string.Empty, string.Empty, string.Empty);
            FilterInformation.ActiveContainerFilter = FilterInformation.GetContainerFilter(container) ?? new FilterDataColl { { none, none } };
        }

        /// <summary>Called where the Engineering Data add-in loads: the data providers (the formats and sources the
        /// libraries are read from) start in the application's language.</summary>
        internal static void Initialize()
        {
            Melmedex.EngineeringData.DataProvider.DataProviderManager.Initialize(Melmedex.Utilities.ApplicationConfiguration.GetMelmedexLocaleEnvironment(), true);
            HasInitialized = true;
            Instance = new Addin();
        }
    }
}
