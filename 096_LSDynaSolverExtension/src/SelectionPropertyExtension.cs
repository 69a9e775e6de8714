/*
 * Small helpers over the mesh and user-object APIs: adding and clearing a property's options,
 * comparing composite part elements by id, and sorting element types into solid and shell groups.
 */
namespace LSDynaSolverExtension
{
    using System;
    using System.Collections.Generic;
    using Melmedex.ACT.Interfaces.Mesh;
    using Melmedex.ACT.Interfaces.UserObject;
    using Melmedex.Utilities;

    internal static class SimPropertyExtension {

     public static void AddOption(this ISimProperty property, string name) {
      property.Options.Add(name);
     }

     public static void ClearOptions(this ISimProperty property) {
      property.Options.Clear();
     }

    }


    /// <summary>
    /// Two elements are equal when their Id values match, and the hash comes from Id alone, so
    /// Distinct or a HashSet keeps one element per Id.
    /// </summary>
    public class AcpCompositePartElementComparer : IEqualityComparer<AcpCompositePartElement>{
          public bool Equals(AcpCompositePartElement x, AcpCompositePartElement y){
            return x.Id == y.Id;
        }

        public int GetHashCode(AcpCompositePartElement obj){
            return obj.Id.GetHashCode();
        }
    }

    internal static class ElementExtension
    {
     /// <summary>
     /// Solid means a tet, wedge, pyramid or hex in its linear or quadratic form; every other type
     /// returns false.
     /// </summary>
     public static Boolean IsSolidElement(this IElement element)
     {
      switch (element.Type)
      {
       case ElementTypeEnum.kTet4:
        return true;
       case ElementTypeEnum.kTet10:
        return true;

       case ElementTypeEnum.kWedge6:
        return true;
       case ElementTypeEnum.kWedge15:
        return true;

       case ElementTypeEnum.kPyramid5:
        return true;
       case ElementTypeEnum.kPyramid13:
        return true;

       case ElementTypeEnum.kHex8:
        return true;
       case ElementTypeEnum.kHex20:
        return true;
       default:
        return false;
      }
     }

     /// <summary>
     /// Only four- and eight-node quads and three- and six-node triangles count as shells, so a
     /// type can be neither solid nor shell.
     /// </summary>
     public static Boolean IsShellElement(this IElement element)
     {
      switch (element.Type)
      {       
       case ElementTypeEnum.kQuad4:
        return true;
       case ElementTypeEnum.kQuad8:
        return true;
       
       case ElementTypeEnum.kTri3:
        return true;
       case ElementTypeEnum.kTri6:
        return true;
       
       default:
        return false;
      }
     }
    }


}
