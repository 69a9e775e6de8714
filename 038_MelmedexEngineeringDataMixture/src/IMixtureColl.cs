/*
 * Declares a COM-visible mixture collection that adds typed Add and indexed Get to the inherited
 * collection and enumeration interfaces.
 */
using System;
using System.Runtime.InteropServices;
using Melviren.ComponentSystem;
using Melmedex.EngineeringData.Core;


namespace Melmedex.EngineeringData.Mixture
{
   /// <summary>
   /// Collection of mixtures.
   /// </summary>
   [GuidAttribute("dd61490c-e7ec-4fbe-bb1b-f155e34d5937")]
   [CLSCompliant(false)]
   public interface IMixtureColl : ICollectionCpp, IEnumerCpp
   {
      void Add(IMixture item);
      IMixture Get(int index);
   }
}
