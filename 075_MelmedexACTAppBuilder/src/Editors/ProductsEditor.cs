using System;
using System.Linq;
using Melmedex.ACT.AppBuilder.Attributes;
using Melmedex.ACT.AppBuilder.Entities;
using Melmedex.ACT.AppBuilder.Utils;

namespace Melmedex.ACT.AppBuilder.Editors
{
    /// <summary>
    /// Project page: the products an extension can target, one entity each, between the project
    /// (breadcrumb index 1) and a product's features (wizards and layouts).
    /// </summary>
    [IDEEditor("Products")]
    internal class ProductsEditor : IDEEditor<ExtensionEntity>
    {
        public ProductsEditor(ExtensionEntity entity) : base(entity)
        {
            var extension = entity.Tag;
            // Workbench and AIM have their own entities; the other products are reached remotely.
            foreach (ProductEnum product in Enum.GetValues(typeof(ProductEnum)).Cast<ProductEnum>().Where(p => p != ProductEnum.Unknown))
            {
                if (product == ProductEnum.Workbench)
                    AddExistingEntity(new WorkbenchProductEntity(this, extension));
                else if (product == ProductEnum.AIM)
                    AddExistingEntity(new AIMProductEntity(this, extension));
                else
                    AddExistingEntity(new RemoteProductEntity(this, extension, product));
            }
        }
    }
}
