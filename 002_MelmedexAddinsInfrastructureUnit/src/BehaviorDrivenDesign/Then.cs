namespace Melmedex.Addins.Infrastructure.UnitTestUtilities.BehaviorDrivenDesign
{
    using System;

    /// <summary>
    /// Base for check steps. World creates a fresh instance for each Then call and never stores it.
    /// </summary>
    public abstract class Then : IDisposable
    {
        #region Public Methods

        /// <summary>
        /// Dispose follows right after this returns, so nothing the check holds outlives it.
        /// </summary>
        public abstract void VerifyThat( World world );

        #endregion
        #region Protected Methods

        protected virtual void Dispose( bool disposing )
        {
            // Clients should override this method if they have to cleanup any resources,
            // don't forget to call base.Dispose( disposing )
        }

        #endregion
        #region IDisposable Members

        public void Dispose(  )
        {
            Dispose( true );
            GC.SuppressFinalize( this );
        }

        #endregion
    }
}
