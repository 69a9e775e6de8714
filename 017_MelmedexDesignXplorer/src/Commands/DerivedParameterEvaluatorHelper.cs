using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Expressions;
using Melmedex.Core.Locale;
using Melmedex.Core.Units;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.EvaluationManager;
using System.Threading.Tasks;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.Utils;
using System.Globalization;
using System.Diagnostics;
using Melmedex.Utilities;
using Melviren.ParameterManager.Unmanaged;


namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// The helper class for the evaluation of the derived parameters.
    /// </summary>
    /// <remarks>The object of the class is instanciated by Addin.
    /// - when a design is saved, the method SetOutputs is called with an empty IEvaluationObject,
    /// that is no need to evaluate the ouputs, because the designExplorer can get its dx component result values from the 
    /// output parameters.
    ///- when a design is updated, the method SetOutputs is called with a non-empty IEvaluationObject (which contains 
    /// a matrix that holds the input parameter values), that is an evaluation is needed, here to evaluate the derived parameters.
    /// After evaluation, the method Evaluate gets the derived parameter values from the evaluated expressions.
    ///</remarks>
    public class DerivedParameterEvaluatorHelper : IDerivedParameterEvaluatorHelper
    {
        //Used to track the data source of the helper.
        private enum enumDataSource
        {
            eDataSourceNone = 0, /* none specified */
            eDataSourceInputMatrix = 1, /* input matrix object*/
            eDataSourceSamples = 2, /* a sample matrix*/
            eDataSourceParameterSet = 3, /* a parameter set object has been set*/
            eDataSourceDesignSetList = 4, /* Evaluating a IDesignSetList*/
            eDataSourceDesignSet = 5 /* Evaluating a IDesignSet*/
        };

        /// <summary>
        /// One expression manager is kept per processor so that a batch of rows can have its
        /// variables modified in parallel. Each row in a batch owns the manager at index iRow -
        /// lowerRow.
        /// </summary>
        private readonly int _iNumExpMgr = Environment.ProcessorCount;
        private readonly List<ExpressionManager> _exprMgrs = null;
        private IParameterSetItf _parameterSet = null;
        private int _lFlags;
        private int _lAddlFlags;
        private List<LightParameter<IParameterItf>> _enabledInputParameters;
        private List<LightParameter<IParameterItf>> _outputParameters;
        private List<LightParameter<IParameterItf>> _derivedParameters;
        private List<LightParameter<IParameterItf>> _inputDerivedParameters;

        /// <summary>
        /// Contructor
        /// </summary>
        public DerivedParameterEvaluatorHelper()
        {
            Samples = null;
            Evaluator = null;
            _exprMgrs = new List<ExpressionManager>(_iNumExpMgr);
            for (int i = 0; i < _iNumExpMgr; ++i)
                _exprMgrs.Add(new ExpressionManager());
        }


        /// <summary>
        ///  Clears the members
        /// </summary>
        public void Clear()
        {
            for (int i = 0; i < _iNumExpMgr; ++i)
                _exprMgrs[i].RemoveAllVariables();
            // The expression managers are kept and only emptied of variables, so the same helper
            // can be configured again through ParameterSet.
            _parameterSet = null;
            Evaluator = null;
            Samples = null;
            _enabledInputParameters = null;
            _outputParameters = null;
            _derivedParameters = null;
            _inputDerivedParameters = null;
            _lFlags = 0;
            _lAddlFlags = 0;
        }

        /// <summary>
        /// Evaluate the derived parameters for each row (design) in the input matrix.    
        /// </summary>
        /// <param name="lFlags">Flags for evaluation.
        /// E_ONLY_EVAL_DERIVED
        /// </param> 
        /// <param name="lAddlFlags">Additional flags passed on to the evaluator.</param>
        /// <param name="vtEvalData">The Id of parameter being evaluated.
        /// or name of the derived parameter for which results are needed</param>
        /// <param name="pDataIn">Pointer to the input data needed for evaluation.
        /// e.g. (a matrix of input parameter values or a database object)</param>
        /// <returns>Pointer to the evaluation object that can be used for 
        /// expression evaluation.(a matrix of output parameter values.
        /// or if design set IDs are passed to the evaluator then a design set list)</returns>
        public IEvaluationObject Evaluate(int lFlags, int lAddlFlags, object vtEvalData, IEvaluationObject pDataIn)
        {
            _lFlags = lFlags;
            _lAddlFlags = lAddlFlags;
            int iNoOfEnabledInputOutputParams, iNoOfDerivedParams;
            GetParamCount(out iNoOfEnabledInputOutputParams, out iNoOfDerivedParams);
            List<IDesignSet> designSetListToProcess = null;

            IDXMatrix2D matrix2DIn;
            bool hasVariables;
            enumDataSource eSource = EvaluateValidations(pDataIn, out matrix2DIn, out hasVariables);
            if (eSource == enumDataSource.eDataSourceNone)
                throw new ApplicationException(Message.Format("Can't determine the type of the data source."));

            int iNoOfRows = 0, iColCount = 0;
            if (eSource == enumDataSource.eDataSourceInputMatrix)
            {
                // UBound[1] is taken as the column count and UBound[2] as the row count, with rows
                // and columns numbered from 1 below.
                iColCount = matrix2DIn.UBound[1];
                iNoOfRows = matrix2DIn.UBound[2];
            }
            else if (eSource == enumDataSource.eDataSourceSamples)
            {
                iNoOfRows = Samples.UBound[2];
                iColCount = iNoOfEnabledInputOutputParams;
            }
            else if (eSource == enumDataSource.eDataSourceParameterSet)
            {
                // A parameter set is evaluated as a single design row.
                iNoOfRows = 1;
                iColCount = iNoOfEnabledInputOutputParams;
            }
            else if (eSource == enumDataSource.eDataSourceDesignSetList)
            {
                //Iterate over the list to identify the evaluation needed design Sets
                designSetListToProcess = new List<IDesignSet>();
                foreach (IDesignSet designSet in pDataIn.DesignSetList)
                {
                    if (designSet.DirectOutputsSolved && !designSet.DerivedOutputsSolved)
                    {
                        designSetListToProcess.Add(designSet);
                        iNoOfRows++;
                    }
                }
                //The number of Columns will depend upon whether variable have been found or not
                iColCount = iNoOfEnabledInputOutputParams;
            }
            else if (eSource == enumDataSource.eDataSourceDesignSet)
            {
                //Check whether the design set needs an evaluation
                designSetListToProcess = new List<IDesignSet>();
                IDesignSet designSet = pDataIn.DesignSet;
                if (designSet.DirectOutputsSolved && !designSet.DerivedOutputsSolved)
                {
                    designSetListToProcess.Add(designSet);
                    iNoOfRows++;
                }
                //The number of Columns will depend upon whether variable have been found or not
                iColCount = iNoOfEnabledInputOutputParams;
            }

            string outputID = string.Empty;
            IDXMatrix2D matrix2DResults = null;
            if (eSource != enumDataSource.eDataSourceDesignSetList && eSource != enumDataSource.eDataSourceDesignSet)
            {
                // Only a string in vtEvalData selects a single output column. Any other value, or
                // a null or empty string, means all derived parameters are returned.
                outputID = vtEvalData as string;
                matrix2DResults = new DXMatrix2D();
                if (String.IsNullOrEmpty(outputID))
                    matrix2DResults.Create(iNoOfRows, iNoOfDerivedParams);
                else
                {
                    lock (Addin.Locker)
                    {
                        // The id passed in is looked up in the parameter set and replaced by its
                        // immutable id, which is the name used for the expression manager
                        // variables.
                        IParameterItf param = _parameterSet[outputID];
                        outputID = Addin.GetParamImmutableIdFromIParameterItf(param);
                    }
                    matrix2DResults.Create(iNoOfRows, 1);
                }
            }

            // dblArray holds the raw input values of the current row. It is sized only for an
            // input matrix, because only that source calls the evaluator with these values. It is
            // shared between rows, which is possible because rows are built one after another
            // under the lock.
            double[] dblArray = new double[eSource == enumDataSource.eDataSourceInputMatrix ? iColCount : 0];
            // Rows are processed in batches of at most _iNumExpMgr, one expression manager per row
            // of the batch. With 8 managers and 20 rows, lowerRow takes 1, 9 and 17, and the last
            // batch covers rows 17 to 20. The Math.Min cap makes lowerRow end at iNoOfRows + 1,
            // which ends the loop.
            for (int lowerRow = 1; lowerRow <= iNoOfRows; lowerRow = Math.Min(iNoOfRows + 1, lowerRow + _iNumExpMgr))
            {
                #region build expression managers
                Action<int> parallelActions = null;

                List<Pair<bool, Dictionary<string, string>>> designList = new List<Pair<bool, Dictionary<string, string>>>();

                if (hasVariables)
                {
                    // Design values are read under Addin.Locker and one row at a time, because
                    // reading parameters and calling the evaluator goes through the shared lock.
                    // Only the ModifyVariables step below runs in parallel.
                    lock (Addin.Locker)
                    {
                        for (int iRow = lowerRow; iRow < Math.Min(iNoOfRows + 1, lowerRow + _iNumExpMgr); ++iRow)
                        {
                            Pair<bool, Dictionary<string, string>> res = BuildNewDesignWithNoLock(matrix2DIn, designSetListToProcess,
                            eSource, iRow, dblArray);

                            designList.Add(res);
                        }
                    }
                    parallelActions = iRow =>
                    {
                        Pair<bool, Dictionary<string, string>> items = designList[iRow - lowerRow];
                        ExpressionManager exprMgr = _exprMgrs[iRow - lowerRow];
                        if (!items.First)
                        {
                            try
                            {
                                exprMgr.ModifyVariables(items.Second);
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine(ex.ToString());
                                designList[iRow - lowerRow] = Pair.Make(true, items.Second);
                            }
                        }
                    };
                    // Each parallel action touches only its own expression manager and only its
                    // own designList entry, so the rows of one batch do not share mutable state. A
                    // failure in ModifyVariables is written to the console and marks that row as
                    // invalid.
                    Parallel.For(lowerRow, Math.Min(iNoOfRows + 1, lowerRow + _iNumExpMgr), parallelActions);
                }
                #endregion

                //Evaluate the parameter value using an expression manager
                for (int iRow = lowerRow; iRow < Math.Min(iNoOfRows + 1, lowerRow + _iNumExpMgr); ++iRow)
                {
                    ExpressionManager exprMgr = _exprMgrs[iRow - lowerRow];
                    // When there are no variables, designList stays empty, so every row counts as
                    // valid. The managers are then read with the values set by the ParameterSet
                    // setter.
                    bool isInvalidDesign = designList.Any() ? designList[iRow - lowerRow].First : false;
                    //Based on the type of the evaluation setting the values for the shapes
                    #region set value
                    if (eSource == enumDataSource.eDataSourceDesignSetList || eSource == enumDataSource.eDataSourceDesignSet)
                    {
                        if (!isInvalidDesign)
                        {
                            // Design set rows are numbered from 1, so row iRow maps to list index
                            // iRow - 1. Only sets with solved direct outputs and unsolved derived
                            // outputs were put in this list.
                            IDesignSet designSet = designSetListToProcess[iRow - 1];
                            bool isAllEvaluated = true;

                            var paramList = _derivedParameters;
                            // A flag value of -1 limits evaluation to derived parameters that are
                            // marked as not depending on outputs. The result columns then follow
                            // _inputDerivedParameters, but the matrix was still created with
                            // _derivedParameters.Count columns.
                            if (_lFlags == -1) paramList = _inputDerivedParameters;
                            foreach (var lParam in paramList)
                            {
                                object oValue = exprMgr.GetCurrentVariableValue(exprMgr.GlobalScope, lParam.Id);
                                if (oValue is Exception)
                                {
                                    Trace.TraceWarning("Evaluation of {0} thrown an exception. Setting value to double.MaxValue.", lParam.Id);

                                    isAllEvaluated = false;

                                    // double.MaxValue is the failure marker for a value. It is
                                    // also what BuildNewDesignWithNoLock checks for when it
                                    // decides that an output makes the design invalid.
                                    designSet.SetParameterValue(lParam.Parameter.ID, double.MaxValue);
                                }
                                else
                                {
                                    Quantity qnty;
                                    // The value is turned into text with the invariant culture
                                    // before it is parsed as a Quantity, so a decimal separator
                                    // from the locale cannot break the parse.
                                    if (Quantity.TryParse(Convert.ToString(oValue, CultureInfo.InvariantCulture), out qnty))
                                    {
                                        if (qnty.IsValid())
                                        {
                                            // The value is converted into the parameter's own unit
                                            // before it is stored.
                                            designSet.SetParameterValue(lParam.Parameter.ID, lParam.GetConvertedValue(qnty));
                                        }
                                        else
                                        {
                                            Trace.TraceWarning("Evaluation of {0} returns an unrepresentable quantity : {1}. Setting value to double.MaxValue.", lParam.Id, qnty.ToString());

                                            isAllEvaluated = false;

                                            designSet.SetParameterValue(lParam.Parameter.ID, double.MaxValue);
                                        }
                                    }
                                    else
                                    {
                                        Trace.TraceWarning("Evaluation of {0} returns an unrepresentable quantity : {1}. Setting value to double.MaxValue.", lParam.Id, oValue.ToString());

                                        isAllEvaluated = false;

                                        designSet.SetParameterValue(lParam.Parameter.ID, double.MaxValue);
                                    }
                                }
                            }
                            // DerivedOutputsSolved is set only when every derived value was
                            // evaluated. On a failure only DerivedOutputsFailed is set, so the
                            // design set still meets the selection test and will be picked up by a
                            // later evaluation.
                            if (isAllEvaluated)
                            {
                                designSet.DerivedOutputsSolved = true;
                                designSet.DerivedOutputsFailed = false;
                            }
                            else
                                designSet.DerivedOutputsFailed = true;
                        }
                    }

                    else
                    {
                        // An invalid row still fills every result column with double.MaxValue, so
                        // the returned matrix has no unset cells.
                        if (isInvalidDesign)
                        {
                            //Since it returned a error which means that
                            // there has been some error in the evaluation/
                            //job of the IP/not generated any results
                            //So we need to set up the Values for this matrix anyway
                            if (String.IsNullOrEmpty(outputID))
                            {
                                int iCol = 1;
                                int iSize = _lFlags == -1 ? _inputDerivedParameters.Count : _derivedParameters.Count;

                                while (iSize-- > 0)
                                    matrix2DResults.put_Value(iRow, iCol++, Double.MaxValue);
                            }
                            else
                                matrix2DResults.put_Value(iRow, 1, Double.MaxValue);
                        }
                        else
                        {
                            //Evaluate and set the values in the matrix
                            if (String.IsNullOrEmpty(outputID))
                            {
                                int iCol = 1;

                                var paramList = _derivedParameters;
                                if (_lFlags == -1) paramList = _inputDerivedParameters;
                                foreach (var lParam in paramList)
                                {
                                    object oValue = exprMgr.GetCurrentVariableValue(exprMgr.GlobalScope, lParam.Id);
                                    if (oValue is Exception)
                                    {
                                        Trace.TraceWarning("Evaluation of {0} thrown an exception. Setting value to double.MaxValue.", lParam.Id);

                                        matrix2DResults.put_Value(iRow, iCol, Double.MaxValue);
                                    }
                                    else
                                    {
                                        Quantity qnty;
                                        if (Quantity.TryParse(Convert.ToString(oValue, CultureInfo.InvariantCulture), out qnty))
                                        {
                                            if (qnty.IsValid())
                                            {
                                                matrix2DResults.put_Value(iRow, iCol, lParam.GetConvertedValue(qnty));
                                            }
                                            else
                                            {
                                                Trace.TraceWarning("Evaluation of {0} returns an unrepresentable quantity : {1}. Setting value to double.MaxValue.", lParam.Id, qnty.ToString());

                                                matrix2DResults.put_Value(iRow, iCol, Double.MaxValue);
                                            }
                                        }
                                        else
                                        {
                                            Trace.TraceWarning("Evaluation of {0} returns an unrepresentable quantity : {1}. Setting value to double.MaxValue.", lParam.Id, oValue.ToString());

                                            matrix2DResults.put_Value(iRow, iCol, Double.MaxValue);
                                        }
                                    }
                                    ++iCol;
                                }
                            }
                            else
                            {
                                object oValue = exprMgr.GetCurrentVariableValue(exprMgr.GlobalScope, outputID);
                                if (oValue is Exception)
                                {
                                    Trace.TraceWarning("Evaluation of {0} thrown an exception. Setting value to double.MaxValue.", outputID);
                                    matrix2DResults.put_Value(iRow, 1, Double.MaxValue);
                                }
                                else
                                {
                                    // lParam can only be found in _derivedParameters, and outputID
                                    // was changed earlier into the immutable id. If no derived
                                    // parameter has that id, lParam is null.
                                    LightParameter<IParameterItf> lParam = _derivedParameters.FirstOrDefault(param => param.Id == outputID);
                                    Quantity qnty;
                                    if (Quantity.TryParse(Convert.ToString(oValue, CultureInfo.InvariantCulture), out qnty))
                                    {
                                        if (qnty.IsValid())
                                        {
                                            matrix2DResults.put_Value(iRow, 1, lParam.GetConvertedValue(qnty));
                                        }
                                        else
                                        {
                                            Trace.TraceWarning("Evaluation of {0} returns an unrepresentable quantity : {1}. Setting value to double.MaxValue.", outputID, qnty.ToString());
                                            matrix2DResults.put_Value(iRow, 1, Double.MaxValue);
                                        }
                                    }
                                    else
                                    {
                                        Trace.TraceWarning("Evaluation of {0} returns an unrepresentable quantity : {1}. Setting value to double.MaxValue.", outputID, oValue.ToString());
                                        matrix2DResults.put_Value(iRow, 1, Double.MaxValue);
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                }
            }
            //Publish all the derived parameters values
            IEvaluationObject evalOut = new EvaluationObject();
            if (eSource == enumDataSource.eDataSourceDesignSetList)
            {
                evalOut.DesignSetList = pDataIn.DesignSetList;
                evalOut.ReturnType = enumEvaluatorReturnType.eReturnTypeDesignSetList;
            }
            else if (eSource == enumDataSource.eDataSourceDesignSet)
            {
                evalOut.DesignSet = pDataIn.DesignSet;
                evalOut.ReturnType = enumEvaluatorReturnType.eReturnDesignSet;
            }
            else
            {
                evalOut.MatrixObject = matrix2DResults;
                evalOut.ReturnType = enumEvaluatorReturnType.eReturnTypeDesignSet;
            }
            return evalOut;
        }

        private Pair<bool, Dictionary<string, string>> BuildNewDesignWithNoLock(IDXMatrix2D matrix2DIn, List<IDesignSet> designSetListToProcess,
            enumDataSource eDataSource, int lRow, double[] dblArray)
        {
            bool invalidDesign = false;
            // The dictionary capacity counts output parameters only when _lFlags is not -1. In
            // that mode outputs are never read.
            int lNoOfEnabledParameters = _enabledInputParameters.Count();
            if (_lFlags != -1)
                lNoOfEnabledParameters += _outputParameters.Count();

            Dictionary<string, string> newVariables = new Dictionary<string, string>(lNoOfEnabledParameters);

            int col = 1;
            foreach (var enabledInputParam in _enabledInputParameters)
            {
                double dblVal;
                if (eDataSource == enumDataSource.eDataSourceSamples)
                {
                    // Samples columns are ordered with the enabled inputs first and the outputs
                    // after them. col keeps running across both loops for that reason.
                    dblVal = Samples.get_Value(lRow, col);
                    // For a discrete parameter the cell holds a level index, which is mapped to
                    // the level value.
                    if (enabledInputParam.Parameter.Nature == ParameterNature.Discrete)
                        dblVal = Convert.ToDouble(enabledInputParam.Parameter.GetDiscreteItf().get_LevelByIndex((int)dblVal, false), CultureInfo.InvariantCulture);
                }
                else if (eDataSource == enumDataSource.eDataSourceInputMatrix)
                {
                    //Input parameter Id is the second column and output parameter Id is the third column
                    dblArray[col - 1] = dblVal = matrix2DIn.get_Value(lRow, col);
                    if (enabledInputParam.Parameter.Nature == ParameterNature.Discrete)
                        dblVal = Convert.ToDouble(enabledInputParam.Parameter.GetDiscreteItf().get_LevelByIndex((int)dblVal, false), CultureInfo.InvariantCulture);
                }
                else if (eDataSource == enumDataSource.eDataSourceParameterSet)
                {
                    //Since we have just one param
                    dblVal = (double)enabledInputParam.Parameter.GetParameterValue();
                }
                else
                {
                    // This branch covers both design set sources. Row lRow maps to list index lRow
                    // - 1.
                    var designSet = (designSetListToProcess[lRow - 1]);
                    object obj = designSet.GetParameterValue(enabledInputParam.Parameter.ID);
                    if (enabledInputParam.Parameter.Nature == ParameterNature.Discrete)
                        dblVal = Convert.ToDouble(obj, CultureInfo.InvariantCulture);
                    else
                        dblVal = (double)obj;
                }

                //add unit information for the variable 
                Quantity quantity = new Quantity(dblVal, enabledInputParam.Unit);
                // The value is stored as a quantity string with its unit, so expressions are
                // evaluated with units kept.
                newVariables[enabledInputParam.Id] = Convert.ToString(quantity, CultureInfo.InvariantCulture);
                ++col;
            }

            if (_lFlags != -1 && !(eDataSource == enumDataSource.eDataSourceInputMatrix && Evaluator == null))
            {
                IDXMatrix2D matrixResults = null;
                int iIndex = 1;
                if (eDataSource == enumDataSource.eDataSourceInputMatrix)
                {
                    // All outputs are requested with one evaluator call. If that call returns
                    // null, each output is evaluated one at a time.
                    matrixResults = EvaluateAllOutputs(dblArray);
                }
                foreach (var enabledOuputParam in _outputParameters)
                {
                    double dblVal;
                    if (eDataSource == enumDataSource.eDataSourceSamples)
                    {
                        dblVal = Samples.get_Value(lRow, col);
                        col++;
                    }
                    else if (eDataSource == enumDataSource.eDataSourceInputMatrix)
                    {
                        if (matrixResults == null)
                        {
                            dblVal = EvaluateOutputParameter(enabledOuputParam.Parameter.ID, dblArray);
                        }
                        else
                            dblVal = matrixResults.get_Value(1, iIndex++);
                    }
                    else if (eDataSource == enumDataSource.eDataSourceParameterSet)
                    {
                        //Since we have just one params
                        dblVal = (double)enabledOuputParam.Parameter.GetParameterValue();
                    }
                    else
                    {
                        var designSet = (designSetListToProcess[lRow - 1]);

                        // A failed or unsolved design ends the output loop at once. The row is
                        // then marked invalid and its variables are never applied.
                        if (designSet.Failed || !designSet.DirectOutputsSolved)
                        {
                            invalidDesign = true;
                            break;

                        }
                        dblVal = (double)(designSet.GetParameterValue(enabledOuputParam.Parameter.ID));
                    }
                    // double.MaxValue coming from any source marks a failed output, so the whole
                    // design is treated as invalid.
                    if (dblVal == double.MaxValue)
                    {
                        invalidDesign = true;
                        break;
                    }

                    //add unit information for the variable :
                    Quantity quantity = new Quantity(dblVal, enabledOuputParam.Unit);
                    newVariables[enabledOuputParam.Id] = Convert.ToString(quantity, CultureInfo.InvariantCulture);
                }
            }

            return Pair.Make(invalidDesign, newVariables);
        }
        /// <summary>
        /// Sets the evaluator with which the derived parameter can be evaluated.
        /// </summary>
        /// <value> The evaluator object which has ben passed by the data ModeItem</value>
        /// <remarks>This object can be an evaluator item which exposes  
        /// IDXWorkspace and IDXDesignSet interface.
        ///The object is exposed in RemoteSolve.
        /// The object is also exposed in Design.</remarks>
        public IDXEvaluator Evaluator { get; set; }

        /// <summary>
        /// Sets the parameterSetItf 
        /// </summary>
        /// <value>Parameter set</value>
        public IParameterSetItf ParameterSet
        {
            set
            {
                _parameterSet = value;
                if (_parameterSet == null)
                    return;

                lock (Addin.Locker)
                {
                    _enabledInputParameters = new List<LightParameter<IParameterItf>>();
                    _outputParameters = new List<LightParameter<IParameterItf>>();
                    _derivedParameters = new List<LightParameter<IParameterItf>>();
                    _inputDerivedParameters = new List<LightParameter<IParameterItf>>();
                    var mapIdExpr = new Dictionary<string, string>(_parameterSet.Count);

                    var helper = new DXParameterSetHelper();
                    helper.ParameterSet = _parameterSet;
                    // The hex value is passed unchanged as a filter to the helper's First call.
                    IParameterItf param = helper.First(0x00041000);
                    while (param != null)
                    {
                        string id = Addin.GetParamImmutableIdFromIParameterItf(param);
                        //get Unit information for the Parameter : 
                        string units = param.GetStringAttributeByName("WB2Units");
                        string quantity = param.GetStringAttributeByName("WB2Quantity");
                        LightParameter<IParameterItf> lParam = new LightParameter<IParameterItf>(param, id, units, quantity);
                        // Derived parameters go into the variable map as their expression text.
                        // Every other parameter goes in as a quantity string of its current value,
                        // or of its initial value when it is a disabled input.
                        if (param.IsDerived())
                        {
                            mapIdExpr.Add(id, param.Expression);
                            _derivedParameters.Add(lParam);
                            string bDependsFromOutput = param.GetStringAttributeByName("DerivedDependsFromOutput", string.Empty);
                            // A parameter is counted as input-only derived only when the attribute
                            // is exactly bool.FalseString. A missing or empty attribute leaves it
                            // out.
                            if (!string.IsNullOrEmpty(bDependsFromOutput) && bDependsFromOutput == bool.FalseString)
                                _inputDerivedParameters.Add(lParam);
                        }
                        else
                        {
                            double dblValue;
                            if (param.IsInput())
                            {
                                if (param.IsEnabled())
                                {
                                    dblValue = Convert.ToDouble(param.GetParameterValue());
                                    _enabledInputParameters.Add(lParam);
                                }
                                else
                                    dblValue = Convert.ToDouble(param.GetParameterInitialValue());
                            }
                            else
                            {
                                dblValue = (double)param.GetParameterValue();
                                _outputParameters.Add(lParam);
                            }

                            Quantity quantityValue = new Quantity(dblValue, units);
                            mapIdExpr[id] = Convert.ToString(quantityValue, CultureInfo.InvariantCulture);
                        }
                        param = helper.Next();
                    }
                    //Now add all the expressions to the variables
                    for (int i = 0; i < _iNumExpMgr; ++i)
                        foreach (var kvp in mapIdExpr)
                            _exprMgrs[i].AddVariable(_exprMgrs[i].GlobalScope, kvp.Key, kvp.Value);
                }
            }
        }

        /// <summary>
        /// Sets the samples matrix in cases the user choses to use the design point output
        /// rather than a parameter set
        /// </summary>
        /// <value>Samples matrix</value>
        /// <remarks> This matrix object should have two dependencies one final and one current.
        /// Dependency has the parameter set as the object</remarks>
        public IDXMatrix2D Samples { get; set; }

        /// <summary>
        /// Determines the type of data source specified for the evaluation of the derived parameters
        /// </summary>
        ///  <param name="pDataIn">Can be the IEvaluationObject</param>
        /// <param name="matrix2DIn"> matrix2DIn can be an input matrix or a design point object</param>
        /// <param name="hasVariables"> Whether any of the derived outputs have variables
        /// in them or not</param>
        /// <returns></returns>
        private enumDataSource EvaluateValidations(IEvaluationObject pDataIn, out IDXMatrix2D matrix2DIn, out bool hasVariables)
        {
            var eiDataSource = enumDataSource.eDataSourceNone;
            hasVariables = DerivedHasVariables();
            matrix2DIn = null;
            if (hasVariables)
            {
                // Without an evaluator, the design set sources are tried first. The code falls
                // back to the parameter set, the samples or an input matrix only when no design
                // set is given.
                if (Evaluator == null)
                {
                    try
                    {
                        if (pDataIn != null)
                        {
                            if (pDataIn.DesignSetList != null)
                            {
                                eiDataSource = enumDataSource.eDataSourceDesignSetList;
                            }
                            else if (pDataIn.DesignSet != null)
                            {
                                eiDataSource = enumDataSource.eDataSourceDesignSet;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    if (eiDataSource == enumDataSource.eDataSourceNone)
                    {
                        //Not evaluated yet
                        if (Samples == null)
                        {
                            bool bHasOutputParameters = DerivedHasOuputParameters();
                            // When a non-derived output has dependent variables, the parameter set
                            // is used even if an input matrix was passed in.
                            if (bHasOutputParameters)
                            {
                                eiDataSource = enumDataSource.eDataSourceParameterSet;
                            }
                            else if (pDataIn == null)
                            {
                                eiDataSource = enumDataSource.eDataSourceParameterSet;
                            }
                            else
                            {
                                try
                                {
                                    matrix2DIn = pDataIn.MatrixObject;
                                }
                                catch (InvalidCastException)
                                {
                                    matrix2DIn = new DXMatrix2D();
                                    pDataIn.GetMatrixObject(matrix2DIn);
                                }
                                catch (Exception)
                                {
                                    //Null the input matrix
                                    matrix2DIn = null;
                                }
                                if (matrix2DIn == null)
                                {
                                    throw new ApplicationException(Message.Format("Failed to get matrix object from the Input."));
                                }

                                eiDataSource = enumDataSource.eDataSourceInputMatrix;
                            }
                        }
                        else
                        {
                            //Samples have already been set through the property
                            // set EvalPropertyData
                            //Valid if the number of columns is greater than or equal to the size of the
                            //input parameters list.
                            bool bValid = IsValidSamples();
                            if (!bValid)
                            {
                                throw new ApplicationException(Message.Format("Invalid samples set. Number of columns in the samples matrix should be greater than or equal to the sum of enabled input and output paramters count."));
                            }
                            if (pDataIn == null)
                            {
                                eiDataSource = enumDataSource.eDataSourceSamples;
                            }
                            else
                            {
                                try
                                {
                                    matrix2DIn = pDataIn.MatrixObject;
                                }
                                catch (InvalidCastException)
                                {
                                    matrix2DIn = new DXMatrix2D();
                                    pDataIn.GetMatrixObject(matrix2DIn);
                                }
                                catch (Exception)
                                {
                                    //Null the input matrix
                                    matrix2DIn = null;
                                }
                                if (matrix2DIn == null)
                                {
                                    eiDataSource = enumDataSource.eDataSourceSamples;
                                }
                                else
                                {
                                    // Samples and an input matrix cannot both be given, because it
                                    // would be unclear which one supplies the rows.
                                    throw new ApplicationException(Message.Format("Both sample matrix and input matrix should not be specified at the same time."));
                                }
                            }
                        }
                    }
                }
                else
                {
                    //If the samples matrix is not already
                    // set, then it is required to use an input matrix.
                    // VT = samples matrix
                    if (Samples == null)
                    {
                        if (pDataIn == null)
                        {
                            throw new ApplicationException(Message.Format("Either samples matrix or input matrix must be specified."));
                        }

                        try
                        {
                            matrix2DIn = pDataIn.MatrixObject;
                        }
                        catch (InvalidCastException)
                        {
                            matrix2DIn = new DXMatrix2D();
                            pDataIn.GetMatrixObject(matrix2DIn);
                        }
                        catch (Exception)
                        {
                            //Null the input matrix
                            matrix2DIn = null;
                        }
                        if (matrix2DIn == null)
                        {
                            throw new ApplicationException(Message.Format("Failed to get matrix object from the Input."));
                        }
                        eiDataSource = enumDataSource.eDataSourceInputMatrix;
                    }
                    else
                    {
                        //Samples have already been set through the property EvalPropertyData
                        if (pDataIn == null)
                        {
                            eiDataSource = enumDataSource.eDataSourceSamples;
                        }
                        else
                        {
                            try
                            {
                                matrix2DIn = pDataIn.MatrixObject;
                            }
                            catch (InvalidCastException)
                            {
                                matrix2DIn = new DXMatrix2D();
                                pDataIn.GetMatrixObject(matrix2DIn);
                            }
                            catch (Exception)
                            {
                                //Null the input matrix
                                matrix2DIn = null;
                            }
                            if (matrix2DIn == null)
                            {
                                eiDataSource = enumDataSource.eDataSourceSamples;
                            }
                            else
                            {
                                throw new ApplicationException(Message.Format("Both sample matrix and input matrix should not be specified at the same time."));
                            }
                        }
                    }
                }
            }
            else
            {
                //If there are no variables in the derived parameter/s
                //And if the evaluation is for Parameter Set then it should come with 
                //No an input matrix but the paramameter set should be specified
                // VT = input matrix Or = Nothing
                if (pDataIn == null)
                {
                    //Input param set if it hasn't already been specified
                    if (Samples == null)
                    {
                        eiDataSource = enumDataSource.eDataSourceParameterSet;
                    }
                    else
                    {
                        eiDataSource = enumDataSource.eDataSourceSamples;
                    }
                }
                else
                {
                    try
                    {
                        if (pDataIn.DesignSetList != null)
                        {
                            eiDataSource = enumDataSource.eDataSourceDesignSetList;
                        }
                        else if (pDataIn.DesignSet != null)
                        {
                            eiDataSource = enumDataSource.eDataSourceDesignSet;
                        }
                    }
                    catch (Exception)
                    {
                    }
                    if (eiDataSource == enumDataSource.eDataSourceNone)
                    {
                        try
                        {
                            matrix2DIn = pDataIn.MatrixObject;
                        }
                        catch (InvalidCastException)
                        {
                            matrix2DIn = new DXMatrix2D();
                            pDataIn.GetMatrixObject(matrix2DIn);
                        }
                        catch (Exception)
                        {
                            //Null the input matrix
                            matrix2DIn = null;
                        }
                        if (Samples != null)
                        {
                            if (matrix2DIn == null)
                            {
                                eiDataSource = enumDataSource.eDataSourceSamples;
                            }
                            else
                            {
                                throw new ApplicationException(Message.Format("Both sample matrix and input matrix should not be specified at the same time."));
                            }
                        }
                        else
                        {
                            if (matrix2DIn == null)
                            {
                                throw new ApplicationException(Message.Format("Failed to get matrix object from the Input."));
                            }
                            eiDataSource = enumDataSource.eDataSourceInputMatrix;
                        }
                    }
                }
            }

            return eiDataSource;
        }

        /// <summary>
        /// Get the number of parameters to ouput
        /// </summary>
        /// <param name="lEnabledInputOutputCount">Number of input output parameters</param>
        /// <param name="lDerivedParamsCount">Number of derived output parameters</param>
        private void GetParamCount(out int lEnabledInputOutputCount, out int lDerivedParamsCount)
        {
            lEnabledInputOutputCount = _enabledInputParameters.Count + _outputParameters.Count;
            lDerivedParamsCount = _derivedParameters.Count;
        }

        /// <summary>
        /// Determines if some of the non-derived outputs have dependent variables.
        /// </summary>
        /// <returns></returns>
        private bool DerivedHasOuputParameters()
        {
            // The first manager is used for this check, because all managers hold the same
            // variables.
            return _outputParameters.Any(param => _exprMgrs[0].GetDependentVariables(param.Id).Count > 0);
        }

        /// <summary>
        /// Determines if some of the derived outputs have variables in the expression. 
        /// </summary>
        /// <returns></returns>
        private bool DerivedHasVariables()
        {
            return _derivedParameters.Any(param => _exprMgrs[0].GetVariableReferences(param.Id).Count > 0);
        }

        /// <summary>
        /// Determines if the number of columns in the samples is greater than or equal to the number of
        /// enabled input and output variables.
        /// </summary>
        /// <returns></returns>
        private bool IsValidSamples()
        {
            // UBound[1] is taken as the column count. The samples must cover the enabled inputs
            // followed by the outputs.
            return Samples.UBound[1] >= (_enabledInputParameters.Count + _outputParameters.Count);
        }

        private IDXMatrix2D EvaluateAllOutputs(ICollection<double> dblArray)
        {
            IDXMatrix2D dxMatrix = new DXMatrix2D();
            dxMatrix.Create(1, dblArray.Count);

            int iIndex = 1;
            foreach (var dblVal in dblArray)
            {
                dxMatrix.put_Value(1, iIndex, dblVal);
                iIndex++;
            }

            IEvaluationObject viInput = new EvaluationObject();
            viInput.MatrixObject = dxMatrix;
            IEvaluationObject viOut;
            lock (Addin.Locker)
                viOut = Evaluator.Evaluate(1, _lAddlFlags, null, viInput);

            if (viOut != null)
                return viOut.MatrixObject;

            return null;
        }

        private double EvaluateOutputParameter(string sParamId, ICollection<double> dblArray)
        {
            IDXMatrix2D dxMatrix = new DXMatrix2D();
            dxMatrix.Create(1, dblArray.Count);

            int iIndex = 1;
            foreach (var dblVal in dblArray)
            {
                dxMatrix.put_Value(1, iIndex, dblVal);
                iIndex++;
            }

            IEvaluationObject viInput = new EvaluationObject();
            viInput.MatrixObject = dxMatrix;

            IEvaluationObject viOut;
            lock (Addin.Locker)
                viOut = Evaluator.Evaluate(0, _lAddlFlags, sParamId, viInput);

            if (viOut != null)
                return viOut.MatrixObject.get_Value(1, 1);
            // A null reply gives double.MaxValue, so the caller marks the design as invalid.
            return double.MaxValue;
        }
    }
}
