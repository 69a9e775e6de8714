/*
 * Reads the stored properties of one output-parameter entity from a read-only data model, after
 * confirming at construction that the reference's Type is OutputParameterDataObject. Every getter
 * queries the model on each access and unboxes the result, so nothing is cached between reads. The
 * static Get helpers build a fresh reader per call. The static Set helpers build an
 * OutputParameterDataObjectEntityWriter, which needs a full Project instead of the read-only
 * interface.
 */
using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignXplorer.DataModel
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
	public class OutputParameterDataObjectEntityReader
	{
		/// <summary>
		/// Public, so callers can compare a reference's Type against the same constant the
		/// constructor uses.
		/// </summary>
		public const string TypeString = "OutputParameterDataObject";

		/// <summary>
		/// Protected, so subclasses can address the same entity; the model reference below is
		/// private and not visible to them.
		/// </summary>
		protected readonly DataReference _entity;
		readonly IReadDataModel _project;

		public OutputParameterDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
		{
			// Rejects the reference before anything is stored, so a constructed reader always
			// points at an entity whose Type equals TypeString; the message reports the type
			// actually received.
			if (entityReference.Type != TypeString)
			{
				throw new ArgumentException("Expected entity of type " + TypeString + ", got " + entityReference.Type, "entityReference");
			}
			_entity = entityReference;
			// Stored as the read-only interface, so this class can only query; writes go through
			// the static Set helpers below.
			_project = project;
		}

		public double LowerBound
		{
			// The stored value must be a boxed double, because unboxing with (double) needs the
			// exact type. A stored int 3 throws InvalidCastException instead of becoming 3.0, and
			// a null throws NullReferenceException.
			get{ return (double)(_project.GetProperty(_entity, "LowerBound")); }
		}

		public double CurrentValue
		{
			get{ return (double)(_project.GetProperty(_entity, "CurrentValue")); }
		}

		public double UpperBound
		{
			// Nothing relates LowerBound, CurrentValue and UpperBound here: each is fetched
			// separately, so a caller comparing them makes three model lookups and gets no
			// ordering guarantee from this class.
			get{ return (double)(_project.GetProperty(_entity, "UpperBound")); }
		}

		public double MaximumPredictedError
		{
			get{ return (double)(_project.GetProperty(_entity, "MaximumPredictedError")); }
		}

		public bool InheritFromModelSettings
		{
			// The same unboxing rule applies to bool: only a boxed bool succeeds, and a null
			// result throws NullReferenceException instead of reading as false.
			get{ return (bool)(_project.GetProperty(_entity, "InheritFromModelSettings")); }
		}

		public double MaxPredictedRelativeError
		{
			get{ return (double)(_project.GetProperty(_entity, "MaxPredictedRelativeError")); }
		}

		public double PredictedRelativeError
		{
			get{ return (double)(_project.GetProperty(_entity, "PredictedRelativeError")); }
		}

		public bool EnableAutoRefinement
		{
			get{ return (bool)(_project.GetProperty(_entity, "EnableAutoRefinement")); }
		}

		public double Tolerance
		{
			get{ return (double)(_project.GetProperty(_entity, "Tolerance")); }
		}

		public object TransformationType
		{
			// Unlike the others, this returns the raw object with no cast, so null or any stored
			// type passes straight through to the caller.
			get{ return (_project.GetProperty(_entity, "TransformationType")); }
		}

		public bool FTestFiltering
		{
			get{ return (bool)(_project.GetProperty(_entity, "FTestFiltering")); }
		}

		public bool IgnoreForFiltering
		{
			get{ return (bool)(_project.GetProperty(_entity, "IgnoreForFiltering")); }
		}

		public bool CalculatedExtremum
		{
			get{ return (bool)(_project.GetProperty(_entity, "CalculatedExtremum")); }
		}

		public bool IsDerived
		{
			get{ return (bool)(_project.GetProperty(_entity, "IsDerived")); }
		}

		public bool IsDerivedDependentFromOutput
		{
			get{ return (bool)(_project.GetProperty(_entity, "IsDerivedDependentFromOutput")); }
		}

		public static double GetLowerBound(DataReference entity, IReadDataModel project)
		{
			// Each static getter builds a throwaway reader, so every call repeats the type check
			// and one GetProperty lookup; holding a single instance avoids repeating the check
			// when reading many properties of one entity.
			return new OutputParameterDataObjectEntityReader(entity, project).LowerBound;
		}

		public static void SetLowerBound(DataReference entity, double LowerBound, Project project)
		{
			// Setting needs a Project, not IReadDataModel, because the value goes through the
			// writer class; the parameter order here puts the value between entity and project,
			// unlike the getter.
			new OutputParameterDataObjectEntityWriter(entity, project).LowerBound = LowerBound;
		}

		public static double GetCurrentValue(DataReference entity, IReadDataModel project)
		{
			return new OutputParameterDataObjectEntityReader(entity, project).CurrentValue;
		}

		public static void SetCurrentValue(DataReference entity, double CurrentValue, Project project)
		{
			new OutputParameterDataObjectEntityWriter(entity, project).CurrentValue = CurrentValue;
		}

		public static double GetUpperBound(DataReference entity, IReadDataModel project)
		{
			return new OutputParameterDataObjectEntityReader(entity, project).UpperBound;
		}

		public static void SetUpperBound(DataReference entity, double UpperBound, Project project)
		{
			new OutputParameterDataObjectEntityWriter(entity, project).UpperBound = UpperBound;
		}

		public static double GetMaximumPredictedError(DataReference entity, IReadDataModel project)
		{
			return new OutputParameterDataObjectEntityReader(entity, project).MaximumPredictedError;
		}

		public static void SetMaximumPredictedError(DataReference entity, double MaximumPredictedError, Project project)
		{
			new OutputParameterDataObjectEntityWriter(entity, project).MaximumPredictedError = MaximumPredictedError;
		}

		public static bool GetInheritFromModelSettings(DataReference entity, IReadDataModel project)
		{
			return new OutputParameterDataObjectEntityReader(entity, project).InheritFromModelSettings;
		}

		public static void SetInheritFromModelSettings(DataReference entity, bool InheritFromModelSettings, Project project)
		{
			new OutputParameterDataObjectEntityWriter(entity, project).InheritFromModelSettings = InheritFromModelSettings;
		}

		public static double GetMaxPredictedRelativeError(DataReference entity, IReadDataModel project)
		{
			return new OutputParameterDataObjectEntityReader(entity, project).MaxPredictedRelativeError;
		}

		public static void SetMaxPredictedRelativeError(DataReference entity, double MaxPredictedRelativeError, Project project)
		{
			new OutputParameterDataObjectEntityWriter(entity, project).MaxPredictedRelativeError = MaxPredictedRelativeError;
		}

		public static double GetPredictedRelativeError(DataReference entity, IReadDataModel project)
		{
			return new OutputParameterDataObjectEntityReader(entity, project).PredictedRelativeError;
		}

		public static void SetPredictedRelativeError(DataReference entity, double PredictedRelativeError, Project project)
		{
			new OutputParameterDataObjectEntityWriter(entity, project).PredictedRelativeError = PredictedRelativeError;
		}

		public static bool GetEnableAutoRefinement(DataReference entity, IReadDataModel project)
		{
			return new OutputParameterDataObjectEntityReader(entity, project).EnableAutoRefinement;
		}

		public static void SetEnableAutoRefinement(DataReference entity, bool EnableAutoRefinement, Project project)
		{
			new OutputParameterDataObjectEntityWriter(entity, project).EnableAutoRefinement = EnableAutoRefinement;
		}

		public static double GetTolerance(DataReference entity, IReadDataModel project)
		{
			return new OutputParameterDataObjectEntityReader(entity, project).Tolerance;
		}

		public static void SetTolerance(DataReference entity, double Tolerance, Project project)
		{
			new OutputParameterDataObjectEntityWriter(entity, project).Tolerance = Tolerance;
		}

		public static object GetTransformationType(DataReference entity, IReadDataModel project)
		{
			return new OutputParameterDataObjectEntityReader(entity, project).TransformationType;
		}

		public static void SetTransformationType(DataReference entity, object TransformationType, Project project)
		{
			// TransformationType is read and written as object, so neither this helper nor its
			// getter converts the value.
			new OutputParameterDataObjectEntityWriter(entity, project).TransformationType = TransformationType;
		}

		public static bool GetFTestFiltering(DataReference entity, IReadDataModel project)
		{
			return new OutputParameterDataObjectEntityReader(entity, project).FTestFiltering;
		}

		public static void SetFTestFiltering(DataReference entity, bool FTestFiltering, Project project)
		{
			new OutputParameterDataObjectEntityWriter(entity, project).FTestFiltering = FTestFiltering;
		}

		public static bool GetIgnoreForFiltering(DataReference entity, IReadDataModel project)
		{
			return new OutputParameterDataObjectEntityReader(entity, project).IgnoreForFiltering;
		}

		public static void SetIgnoreForFiltering(DataReference entity, bool IgnoreForFiltering, Project project)
		{
			new OutputParameterDataObjectEntityWriter(entity, project).IgnoreForFiltering = IgnoreForFiltering;
		}

		public static bool GetCalculatedExtremum(DataReference entity, IReadDataModel project)
		{
			return new OutputParameterDataObjectEntityReader(entity, project).CalculatedExtremum;
		}

		public static void SetCalculatedExtremum(DataReference entity, bool CalculatedExtremum, Project project)
		{
			new OutputParameterDataObjectEntityWriter(entity, project).CalculatedExtremum = CalculatedExtremum;
		}

		public static bool GetIsDerived(DataReference entity, IReadDataModel project)
		{
			return new OutputParameterDataObjectEntityReader(entity, project).IsDerived;
		}

		public static void SetIsDerived(DataReference entity, bool IsDerived, Project project)
		{
			new OutputParameterDataObjectEntityWriter(entity, project).IsDerived = IsDerived;
		}

		public static bool GetIsDerivedDependentFromOutput(DataReference entity, IReadDataModel project)
		{
			return new OutputParameterDataObjectEntityReader(entity, project).IsDerivedDependentFromOutput;
		}

		public static void SetIsDerivedDependentFromOutput(DataReference entity, bool IsDerivedDependentFromOutput, Project project)
		{
			// As with every Set helper, the writer is created and discarded in one statement, so
			// nothing here keeps a writer alive between calls.
			new OutputParameterDataObjectEntityWriter(entity, project).IsDerivedDependentFromOutput = IsDerivedDependentFromOutput;
		}

	}
}
