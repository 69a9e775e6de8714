/*
 * Gives write access to the stored properties of one optimization-model entity by extending its
 * read-only reader. Each getter forwards to the base reader. Each setter wraps the new value in a
 * one-entry dictionary keyed by the property name and passes it to Project.SetProperties, using
 * the same entity reference the base reader holds. Reads and writes therefore go through the
 * project, and the writer keeps no property values of its own.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignXplorer.DataModel
{
	#region OptimizationModelDataObjectEntityWriter

	/// <summary>
	/// The attribute names Melmedex.Core.CodeGeneration as the producer, which is why every
	/// property below repeats one getter/setter shape that differs only in name and type.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
	public class OptimizationModelDataObjectEntityWriter : OptimizationModelDataObjectEntityReader
	{
		/// <summary>
		/// Kept as the concrete Project type because the setters need SetProperties; the entity
		/// reference itself comes from the base class as _entity.
		/// </summary>
		readonly Project _project;

		/// <summary>
		/// The same project object goes to the base reader for reads and is kept here for writes,
		/// so both directions act on one model.
		/// </summary>
		public OptimizationModelDataObjectEntityWriter(DataReference entityReference, Project project)
			: base(entityReference, project)
		{
			_project = project;
		}

		/// <summary>
		/// Each property is declared with new, which hides the base read-only member instead of
		/// overriding it. Code that holds this object through a variable typed as
		/// OptimizationModelDataObjectEntityReader sees only the base getter and cannot assign.
		/// </summary>
		public new object OptimizationMethod
		{
			get { return base.OptimizationMethod; }
			// The key string must match the stored property name exactly, since it is the only
			// link between this setter and the entity's data.
			set { _project.SetProperties(_entity, new global::System.Collections.Generic.Dictionary<string, object>{ {"OptimizationMethod", value} }); }
		}

		/// <summary>
		/// Setting MethodName does not touch OptimizationMethod or Method here; each property is
		/// written on its own, and keeping them consistent is left to the caller.
		/// </summary>
		public new string MethodName
		{
			// Getters add nothing: they return whatever the base reader produces, so read failures
			// and conversions behave exactly as in the reader.
			get { return base.MethodName; }
			set { _project.SetProperties(_entity, new global::System.Collections.Generic.Dictionary<string, object>{ {"MethodName", value} }); }
		}

		public new int NumberOfSamples
		{
			get { return base.NumberOfSamples; }
			// Each assignment is a separate SetProperties call. For example,
			// writer.NumberOfSamples = 50 sends {"NumberOfSamples": 50} with 50 boxed as int.
			// Setting several properties this way makes several calls, even though the dictionary
			// parameter could carry all of them at once.
			set { _project.SetProperties(_entity, new global::System.Collections.Generic.Dictionary<string, object>{ {"NumberOfSamples", value} }); }
		}

		public new int NumberOfInitialSamples
		{
			get { return base.NumberOfInitialSamples; }
			set { _project.SetProperties(_entity, new global::System.Collections.Generic.Dictionary<string, object>{ {"NumberOfInitialSamples", value} }); }
		}

		public new int MaximumNumberOfPermutations
		{
			get { return base.MaximumNumberOfPermutations; }
			set { _project.SetProperties(_entity, new global::System.Collections.Generic.Dictionary<string, object>{ {"MaximumNumberOfPermutations", value} }); }
		}

		public new int NumberOfLHSInitialSamples
		{
			get { return base.NumberOfLHSInitialSamples; }
			set { _project.SetProperties(_entity, new global::System.Collections.Generic.Dictionary<string, object>{ {"NumberOfLHSInitialSamples", value} }); }
		}

		public new int NumberOfScreeningSamples
		{
			get { return base.NumberOfScreeningSamples; }
			set { _project.SetProperties(_entity, new global::System.Collections.Generic.Dictionary<string, object>{ {"NumberOfScreeningSamples", value} }); }
		}

		public new int NumberOfStartingPoints
		{
			get { return base.NumberOfStartingPoints; }
			set { _project.SetProperties(_entity, new global::System.Collections.Generic.Dictionary<string, object>{ {"NumberOfStartingPoints", value} }); }
		}

		public new int NumSamplesPerIter
		{
			get { return base.NumSamplesPerIter; }
			set { _project.SetProperties(_entity, new global::System.Collections.Generic.Dictionary<string, object>{ {"NumSamplesPerIter", value} }); }
		}

		public new double ParetoPercentage
		{
			get { return base.ParetoPercentage; }
			// Because the property is typed double, an integer assigned here is converted before
			// boxing: ParetoPercentage = 5 stores a boxed 5.0, not a boxed int.
			set { _project.SetProperties(_entity, new global::System.Collections.Generic.Dictionary<string, object>{ {"ParetoPercentage", value} }); }
		}

		public new double MutationProbability
		{
			get { return base.MutationProbability; }
			set { _project.SetProperties(_entity, new global::System.Collections.Generic.Dictionary<string, object>{ {"MutationProbability", value} }); }
		}

		public new double CrossoverProbability
		{
			get { return base.CrossoverProbability; }
			set { _project.SetProperties(_entity, new global::System.Collections.Generic.Dictionary<string, object>{ {"CrossoverProbability", value} }); }
		}

		public new double CurrentParetoPercentage
		{
			get { return base.CurrentParetoPercentage; }
			set { _project.SetProperties(_entity, new global::System.Collections.Generic.Dictionary<string, object>{ {"CurrentParetoPercentage", value} }); }
		}

		public new double CurrentStabilityPercentage
		{
			get { return base.CurrentStabilityPercentage; }
			set { _project.SetProperties(_entity, new global::System.Collections.Generic.Dictionary<string, object>{ {"CurrentStabilityPercentage", value} }); }
		}

		public new double MaxConvPercentage
		{
			get { return base.MaxConvPercentage; }
			set { _project.SetProperties(_entity, new global::System.Collections.Generic.Dictionary<string, object>{ {"MaxConvPercentage", value} }); }
		}

		public new int MaxNumIterations
		{
			get { return base.MaxNumIterations; }
			// No range or consistency check happens on this side; zero or negative counts go to
			// the project as given, and any checking rests with the code behind SetProperties.
			set { _project.SetProperties(_entity, new global::System.Collections.Generic.Dictionary<string, object>{ {"MaxNumIterations", value} }); }
		}

		public new int MaxNumEvaluations
		{
			get { return base.MaxNumEvaluations; }
			set { _project.SetProperties(_entity, new global::System.Collections.Generic.Dictionary<string, object>{ {"MaxNumEvaluations", value} }); }
		}

		public new int MaxNumDomainReductions
		{
			get { return base.MaxNumDomainReductions; }
			set { _project.SetProperties(_entity, new global::System.Collections.Generic.Dictionary<string, object>{ {"MaxNumDomainReductions", value} }); }
		}

		public new int MaxNumberReductionPerIteration
		{
			get { return base.MaxNumberReductionPerIteration; }
			set { _project.SetProperties(_entity, new global::System.Collections.Generic.Dictionary<string, object>{ {"MaxNumberReductionPerIteration", value} }); }
		}

		public new double PercentageOfDomainReductions
		{
			get { return base.PercentageOfDomainReductions; }
			set { _project.SetProperties(_entity, new global::System.Collections.Generic.Dictionary<string, object>{ {"PercentageOfDomainReductions", value} }); }
		}

		public new double ConvergenceTolerance
		{
			get { return base.ConvergenceTolerance; }
			set { _project.SetProperties(_entity, new global::System.Collections.Generic.Dictionary<string, object>{ {"ConvergenceTolerance", value} }); }
		}

		public new int RandomGeneratorSeed
		{
			get { return base.RandomGeneratorSeed; }
			set { _project.SetProperties(_entity, new global::System.Collections.Generic.Dictionary<string, object>{ {"RandomGeneratorSeed", value} }); }
		}

		public new int MaxNumCycles
		{
			get { return base.MaxNumCycles; }
			set { _project.SetProperties(_entity, new global::System.Collections.Generic.Dictionary<string, object>{ {"MaxNumCycles", value} }); }
		}

		public new object DerivativeApproximationType
		{
			get { return base.DerivativeApproximationType; }
			// Object-typed properties such as this one take the value without conversion, so the
			// stored type is whatever the caller passes, null included.
			set { _project.SetProperties(_entity, new global::System.Collections.Generic.Dictionary<string, object>{ {"DerivativeApproximationType", value} }); }
		}

		public new int InitialSamples
		{
			get { return base.InitialSamples; }
			set { _project.SetProperties(_entity, new global::System.Collections.Generic.Dictionary<string, object>{ {"InitialSamples", value} }); }
		}

		public new object TypeOfDiscCrossover
		{
			get { return base.TypeOfDiscCrossover; }
			set { _project.SetProperties(_entity, new global::System.Collections.Generic.Dictionary<string, object>{ {"TypeOfDiscCrossover", value} }); }
		}

		public new object TypeOfInitialSampling
		{
			get { return base.TypeOfInitialSampling; }
			set { _project.SetProperties(_entity, new global::System.Collections.Generic.Dictionary<string, object>{ {"TypeOfInitialSampling", value} }); }
		}

		public new object TypeOfDiscEncoding
		{
			get { return base.TypeOfDiscEncoding; }
			set { _project.SetProperties(_entity, new global::System.Collections.Generic.Dictionary<string, object>{ {"TypeOfDiscEncoding", value} }); }
		}

		public new object ConstrHandlingType
		{
			get { return base.ConstrHandlingType; }
			set { _project.SetProperties(_entity, new global::System.Collections.Generic.Dictionary<string, object>{ {"ConstrHandlingType", value} }); }
		}

		public new int SampleSetSize
		{
			get { return base.SampleSetSize; }
			set { _project.SetProperties(_entity, new global::System.Collections.Generic.Dictionary<string, object>{ {"SampleSetSize", value} }); }
		}

		public new int MaxNumCandidates
		{
			get { return base.MaxNumCandidates; }
			set { _project.SetProperties(_entity, new global::System.Collections.Generic.Dictionary<string, object>{ {"MaxNumCandidates", value} }); }
		}

		public new bool VerifyCandidatePoints
		{
			get { return base.VerifyCandidatePoints; }
			set { _project.SetProperties(_entity, new global::System.Collections.Generic.Dictionary<string, object>{ {"VerifyCandidatePoints", value} }); }
		}

		/// <summary>
		/// From here to the end, values such as Converged and NumIterations are written through the
		/// same single-key path as the settings above; the writer draws no distinction between
		/// them.
		/// </summary>
		public new bool Converged
		{
			get { return base.Converged; }
			set { _project.SetProperties(_entity, new global::System.Collections.Generic.Dictionary<string, object>{ {"Converged", value} }); }
		}

		public new int NumIterations
		{
			get { return base.NumIterations; }
			set { _project.SetProperties(_entity, new global::System.Collections.Generic.Dictionary<string, object>{ {"NumIterations", value} }); }
		}

		public new int NumberOfEvaluations
		{
			get { return base.NumberOfEvaluations; }
			set { _project.SetProperties(_entity, new global::System.Collections.Generic.Dictionary<string, object>{ {"NumberOfEvaluations", value} }); }
		}

		public new int NumberOfDomainReductions
		{
			get { return base.NumberOfDomainReductions; }
			set { _project.SetProperties(_entity, new global::System.Collections.Generic.Dictionary<string, object>{ {"NumberOfDomainReductions", value} }); }
		}

		public new int NumberOfDuplicates
		{
			get { return base.NumberOfDuplicates; }
			set { _project.SetProperties(_entity, new global::System.Collections.Generic.Dictionary<string, object>{ {"NumberOfDuplicates", value} }); }
		}

		public new int NumberOfFailures
		{
			get { return base.NumberOfFailures; }
			set { _project.SetProperties(_entity, new global::System.Collections.Generic.Dictionary<string, object>{ {"NumberOfFailures", value} }); }
		}

		public new int NumCandidates
		{
			get { return base.NumCandidates; }
			set { _project.SetProperties(_entity, new global::System.Collections.Generic.Dictionary<string, object>{ {"NumCandidates", value} }); }
		}

		public new DataReference Method
		{
			get { return base.Method; }
			// Method holds a DataReference, so this setter stores a link to another entity rather
			// than a plain value; the reference is passed as given, without checking its type.
			set { _project.SetProperties(_entity, new global::System.Collections.Generic.Dictionary<string, object>{ {"Method", value} }); }
		}

	}
	#endregion
}
