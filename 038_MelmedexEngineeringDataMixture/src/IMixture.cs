/*
 * Declares the COM-visible contract for a mixture: a set of materials plus descriptive text and a
 * numeric ID. MaterialList has no setter, so materials change only through Add and Remove.
 */
using System;
using System.Runtime.InteropServices;
using Melviren.ComponentSystem;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.Mixture
{
   [GuidAttribute("7DB7741F-501A-45c9-ADF9-5AED1222BC87")]
   [CLSCompliant(false)]
   public interface IMixture : IEDBase
   {
      IMaterialColl MaterialList
      {
         get;
      }
      string Description
      {
         get;
         set;
      }
      string DisplayName
      {
         get;
         set;
      }
      string NameInSource
      {
         get;
         set;
      }
      string Source
      {
         get;
         set;
      }
      uint ID
      {
         get;
         set;
      }
      /// <summary>
      /// In MixtureClass, adding a material that is already present throws ArgumentException.
      /// </summary>
      void Add(IMaterial item);
      void Remove(IMaterial item);
   }
}
