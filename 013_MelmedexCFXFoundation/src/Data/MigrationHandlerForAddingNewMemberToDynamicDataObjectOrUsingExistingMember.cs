/*
 * Runs the base add-new-member migration but turns a MigrationException into a false result.
 */
using System.Collections.Generic;

using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;

namespace Melmedex.CFX.Foundation.Data
{
    public class MigrationHandlerForAddingNewMemberToDynamicDataObjectOrUsingExistingMember : MigrationHandlerForAddingNewMemberToDynamicDataObject
    {
        public MigrationHandlerForAddingNewMemberToDynamicDataObjectOrUsingExistingMember( string source, string description, PersistenceScope scope, IEnumerable<string> appliesToModelClasses, string dataSpec )
            :
            base( source, description, scope, appliesToModelClasses, dataSpec )
        {

        }

        /// <summary>
        /// Only MigrationException is caught; any other exception from the base visit still reaches
        /// the caller.
        /// </summary>
        public override bool Visit( IStorageObjectWriter storage, XmlStorageVisitorContext context )
        {
            try
            {
                bool result = base.Visit( storage, context );

                return result;
            }
            catch( MigrationException )
            {
                return( false );
            }
        }
    }
}
