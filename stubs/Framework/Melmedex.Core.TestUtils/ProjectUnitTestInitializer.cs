// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.Framework;

namespace Melmedex.Core.TestUtils
{
    /// <summary>Base of test fixtures: gives each fixture a new session with an empty project, and drops it on Dispose.</summary>
    public partial class ProjectUnitTestInitializer : IDisposable
    {
        public ProjectUnitTestInitializer()
        {
            Session = new Session();
            Session.Current = Session;
        }

        public Session Session { get; private set; }

        public virtual void Dispose()
        {
            if (Session.Current == Session) Session.Current = null;
        }
    }
}
