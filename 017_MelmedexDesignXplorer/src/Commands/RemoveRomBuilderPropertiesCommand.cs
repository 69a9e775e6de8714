/*
 * Walks every system returned by the all-systems query. For each system whose IsParametric
 * property is false, it rebuilds the Attributes dictionary without any key that starts with
 * VOLATILE:DX_ROM_BUILDER:, then writes the filtered copy back. Parametric systems are left
 * unchanged, and so are systems whose Attributes value is not a string-to-string dictionary. The
 * prefix is the same one used for the keys that SetRomBuilderPropertiesCommand writes.
 */
using System;
using Melmedex.Core.Commands;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignXplorer.Commands
{
  /// <summary>
  /// Suppress all existing rombuilder volatile attributes of non parametric systems.
  /// </summary>
  [Melmedex.Core.Commands.Command("RemoveRomBuilderProperties",
                               Namespace="Parameters",
                               Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Protected)]
  public partial class RemoveRomBuilderPropertiesCommand :
    Melmedex.Core.Commands.ICommand
  {
        /// <summary>Runs the command as its invoker does (callers name the command).</summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            RemoveRomBuilderPropertiesInvoker.InvokeAndWait(context);
        }

    public void Execute(Melmedex.Core.Commands.IFullContext context)
    {
      var schematics = Melmedex.ProjectSchematic.Queries.GetAllSystemsQuery.InvokeAndWait(context);
      foreach( Melmedex.Core.DataModel.DataReference schematic in schematics ) 
      { 
        bool isParametric = (bool)Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(context, schematic, "IsParametric");
        if( !isParametric )
        {
          Dictionary<string, string> KeyValuePairs = Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(context, schematic, "Attributes") as Dictionary<string, string>;
          // Kept entries go into a new dictionary, so the source dictionary is not changed while
          // it is being enumerated.
          Dictionary <string, string> OutputKeyValuePairs = new Dictionary<string, string>();
          // A null here means the attribute was missing or not a Dictionary<string, string>, so
          // nothing is written for this system.
          if ( KeyValuePairs != null ) 
          {
            foreach( var KeyValuePair in KeyValuePairs )
            {
                string tKey = KeyValuePair.Key;
                // The match is case-sensitive: VOLATILE:DX_ROM_BUILDER:SNAPSHOT_DIR is dropped,
                // while a key such as Color is copied over unchanged.
                if( !tKey.StartsWith( "VOLATILE:DX_ROM_BUILDER:" ))
                    {
                    OutputKeyValuePairs.Add( KeyValuePair.Key, KeyValuePair.Value );
                }
            }
            // Replaces the whole attribute set with the filtered copy, and does so even when no
            // key was removed.
            Melmedex.Core.Commands.Standard.SetEntityPropertyCommand.InvokeAndWait(context, schematic, "Attributes", OutputKeyValuePairs);
          }
        }
      }
    }
  }
}
