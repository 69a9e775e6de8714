// Missing from the first commit (the EngineeringData command assembly): written from the calls of the GUI add-in (031).
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>Adds a material of a library to the favourites (its source and name there).</summary>
    [Command("AddToFavorite")]
    public class AddToFavorite : ICommand
    {
        [Parameter] public DataReference Item;

        public void Execute(IFullContext context)
        {
            IMaterial material = context.Project.TryBind<IMaterial>(Item);
            string source = material.UniqueSource(context);
            Addin.Favorite.AddItem(new ItemRecord
            {
                Source = source,
                SourceFormat = Util.GetEDContainer(context, Item.Container, true).Format,
                Name = string.IsNullOrEmpty(material.NameInSource) ? material.DisplayName : material.NameInSource,
                DisplayName = material.DisplayName,
                ItemType = EngineeringDataType.Material,
                IsUserItem = true,
                AssociatedItem = Item
            });
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference item)
        {
            context.InvokeAsync(new AddToFavorite { Item = item }).Wait();
        }
    }

    /// <summary>Removes an item from the favourites: the one a project entity stands for, or the one of that source,
    /// name and type.</summary>
    [Command("DeleteFromFavorite")]
    public class DeleteFromFavorite : ICommand
    {
        [Parameter(IsOptional = true)] public DataReference Item;
        [Parameter(IsOptional = true)] public string Source;
        [Parameter(IsOptional = true)] public string SourceFormat;
        [Parameter(IsOptional = true)] public string Name;
        [Parameter] public EngineeringDataType ItemType;

        public void Execute(IFullContext context)
        {
            ItemRecord item = Item != null ? Addin.Favorite.GetItem(Item) : Addin.Favorite.GetItem(Source, SourceFormat, Name, ItemType);
            if (item != null) Addin.Favorite.RemoveItem(item.Source, item.Name, item.ItemType);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference item, string source, string sourceFormat, string name,
            EngineeringDataType itemType)
        {
            context.InvokeAsync(new DeleteFromFavorite { Item = item, Source = source, SourceFormat = sourceFormat, Name = name, ItemType = itemType }).Wait();
        }
    }

    /// <summary>Reads the favourite materials from their sources into the favourites' container (made the first
    /// time), each standing for its item.</summary>
    [Command("LoadFavoriteItems")]
    public class LoadFavoriteItems : ICommand
    {
        public void Execute(IFullContext context)
        {
            EDContainer container = Addin.Favorite.ContainerReference == null ? null : Util.GetEDContainer(context, Addin.Favorite.ContainerReference, false);
            if (container == null)
            {
                container = new EDContainer(EDContainerInfo.FavoriteItemsContainerType) { DisplayName = "Favorites" };
                Addin.Favorite.ContainerReference = context.Project.AddContainer(container, "Favorites", "Engineering Data favourites");
            }
            foreach (ItemRecord item in Addin.Favorite.Materials)
            {
                if (item.AssociatedItem != null && item.AssociatedItem.Container.Equals(container.ContainerReference)) continue;
                item.AssociatedItem = ReadMaterial.InvokeAndWait(context, container.ContainerReference, item.Name, item.Source, null, null);
            }
            container.Populated = true;
        }

        public static void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(new LoadFavoriteItems()).Wait();
        }
    }

    /// <summary>Makes an item of a data source one every new project gets (a project default), adding it to the
    /// favourites when it is not one.</summary>
    [Command("AddToProjectDefaults")]
    public class AddToProjectDefaults : ICommand
    {
        [Parameter] public string Name;
        [Parameter] public string UniqueID;
        [Parameter(IsOptional = true)] public string Company;
        [Parameter(IsOptional = true)] public string Provider;
        [Parameter] public string ItemType;

        public void Execute(IFullContext context)
        {
            Set(Name, OpenLibrary.SourceString(UniqueID, Company, Provider), ItemType, true);
        }

        internal static void Set(string name, string source, string itemType, bool isDefault)
        {
            var type = (EngineeringDataType)Enum.Parse(typeof(EngineeringDataType), itemType, true);
            ItemRecord item = Addin.Favorite.GetItem(source, null, name, type);
            if (item == null && !isDefault) return;
            if (item == null)
                item = Addin.Favorite.AddItem(new ItemRecord { Source = source, Name = name, DisplayName = name, ItemType = type, IsUserItem = true });
            item.IsDefault = isDefault;
        }

        public static void InvokeAndWait(IProtectedContext context, string name, string uniqueID, string company, string provider, string itemType)
        {
            context.InvokeAsync(new AddToProjectDefaults { Name = name, UniqueID = uniqueID, Company = company, Provider = provider, ItemType = itemType }).Wait();
        }
    }

    /// <summary>Makes an item no longer a project default (it stays a favourite).</summary>
    [Command("RemoveFromProjectDefaults")]
    public class RemoveFromProjectDefaults : ICommand
    {
        [Parameter] public string Name;
        [Parameter] public string UniqueID;
        [Parameter(IsOptional = true)] public string Company;
        [Parameter(IsOptional = true)] public string Provider;
        [Parameter] public string ItemType;

        public void Execute(IFullContext context)
        {
            AddToProjectDefaults.Set(Name, OpenLibrary.SourceString(UniqueID, Company, Provider), ItemType, false);
        }

        public static void InvokeAndWait(IProtectedContext context, string name, string uniqueID, string company, string provider, string itemType)
        {
            context.InvokeAsync(new RemoveFromProjectDefaults { Name = name, UniqueID = uniqueID, Company = company, Provider = provider, ItemType = itemType }).Wait();
        }
    }

    /// <summary>Makes a material of the project's Engineering Data the one its models take as solid (or takes that off).</summary>
    [Command("SetAsDefaultSolidForModel")]
    public class SetAsDefaultSolidForModel : ICommand
    {
        [Parameter] public DataReference Material;
        [Parameter] public bool IsDefault;

        public void Execute(IFullContext context)
        {
            EDContainer container = Util.GetEDContainer(context, Material.Container, true);
            string id = context.Project.TryBind<IMaterial>(Material).DataTransferID;
            if (IsDefault) container.DefaultSolidMaterial = id;
            else if (container.DefaultSolidMaterial == id) container.DefaultSolidMaterial = null;
            // A favourite's material: the favourite item is (or is no longer) the default the favourites' menu reads.
            ItemRecord favorite = Addin.Favorite.GetItem(Material);
            if (favorite != null)
                foreach (ItemRecord item in Addin.Favorite.Materials)
                    if (IsDefault || item == favorite) item.IsDefaultSolid = IsDefault && item == favorite;
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference material, bool isDefault)
        {
            context.InvokeAsync(new SetAsDefaultSolidForModel { Material = material, IsDefault = isDefault }).Wait();
        }
    }

    /// <summary>Makes a material of the project's Engineering Data the one its models take as fluid (or takes that off).</summary>
    [Command("SetAsDefaultFluidForModel")]
    public class SetAsDefaultFluidForModel : ICommand
    {
        [Parameter] public DataReference Material;
        [Parameter] public bool IsDefault;

        public void Execute(IFullContext context)
        {
            EDContainer container = Util.GetEDContainer(context, Material.Container, true);
            string id = context.Project.TryBind<IMaterial>(Material).DataTransferID;
            if (IsDefault) container.DefaultFluidMaterial = id;
            else if (container.DefaultFluidMaterial == id) container.DefaultFluidMaterial = null;
            // A favourite's material: the favourite item is (or is no longer) the default the favourites' menu reads.
            ItemRecord favorite = Addin.Favorite.GetItem(Material);
            if (favorite != null)
                foreach (ItemRecord item in Addin.Favorite.Materials)
                    if (IsDefault || item == favorite) item.IsDefaultFluid = IsDefault && item == favorite;
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference material, bool isDefault)
        {
            context.InvokeAsync(new SetAsDefaultFluidForModel { Material = material, IsDefault = isDefault }).Wait();
        }
    }
}
