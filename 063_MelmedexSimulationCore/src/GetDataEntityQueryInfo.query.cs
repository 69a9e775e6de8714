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
namespace Melmedex.Simulation.Core
{
    /// <summary>QueryInvoker strongly typed to the Get Data Entity Query Information query</summary>    
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration" ,"0.0")]
    public class GetDataEntityQueryInfoInvoker
    {
        #region Identity
        /// <summary>The name of the associated query</summary>
        public static string Name = "GetDataEntityQueryInfo";
        #endregion
        #region Fluent Arguments

        /// <summary>Create a fluent query invoker</summary>
        public static GetDataEntityQueryInfoInvoker Create()
        {
            return new GetDataEntityQueryInfoInvoker();
        }

        /// <summary> Parameter Container </summary>
        /// <param name="Container">The Container</param>
        public GetDataEntityQueryInfoInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        
        /// <summary> The Entity </summary>
        /// <param name="Entity">The Entity</param>
        public GetDataEntityQueryInfoInvoker SetEntity(Melmedex.Core.DataModel.DataReference Entity)
        {
            _args["Entity"] = Entity;
            return this;
        }
        
        /// <summary> The Query </summary>
        /// <param name="Query">The Query</param>
        public GetDataEntityQueryInfoInvoker SetQuery(object Query)
        {
            _args["Query"] = Query;
            return this;
        }
        
        /// <summary> Query Arguments </summary>
        /// <param name="QueryArguments">The Query Arguments</param>
        public GetDataEntityQueryInfoInvoker SetQueryArguments(object QueryArguments)
        {
            _args["QueryArguments"] = QueryArguments;
            return this;
        }
        #endregion
        #region Command Invoker

        /// <summary>Synchronously invoke the Get Data Entity Query Information query</summary>
        public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>Asynchronously invoke the Get Data Entity Query Information query</summary>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        /// <summary>Asynchronously invoke the Get Data Entity Query Information query</summary>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, object Query, object QueryArguments)
        {
            GetDataEntityQueryInfoInvoker invoker = new GetDataEntityQueryInfoInvoker();
            invoker.SetContainer(Container);
            invoker.SetEntity(Entity);
            invoker.SetQuery(Query);
            invoker.SetQueryArguments(QueryArguments);


            return context.InvokeAsync(Name, invoker._args);    // initiate the command invocation
        }

        /// <summary>Synchronously invoke the Get Data Entity Query Information query</summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, object Query, object QueryArguments)
        {
            GetDataEntityQueryInfoInvoker invoker = new GetDataEntityQueryInfoInvoker();
            invoker.SetContainer(Container);
            invoker.SetEntity(Entity);
            invoker.SetQuery(Query);
            invoker.SetQueryArguments(QueryArguments);


            context.InvokeAsync(Name, invoker._args).Wait();    // initiate and wait for the command invocation
        }
        #endregion
        
        private ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>Constructor</summary>
        public  GetDataEntityQueryInfoInvoker()
        {
        }
    }
}
