using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Simulation.Core.Commands {
	
	/// <summary>
	/// Checks if a system that matches the local component template is compatible with a node in the enhanced model and returns the list of potential data types that the node can use for the transfer
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class EnhancedModelCanUseTransferDataInvoker {
		public static Output<List<string>> InvokeAsync(IQueryContext context, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, Object SourceSystemProperties, Object TargetSystemProperties, Object TransferDataTypes)
		{ 
			var c = new EnhancedModelCanUseTransferDataInvoker();
			c.SetSourceComponentTemplate(SourceComponentTemplate);
			c.SetTargetComponentTemplate(TargetComponentTemplate);
			c.SetTransferName(TransferName);
			c.SetSourceSystemProperties(SourceSystemProperties);
			c.SetTargetSystemProperties(TargetSystemProperties);
			c.SetTransferDataTypes(TransferDataTypes);
			Output<List<string>> retvalOut = new Output<List<string>>();
			c.SetCanUseDataTypes(retvalOut);
			context.InvokeAsync(Name, c._args);
			return retvalOut;
		}
		public static List<string> InvokeAndWait(IQueryContext context, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, Object SourceSystemProperties, Object TargetSystemProperties, Object TransferDataTypes)
		{ 
			var c = new EnhancedModelCanUseTransferDataInvoker();
			c.SetSourceComponentTemplate(SourceComponentTemplate);
			c.SetTargetComponentTemplate(TargetComponentTemplate);
			c.SetTransferName(TransferName);
			c.SetSourceSystemProperties(SourceSystemProperties);
			c.SetTargetSystemProperties(TargetSystemProperties);
			c.SetTransferDataTypes(TransferDataTypes);
			Output<List<string>> retvalOut = new Output<List<string>>();
			c.SetCanUseDataTypes(retvalOut);
			context.InvokeAsync(Name, c._args).Wait();
			return retvalOut.Get();
		}
		public static EnhancedModelCanUseTransferDataInvoker Create(){
			return new EnhancedModelCanUseTransferDataInvoker();
		}
		public EnhancedModelCanUseTransferDataInvoker SetSourceComponentTemplate(DataReference SourceComponentTemplate){
			_args["SourceComponentTemplate"] = SourceComponentTemplate;
			return this;
		}
		public EnhancedModelCanUseTransferDataInvoker SetTargetComponentTemplate(DataReference TargetComponentTemplate){
			_args["TargetComponentTemplate"] = TargetComponentTemplate;
			return this;
		}
		public EnhancedModelCanUseTransferDataInvoker SetTransferName(string TransferName){
			_args["TransferName"] = TransferName;
			return this;
		}
		public EnhancedModelCanUseTransferDataInvoker SetSourceSystemProperties(Object SourceSystemProperties){
			_args["SourceSystemProperties"] = SourceSystemProperties;
			return this;
		}
		public EnhancedModelCanUseTransferDataInvoker SetTargetSystemProperties(Object TargetSystemProperties){
			_args["TargetSystemProperties"] = TargetSystemProperties;
			return this;
		}
		public EnhancedModelCanUseTransferDataInvoker SetTransferDataTypes(Object TransferDataTypes){
			_args["TransferDataTypes"] = TransferDataTypes;
			return this;
		}
		public EnhancedModelCanUseTransferDataInvoker SetCanUseDataTypes(Output<List<string>> CanUseDataTypes){
			_args["CanUseDataTypes"] = CanUseDataTypes;
			return this;
		}
		public void InvokeAndWait(IQueryContext context)
		{
			context.InvokeAsync(Name, _args).Wait();
		}
		public CommandAsyncResult InvokeAsync(IQueryContext context)
		{
			return context.InvokeAsync(Name, _args);
		}
		private ArgumentDictionary _args = new ArgumentDictionary();
		public static string Name = "EnhancedModelCanUseTransferData";
	}
	/// <summary>
	/// Checks if a system that matches the local component template is compatible with a node in the model and returns the list of potential data types that the node can use for the transfer
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class ModelCanUseTransferDataInvoker {
		public static Output<List<string>> InvokeAsync(IQueryContext context, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, Object SourceSystemProperties, Object TargetSystemProperties, Object TransferDataTypes)
		{ 
			var c = new ModelCanUseTransferDataInvoker();
			c.SetSourceComponentTemplate(SourceComponentTemplate);
			c.SetTargetComponentTemplate(TargetComponentTemplate);
			c.SetTransferName(TransferName);
			c.SetSourceSystemProperties(SourceSystemProperties);
			c.SetTargetSystemProperties(TargetSystemProperties);
			c.SetTransferDataTypes(TransferDataTypes);
			Output<List<string>> retvalOut = new Output<List<string>>();
			c.SetCanUseDataTypes(retvalOut);
			context.InvokeAsync(Name, c._args);
			return retvalOut;
		}
		public static List<string> InvokeAndWait(IQueryContext context, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, Object SourceSystemProperties, Object TargetSystemProperties, Object TransferDataTypes)
		{ 
			var c = new ModelCanUseTransferDataInvoker();
			c.SetSourceComponentTemplate(SourceComponentTemplate);
			c.SetTargetComponentTemplate(TargetComponentTemplate);
			c.SetTransferName(TransferName);
			c.SetSourceSystemProperties(SourceSystemProperties);
			c.SetTargetSystemProperties(TargetSystemProperties);
			c.SetTransferDataTypes(TransferDataTypes);
			Output<List<string>> retvalOut = new Output<List<string>>();
			c.SetCanUseDataTypes(retvalOut);
			context.InvokeAsync(Name, c._args).Wait();
			return retvalOut.Get();
		}
		public static ModelCanUseTransferDataInvoker Create(){
			return new ModelCanUseTransferDataInvoker();
		}
		public ModelCanUseTransferDataInvoker SetSourceComponentTemplate(DataReference SourceComponentTemplate){
			_args["SourceComponentTemplate"] = SourceComponentTemplate;
			return this;
		}
		public ModelCanUseTransferDataInvoker SetTargetComponentTemplate(DataReference TargetComponentTemplate){
			_args["TargetComponentTemplate"] = TargetComponentTemplate;
			return this;
		}
		public ModelCanUseTransferDataInvoker SetTransferName(string TransferName){
			_args["TransferName"] = TransferName;
			return this;
		}
		public ModelCanUseTransferDataInvoker SetSourceSystemProperties(Object SourceSystemProperties){
			_args["SourceSystemProperties"] = SourceSystemProperties;
			return this;
		}
		public ModelCanUseTransferDataInvoker SetTargetSystemProperties(Object TargetSystemProperties){
			_args["TargetSystemProperties"] = TargetSystemProperties;
			return this;
		}
		public ModelCanUseTransferDataInvoker SetTransferDataTypes(Object TransferDataTypes){
			_args["TransferDataTypes"] = TransferDataTypes;
			return this;
		}
		public ModelCanUseTransferDataInvoker SetCanUseDataTypes(Output<List<string>> CanUseDataTypes){
			_args["CanUseDataTypes"] = CanUseDataTypes;
			return this;
		}
		public void InvokeAndWait(IQueryContext context)
		{
			context.InvokeAsync(Name, _args).Wait();
		}
		public CommandAsyncResult InvokeAsync(IQueryContext context)
		{
			return context.InvokeAsync(Name, _args);
		}
		private ArgumentDictionary _args = new ArgumentDictionary();
		public static string Name = "ModelCanUseTransferData";
	}
	/// <summary>
	/// Checks if a system that matches the local component template is compatible with a node in the results and returns the list of potential data types that the node can use for the transfer
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class ResultsCanUseTransferDataInvoker {
		public static Output<List<string>> InvokeAsync(IQueryContext context, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, Object SourceSystemProperties, Object TargetSystemProperties, Object TransferDataTypes)
		{ 
			var c = new ResultsCanUseTransferDataInvoker();
			c.SetSourceComponentTemplate(SourceComponentTemplate);
			c.SetTargetComponentTemplate(TargetComponentTemplate);
			c.SetTransferName(TransferName);
			c.SetSourceSystemProperties(SourceSystemProperties);
			c.SetTargetSystemProperties(TargetSystemProperties);
			c.SetTransferDataTypes(TransferDataTypes);
			Output<List<string>> retvalOut = new Output<List<string>>();
			c.SetCanUseDataTypes(retvalOut);
			context.InvokeAsync(Name, c._args);
			return retvalOut;
		}
		public static List<string> InvokeAndWait(IQueryContext context, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, Object SourceSystemProperties, Object TargetSystemProperties, Object TransferDataTypes)
		{ 
			var c = new ResultsCanUseTransferDataInvoker();
			c.SetSourceComponentTemplate(SourceComponentTemplate);
			c.SetTargetComponentTemplate(TargetComponentTemplate);
			c.SetTransferName(TransferName);
			c.SetSourceSystemProperties(SourceSystemProperties);
			c.SetTargetSystemProperties(TargetSystemProperties);
			c.SetTransferDataTypes(TransferDataTypes);
			Output<List<string>> retvalOut = new Output<List<string>>();
			c.SetCanUseDataTypes(retvalOut);
			context.InvokeAsync(Name, c._args).Wait();
			return retvalOut.Get();
		}
		public static ResultsCanUseTransferDataInvoker Create(){
			return new ResultsCanUseTransferDataInvoker();
		}
		public ResultsCanUseTransferDataInvoker SetSourceComponentTemplate(DataReference SourceComponentTemplate){
			_args["SourceComponentTemplate"] = SourceComponentTemplate;
			return this;
		}
		public ResultsCanUseTransferDataInvoker SetTargetComponentTemplate(DataReference TargetComponentTemplate){
			_args["TargetComponentTemplate"] = TargetComponentTemplate;
			return this;
		}
		public ResultsCanUseTransferDataInvoker SetTransferName(string TransferName){
			_args["TransferName"] = TransferName;
			return this;
		}
		public ResultsCanUseTransferDataInvoker SetSourceSystemProperties(Object SourceSystemProperties){
			_args["SourceSystemProperties"] = SourceSystemProperties;
			return this;
		}
		public ResultsCanUseTransferDataInvoker SetTargetSystemProperties(Object TargetSystemProperties){
			_args["TargetSystemProperties"] = TargetSystemProperties;
			return this;
		}
		public ResultsCanUseTransferDataInvoker SetTransferDataTypes(Object TransferDataTypes){
			_args["TransferDataTypes"] = TransferDataTypes;
			return this;
		}
		public ResultsCanUseTransferDataInvoker SetCanUseDataTypes(Output<List<string>> CanUseDataTypes){
			_args["CanUseDataTypes"] = CanUseDataTypes;
			return this;
		}
		public void InvokeAndWait(IQueryContext context)
		{
			context.InvokeAsync(Name, _args).Wait();
		}
		public CommandAsyncResult InvokeAsync(IQueryContext context)
		{
			return context.InvokeAsync(Name, _args);
		}
		private ArgumentDictionary _args = new ArgumentDictionary();
		public static string Name = "ResultsCanUseTransferData";
	}
	/// <summary>
	/// Checks if a system that matches the local component template is compatible with a node in the setup and returns the list of potential data types that the node can use for the transfer
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SetupCanUseTransferDataInvoker {
		public static Output<List<string>> InvokeAsync(IQueryContext context, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, Object SourceSystemProperties, Object TargetSystemProperties, Object TransferDataTypes, Object SharedComponentTemplates)
		{ 
			var c = new SetupCanUseTransferDataInvoker();
			c.SetSourceComponentTemplate(SourceComponentTemplate);
			c.SetTargetComponentTemplate(TargetComponentTemplate);
			c.SetTransferName(TransferName);
			c.SetSourceSystemProperties(SourceSystemProperties);
			c.SetTargetSystemProperties(TargetSystemProperties);
			c.SetTransferDataTypes(TransferDataTypes);
			Output<List<string>> retvalOut = new Output<List<string>>();
			c.SetCanUseDataTypes(retvalOut);
			c.SetSharedComponentTemplates(SharedComponentTemplates);
			context.InvokeAsync(Name, c._args);
			return retvalOut;
		}
		public static List<string> InvokeAndWait(IQueryContext context, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, Object SourceSystemProperties, Object TargetSystemProperties, Object TransferDataTypes, Object SharedComponentTemplates)
		{ 
			var c = new SetupCanUseTransferDataInvoker();
			c.SetSourceComponentTemplate(SourceComponentTemplate);
			c.SetTargetComponentTemplate(TargetComponentTemplate);
			c.SetTransferName(TransferName);
			c.SetSourceSystemProperties(SourceSystemProperties);
			c.SetTargetSystemProperties(TargetSystemProperties);
			c.SetTransferDataTypes(TransferDataTypes);
			Output<List<string>> retvalOut = new Output<List<string>>();
			c.SetCanUseDataTypes(retvalOut);
			c.SetSharedComponentTemplates(SharedComponentTemplates);
			context.InvokeAsync(Name, c._args).Wait();
			return retvalOut.Get();
		}
		public static SetupCanUseTransferDataInvoker Create(){
			return new SetupCanUseTransferDataInvoker();
		}
		public SetupCanUseTransferDataInvoker SetSourceComponentTemplate(DataReference SourceComponentTemplate){
			_args["SourceComponentTemplate"] = SourceComponentTemplate;
			return this;
		}
		public SetupCanUseTransferDataInvoker SetTargetComponentTemplate(DataReference TargetComponentTemplate){
			_args["TargetComponentTemplate"] = TargetComponentTemplate;
			return this;
		}
		public SetupCanUseTransferDataInvoker SetTransferName(string TransferName){
			_args["TransferName"] = TransferName;
			return this;
		}
		public SetupCanUseTransferDataInvoker SetSourceSystemProperties(Object SourceSystemProperties){
			_args["SourceSystemProperties"] = SourceSystemProperties;
			return this;
		}
		public SetupCanUseTransferDataInvoker SetTargetSystemProperties(Object TargetSystemProperties){
			_args["TargetSystemProperties"] = TargetSystemProperties;
			return this;
		}
		public SetupCanUseTransferDataInvoker SetTransferDataTypes(Object TransferDataTypes){
			_args["TransferDataTypes"] = TransferDataTypes;
			return this;
		}
		public SetupCanUseTransferDataInvoker SetCanUseDataTypes(Output<List<string>> CanUseDataTypes){
			_args["CanUseDataTypes"] = CanUseDataTypes;
			return this;
		}
		public SetupCanUseTransferDataInvoker SetSharedComponentTemplates(Object SharedComponentTemplates){
			_args["SharedComponentTemplates"] = SharedComponentTemplates;
			return this;
		}
		public void InvokeAndWait(IQueryContext context)
		{
			context.InvokeAsync(Name, _args).Wait();
		}
		public CommandAsyncResult InvokeAsync(IQueryContext context)
		{
			return context.InvokeAsync(Name, _args);
		}
		private ArgumentDictionary _args = new ArgumentDictionary();
		public static string Name = "SetupCanUseTransferData";
	}
	/// <summary>
	/// Checks if a system that matches the local component template is compatible with a node in the solution and returns the list of potential data types that the node can use for the transfer
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SolutionCanUseTransferDataInvoker {
		public static Output<List<string>> InvokeAsync(IQueryContext context, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, Object SourceSystemProperties, Object TargetSystemProperties, Object TransferDataTypes)
		{ 
			var c = new SolutionCanUseTransferDataInvoker();
			c.SetSourceComponentTemplate(SourceComponentTemplate);
			c.SetTargetComponentTemplate(TargetComponentTemplate);
			c.SetTransferName(TransferName);
			c.SetSourceSystemProperties(SourceSystemProperties);
			c.SetTargetSystemProperties(TargetSystemProperties);
			c.SetTransferDataTypes(TransferDataTypes);
			Output<List<string>> retvalOut = new Output<List<string>>();
			c.SetCanUseDataTypes(retvalOut);
			context.InvokeAsync(Name, c._args);
			return retvalOut;
		}
		public static List<string> InvokeAndWait(IQueryContext context, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, Object SourceSystemProperties, Object TargetSystemProperties, Object TransferDataTypes)
		{ 
			var c = new SolutionCanUseTransferDataInvoker();
			c.SetSourceComponentTemplate(SourceComponentTemplate);
			c.SetTargetComponentTemplate(TargetComponentTemplate);
			c.SetTransferName(TransferName);
			c.SetSourceSystemProperties(SourceSystemProperties);
			c.SetTargetSystemProperties(TargetSystemProperties);
			c.SetTransferDataTypes(TransferDataTypes);
			Output<List<string>> retvalOut = new Output<List<string>>();
			c.SetCanUseDataTypes(retvalOut);
			context.InvokeAsync(Name, c._args).Wait();
			return retvalOut.Get();
		}
		public static SolutionCanUseTransferDataInvoker Create(){
			return new SolutionCanUseTransferDataInvoker();
		}
		public SolutionCanUseTransferDataInvoker SetSourceComponentTemplate(DataReference SourceComponentTemplate){
			_args["SourceComponentTemplate"] = SourceComponentTemplate;
			return this;
		}
		public SolutionCanUseTransferDataInvoker SetTargetComponentTemplate(DataReference TargetComponentTemplate){
			_args["TargetComponentTemplate"] = TargetComponentTemplate;
			return this;
		}
		public SolutionCanUseTransferDataInvoker SetTransferName(string TransferName){
			_args["TransferName"] = TransferName;
			return this;
		}
		public SolutionCanUseTransferDataInvoker SetSourceSystemProperties(Object SourceSystemProperties){
			_args["SourceSystemProperties"] = SourceSystemProperties;
			return this;
		}
		public SolutionCanUseTransferDataInvoker SetTargetSystemProperties(Object TargetSystemProperties){
			_args["TargetSystemProperties"] = TargetSystemProperties;
			return this;
		}
		public SolutionCanUseTransferDataInvoker SetTransferDataTypes(Object TransferDataTypes){
			_args["TransferDataTypes"] = TransferDataTypes;
			return this;
		}
		public SolutionCanUseTransferDataInvoker SetCanUseDataTypes(Output<List<string>> CanUseDataTypes){
			_args["CanUseDataTypes"] = CanUseDataTypes;
			return this;
		}
		public void InvokeAndWait(IQueryContext context)
		{
			context.InvokeAsync(Name, _args).Wait();
		}
		public CommandAsyncResult InvokeAsync(IQueryContext context)
		{
			return context.InvokeAsync(Name, _args);
		}
		private ArgumentDictionary _args = new ArgumentDictionary();
		public static string Name = "SolutionCanUseTransferData";
	}
	/// <summary>
	/// Delete the enhanced model of a system if no other references exist.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class CleanEnhancedModelInvoker {
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
		{ 
			var c = new CleanEnhancedModelInvoker();
			c.SetContainer(Container);
			return context.InvokeAsync(Name, c._args);
		}
		public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
		{ 
			var c = new CleanEnhancedModelInvoker();
			c.SetContainer(Container);
			context.InvokeAsync(Name, c._args).Wait();
		}
		public static CleanEnhancedModelInvoker Create(){
			return new CleanEnhancedModelInvoker();
		}
		public CleanEnhancedModelInvoker SetContainer(DataContainerReference Container){
			_args["Container"] = Container;
			return this;
		}
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(Name, _args).Wait();
		}
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(Name, _args);
		}
		private ArgumentDictionary _args = new ArgumentDictionary();
		public static string Name = "CleanEnhancedModel";
	}
	/// <summary>
	/// Delete the model of a system if no other references exist.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class CleanModelInvoker {
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
		{ 
			var c = new CleanModelInvoker();
			c.SetContainer(Container);
			return context.InvokeAsync(Name, c._args);
		}
		public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
		{ 
			var c = new CleanModelInvoker();
			c.SetContainer(Container);
			context.InvokeAsync(Name, c._args).Wait();
		}
		public static CleanModelInvoker Create(){
			return new CleanModelInvoker();
		}
		public CleanModelInvoker SetContainer(DataContainerReference Container){
			_args["Container"] = Container;
			return this;
		}
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(Name, _args).Wait();
		}
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(Name, _args);
		}
		private ArgumentDictionary _args = new ArgumentDictionary();
		public static string Name = "CleanModel";
	}
	/// <summary>
	/// Delete the results of a system if no other references exist.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class CleanResultsInvoker {
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
		{ 
			var c = new CleanResultsInvoker();
			c.SetContainer(Container);
			return context.InvokeAsync(Name, c._args);
		}
		public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
		{ 
			var c = new CleanResultsInvoker();
			c.SetContainer(Container);
			context.InvokeAsync(Name, c._args).Wait();
		}
		public static CleanResultsInvoker Create(){
			return new CleanResultsInvoker();
		}
		public CleanResultsInvoker SetContainer(DataContainerReference Container){
			_args["Container"] = Container;
			return this;
		}
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(Name, _args).Wait();
		}
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(Name, _args);
		}
		private ArgumentDictionary _args = new ArgumentDictionary();
		public static string Name = "CleanResults";
	}
}
