/*
 * Implementers answer three boolean queries, named for modified, refreshed and outputs-generated.
 */
namespace Melmedex.CFX.Foundation.Utils
{
   public interface ISignalFilter
   {
      bool FilterModified();
      bool FilterRefreshed();
      bool FilterOutputsGenerated();
   }
}
