using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using Melmedex.CFX.Foundation.App;

namespace Melmedex.CFX.Foundation.App
{
   /// <summary>
   /// Pairs a mesh file with its declared type. Consumers must not assume the two agree; the
   /// backend may need to read the file to learn its real format.
   /// </summary>
   public interface IPreImportableMesh
   {
      DataReference FileName //We don't check to see that File's format matches PreFileType - since some formats share extensions (eg: "msh") - the backend will often have to read the file once to determine the "real" type.
      { get; }                                                     //  user enter asgard.msh, call it ".msh", but its really a ".pfs".  the backend still needs the .msh since the solver will eventually use it; but, also needs the .pfs since we need to resume that solver before importing).
      
      string PreFileType
      { get; }
   }
}
