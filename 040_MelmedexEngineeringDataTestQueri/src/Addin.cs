/*
 * An addin whose Load and Unload register and unregister commands and queries through the command
 * manager, plus those commands and queries over engineering-data materials. DisplayProperty2 binds
 * a container reference to its container and prints each material's source name followed by its
 * property names. GetActiveMaterials walks the container's materials by index, maps each to its
 * data object and returns references to the unsuppressed ones. GetMaterialProperty finds a named
 * property on a bound material. The three Is... queries hold a read lock on the referenced
 * container while they read a Suppressed value or ask a parameter query about a property.
 */
using System;
using Melmedex.Core;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.DataModel;
using Melviren.ComponentSystem;
using Melmedex.ParameterManager.Queries;

namespace Melmedex.EngineeringData.TestQueries
{
   // A simple addin containing a GetMaterialProperty query.
   public class Addin : AddinBase
   {
      /// <summary>
      /// The constructor only writes a trace line; all registration waits for Load, and Unload
      /// undoes exactly what Load registered.
      /// </summary>
      public Addin()
      {
         Console.WriteLine("In Melmedex.EngineeringData.TestQueries Constructor");
      }

      // Set up all necessary connections/references/registrations in the Load().
      public override void Load(AddinLoadContext context)
      {
         Console.WriteLine("Melmedex.EngineeringData.TestQueries: Load Started");

         // Add command registration code.
         context.CommandManager.RegisterAllFromExecutingAssembly();
         Console.WriteLine("Melmedex.EngineeringData.TestQueries: Load Ended");
      }

      // Unload everything that was loaded in Load()
      public override void Unload(AddinUnloadContext context)
      {
         Console.WriteLine("Melmedex.EngineeringData.TestQueries: Unload Started");

         // Add command unregistration code.
         context.CommandManager.UnregisterAllFromExecutingAssembly();
         Console.WriteLine("Melmedex.EngineeringData.TestQueries: Unload Ended");
      }
   }

   /// <summary>
   /// Takes only ContainerSource as input and writes its results to the console instead of
   /// returning them.
   /// </summary>
   [Command("DisplayProperty2", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Advanced)]
   public class DisplayProperty2 : ICommand
   {
      [Parameter]
      public DataContainerReference ContainerSource;

      public void Execute(IFullContext context)
      {
         Console.WriteLine("Inside DisplayProperty2");

         // The argument identifying the data container to be read is a DataContainerReference.
         // Bind this argument to its container instance.
         EDContainer container = Util.GetEDContainer(context.Project, ContainerSource, false);

         // Acquire the container's IMaterialColl interface.
         IMaterialColl materialColl = container.Library.GetMaterials();

         // For each IMaterial in the IMaterialColl
         IMaterial material;
         // These locals are declared once outside the loops and reassigned on every iteration.
         IMaterialPropertyColl materialPropertyColl;
         IMaterialProperty materialProperty;
         // The using block disposes the enumerator even if a cast or console write throws partway
         // through the walk.
         using (IEnumeratorCpp eMaterials = materialColl.GetEnumerator())
         {
            while (eMaterials.MoveNext())
            {
               // Current is cast directly, so an item that is not an IMaterial would throw
               // InvalidCastException.
               material = (IMaterial)eMaterials.Current;
               Console.Write("material.NameInSource=");
               Console.WriteLine(material.NameInSource);

               // Get its IMaterialPropertyColl
               materialPropertyColl = material.MaterialProperties;

               // For each IMaterialProperty in the IMaterialPropertyColl
               using (IEnumeratorCpp eMaterialProperties = materialPropertyColl.GetEnumerator())
               {
                  // The inner walk is nested per material, so two materials with three properties
                  // each print two material lines, each followed by its three property lines.
                  while (eMaterialProperties.MoveNext())
                  {
                     materialProperty = (IMaterialProperty)eMaterialProperties.Current;
                     Console.Write("matProp.Name=");
                     Console.WriteLine(materialProperty.Name);
                  }
               }
            }
         }
      }
   }

   [Query("GetActiveMaterials", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Advanced)]
   public class GetActiveMaterials : IQuery
   {
      [Parameter]
      public DataContainerReference EngDataContainer;

      [Parameter(IsOptional = true)]
      public string Query;

      [Parameter(IsReturnValue = true)]
      public Output<DataReferenceSet> Materials;

      /// <summary>
      /// The null check runs before any container work, so a missing return output fails fast
      /// without binding anything.
      /// </summary>
      public void Execute(IQueryContext context)
      {
         // Validation
         if (null == this.Materials)
         {
            throw new ArgumentNullException();
         }

         // The argument identifying the data container to be read is a DataContainerReference.
         // Bind this argument to its container instance.
         EDContainer container = Util.GetEDContainer(context, EngDataContainer, false);

         // Collects references only for unsuppressed materials; if the container has no materials,
         // or all are suppressed, an empty set is returned.
         System.Collections.Generic.List<DataReference> datarefs = new System.Collections.Generic.List<DataReference>();

         IMaterialColl materialColl = container.Library.GetMaterials();
         // Indexes run from 0 to Count - 1, and Count is re-read on each pass.
         for (int i = 0; i < materialColl.Count; i++)
         {
            IMaterial material = materialColl.Get(i);
            DataReference materialRef = Melmedex.EngineeringData.DataModel.Addin.GetMaterialDataReference(material);
            // The data object is looked up by the Name of the reference built from the material on
            // the line above.
            MaterialDataObject materialData = container.GetDataObject<MaterialDataObject>(materialRef.Name);
            if (null == materialData)
            {
               // A material without a matching data object aborts the whole query, so Set below is
               // never reached and no partial result is produced.
               throw new Exception("");
            }

            if (!materialData.Suppressed)
            {
               // Store this material in the output collection
               datarefs.Add(materialData.GetDataReference());
            }
         }
         // For example, three materials with the second suppressed yield a set of two references,
         // in the library's order.
         this.Materials.Set(new DataReferenceSet(datarefs));
      }
   }

   [Query("GetMaterialProperty", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Advanced)]
   public class GetMaterialProperty : IQuery
   {
      [Parameter]
      public DataReference MaterialReference;

      [Parameter]
      public string MaterialPropertyName;

      /// <summary>
      /// The output is optional because it stays unset when the material cannot be bound or no
      /// property name matches.
      /// </summary>
      [Parameter(IsReturnValue = true, IsOptional = true)]
      public Output<DataReference> MaterialProperty;

      public void Execute(IQueryContext context)
      {
         // The bind is attempted, and a reference that cannot be bound leaves the output unset.
         // The enumeration below needs a bound material.
         IMaterial material = context.Project.TryBind<IMaterial>(MaterialReference);
         if (null == material)
         {
            return;
         }
         IMaterialProperty materialProperty;
         using (IEnumeratorCpp e = material.MaterialProperties.GetEnumerator())
         {
            while (e.MoveNext())
            {
               materialProperty = (IMaterialProperty)e.Current;

               // string.Equals(string) compares ordinally and case-sensitively; the first match
               // wins and break stops the walk.
               if (materialProperty.Name.Equals(MaterialPropertyName))
               {
                  DataReference matPropRef = Melmedex.EngineeringData.DataModel.Addin.GetPropertyDataReference(materialProperty);
                  this.MaterialProperty.Set(matPropRef);
                  break;
               }
            }
         }
      }
   }

   [Query("IsMaterialSuppressed", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Advanced)]
   public class IsMaterialSuppressed : IQuery
   {
      [Parameter]
      public DataReference MaterialReference;

      [Parameter(IsReturnValue = true)]
      public Output<bool> bIsSuppressed;

      public void Execute(IQueryContext context)
      {
         // Disposing the lock at the end of the using block releases it even if the property read
         // or parse throws.
         using (context.ContainerReadLock(MaterialReference.Container))
         {
            // The property value is turned into a string and parsed; bool.Parse accepts "True" or
            // "False" in any case with surrounding whitespace, and throws FormatException for
            // anything else.
            bool bSupressed = bool.Parse(context.Project.GetProperty(MaterialReference, "Suppressed").ToString());
            this.bIsSuppressed.Set(bSupressed);
         }
      }
   }

   [Query("IsMaterialPropertySuppressed", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Advanced)]
   public class IsMaterialPropertySuppressed : IQuery
   {
      [Parameter]
      public DataReference MaterialPropertyReference;

      [Parameter(IsReturnValue = true)]
      public Output<bool> bIsSuppressed;

      public void Execute(IQueryContext context)
      {
         using (context.ContainerReadLock(MaterialPropertyReference.Container))
         {
            // Uses the same locked read-and-parse pattern as IsMaterialSuppressed, applied to a
            // material property reference.
            bool bSuppressed = bool.Parse(context.Project.GetProperty(MaterialPropertyReference, "Suppressed").ToString());
            this.bIsSuppressed.Set(bSuppressed);
         }
      }
   }

   [Query("IsMaterialPropertyParameterized", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Advanced)]
   public class IsMaterialPropertyParameterized : IQuery
   {
      [Parameter]
      public DataReference MaterialPropertyReference;

      [Parameter(IsReturnValue = true)]
      public Output<bool> bIsParameterized;

      public void Execute(IQueryContext context)
      {
         using (context.ContainerReadLock(MaterialPropertyReference.Container))
         {
            // The decision is delegated to IsEntityPropertyParameterizedQuery for the
            // "ParameterValue" property, and this call waits for its answer while the read lock is
            // still held.
            bool bIsParametrized = IsEntityPropertyParameterizedQuery.InvokeAndWait(context, MaterialPropertyReference, "ParameterValue");
            this.bIsParameterized.Set(bIsParametrized);
         }
      }
   }
}
