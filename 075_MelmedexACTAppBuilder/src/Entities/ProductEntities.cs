using Melmedex.ACT.AppBuilder.Attributes;
using Melmedex.ACT.AppBuilder.Components;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.AppBuilder.Utils;
using System.IO;

namespace Melmedex.ACT.AppBuilder.Entities
{

   /// <summary>
   /// Base product entity for Extension product.
   /// </summary>
   [IDEEntity("Product", "images/ide/home.png")]
   public abstract class ProductEntity : IDEEntity
   {
      /// <summary>
      /// Product tag.
      /// </summary>
      public Core.XmlDataModel.Extension Tag
      {
         get { return GetComponent<CXmlTag>().GetTag<Core.XmlDataModel.Extension>(); }
      }

      /// <summary>
      /// TRUE if JournalParameterEditor initializes the parameters.
      /// </summary>
      public bool JournalingIsAvailable { get; protected set; }

      /// <summary>
      /// TRUE if a extension of this product can use the output tab to show logs.
      /// </summary>
      public bool CanActivateOutput { get; protected set; }

      /// <summary>
      /// TRUE if a extension of this product can manage persistent wizard.
      /// (by adding steps at the end of an already existing wizard for instance...)
      /// </summary>
      public bool HandlePersistentWizard { get; protected set; }

      /// <summary>
      /// Tells if this product support group property.
      /// </summary>
      public bool HaveGroup { get; protected set; }

      /// <summary>
      /// Tells if this product support radio property.
      /// </summary>
      public bool HaveRadio { get; protected set; }

      /// <summary>
      /// Tells if this product support multiselect property.
      /// </summary>
      public bool HaveMultiselect { get; protected set; }

      /// <summary>
      /// Tells if this product support scoping property.
      /// </summary>
      public bool HaveScoping { get; protected set; }

      /// <summary>
      /// Tells if this product support scoping filter property.
      /// </summary>
      public bool HaveScopingFilter { get; protected set; }

      /// <summary>
      /// Tells if this product support slider property.
      /// </summary>
      public bool HaveSlider { get; protected set; }

      /// <summary>
      /// Tells if this product support defining the layout of the extension.
      /// </summary>
      public bool HandleCustomLayout { get; protected set; }

      /// <summary>
      /// The Enumeration of this product.
      /// </summary>
      public ProductEnum Product { get; protected set; }

      /// <summary>
      /// String of the Xml context.
      /// </summary>
      public string XmlContext
      {
         get { return ProductUtils.EnumToXmlContext(Product); }
      }

      /// <summary>
      /// The product name also selects an optional icon, for example WORKBENCH gives
      /// "images/ide/products/workbench.png", used only if the file exists.
      /// </summary>
      protected ProductEntity(IIDEEditor parent, Core.XmlDataModel.Extension tag, ProductEnum context)
         : base(parent)
      {
         AddComponent(new CXmlTag(tag));

         Name = context.ToString();
         Product = context;
         string imagePath = Path.Combine("images","ide", "products", (Name.ToLower() + ".png"));
         string imageFullPath = Path.Combine(ACTAppConfiguration.HTMLInstallFolder, imagePath);
         if (System.IO.File.Exists(imageFullPath))
            Image = imagePath;
      }

      /// <summary>
      /// Gets the client service to communicate with a client product.
      /// </summary>
      public AppBuilderClientServiceProxy GetClientService()
      {
         IDEConnections connections = this.GetParentOfType<IDERootEntity>().IDEApp.Connections;
         // Looks up a client connection for this product through the root entity of the tree.
         return connections.GetValidClient(Product);
      }
   }

   /// <summary>
   /// Product Workbench entity.
   /// </summary>
   [IDEEntity("Product", "")]
   public class WorkbenchProductEntity : ProductEntity
   {
      /// <summary>
      /// Feature flags not set here stay false.
      /// </summary>
      public WorkbenchProductEntity(IIDEEditor parent, Core.XmlDataModel.Extension tag)
         : base(parent, tag, ProductEnum.Workbench)
      {
         JournalingIsAvailable = true;
         HaveGroup = true;
         HaveSlider = true;
         HaveRadio = true;
         HandleCustomLayout = true;
      }
   }

   /// <summary>
   /// Product AIM entity.
   /// </summary>
   [IDEEntity("Product", "")]
   public class AIMProductEntity : ProductEntity
   {
      public AIMProductEntity(IIDEEditor parent, Core.XmlDataModel.Extension tag)
         : base(parent, tag, ProductEnum.AIM)
      {
         JournalingIsAvailable = true;
         CanActivateOutput = true;
         HaveRadio = true;
         HaveMultiselect = true;
         HaveScoping = true;
         HandlePersistentWizard = true;
      }
   }

   /// <summary>
   /// Remote product entity.
   /// </summary>
   [IDEEntity("Product", "")]
   public class RemoteProductEntity : ProductEntity
   {
      /// <summary>
      /// Used for any product enum given; only flags set here are true.
      /// </summary>
      public RemoteProductEntity(IIDEEditor parent, Core.XmlDataModel.Extension tag, ProductEnum productEnum)
         : base(parent, tag, productEnum)
      {
         HaveGroup = true;
         HaveScoping = true;
         HaveScopingFilter = true;
         HaveSlider = true;
         HaveRadio = true;
         HandleCustomLayout = true;
      }
   }
}
