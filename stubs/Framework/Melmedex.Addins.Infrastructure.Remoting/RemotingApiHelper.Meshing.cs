// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.Remoting
{
    public partial class RemotingApiHelper
    {
        /// <summary>With a provider of diagnostic files; the stand-in writes no diagnostics.</summary>
        public RemotingApiHelper(string errorCaption, string applicationName, string busyMessageStart, string busyMessageEnd,
            object diagnosticFileProvider)
            : this(errorCaption, applicationName, busyMessageStart, busyMessageEnd)
        {
        }

        /// <summary>A failure is written out and gives the default value.</summary>
        public T NoErrorApiMethod<T>(Func<T> method)
        {
            return NonfatalApiMethod(string.Empty, default(T), method);
        }

        /// <summary>Whether the call went through; a failure is written out.</summary>
        public bool NoErrorApiMethodIndicateSuccess(Action method)
        {
            return NonfatalApiMethod(string.Empty, false, () => { method(); return true; });
        }

        /// <summary>A failure is written out and otherwise ignored.</summary>
        public void NonfatalApiMethod(string message, Action method)
        {
            NonfatalApiMethod(message, 0, () => { method(); return 0; });
        }

        public void FatalApiMethodUserError(string message, Action method)
        {
            FatalApiMethodUserError(message, () => { method(); return 0; });
        }

        /// <summary>A failure is reported to the user with the message, for the container's cell.</summary>
        public void FatalApiMethodUserError(string message, DataContainerReference container, Action method)
        {
            FatalApiMethodUserError(message, method);
        }
    }
}
