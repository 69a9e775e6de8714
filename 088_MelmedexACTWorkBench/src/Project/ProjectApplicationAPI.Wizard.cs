namespace Melmedex.ACT.WorkBench.Project
{
    public partial class ProjectApplicationAPI
    {
        /// <summary>
        /// Set when a wizard was running as the project was closed: once the project is loaded
        /// again the user is told how to go on with it (OnProjectLoaded), once.
        /// </summary>
        internal bool SwitchToWizard { get; set; }
    }
}
