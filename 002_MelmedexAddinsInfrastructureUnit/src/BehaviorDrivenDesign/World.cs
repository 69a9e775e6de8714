/*
 * Holds the state of one behavior scenario. Given and When steps are built through their public
 * parameterless constructor, run against this world at once, and stored so later steps can fetch
 * them by type. Then steps are built, run and disposed on the spot, with nothing stored. Each
 * Given or When type can be added only once. Disposing the world disposes the stored Whens and
 * then the Givens, each latest first.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Melmedex.Addins.Infrastructure.UnitTestUtilities.BehaviorDrivenDesign
{
    using System;

    public sealed class World : IDisposable
    {
        /// <summary>
        /// Kept in the order added, which decides both lookup order and disposal order.
        /// </summary>
        private List<Given> givens = new List<Given>(  );
        private List<When> whens = new List<When>(  );
        /// <summary>
        /// Stops a second Dispose call from disposing the steps again.
        /// </summary>
        private bool disposed;

        #region Public Methods

        public TGiven GetGiven<TGiven>(  )
            where TGiven : Given
        {
            // Any stored step assignable to TGiven matches, so asking for a base type returns a
            // derived step.
            TGiven given = FindGiven<TGiven>(  );
            if (given != null)
                return given;

            throw new InvalidOperationException( String.Format( CultureInfo.InvariantCulture, "No given of type {0} has been added", typeof( TGiven ) ) );
        }

        public TWhen GetWhen<TWhen>(  )
            where TWhen : When
        {
            TWhen when = FindWhen<TWhen>(  );
            if (when != null)
                return when;

            throw new InvalidOperationException( String.Format( CultureInfo.InvariantCulture, "No when of type {0} has been added", typeof( TWhen ) ) );
        }

        public void Given<TGiven>(  )
            where TGiven : Given
        {
            // Uses the same assignability test, so a stored subclass of TGiven also counts as a
            // duplicate.
            if (FindGiven<TGiven>(  ) != null)
                throw new InvalidOperationException( String.Format( CultureInfo.InvariantCulture, "A given of type {0} has already been added.  Only one given of each type is allowed", typeof( TGiven ) ) );

            Type type = typeof( TGiven );
            object[] args = new object[0];
            var constructorInfo = type.GetConstructor( Type.GetTypeArray( args ) );
            var newGiven = (Given)constructorInfo.Invoke( args );

            // Setup runs before the step is stored. If it throws, the step is never added and the
            // world will not dispose it.
            newGiven.Setup( this );

            givens.Add( newGiven );
        }

        public void When<TWhen>(  )
            where TWhen : When
        {
            if (FindWhen<TWhen>(  ) != null)
                throw new InvalidOperationException( String.Format( CultureInfo.InvariantCulture, "A when of type {0} has already been added.  Only one when of each type is allowed", typeof( TWhen ) ) );

            Type type = typeof( TWhen );
            object[] args = new object[0];
            var constructorInfo = type.GetConstructor( Type.GetTypeArray( args ) );
            var newWhen = (When)constructorInfo.Invoke( args );

            // If Occurs throws, this When is not stored and is left out of disposal.
            newWhen.Occurs( this );

            whens.Add( newWhen );
        }

        public void Then<TThen>(  )
            where TThen : Then
        {
            // there's always the Then, however, we cannot enforce the "timeline" because we must allow for
            // individual specifications meant to verify that an error is raised
            Type type = typeof( TThen );
            object[] args = new object[0];
            var constructorInfo = type.GetConstructor( Type.GetTypeArray( args ) );
            var newThen = (Then)constructorInfo.Invoke( args );

            try
            {
                newThen.VerifyThat( this );
            }
            finally
            {
                // Runs whether or not VerifyThat throws.
                newThen.Dispose(  );
            }
        }

        #endregion
        #region IDisposable Members

        public void Dispose(  )
        {
            Dispose( true );
            GC.SuppressFinalize( this );
        }

        #endregion
        #region Private Methods

        private void Dispose( bool disposing )
        {
            if (disposing && !disposed)
            {
                // Reverse changes the list in place. For Whens added A then B, B is disposed
                // before A.
                whens.Reverse(  );
                foreach (var when in whens)
                    when.Dispose(  );

                givens.Reverse(  );
                foreach (var given in givens)
                    given.Dispose(  );
            }

            // Set even when disposing is false, though the only caller passes true.
            disposed = true;
        }

        private TGiven FindGiven<TGiven>(  )
            where TGiven : Given
        {
            foreach (var given in givens)
            {
                // Returns the first match in the order added, or null once the list is exhausted.
                if (given is TGiven)
                    return (TGiven)given;
            }

            return null;
        }

        private TWhen FindWhen<TWhen>(  )
            where TWhen : When
        {
            foreach (var when in whens)
            {
                if (when is TWhen)
                    return (TWhen)when;
            }

            return null;
        }

        #endregion
    }
}
