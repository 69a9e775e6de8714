/*
 * Declares one shared string constant, InvalidId, for identifier use.
 */
using Melmedex.Core.DataModel;

namespace Melmedex.AQWA.DataModel
{
  public class IdConstants
  {
    public const string InvalidId = "";
  }
}
