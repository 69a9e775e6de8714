using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.XmlDataModel;

namespace Melmedex.ACT.Core.CustomApplication
{
    /// <summary>
    /// Represents a custom application context.
    /// </summary>
    public class CustomApplicationContext : ApplicationContext
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomApplicationContext" /> class.
        /// </summary>
        /// <param name="context">Base context used by this custom context.</param>
        public CustomApplicationContext(ApplicationContext context)
        {
            // Only the reference is kept; file paths are delegated to this base context.
            _baseContext = context;
        }

        /// <summary>
        /// Gets the base application context.
        /// </summary>
        public ApplicationContext BaseContext
        {
            get
            {
                return _baseContext;
            }
        }
        
        /// <summary>
        /// Gets the API file path on the current working machine
        /// </summary>
        /// <param name="testMode">True to check the file extension.</param>
        /// <returns>The full file path.</returns>
        public override string GetAPIFilePath(bool testMode = false)
        {
            // Passes the testMode argument through to the base context.
            return BaseContext.GetAPIFilePath(testMode);
        }

        /// <summary>
        /// Gets the extension libraries path on the current machine
        /// </summary>
        /// <returns>The libraries path; null if there is no libraries path.</returns>
        public override string GetLibrariesPath()
        {
            return BaseContext.GetLibrariesPath();
        }
        
        /// <summary>
        /// Gets a value indicating whether ACT is running in debug mode.
        /// </summary>
        public override bool DebugMode
        {
            get
            {
                // Defaults to false until SetDebugMode is called, independently of the base
                // context.
                return _debug;
            }
        }

        /// <summary>
        /// Sets debug mode.
        /// </summary>
        /// <param name="mode">True if debug mode should be set; false otherwise.</param>
        public void SetDebugMode(bool mode)
        {
            _debug = mode;
        }

        #region Private Fields
        
        ApplicationContext _baseContext;
        private bool _debug;
        #endregion
    }
}
