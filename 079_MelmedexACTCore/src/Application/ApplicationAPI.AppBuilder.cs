namespace Melmedex.ACT.Core.Application
{
    public abstract partial class ApplicationAPI
    {
        /// <summary>
        /// Gives the scripts run in the default scope a variable under that name.
        /// </summary>
        public void AddScopeVariable(string name, object value)
        {
            CreateScriptScope("__defaultScope__").SetVariable(name, value);
        }
    }
}
