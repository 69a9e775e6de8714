// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Persistence
{
    public enum PersistenceScope
    {
        Project,
        None,
        Archive,
        User,
        NonUser,
        DataSources,
        Parameters,
        Global,
        Unspecified,
        COMPONENT_SYSTEM,
        Container,
        Nested,
        All,
        ContainerLevel,
        Addin,
        Step,
        File,
        ProjectLoad,
        Document,
        DesignPoint,
        Resultfile,
        ProjectStorage,
        UserPreferenceStorage,
        IncludingDependentProjectFiles,
        Complete,
        BOTH,
        FILE = File,
        SessionAndProject,
        GlobalDesignPoint,
        LocalDesignPoint,
        ProjectOptions,
        // Spellings part 017 uses.
        AppContent,
        DPStorage,
        Report,
        ProjectArchive = Archive
    }
}
