using System.Reflection;
using Melmedex.Core.Addins;

namespace Melmedex.Fluent
{
    /// <summary>
    /// The Fluent add-in: registers the commands and queries of the Fluent cells, which launch the
    /// solver through the cortex communicator and drive it.
    /// </summary>
    public class Addin : AddinBase
    {
        /// <summary>Container type of a Fluent setup cell.</summary>
        public const string SetupContainerType = "Melmedex.Fluent.Addin:SetupContainer";

        /// <summary>Container type of a Fluent solution cell.</summary>
        public const string SolutionContainerType = "Melmedex.Fluent.Addin:SolutionContainer";

        /// <summary>Container type of a Fluent meshing (TGrid) cell.</summary>
        public const string TGridContainerType = "Melmedex.Fluent.Addin:TGridContainer";

        /// <summary>The key the add-in names itself with when it opens or locks its containers.</summary>
        public static readonly string containerKey = "Fluent";

        /// <summary>The component templates of the Fluent cells, as the systems that hold them name them.</summary>
        public const string SetupTemplate = "FluentSetupCellTemplate";
        public const string SolutionTemplate = "FluentResultsCellTemplate";

        /// <summary>What a setup cell hands to its solution cell.</summary>
        public const string SetupOutputType = "FluentSetup";

        public override void Load(AddinLoadContext context)
        {
            context.CommandManager.RegisterAllFromExecutingAssembly();
            context.TemplateRepository.AddComponentTemplate(SetupTemplate)
                .SetCreatingCommand(typeof(Commands.CreateSetupCommand))
                .SetComponentStatusQuery(typeof(Query.GetCellState))
                .SetOutputTypes(SetupOutputType);
            context.TemplateRepository.AddComponentTemplate(SolutionTemplate)
                .SetCreatingCommand(typeof(Commands.CreateSolutionCommand))
                .SetUpdateCommand(typeof(Commands.UpdateSolutionCommand))
                .SetComponentStatusQuery(typeof(Query.GetCellState))
                .SetRequiredInputTypes(new[] { new[] { new RequiredInput(SetupOutputType, 1) } });
            context.TemplateRepository.AddSystemTemplate("FLUENT").SetSystemType("FLUENT").SetDefaultSystemName("Fluent")
                .AddComponentGroup(new[] { "Setup", "Solution" }, new[] { SetupTemplate, SolutionTemplate });
        }

        public override void Unload(AddinUnloadContext context)
        {
            context.CommandManager.UnregisterAllFromAssembly(Assembly.GetExecutingAssembly());
        }
    }
}
