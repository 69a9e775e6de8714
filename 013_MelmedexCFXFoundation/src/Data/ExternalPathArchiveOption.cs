/*
 * Archive choices for external paths; ArchiveFile and NoResults alias existing values.
 */
namespace Melmedex.CFX.Foundation.Data
{
   internal enum ExternalPathArchiveOption
   {
      Always,
      Never,
      Results,
      ArchiveFile = Always,
      NoResults = Results
   }
}
