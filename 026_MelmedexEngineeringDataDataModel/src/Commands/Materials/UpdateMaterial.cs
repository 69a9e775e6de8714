// Missing from the first commit (the EngineeringData command assembly): the material commands the GUI add-in (031)
// runs when it adds a library's material to the project, resets it, breaks its link to its source, refreshes a
// library, colours a material and turns the analysis filter on or off, written from its calls.
using System;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>Replaces a material of a container by the material of the same name (its name in its source) that the
    /// source holds; the material keeps its name, so its reference stays the same.</summary>
    [Command("UpdateMaterial")]
    public class UpdateMaterial : ICommand
    {
        [Parameter] public DataReference Material;
        [Parameter] public string UniqueID;
        [Parameter(IsOptional = true)] public string Company;
        [Parameter(IsOptional = true)] public string Provider;

        public void Execute(IFullContext context)
        {
            EDContainer container = Util.GetEDContainer(context, Material.Container, true);
            var old = (MaterialDataObject)context.Project.GetDataObject(Material);
            string name = old.AdaptedObject.DisplayName;
            string nameInSource = string.IsNullOrEmpty(old.AdaptedObject.NameInSource) ? name : old.AdaptedObject.NameInSource;
            string source = OpenLibrary.SourceString(UniqueID, Company, Provider);
            IMaterialColl read = new MaterialCollClass();
            DataProviderManager.GetDataSourceReader().Load(source, read, null, false, null);
            IMaterial found = null;
            foreach (IMaterial material in read)
                if (found == null && (material.DisplayName == nameInSource || material.NameInSource == nameInSource))
                    found = material;
            if (found == null)
                throw new ArgumentException("No material " + nameInSource + " in " + source + ".");
            old.PrepareForDeletion(container);
            container.Library.GetMaterials().Remove(old.AdaptedObject);
            container.DeleteDataObject(old);
            found.NameInSource = nameInSource;
            found.DisplayName = name;
            ReadMaterials.Add(container, found, source);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference material, string uniqueID, string company, string provider)
        {
            context.InvokeAsync(new UpdateMaterial { Material = material, UniqueID = uniqueID, Company = company, Provider = provider }).Wait();
        }
    }

    /// <summary>Breaks a material's link to the source it came from.</summary>
    [Command("UnlinkMaterialFromSource")]
    public class UnlinkMaterialFromSource : ICommand
    {
        [Parameter] public DataReference Material;

        public void Execute(IFullContext context)
        {
            context.Project.TryBind<IMaterial>(Material).Source = string.Empty;
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference material)
        {
            context.InvokeAsync(new UnlinkMaterialFromSource { Material = material }).Wait();
        }
    }

    /// <summary>Reads a library's materials again from its source (the ones it holds are dropped).</summary>
    [Command("RefreshLibraryFromSource")]
    public class RefreshLibraryFromSource : ICommand
    {
        [Parameter] public DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            EDContainer container = Util.GetEDContainer(context, Container, true);
            foreach (MaterialDataObject material in container.GetDataObjectsByType<MaterialDataObject>().ToList())
            {
                material.PrepareForDeletion(container);
                container.Library.GetMaterials().Remove(material.AdaptedObject);
                container.DeleteDataObject(material);
            }
            ReadMaterials.Read(context, container, container.Source);
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference container)
        {
            context.InvokeAsync(new RefreshLibraryFromSource { Container = container }).Wait();
        }
    }

    /// <summary>Sets the colour a material is drawn in (its Appearance property's Color), components 0 to 255.</summary>
    [Command("SetMaterialColor")]
    public class SetMaterialColor : ICommand
    {
        [Parameter] public DataReference Material;
        [Parameter] public int Red;
        [Parameter] public int Green;
        [Parameter] public int Blue;

        public void Execute(IFullContext context)
        {
            if (context.Project.TryBind<IMaterial>(Material).GetPropertyByType("Appearance") == null)
                CreateMaterialProperty.InvokeAndWait(context, Material, "Appearance", null, null);
            Utility.SetColor(context.Project.TryBind<IMaterial>(Material), new Melmedex.Utilities.Color(Red, Green, Blue));
        }

        public static void InvokeAndWait(DataReference material, int red, int green, int blue)
        {
            CurrentContext.AsCommandContext.InvokeAsync(new SetMaterialColor { Material = material, Red = red, Green = green, Blue = blue }).Wait();
        }
    }

    /// <summary>Turns the filter of the toolbox and the outline by the analysis systems on or off.</summary>
    [Command("EnableFilterForSolver")]
    public class EnableFilterForSolver : ICommand
    {
        [Parameter] public bool Enable;

        public void Execute(IFullContext context)
        {
            Preference.Instance.EnableFilterForAnalysisSystem = Enable;
        }

        public static void InvokeAndWait(IProtectedContext context, bool enable)
        {
            context.InvokeAsync(new EnableFilterForSolver { Enable = enable }).Wait();
        }
    }
}
