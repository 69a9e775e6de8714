/*
 * Reports scene-graph messages of four severities by writing each to standard error: a "Label:
 * message" line, then the details on the next line.
 */
using System;

using Melviren.SceneGraph.Components;

namespace Melmedex.ACT.SGRenderer
{
  class ErrorHandler : IErrorHandler
  {
    public void Error( string p_message, string p_details )
    {
      System.Console.Error.WriteLine( "Error: {0}\n{1}", p_message, p_details );
    }

    public void FatalError( string p_message, string p_details )
    {
      System.Console.Error.WriteLine( "Fatal Error: {0}\n{1}", p_message, p_details );
    }

    public void Information( string p_message, string p_details )
    {
      System.Console.Error.WriteLine( "Information: {0}\n{1}", p_message, p_details );
    }

    public void Warning( string p_message, string p_details )
    {
      System.Console.Error.WriteLine( "Warning: {0}\n{1}", p_message, p_details );
    }
  }
}
