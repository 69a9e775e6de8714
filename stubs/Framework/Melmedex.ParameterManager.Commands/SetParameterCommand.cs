// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Globalization;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Commands
{
    /// <summary>Gives an input parameter a new expression and writes its value into the entity's property.</summary>
    [Command("SetParameter", Namespace = "Parameters")]
    public partial class SetParameterCommand : ICommand
    {
        [Parameter]
        public DataReference Parameter;

        [Parameter]
        public string Expression;

        public void Execute(IFullContext context)
        {
            ParameterEntity parameter = context.Project.Bind<ParameterEntity>(Parameter);
            if (parameter.IsOutput)
                throw new CommandArgumentException("An output parameter's value is set by its entity, not by an expression.");
            parameter.Expression = Expression;
            object current = context.Project.GetProperty(parameter.Entity, parameter.Property);
            object value = Expression;
            double number;
            // A quantity's expression is evaluated into a quantity: a bare number is in the parameter's unit.
            Quantity quantity = current as Quantity;
            if (quantity != null)
            {
                Quantity parsed = Quantity.Parse(Expression);
                value = parsed.HasUnit ? parsed : new Quantity(parsed.Value, quantity.Unit);
            }
            else if (!(current is string) && double.TryParse(Expression, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                value = current == null || current is double ? (object)number : Convert.ChangeType(number, current.GetType(), CultureInfo.InvariantCulture);
            context.Project.SetProperty(parameter.Entity, parameter.Property, value);
            // The framework tells its listeners which property of the entity changed, and how it is used (an input's).
            context.Project.GetDataObject(parameter.Entity).SignalPropertyChanges(new[] { parameter.Property }, SpecUsage.Input);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference Parameter, string Expression)
        {
            context.InvokeAsync(new SetParameterCommand { Parameter = Parameter, Expression = Expression }).Wait();
        }
    }
}
