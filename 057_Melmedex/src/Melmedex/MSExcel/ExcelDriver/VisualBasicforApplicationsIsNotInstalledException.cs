namespace Melmedex.MSExcel.ExcelDriver
{
    using System;

    /// <summary>
    /// The visual basic for applications is not installed exception.
    /// </summary>
    public class VisualBasicforApplicationsIsNotInstalledException : Exception
    {
        #region  Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="VisualBasicforApplicationsIsNotInstalledException"/> class.
        /// </summary>
        public VisualBasicforApplicationsIsNotInstalledException()
        {
        }

        #endregion
    }
}
