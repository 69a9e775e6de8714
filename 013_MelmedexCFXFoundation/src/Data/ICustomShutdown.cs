/*
 * Internal contract exposing one parameterless ShutdownSourceDataObject method to implementers.
 */
namespace Melmedex.CFX.Foundation.Data
{
   internal interface ICustomShutdown
   {
      void ShutdownSourceDataObject();
   }
}
