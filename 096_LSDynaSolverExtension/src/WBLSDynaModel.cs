/*
 * Reads LS-DYNA solver settings from the user's property tree and presents them as typed values,
 * and declares the file-name constants and instance fields that this partial class shares. Most
 * getters walk a group by display name, then a child property, and return a fixed fallback when a
 * group or property is absent. Settings under step controls are read from the nested "Restart
 * Type" group whenever a restart is active. Integer text that cannot be parsed is reported through
 * the analysis messages and turned into 0, not thrown. The precision getter also depends on two
 * flags, so its answer changes once those flags are set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using MechanicalTools;

namespace LSDynaSolverExtension
{
    public partial class WBLSDynaModel
    {
        private const double Epsilon = 1e-300;
        /// <summary>
        /// The four file names are fixed, and callers reach them only through the internal
        /// properties further down; InputFileName is virtual, so a subclass may substitute its own
        /// input name.
        /// </summary>
        private const string _inputFileName = "input.k";
        private const string SifFilename = "input.sif";
        private const string ContactFileName = "contact.definition";
        private const string PartFileName = "part.definition";

        protected readonly IAnalysis _analysis;
        internal ISimulationDataAccess Access;
        private readonly IAnalysis _melmedexAnalysis;
        private bool _badmesh;
        private int _setid;
        private int _pid;
        private int _mid;
        private int _vid;
        private int _lcid;
        private int _rbid;
        private int _cid;
        private long _nodeindex;
        private long _elementindex;
        private StreamWriter _inputFile;
        private StreamWriter _contactFile;
        private StreamWriter _partFile;
        private readonly string _solverFilesDirectory;
        private readonly double _lengthfac;
        private readonly double _cadlengthfac;
        /// <summary>
        /// Readonly, so it is fixed at construction; SolverPrecision reads it to choose double
        /// precision.
        /// </summary>
        private readonly bool _isprestressbyMelmedex;
        private bool _hasPyramid;
        /// <summary>
        /// Unlike the prestress flag, this one is mutable, so SolverPrecision returns a different
        /// value before and after it is set.
        /// </summary>
        private bool _containsImplicitDynamicRelaxation;
        private bool _containsDynamicRelaxation;
        private readonly ISolverData _solverdata;

        /// <summary>
        /// ConvertToInt32 sends its messages through this property, not through the two readonly
        /// analysis fields.
        /// </summary>
        private IAnalysis Analysis { get; set; }

        private IMeshData Mesh { get; set; }

        protected IUserSolver Solver { get; set; }

        public string UnitSystem
        {
            get { return _unitsSystem; }
            set { _unitsSystem = value; }
        }

        internal double Endtime
        {
            get
            {
                var stepControls = Solver.Properties.GetByName("Step Controls") as ISimPropertyGroup;
                // When a restart is active but the "Restart Type" group is missing, the top-level
                // step controls are kept; when that group exists but lacks "Step Controls",
                // stepControls becomes null and the getter returns 0.0.
                if (RestartType != RestartTypeEnum.None)
                {
                    var restartGroup = Solver.Properties.GetByName("Restart Type") as ISimPropertyGroup;
                    if (restartGroup != null)
                    {
                        stepControls = restartGroup.Properties.GetByName("Step Controls") as ISimPropertyGroup;
                    }
                }
                if (stepControls != null)
                {
                    var endTimeProperty = stepControls.Properties.GetByName("Endtime") as ISimProperty;
                    if (endTimeProperty != null)
                    {
                        var text = endTimeProperty.Value.ToString();
                        // The text is parsed with the current culture, so a value such as "0.01"
                        // depends on that culture's decimal separator.
                        var endTime = Convert.ToDouble(text);
                        var timeUnit = GetCurrentConsistentUnitFromQuantityName("Time");
                        // The number is taken to be in the consistent unit currently chosen for
                        // "Time" and is converted into the model's unit system before it is
                        // returned.
                        return ConvertToUnitSystem(endTime, timeUnit, "Time");
                    }
                }
                return 0.0;
            }
        }

        /// <summary>
        /// Parses into an int and widens the result to long, so any value beyond Int32 range fails;
        /// for example "3000000000" raises OverflowException, writes the error and warning, and
        /// returns 0.
        /// </summary>
        private long ConvertToInt32(string value, string propertyName, NumberStyles style)
        {
            try
            {
                // With NumberStyles.Any and the current culture, "12,000" parses to 12000 when the
                // culture groups digits with a comma.
                long result = int.Parse(value, style);
                return result;
            }
            catch (FormatException)
            {
                var message = string.Format("Unable to convert '{0}' in Property '{1}'.", value, propertyName);
                WriteMechanicalErrorMessage(message, Analysis);
                // Both failure kinds write the same error text and the same warning, so the caller
                // sees identical messages for bad text and for overflow.
                WriteMechanicalWarningMessage(LSDynaSolverExtension.ID_NoLimitCycles, Analysis);
            }
            catch (OverflowException)
            {
                var message = string.Format("Unable to convert '{0}' in Property '{1}'.", value, propertyName);
                WriteMechanicalErrorMessage(message, Analysis);
                WriteMechanicalWarningMessage(LSDynaSolverExtension.ID_NoLimitCycles, Analysis);
            }
            return 0;
        }

        private long MaximumNumberOfCycles
        {
            get
            {
                var stepControls = Solver.Properties.GetByName("Step Controls") as ISimPropertyGroup;
                // This uses the same restart lookup as Endtime, with the same null outcomes.
                if (RestartType != RestartTypeEnum.None)
                {
                    var restartGroup = Solver.Properties.GetByName("Restart Type") as ISimPropertyGroup;
                    if (restartGroup != null)
                    {
                        stepControls = restartGroup.Properties.GetByName("Step Controls") as ISimPropertyGroup;
                    }
                }
                if (stepControls != null)
                {
                    var cyclesProperty = stepControls.Properties.GetByName("Maximum Number Of Cycles") as ISimProperty;
                    if (cyclesProperty != null)
                    {
                        var text = cyclesProperty.Value.ToString();
                        // A missing property returns 0, and so does unparseable text, so the
                        // caller cannot tell the two cases apart from the result.
                        return ConvertToInt32(text, cyclesProperty.Name, NumberStyles.Any);
                    }
                }
                return 0;
            }
        }

        internal virtual long MemoryAllocatedByUser
        {
            get
            {
                var memoryGroup = Solver.Properties.GetByName("Memory Management") as ISimPropertyGroup;
                if (memoryGroup != null)
                {
                    var allocation = memoryGroup.Properties.GetByName("Memory Allocation") as ISimProperty;
                    if (allocation != null)
                    {
                        var allocationMode = allocation.ValueString;
                        // Any mode other than program-controlled counts as a user-set amount.
                        if (allocationMode != LSDynaSolverExtension.ID_ProgramControlled)
                        {
                            // The "--- Value" sibling is not null-checked; an empty value yields 0,
                            // and Convert.ToInt64 throws on other non-numeric text.
                            var value = memoryGroup.Properties.GetByName("--- Value").Value;
                            if (!string.IsNullOrEmpty(Convert.ToString(value)))
                            {
                                return Convert.ToInt64(value);
                            }
                        }
                    }
                }
                return 0;
            }
        }

        internal virtual long Memory2AllocatedByUser
        {
            get
            {
                var memoryGroup = Solver.Properties.GetByName("Memory Management") as ISimPropertyGroup;
                if (memoryGroup != null)
                {
                    var processingType = memoryGroup.Properties.GetByName("Processing Type") as ISimPropertyGroup;
                    // A per-process amount is read only when the processing type is exactly "MPP";
                    // any other type returns 0.
                    if (processingType != null && processingType.ValueString == "MPP")
                    {
                        var allocation = processingType.Properties.GetByName("Per Process Memory Allocation") as ISimProperty;
                        if (allocation != null)
                        {
                            var allocationMode = allocation.ValueString;
                            // The "--- Value" looked up here is the child of the processing-type
                            // group, not the memory-group entry that MemoryAllocatedByUser reads.
                            if (allocationMode != LSDynaSolverExtension.ID_ProgramControlled)
                            {
                                var value = processingType.Properties.GetByName("--- Value").Value;
                                if (!string.IsNullOrEmpty(value.ToString()))
                                {
                                    return Convert.ToInt64(value);
                                }
                            }
                        }
                    }
                }
                return 0;
            }
        }

        internal virtual string InputFileName
        {
            get { return _inputFileName; }
        }

        internal string contactFileName
        {
            get { return ContactFileName; }
        }

        internal string partFileName
        {
            get { return PartFileName; }
        }

        internal string StressInitializationFileName
        {
            get { return SifFilename; }
        }

        internal virtual long NumberOfProcessors
        {
            get
            {
                // The fallback of 1 applies only when the memory group is missing; otherwise NCPUS
                // is converted directly, with no null or format check.
                var memoryGroup = Solver.Properties.GetByName("Memory Management") as ISimPropertyGroup;
                if (memoryGroup != null)
                {
                    var value = memoryGroup.Properties.GetByName("NCPUS").Value;
                    return Convert.ToInt64(value);
                }
                return 1;
            }
        }

        internal virtual string SolverPrecision
        {
            get
            {
                var solverControls = Solver.Properties.GetByName("Solver Controls") as ISimPropertyGroup;
                if (solverControls != null)
                {
                    var precisionProperty = solverControls.Properties.GetByName("Solver Precision") as ISimProperty;
                    if (precisionProperty != null)
                    {
                        var precision = precisionProperty.ValueString;
                        // A program-controlled precision becomes double when implicit dynamic
                        // relaxation is present or when the model is prestressed by Melmedex.
                        if (precision == LSDynaSolverExtension.ID_ProgramControlled)
                        {
                            if (_containsImplicitDynamicRelaxation)
                            {
                                return LSDynaSolverExtension.ID_SolverPrecision_Double;
                            }
                            if (_isprestressbyMelmedex)
                            {
                                return LSDynaSolverExtension.ID_SolverPrecision_Double;
                            }
                        }
                        // User-chosen precisions pass through unchanged, and so does a
                        // program-controlled value when neither flag is set.
                        return precision;
                    }
                }
                // This default is used only when the solver-controls group or its precision
                // property is missing.
                return _defaultsolverPrecision;
            }
        }

        internal virtual string DistributedSolution
        {
            get
            {
                var memoryGroup = Solver.Properties.GetByName("Memory Management") as ISimPropertyGroup;
                if (memoryGroup != null)
                {
                    // The display value of "Processing Type" is returned as is, for example "MPP",
                    // and the program-controlled ID is used only when the memory group is missing.
                    return memoryGroup.Properties.GetByName("Processing Type").ValueString;
                }
                return LSDynaSolverExtension.ID_ProgramControlled;
            }
        }

        internal virtual string MpiLibrary
        {
            get
            {
                var memoryGroup = Solver.Properties.GetByName("Memory Management") as ISimPropertyGroup;
                if (memoryGroup != null)
                {
                    var processingType = memoryGroup.Properties.GetByName("Processing Type") as ISimPropertyGroup;
                    if (processingType != null)
                    {
                        return processingType.Properties.GetByName("MPI Library").ValueString;
                    }
                }
                // "PCMPI" is returned only when the memory group or the processing-type group is
                // missing; the MPI choice is not checked against the processing type.
                return "PCMPI";
            }
        }

        internal virtual string MessageFileName
        {
            get { return _messageFileName; }
            set { _messageFileName = value; }
        }

        internal virtual string MppMessageFileName
        {
            get { return _mppMessageFileName; }
            set { _mppMessageFileName = value; }
        }

        internal long SolverOutputFormat
        {
            get
            {
                // The two possible results are 2 and 0, and no other value is ever produced.
                var outputControls = Solver.Properties.GetByName("Output Controls") as ISimPropertyGroup;
                if (outputControls != null)
                {
                    var formatProperty = outputControls.Properties.GetByName("Output Format") as ISimProperty;
                    if (formatProperty != null)
                    {
                        var format = formatProperty.ValueString;
                        if (format == LSDynaSolverExtension.ID_MELMEDEX_LSDYNA_Format)
                        {
                            // Returns 2 only when the Melmedex LS-DYNA output format is selected;
                            // every other format, and a missing property, yields 0.
                            return 2;
                        }
                    }
                }
                return 0;
            }
        }

        internal virtual long BinaryFileSizeFactor
        {
            get
            {
                var outputControls = Solver.Properties.GetByName("Output Controls") as ISimPropertyGroup;
                if (outputControls != null)
                {
                    var factorProperty = outputControls.Properties.GetByName("Binary File Size Scale Factor") as ISimProperty;
                    if (factorProperty != null)
                    {
                        var factor = factorProperty.ValueString;
                        // The text is parsed as an int and widened, so "100" gives 100; the
                        // default of 70 applies only when the group or property is missing.
                        return Convert.ToInt32(factor);
                    }
                }
                return 70;
            }
        }

        internal bool HasPyramids
        {
            get { return _hasPyramid; }
            set { _hasPyramid = value; }
        }

        internal bool IsPrestressedByMelmedex { get { return _isprestressbyMelmedex; } }

        internal bool Is2DAnalysis
        {
            get
            {
                // This guard lets the property be read before Access is assigned and reports false
                // in that case.
                if (Access == null)
                {
                    return false;
                }
                return Access.Is2DAnalysis;
            }
        }
        /// <summary>
        /// Get selections and map it to boundary index
        /// </summary>
        internal Dictionary<int, ISelectionInfo> BoundaryConditionsScopings
        {
            // This returns the backing dictionary itself, so changes a caller makes to it are
            // visible to the model.
            get { return _boundaryConditionsscopings; }
        }

        public bool Generated { get; set; }
    }//End of WBLSDynaModel.
} //End of LSDynaSolverExtension.
