/*
 * Declares a serializable exception deriving from UserReadableFailureException; its four
 * constructors add nothing and only pass their arguments to the matching base constructors.
 */
using System;
using System.Runtime.Serialization;
using Melmedex.Core.Commands;

namespace Melmedex.Simulation.Core.Commands
{
  [Serializable]
  public class RefreshFailedException : UserReadableFailureException
  {
    public RefreshFailedException()
    {
    }

    public RefreshFailedException(string message) : base(message)
    {
    }

    public RefreshFailedException(string message, Exception innerException) : base(message, innerException)
    {
    }

    /// <summary>
    /// Called by binary-formatter-style deserialization to rebuild the exception from
    /// SerializationInfo, pairing with the Serializable attribute above.
    /// </summary>
    protected RefreshFailedException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
  }
}
