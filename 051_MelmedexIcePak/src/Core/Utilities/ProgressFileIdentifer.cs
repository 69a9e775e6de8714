/*
 * Defines an abstract base whose subclasses supply progress file names as a read-only collection
 * and an appended enumerable sequence.
 */
namespace Melmedex.Icepak.Core.Utilities
{
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using Melmedex.Core.DataModel.DataObjects;

  internal abstract class ProgressFileIdentifer
  {
    internal abstract ReadOnlyCollection<string> ProgressFiles { get; }
    internal abstract IEnumerable<string> AppendedProgressFiles { get; }
  }
}
