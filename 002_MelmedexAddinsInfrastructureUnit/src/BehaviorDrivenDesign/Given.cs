namespace Melmedex.Addins.Infrastructure.UnitTestUtilities.BehaviorDrivenDesign
{
    using System;

    /// <summary>
    /// Base for setup steps. World constructs each one, runs Setup once, and disposes it when the
    /// World is disposed, after every When.
    /// </summary>
    public abstract class Given : IDisposable
    {
        #region Public Methods

        /// <summary>
        /// Called once, before the step is stored, so GetGiven cannot find this same step from
        /// inside Setup.
        /// </summary>
        public abstract void Setup( World world );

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
