// Missing from the first commit: what the detail model (DetailModel.cs) reads of a property data's curve fit and
// response function, its clauses and its variables, written from those calls. 036's tables keep no fit, no response
// function and no clauses, so the curve-fit rows read "not fitted" and no response function is registered.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;
using Melmedex.UI.Views;
using Melviren.TabularData;

namespace Melmedex.EngineeringData.Gui.Models
{
    public enum FitStatus { NotFitted, Fitted, UnderDetermined, Error }

    public enum TraceValidationStatus { NotValidated, Passed, Failed }

    /// <summary>A clause of a property data: the qualifiers its data hold under.</summary>
    public interface IClause
    {
        IEnumerable<IQualifierEntry> Entries { get; }
    }

    /// <summary>A qualifier of a clause and its value.</summary>
    public interface IQualifierEntry
    {
        IClauseQualifier Qualifier { get; }
        object Value();
    }

    /// <summary>A qualifier as a clause holds it: shown or hidden, and the data it derives from.</summary>
    public interface IClauseQualifier : IQualifier
    {
        bool IsVisible { get; set; }
        int DefaultValueIndex { get; }
        ICollection<string> Options { get; }
        IMaterialPropertyData SupportingPropertyData { get; }
        void CheckAndSetVariables(object variables);
    }

    /// <summary>The fitted variable of a property data.</summary>
    public interface IMaterialPropertyDataVariable : IDataVariable
    {
    }

    /// <summary>A property data a response function reads.</summary>
    public interface IPropertyData
    {
        string Name { get; }
    }

    public class PropList : List<IPropertyData>
    {
    }

    public interface IQualifierOption
    {
        PropList ChildQualifiersList { get; }
    }

    public class QualifierOptionSet
    {
        public List<object> Options { get; } = new List<object>();
    }

    /// <summary>A response function fitted to a property's data.</summary>
    public interface IResponseFunction
    {
        TraceValidationStatus Convergence { get; }
        string ResType { get; }
        double XMin { get; }
        double XMax { get; }
        bool CatchingError();
        string Status();
    }

    /// <summary>The response functions of the properties, by property key. Nothing registers one: no part holds the
    /// response-function engine.</summary>
    public static class ResponseFunctionRegistry
    {
        private static readonly Dictionary<MaterialPropertyKey, IResponseFunction> functions = new Dictionary<MaterialPropertyKey, IResponseFunction>(new MaterialPropertyKeyComparer());

        public static bool TryGetSensitivity(MaterialPropertyKey key, out IResponseFunction function)
        {
            return functions.TryGetValue(key, out function);
        }

        public static IList<IPropertyData> GetErroneousTraces(MaterialPropertyKey key)
        {
            return new List<IPropertyData>();
        }

        public static IList<IPropertyData> getAllInputs(MaterialPropertyKey key)
        {
            return new List<IPropertyData>();
        }

        public static string GetDependentVariable(PropList props)
        {
            return props.Count == 0 ? string.Empty : props[props.Count - 1].Name;
        }

        public static string GetPropListDependentVariable(IList<IPropertyData> props)
        {
            return string.Join(", ", props.Select(p => p.Name).ToArray());
        }
    }

    public static class MathHelper
    {
        public static bool FitObjectContainsValidInformation(IResponseFunction function)
        {
            return function != null && function.XMax > function.XMin;
        }

        public static string GetResponseFunctionFormattedMessage(IList<IPropertyData> props, string resType)
        {
            return props.Count == 0 ? resType : resType + ": " + string.Join(", ", props.Select(p => p.Name).ToArray());
        }

        /// <summary>A message naming the inputs outside the function's range; empty when none is.</summary>
        public static string IsExtrapolate(MaterialPropertyKey key, IList<IPropertyData> inputs, bool verbose)
        {
            return string.Empty;
        }
    }

    /// <summary>An expression of a variable, checked as a parameter's expression of the project.</summary>
    public class EltExpression
    {
        private readonly string text;

        private EltExpression(string text) { this.text = text; }

        public static EltExpression Create(object owner, string expression) { return new EltExpression(expression); }

        /// <summary>Null where the expression is a plain value (no parameter); else the reason it can't be one.</summary>
        public string IsValidForParameter(Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            double value;
            return string.IsNullOrEmpty(text) || double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value) ? null : text;
        }
    }

    /// <summary>A variable whose data are a table of its own.</summary>
    public abstract class TableVariable
    {
        public abstract TableVariableValues Table { get; }
        public abstract List<string> Units { get; }
    }

    public abstract class TableVariableValues
    {
        /// <summary>The table's name, tag and values, in the units given.</summary>
        public abstract IList<string> NameTagValuesAndTag(List<string> units);
    }

    /// <summary>The quantities a variable's data are given in.</summary>
    public class VariableQuantityContext
    {
        public List<string> Units { get; } = new List<string>();
    }

    /// <summary>The type of a variable: its name and the type of its values.</summary>
    public class VariableTypeInfo
    {
        private readonly IDataVariable variable;

        internal VariableTypeInfo(IDataVariable variable) { this.variable = variable; }

        public string Name { get { return variable.TypeName; } }

        public VariableTypeInfo ValueType { get { return this; } }

        /// <summary>Gives the variable the unit of the quantity context.</summary>
        public void Set(VariableQuantityContext varQtyContext)
        {
            if (varQtyContext != null && varQtyContext.Units.Count > 0) variable.DefaultUnits = varQtyContext.Units[0];
        }
    }

    public class UnderdeterminedFit
    {
        private readonly IMaterialPropertyData data;

        internal UnderdeterminedFit(IMaterialPropertyData data) { this.data = data; }

        public string getFitInformationString()
        {
            return data.DefinitionMethod;
        }
    }

    internal static class DetailModelExtensions
    {
        private static readonly ConditionalWeakTable<IDataVariable, string> expressions = new ConditionalWeakTable<IDataVariable, string>();

        extension(IMaterialPropertyData data)
        {
            public FitStatus FitStatus { get { return FitStatus.NotFitted; } }
            public string Label { get { return data.DisplayName; } }
            public IEnumerable<IClause> Clauses { get { return Enumerable.Empty<IClause>(); } }
            public bool AutoCurveFit { get { return false; } }
            public int FittedVariableIndex { get { return 0; } }
            public string[] AxisLabels
            {
                get
                {
                    IDataVariable x = data.PrimaryIndependent, y = data.DefaultVariable;
                    return new[] { y == null ? string.Empty : y.TypeName, x == null ? string.Empty : x.TypeName };
                }
            }
            public object iRMS { get { return null; } }
            public bool HasXData { get { return data.PrimaryIndependent != null && data.PrimaryIndependent.Count() > 0; } }
            public string iRangeMinimum { get { return data.PrimaryIndependent.MinValue.ToString(System.Globalization.CultureInfo.CurrentCulture); } }
            public string iRangeMaximum { get { return data.PrimaryIndependent.MaxValue.ToString(System.Globalization.CultureInfo.CurrentCulture); } }
            public object SourceProject { get { return null; } }
            public IList<IQualifier> ActiveQualifierEntriesList
            {
                get
                {
                    List<IQualifier> list = new List<IQualifier>();
                    if (data.QualifierColl != null) for (int i = 0; i < data.QualifierColl.Count; i++) list.Add(data.QualifierColl.Get(i));
                    return list;
                }
            }
            public PropList FlattenedPropList { get { return new PropList(); } }

            /// <summary>The tables the property data's rows are read from: 036's tables hold no further tables, so the
            /// table itself.</summary>
            public IEnumerable<IMaterialPropertyData> GetSupportingPropertyData() { return new[] { data }; }

            public string GetUnderdeterminedCurveMsg() { return string.Empty; }
            public UnderdeterminedFit GetUnderdetermined() { return new UnderdeterminedFit(data); }
            public string GetDisplayFitMethodName() { return data.DefinitionMethod; }
        }

        extension(IDataVariable variable)
        {
            public VariableQuantityContext Context
            {
                get
                {
                    VariableQuantityContext context = new VariableQuantityContext();
                    if (!string.IsNullOrEmpty(variable.DefaultUnits) && variable.DefaultUnits != "[undefval]") context.Units.Add(variable.DefaultUnits);
                    return context;
                }
            }

            public VariableTypeInfo VariableType { get { return new VariableTypeInfo(variable); } }

            /// <summary>The variable's expression: as set, or its first value as text.</summary>
            public string Expression
            {
                get
                {
                    string expression;
                    if (expressions.TryGetValue(variable, out expression)) return expression;
                    return variable.Count() == 0 ? string.Empty : variable.GetAsString(0);
                }
                set
                {
                    expressions.Remove(variable);
                    expressions.Add(variable, value);
                }
            }
        }

        extension(IQualifier qualifier)
        {
            public string ActiveOption { get { return qualifier.Qualification ?? string.Empty; } }

            public QualifierOptionSet CurrentOptionSet
            {
                get
                {
                    QualifierOptionSet set = new QualifierOptionSet();
                    if (qualifier.QualificationOptions != null) foreach (object option in qualifier.QualificationOptions) set.Options.Add(option);
                    return set;
                }
            }
        }
    }

    public partial class DetailModel
    {
        /// <summary>The values a definition-method row can expand to (none listed).</summary>
        private readonly Dictionary<string, string> _expandableList = new Dictionary<string, string>();

        /// <summary>Rows whose "Derive from" cell is shown read-only.</summary>
        private readonly List<string> _readOnlyDisplayTextMap = new List<string>();

        /// <summary>The cell of a definition-method row: the table's definition method.</summary>
        protected IEnumerable<TableCellInfo> PopulateDefMethodValue(SelectionTag selectionTag, IMaterialPropertyData data)
        {
            yield return new TableCellInfo(new StringSpec(), selectionTag) { Tag = selectionTag, Value = data == null ? string.Empty : data.DefinitionMethod };
        }

        /// <summary>Builds the row of a table's variable; true where the row is only adjusted (not shown on its own).</summary>
        private bool DispatchCellCreation(IQueryContext context, string qualifierName, string displayText, SelectionTag selectionTag, string currentSpecCellName, out TreeNodeInfo child)
        {
            child = new TreeNodeInfo(new DoubleSpec(), selectionTag.Clone(qualifierName, SelectionTag.ESelectionType.Variable), "Property");
            child.DisplayText = displayText;
            child.BackColor = TableView.ReadWriteCellColor;
            child.Cells = CreateAppendixCells(child, context, child.Tag);
            return false;
        }

        /// <summary>Sets the definition method a property data's row chose.</summary>
        protected bool SetValueCellForDefinitionMethod(IProtectedContext context, TreeNodeInfo node, SelectionTag selectionTag, string value)
        {
            IMaterialPropertyData data = context.Project.TryBind<IMaterialPropertyData>(selectionTag.PropertyDataDataReference);
            if (data == null) return false;
            data.SetDefinitionMethodByName(value);
            return true;
        }
    }
}

namespace Melmedex.EngineeringData.CurveFitting
{
    using Melmedex.EngineeringData.Gui.Models;
    using Melmedex.Utilities.DynamicHFSS;

    /// <summary>A curve fit's check against the data it was fitted to.</summary>
    public class Transaction
    {
        public Transaction(object sourceProject) { }

        /// <summary>Solved where the property data is fitted and has data to fit.</summary>
        public NOptimizerReturn ValidateData(IMaterialPropertyData data)
        {
            bool solved = data.FitStatus == FitStatus.Fitted && data.HasXData;
            return new NOptimizerReturn { Success = true, errorCode = solved ? OptimizerErrors.outputResult.SOLVED : OptimizerErrors.outputResult.NOT_SOLVED };
        }
    }
}
