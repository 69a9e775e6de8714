using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Security.Permissions;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.Events;
using Melmedex.Core.Units;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.DesignXplorer.Commands
{
	// SetParameterInResponsePoint
	[DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "ResponsePoint", "SetParameter")]
	[Command("SetParameterInResponsePoint", Namespace = "Parameters", Exposure = ExposureLevel.User)]
	public class SetParameterInResponsePointCommand : ICommand, IUndoRedo
	{
		[Parameter]
		public DataReference ResponsePoint;

		[Parameter]
		public DataReference Parameter;

		[Parameter]
		public string Expression;

		object _oldExpression;
		bool _wasUpToDate;

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		List<string> _argumentsList_;

		public void Execute(IFullContext context)
		{
			if (ResponsePoint == null)
				throw new ArgumentNullException("ResponsePoint");

			if (String.IsNullOrEmpty(Expression))
				return;

			ResponsePointDataObject rp;
			using (context.ContainerReadLock(ResponsePoint.Container))
			{
				rp = context.Project.TryBind<ResponsePointDataObject>(ResponsePoint);
				if (rp == null)
					return;
				_wasUpToDate = (bool)rp.GetProperty("IsUpToDate");
				_oldExpression = rp.Expressions[Parameter];
				// Continuous values are stored in data units, so the unit is kept with the text.
				var oldParam = context.Project.TryBind<InputParameterDataObject>(Parameter);
				if (oldParam != null && !oldParam.IsDiscrete && !String.IsNullOrEmpty(oldParam.DataUnits))
					_oldExpression = Convert.ToString(_oldExpression, CultureInfo.InvariantCulture) + " [" + oldParam.DataUnits + "]";
			}

			ApplyChange(context, false, Expression);
		}

		void ApplyChange(IFullContext context, bool isUpToDate, object expression)
		{
			var rp = context.Project.TryBind<ResponsePointDataObject>(ResponsePoint);
			if (rp == null)
				return;

			var param = context.Project.TryBind<InputParameterDataObject>(Parameter);
			if (param == null || !param.Enabled)
				return;

			object value;

			if (param.IsDiscrete)
			{
				value = Convert.ToInt32(expression);
				rp.Expressions[Parameter] = expression;
			}
			else
			{
				double v;
				Quantity quantity;
				var s = Convert.ToString(expression, CultureInfo.InvariantCulture);
				var hasQuantity = Quantity.TryParse(s, out quantity);

				if (hasQuantity && quantity != null)
				{
					if (String.IsNullOrEmpty(quantity.Unit))
						v = Addin.ConvertUserValueToDataValue(context, Parameter, (object)quantity.Value);
					else
						v = UnitsManager.ConvertUnit(quantity.Value, quantity.Unit, param.DataUnits, param.QuantityName);
				}
				else
				{
					v = Addin.ConvertUserValueToDataValue(context, Parameter, expression);
				}

				double dataRefinedValue;
				int refinedIndex;
				if (param.UseManufacturableValues &&
					!param.ValueMatchesManufacturableValue(v, "", out dataRefinedValue, out refinedIndex))
				{
					throw new ArgumentException(
						Message.Format(
							"The value does not match an existing manufacturable value. The parameter value is not set."),
						"expression");
				}

				value = v;
				rp.Expressions[Parameter] = v;
			}

			rp.AdaptedObject.SetParameterValue(param.AdaptedObject.ID, value);
			rp.Update(context);
			context.EventManager.PublishAndWait(new DXTreeModelChangedEvent("SetParametersInResponsePoint"));
		}

		public void Redo(IFullContext context)
		{
			ApplyChange(context, false, Expression);
		}

		public void Undo(IFullContext context)
		{
			ApplyChange(context, _wasUpToDate, _oldExpression);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference ResponsePoint, DataReference Parameter, string Expression)
		{
			var command = Create(ResponsePoint, Parameter, Expression);
			return context.InvokeAsync(command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, DataReference ResponsePoint, DataReference Parameter, string Expression)
		{
			var command = Create(ResponsePoint, Parameter, Expression);
			var configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			context.InvokeAsync(configuration, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataReference ResponsePoint, DataReference Parameter, string Expression)
		{
			var command = Create(ResponsePoint, Parameter, Expression);
			return context.InvokeAsync(progressMonitor, command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataReference ResponsePoint, DataReference Parameter, string Expression)
		{
			var command = Create(ResponsePoint, Parameter, Expression);
			var configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			configuration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(configuration, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference ResponsePoint, DataReference Parameter, string Expression)
		{
			var command = Create(ResponsePoint, Parameter, Expression);
			return context.InvokeAsync(invokeConfiguration, command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference ResponsePoint, DataReference Parameter, string Expression)
		{
			var command = Create(ResponsePoint, Parameter, Expression);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(DataReference ResponsePoint, DataReference Parameter, string Expression)
		{
			var command = Create(ResponsePoint, Parameter, Expression);
			return CurrentContext.AsCommandContext.InvokeAsync(command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(DataReference ResponsePoint, DataReference Parameter, string Expression)
		{
			var command = Create(ResponsePoint, Parameter, Expression);
			var configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference ResponsePoint, DataReference Parameter, string Expression)
		{
			var command = Create(ResponsePoint, Parameter, Expression);
			return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference ResponsePoint, DataReference Parameter, string Expression)
		{
			var command = Create(ResponsePoint, Parameter, Expression);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static SetParameterInResponsePointCommand Create()
		{
			return new SetParameterInResponsePointCommand();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static SetParameterInResponsePointCommand Create(DataReference ResponsePoint, DataReference Parameter, string Expression)
		{
			var command = new SetParameterInResponsePointCommand();
			command.SetResponsePoint(ResponsePoint);
			command.SetParameter(Parameter);
			command.SetExpression(Expression);
			return command;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public SetParameterInResponsePointCommand SetResponsePoint(DataReference new_ResponsePoint)
		{
			ResponsePoint = new_ResponsePoint;
			_arguments_.Add("ResponsePoint");
			return this;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public SetParameterInResponsePointCommand SetParameter(DataReference new_Parameter)
		{
			Parameter = new_Parameter;
			_arguments_.Add("Parameter");
			return this;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public SetParameterInResponsePointCommand SetExpression(string new_Expression)
		{
			Expression = new_Expression;
			_arguments_.Add("Expression");
			return this;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(this).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(this);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
		{
			context.InvokeAsync(progressMonitor, this).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
		{
			return context.InvokeAsync(progressMonitor, this);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public IEnumerable<string> _SpecifiedArguments_
		{
			get { return _argumentsList_; }
			set { _argumentsList_ = new List<string>(value); }
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			if (paramName.Length == 0)
				return "<summary>\r\n Sets the Expression of an input parameter in a ResponsePoint and updates the associated output parameter values.\r\n If there are chart entities depending on the ResponsePoint, they are updated as well.\r\n </summary>\r\n <example>\r\n <para>\r\n The following example shows how to set the expression for one parameter in an existing ResponsePoint. \r\n </para>\r\n <code>\r\n     container = system1.GetContainer(ComponentName=\"Response Surface\")\r\n     model = container.GetModel()\r\n     rp = model.GetResponsePoint(Name=\"Response Point 1\")\r\n     inputParameter1 = model.GetParameter(Name=\"P1\")\r\n     rp.SetParameter(Parameter=inputParameter1, Expression=\"2.01\")\r\n     inputParameter2 = model.GetParameter(Name=\"P2\")\r\n     rp.SetParameter(Parameter=inputParameter2,Expression=\"2.1 [m]\")\r\n </code>\r\n </example>";
			if (paramName == "ResponsePoint")
				return "DataReference of the ResponsePoint.";
			if (paramName == "Parameter")
				return "DataReference of the Input parameter.";
			if (paramName == "Expression")
				return "Assigned Expression (value or quantity).";
			return null;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		List<string> _arguments_
		{
			get
			{
				if (_argumentsList_ == null)
					_argumentsList_ = new List<string>();
				return _argumentsList_;
			}
		}
	}
}
