// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Addins.Infrastructure.CommandUtilities
{
    public abstract partial class CommandHelper
    {
        /// <summary>The files the command deletes.</summary>
        public virtual IEnumerable<string> FilesThatAreGoingToBeDeleted { get { return new string[0]; } }

        /// <summary>The files the command changes.</summary>
        public virtual IEnumerable<string> FilesThatAreGoingToBeModified { get { return new string[0]; } }
    }
}
