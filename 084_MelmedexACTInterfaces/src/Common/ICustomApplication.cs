/*
 * Controls a custom host application: it starts, opens and saves projects by file path, looks up a
 * custom data model by name, and exposes the main UI container and a products factory.
 */
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.UserInterface;

namespace Melmedex.ACT.Interfaces.Common
{
    public interface ICustomApplication
    {
        IProductsFactory ProductsFactory { get; }

        ICustomDataModel GetDataModelByName(string name);

        IContainer MainContainer { get; }

        void StartNewProject();

        void OpenProject(string filePath);

        void SaveProject(string filePath);
    }
}
