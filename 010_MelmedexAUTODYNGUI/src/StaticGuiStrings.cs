using System.Collections.Generic;
using System.Diagnostics.Contracts;


namespace Melmedex.AUTODYN.GUI
{
  /// <summary>
  /// Hard code our strings here for now.
  /// Consider making this into a resource file if we ever enter into a translation consideration.
  /// </summary>
  class StaticGuiStrings
  {
    static internal string sc_SelectionFilter = "AUTODYN Restart Files (*.ad)|*.ad"
                                                + "|Setup Files (*.fedb)|*.fedb"
                                                + "|All Files (*)|*";
    /// <summary>
    /// Extensions include the leading dot, as Path.GetExtension returns them.
    /// </summary>
    static internal List<string> sc_SelectionFilters = new List<string> { ".ad", ".fedb" };
    static internal string sc_ExecutableFilter = "Executables (*.exe)|*.exe";
  }
}
