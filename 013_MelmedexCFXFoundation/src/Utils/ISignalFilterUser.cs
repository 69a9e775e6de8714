/*
 * Lets callers add and remove ISignalFilter instances, and exposes an object named FilterListLock.
 */
namespace Melmedex.CFX.Foundation.Utils
{
   public interface ISignalFilterUser
   {
      void AddSignalFilter(ISignalFilter signalFilter);
      void RemoveSignalFilter(ISignalFilter signalFilter);
      object FilterListLock { get;}
   }
}
