/*
 * Delegates to a TimeStampProvider that it creates and holds itself: Next forwards to the
 * provider's Next, and Top reads its Top property.
 */
#region using directives

using Melmedex.DesignXplorer.Utils;
using Melmedex.Utilities;

#endregion

namespace Melmedex.DesignXplorer.Commands
{
    internal class TimeStampProviderHelper : ITimeStampProviderHelper
    {
        #region Private Fields

        private readonly Melmedex.Utilities.TimeStampProvider _timeStampProvider;

        #endregion

        #region Constructors

        public TimeStampProviderHelper()
        {
            _timeStampProvider = new TimeStampProvider();
        }

        /// <summary>
        /// Passes the starting value straight to the provider.
        /// </summary>
        public TimeStampProviderHelper(long init)
        {
            _timeStampProvider = new TimeStampProvider(init);
        }

        #endregion

        #region ITimeStampProviderHelper

        public long Next()
        {
            return _timeStampProvider.Next();
        }

        /// <summary>
        /// Reads the Top property rather than calling Next.
        /// </summary>
        public long Top()
        {
            return _timeStampProvider.Top;
        }

        #endregion
    }
}
