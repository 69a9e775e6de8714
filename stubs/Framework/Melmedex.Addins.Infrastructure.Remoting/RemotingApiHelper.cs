// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.Commands;

namespace Melmedex.Addins.Infrastructure.Remoting
{
    /// <summary>
    /// Makes calls into another process and turns their failures into the kind of error the caller asks
    /// for. CallOccurring is true while such a call runs, so callbacks arriving meanwhile can run at once.
    /// </summary>
    public partial class RemotingApiHelper
    {
        private readonly string _errorCaption;
        private readonly string _applicationName;
        private int _callDepth;

        public RemotingApiHelper(string errorCaption, string applicationName, string busyMessageStart, string busyMessageEnd)
        {
            _errorCaption = errorCaption;
            _applicationName = applicationName;
        }

        public bool CallOccurring
        {
            get { return _callDepth > 0; }
        }

        private T Call<T>(Func<T> method)
        {
            System.Threading.Interlocked.Increment(ref _callDepth);
            try
            {
                return method();
            }
            finally
            {
                System.Threading.Interlocked.Decrement(ref _callDepth);
            }
        }

        private string Describe(string message, Exception e)
        {
            return _errorCaption + " (" + _applicationName + "): " + message + " " + e.Message;
        }

        /// <summary>A failure is written out and otherwise ignored.</summary>
        public void NoErrorApiMethod(Action method)
        {
            try
            {
                Call(() => { method(); return 0; });
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(Describe("", e));
            }
        }

        /// <summary>A failure gives the default value.</summary>
        public T NonfatalApiMethod<T>(string message, T defaultValue, Func<T> method)
        {
            try
            {
                return Call(method);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(Describe(message, e));
                return defaultValue;
            }
        }

        /// <summary>A failure is reported to the user with the message.</summary>
        public T FatalApiMethodUserError<T>(string message, Func<T> method)
        {
            try
            {
                return Call(method);
            }
            catch (Exception e)
            {
                throw new UserReadableFailureException(Describe(message, e));
            }
        }

        /// <summary>A failure becomes an InvalidOperationException with the message.</summary>
        public T FatalApiMethodInvalidOperationException<T>(string message, Func<T> method)
        {
            try
            {
                return Call(method);
            }
            catch (Exception e)
            {
                throw new InvalidOperationException(Describe(message, e), e);
            }
        }

        public void FatalApiMethodInvalidOperationException(string message, Action method)
        {
            FatalApiMethodInvalidOperationException(message, () => { method(); return 0; });
        }
    }
}
