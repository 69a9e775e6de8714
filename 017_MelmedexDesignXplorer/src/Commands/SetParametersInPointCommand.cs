using Melmedex.Core.Commands;
using System;
using System.Collections.Generic;
using System.Collections;
using System.CodeDom.Compiler;
using Microsoft.CSharp;
using Melmedex.Core.Locale;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.MetaModelManager;
namespace Melmedex.DesignXplorer.Commands
{
		///<summary>
		/// Sets the expression of several parameters in a CustomCandidatePoint entity.
		/// In the context of a response surface based optimization, the output values are updated from the response surface.
		/// </summary>
		/// <example>
		/// <para>
		/// The following example shows how to set the expression for several parameters in an existing custom candidate point. 
		/// </para>
		/// <code>
		///     container = system1.GetContainer(ComponentName="Optimization")
		///     model = container.GetModel()
		///     customCandidatePoint = model.GetCustomCandidatePoint(Name="CustomCandidatePoint 1")
		///     inputParameter1 = model.GetParameter(Name="P1")
		///     customCandidatePoint.SetParameter(Parameter=inputParameter1, Expression="2.01")
		///     inputParameter2 = model.GetParameter(Name="P2")
		///     customCandidatePoint.SetParameters(Expressions={inputParameter1: "2.01", inputParameter2: "15.5 [m]"})
		/// </code>
		/// </example>
		[DataEntityMethodForJournalingAttribute("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "CustomCandidatePoint", "SetParameters")]
		[Melmedex.Core.Commands.CommandAttribute("SetParametersInPoint", Namespace="Parameters", Exposure=default(Melmedex.Core.DataSpecs.ExposureLevel))]
		public class SetParametersInPointCommand : Melmedex.Core.Commands.ICommand
		{
				[Melmedex.Core.Commands.ParameterAttribute]
				public DataReference Point;
				[Melmedex.Core.Commands.ParameterAttribute]
				public IDictionary<DataReference, String> Expressions;
				public void Execute(Melmedex.Core.Commands.IFullContext context)
				{
						if (Point == null) throw new ArgumentNullException("Point"); 
						if (Expressions==null || Expressions.Count==0) return;
						PointDataObject point = context.Project.Bind<PointDataObject>(Point);
						if (point == null) return;
						DataReference MetaModelDataRef = Addin.GetMetaModelFromContainer(context, Point.Container);
						foreach (KeyValuePair<DataReference, string> expressionForParameter in Expressions)
						{
								if (expressionForParameter.Key.Container != MetaModelDataRef.Container)
								{
										throw new ArgumentException(Message.Format("Parameter {0} doesn't belong to the correct container.", expressionForParameter.Key.ToString()), "Expressions");
								}
						} 
						bool changed = false;
						if (point.ResponseSurfaceOptimizationContext)
						{
								using (((Melmedex.Core.Commands.IWriteLockContainer)context).ContainerWriteLock(Point.Container))
								{
								foreach (KeyValuePair<DataReference, string> expressionForParameter in Expressions)
								{
								changed |= point.SetInputParameterValue(context, expressionForParameter.Key, expressionForParameter.Value);
								}}
								if (changed)
								{  
										UpdatePointCommand.InvokeAndWait(context, Point, OutputSource.ResponseSurface);
										VerifyPointsCommand.InvokeAndWait(context, MetaModelDataRef, new DataReference[1]{Point}, true);
										return;
								}
						}
						else
						{
						DesignSetWrapper designSetWrapper;
						using (((Melmedex.Core.Commands.IWriteLockContainer)context).ContainerWriteLock(Point.Container))
						{
						foreach (KeyValuePair<DataReference, string> expressionForParameter in Expressions)
						{
						changed |= point.SetInputParameterValue(context, expressionForParameter.Key, expressionForParameter.Value);
						}
							if (changed && point.TryGetDesignSet(OutputSource.Simulation, out designSetWrapper))
							{
								IDXMetaModel metaModel = context.Project.TryBind<IDXMetaModel>(MetaModelDataRef);
								if (Addin.SessionManager.Pull(metaModel.ParameterSet, designSetWrapper.DesignSet))
								{
									point.RefreshOutputValues(context, OutputSource.Simulation);
								}
							}
						}
						if (changed)
						{
								EvaluationContainer container = point.Container as EvaluationContainer;
						if (container != null)
						{
						container.RecalculateVariations(context, point);
						}
						}
						}
				}
				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
				public bool _IsArgListProcessed_;
				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
				private List<String> _argumentsList_;
				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
				public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Point, IDictionary<Melmedex.Core.DataModel.DataReference, String> Expressions)
				{
						SetParametersInPointCommand command = new SetParametersInPointCommand();
						command.SetPoint(Point);
						command.SetExpressions(Expressions);
						return context.InvokeAsync(command);
				}
				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
				public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Point, IDictionary<Melmedex.Core.DataModel.DataReference, String> Expressions)
				{
						SetParametersInPointCommand command = new SetParametersInPointCommand();
						command.SetPoint(Point);
						command.SetExpressions(Expressions);
						Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
						invokeConfiguration.WillBeWaitedFor = true;
						context.InvokeAsync(invokeConfiguration, command).Wait();
				}
				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
				public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Point, IDictionary<Melmedex.Core.DataModel.DataReference, String> Expressions)
				{
						SetParametersInPointCommand command = new SetParametersInPointCommand();
						command.SetPoint(Point);
						command.SetExpressions(Expressions);
						return context.InvokeAsync(progressMonitor, command);
				}
				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
				public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Point, IDictionary<Melmedex.Core.DataModel.DataReference, String> Expressions)
				{
						SetParametersInPointCommand command = new SetParametersInPointCommand();
						command.SetPoint(Point);
						command.SetExpressions(Expressions);
						Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
						invokeConfiguration.WillBeWaitedFor = true;
						invokeConfiguration.ProgressMonitor = progressMonitor;
						context.InvokeAsync(invokeConfiguration, command).Wait();
				}
				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
				public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Point, IDictionary<Melmedex.Core.DataModel.DataReference, String> Expressions)
				{
						SetParametersInPointCommand command = new SetParametersInPointCommand();
						command.SetPoint(Point);
						command.SetExpressions(Expressions);
						return context.InvokeAsync(invokeConfiguration, command);
				}
				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
				public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Point, IDictionary<Melmedex.Core.DataModel.DataReference, String> Expressions)
				{
						SetParametersInPointCommand command = new SetParametersInPointCommand();
						command.SetPoint(Point);
						command.SetExpressions(Expressions);
						invokeConfiguration = invokeConfiguration.Clone();
						invokeConfiguration.WillBeWaitedFor = true;
						context.InvokeAsync(invokeConfiguration, command).Wait();
				}
				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
				public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.DataReference Point, IDictionary<Melmedex.Core.DataModel.DataReference, String> Expressions)
				{
						SetParametersInPointCommand command = new SetParametersInPointCommand();
						command.SetPoint(Point);
						command.SetExpressions(Expressions);
						return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command);
				}
				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
				public static void InvokeAndWait(Melmedex.Core.DataModel.DataReference Point, IDictionary<Melmedex.Core.DataModel.DataReference, String> Expressions)
				{
						SetParametersInPointCommand command = new SetParametersInPointCommand();
						command.SetPoint(Point);
						command.SetExpressions(Expressions);
						Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
						invokeConfiguration.WillBeWaitedFor = true;
						Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
				}
				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
				public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Point, IDictionary<Melmedex.Core.DataModel.DataReference, String> Expressions)
				{
						SetParametersInPointCommand command = new SetParametersInPointCommand();
						command.SetPoint(Point);
						command.SetExpressions(Expressions);
						return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
				}
				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
				public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Point, IDictionary<Melmedex.Core.DataModel.DataReference, String> Expressions)
				{
						SetParametersInPointCommand command = new SetParametersInPointCommand();
						command.SetPoint(Point);
						command.SetExpressions(Expressions);
						invokeConfiguration = invokeConfiguration.Clone();
						invokeConfiguration.WillBeWaitedFor = true;
						Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
				}
				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
				public static SetParametersInPointCommand Create()
				{
						return new SetParametersInPointCommand();
				}
				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
				public static SetParametersInPointCommand Create(Melmedex.Core.DataModel.DataReference Point, IDictionary<Melmedex.Core.DataModel.DataReference, String> Expressions)
				{
						SetParametersInPointCommand command = new SetParametersInPointCommand();
						command.SetPoint(Point);
						command.SetExpressions(Expressions);
						return command;
				}
				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
				private List<String> _arguments_
				{
					get
					{
						if (_argumentsList_ == null) _argumentsList_ = new List<String>();
						return _argumentsList_;
					}
				}
				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
				public SetParametersInPointCommand SetPoint(DataReference new_Point)
				{
						Point = new_Point;
						_arguments_.Add("Point");
						return this;
				}
				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
				public SetParametersInPointCommand SetExpressions(IDictionary<Melmedex.Core.DataModel.DataReference, String> new_Expressions)
				{
						Expressions = new_Expressions;
						_arguments_.Add("Expressions");
						return this;
				}
				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
				public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
				{
						context.InvokeAsync(this).Wait();
				}
				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
				public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
				{
						return context.InvokeAsync(this);
				}
				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
				public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
				{
						context.InvokeAsync(progressMonitor, this).Wait();
				}
				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
				public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
				{
						return context.InvokeAsync(progressMonitor, this);
				}
				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
				public IEnumerable<String> _SpecifiedArguments_
				{
					get
					{
						return _argumentsList_;
					}
					set
					{
						_argumentsList_ = new List<String>(value);
					}
				}
				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
				public static string _GetDocumentation_(string paramName)
				{
					if (paramName.Length == 0)
					{
						return "<summary>\r\n Sets the expression of several parameters in a CustomCandidatePoint entity.\r\n In the context of a response surface based optimization, the output values are updated from the response surface.\r\n </summary>\r\n <example>\r\n <para>\r\n The following example shows how to set the expression for several parameters in an existing custom candidate point. \r\n </para>\r\n <code>\r\n     container = system1.GetContainer(ComponentName=\"Optimization\")\r\n     model = container.GetModel()\r\n     customCandidatePoint = model.GetCustomCandidatePoint(Name=\"CustomCandidatePoint 1\")\r\n     inputParameter1 = model.GetParameter(Name=\"P1\")\r\n     customCandidatePoint.SetParameter(Parameter=inputParameter1, Expression=\"2.01\")\r\n     inputParameter2 = model.GetParameter(Name=\"P2\")\r\n     customCandidatePoint.SetParameters(Expressions={inputParameter1: \"2.01\", inputParameter2: \"15.5 [m]\"})\r\n </code>\r\n </example>";
					} 
					if (paramName == "Point") return "DataReference of the Point.";
					if (paramName == "Expressions") return "Dictionary of the parameters and their assigned expressions.";
					return null;
				}
		}
}
