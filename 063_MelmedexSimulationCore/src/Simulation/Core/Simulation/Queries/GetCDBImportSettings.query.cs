using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using System.Diagnostics.CodeAnalysis;
[module: SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1649:FileHeaderFileNameDocumentationMustMatchTypeName", Justification = "Auto-generated")]
[module: SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Auto-generated")]
[module: SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1137:ElementsShouldHaveTheSameIndentation", Justification = "Auto-generated")]
[module: SuppressMessage("StyleCop.CSharp.OrderingRules", "SA1201:ElementsMustAppearInTheCorrectOrder", Justification = "Auto-generated")]
[module: SuppressMessage("StyleCop.CSharp.LayoutRules", "SA1519:BracesMustNotBeOmittedFromMultiLineChildStatement", Justification = "Auto-generated")]
[module: SuppressMessage("StyleCop.CSharp.OrderingRules", "SA1214:StaticElementsMustAppearBeforeInstanceElements", Justification = "Auto-generated")]
[module: SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1122:UseStringEmptyForEmptyStrings", Justification = "Auto-generated")]
[module: SuppressMessage("StyleCop.CSharp.SpacingRules", "SA1010:OpeningSquareBracketsMustBeSpacedCorrectly", Justification = "Auto-generated")]
[module: SuppressMessage("StyleCop.CSharp.SpacingRules", "SA1009:ClosingParenthesisMustBeSpacedCorrectly", Justification = "Auto-generated")]
[module: SuppressMessage("StyleCop.CSharp.SpacingRules", "SA1008:OpeningParenthesisMustBeSpacedCorrectly", Justification = "Auto-generated")]
[module: SuppressMessage("StyleCop.CSharp.SpacingRules", "SA1012:OpeningBracesMustBeSpacedCorrectly", Justification = "Auto-generated")]
[module: SuppressMessage("StyleCop.CSharp.SpacingRules", "SA1011:ClosingSquareBracketsMustBeSpacedCorrectly", Justification = "Auto-generated")]
[module: SuppressMessage("StyleCop.CSharp.SpacingRules", "SA1000:KeywordsMustBeSpacedCorrectly", Justification = "Auto-generated")]
[module: SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1107:CodeMustNotContainMultipleStatementsOnOneLine", Justification = "Auto-Generated")]
[module: SuppressMessage("StyleCop.CSharp.LayoutRules", "SA1516:ElementsMustBeSeparatedByBlankLine", Justification = "Auto-Generated")]
[module: SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1121:UseBuiltInTypeAlias", Justification = "Auto-generated.")]
[module: SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:PropertySummaryDocumentationMustMatchAccessors")]
[module: SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "CA1506", Justification = "Project-wide")]
namespace Melmedex.Simulation.Core.Queries
{
    /// <summary>QueryInvoker strongly typed to the Get CDB Import Settings query</summary>    
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration" ,"0.0")]
    public class GetCDBImportSettingsInvoker
    {
        #region Identity
        /// <summary>The name of the associated query</summary>
        public static string Name = "GetCDBImportSettings";
        #endregion
        #region Fluent Arguments

        /// <summary>Create a fluent query invoker</summary>
        public static GetCDBImportSettingsInvoker Create()
        {
            return new GetCDBImportSettingsInvoker();
        }

        /// <summary> Parameter Container </summary>
        /// <param name="Container">The Container</param>
        public GetCDBImportSettingsInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        
        /// <summary> Output Data Entity </summary>
        /// <param name="DataEntity">The Data Entity</param>
        public GetCDBImportSettingsInvoker SetDataEntity(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> DataEntity)
        {
            _args["DataEntity"] = DataEntity;
            return this;
        }
        #endregion
        #region Command Invoker

        /// <summary>Synchronously invoke the Get CDB Import Settings query</summary>
        public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>Asynchronously invoke the Get CDB Import Settings query</summary>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        /// <summary>Asynchronously invoke the Get CDB Import Settings query and obtain the return values</summary>
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetCDBImportSettingsInvoker invoker = new GetCDBImportSettingsInvoker();
            invoker.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> DataEntity = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            invoker.SetDataEntity(DataEntity);

            context.InvokeAsync(Name, invoker._args);    // initiate the command invocation
            return DataEntity;
        }

        /// <summary>Synchronously invoke the Get CDB Import Settings query and obtain the return values</summary>
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetCDBImportSettingsInvoker invoker = new GetCDBImportSettingsInvoker();
            invoker.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> DataEntity = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            invoker.SetDataEntity(DataEntity);

            context.InvokeAsync(Name, invoker._args).Wait();    // initiate and wait for the command invocation
            return DataEntity.Get();
        }
        #endregion
        
        private ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>Constructor</summary>
        public  GetCDBImportSettingsInvoker()
        {
        }
    }
}
