using System;

namespace LSDYNAReader
{
    /// <summary>
    /// Exception type for invalid control sections. This generally happens when 
    /// one tries to open an older d3plot file in newly released LS-Dyna version. 
    /// </summary>
    public class ControlSectionException : Exception
    {
        /// <summary>
        /// The raw dimensionality code is kept so that the message can report the exact value that
        /// was rejected.
        /// </summary>
        private readonly uint _ndim;

        /// <summary>
        /// Construct control section exception
        /// </summary>
        /// <param name="ndim">Ndim value that caused the exception</param>
        public ControlSectionException(uint ndim)
        {
            _ndim = ndim;
        }

        /// <summary>
        /// Message to be returned to user.
        /// </summary>
        public override string Message
        {
            // The message is built on each read from the stored code, and no inner exception is
            // attached.
            get { return "Unknown Dimensionality " + _ndim + " encountered"; }
        }
    }
}
