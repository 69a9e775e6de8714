namespace Melmedex.DesignXplorer.DataModel
{
    using Melmedex.DesignXplorer.Commands;
    using Melmedex.Utilities;

    /// <summary>The display choices of the DesignXplorer preferences.</summary>
    public static class DisplayOptions
    {
        public static class DisplayParameterIds
        {
            /// <summary>Whether parameters show their full name (the DX_DisplayParameterFullName preference).</summary>
            public static bool DisplayParameterFullName
            {
                get { return (bool)Singleton<PreferencesHelper>.Instance.GetDXPreference(PreferenceNames.DisplayParameterFullName); }
            }
        }
    }
}
