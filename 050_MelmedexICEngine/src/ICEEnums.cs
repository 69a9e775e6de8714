namespace Melmedex.ICEngine
{
    /// <summary>The analysis an ICE system runs, as ICUtility.getsolutionType numbers it.</summary>
    public enum enusDesignType
    {
        cold_flow = 1,
        portflow = 2,
        combustion = 3
    }

    /// <summary>The combustion analysis, as ICUtility.getCombustionSolutionType numbers it.</summary>
    public enum enuscomsotype
    {
        fullenginefullcycle = 2
    }

    /// <summary>The key-grid role of an ICE system (ICESetupData.KeyGridSytemType): stand-alone, the master the
    /// key grid starts from, or its slave.</summary>
    public enum KeyGridProps
    {
        NotInKeyGrid = 0,
        StartFromSystem = 1,
        KeyGridSlave = 2
    }

    /// <summary>The key-grid systems by KeyGridSytemType value.</summary>
    public enum enumICEKeyGridSytemType
    {
        eICETwoValve = 1,
        eICEFourValve = 2
    }

    /// <summary>The kinds of object the Forte profile dialog builds (ForteDialog's variable).</summary>
    public enum KeyGridSelectionEnum
    {
        BUILD_PROFILE_INJECTOR = 1,
        BUILD_PROFILE_SHM = 2,
        BUILD_PROFILE_INIT = 3,
        BUILD_PROFILE_BC = 4
    }

    /// <summary>The solver, as ICUtility.getsolverType numbers it (1 the pressure-based solver, 2 Forte).</summary>
    public enum enumSolverSelection
    {
        eForte_Combustion = 2
    }

    public enum SolverType
    {
        Forte = 2
    }

    /// <summary>The solver numbers of ICUtility.getsolverType, compared as integers.</summary>
    public static class solverType
    {
        public const int ICEMCFD = 1;
    }

    public partial class ICUtility
    {
        public enum ICEAnalTypes
        {
            Cold = 1,
            Port = 2,
            Combustion = 3
        }

        public enum ICECombSimType
        {
            Sector = 1,
            FullGeometry = 2,
            Full3DCyl = 3
        }

        public enum solutionTypeEnum
        {
            SWIRL = 2,
            DPM = 3
        }

        public enum ProbleM
        {
            ENGINE = 3
        }

        public static class SolutionType
        {
            public const int COLD_FLOW = 1;
        }

        public static class CombustionSolutionType
        {
            public const int SI_Engines = 2;
        }

        /// <summary>Named-selection lists of GetNSList: all, surfaces, volumes.</summary>
        public enum nsTypeEnum
        {
            WALL = 1,
            FLUID = 2
        }

        public enum NSType
        {
            ICE_NS_TYPE_BC = 1
        }

        /// <summary>The profile files ICEReadProfileFile reads (its option).</summary>
        public enum ProfileFileType
        {
            CHEM = 0,
            CPEL = 1,
            CSV = 2
        }

        public enum ProfileType
        {
            TransientProfile = 1
        }

        /// <summary>The Forte object categories (ForteDialog's variable).</summary>
        public enum CategorY
        {
            INJECTION_TOOLS = 1,
            SPARK_TOOLS = 2,
            INIT_TOOLS = 3,
            BOUNDARY_TOOLS = 4
        }

        public enum KeyGridSystemType
        {
            BASIC_KEYGRID_SYSTEM = 0,
            Master = 1
        }

        public enum ICESolverTypes
        {
            Forte = 2
        }

        public enum ICEForte
        {
            Scs = 2
        }
    }
}
