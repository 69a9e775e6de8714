namespace Melmedex.Addins.Infrastructure.UnitTestUtilities.BehaviorDrivenDesign
{
    using System;

    /// <summary>
    /// Base for action steps. Whens are disposed in reverse order of addition, before any Given is
    /// disposed.
    /// </summary>
    public abstract class When : IDisposable
    {
        #region Public Methods

        /// <summary>
        /// Runs as soon as World.When is called. Later steps can fetch this instance with GetWhen.
        /// </summary>
        public abstract void Occurs( World world );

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
