/*
 * Checks design points against the enabled parameter relationships of one model, where each
 * relationship is an inequality between two expressions. Initialize loads the input parameters and
 * relationship expressions as variables into one ExpressionManager per processor. Evaluate handles
 * points in batches of that size: it builds each point's input values under Addin.Locker and
 * pushes them into the managers in parallel. It then reads both expression sides sequentially,
 * writes them back to the point and marks violating points INVALIDINPUT. Clear empties the
 * managers and drops the stored sets, so Initialize has to run again before the next Evaluate.
 */
namespace Melmedex.DesignXplorer.Commands
{
    using Melviren.ComponentSystem;
    using Melviren.ParameterManager.Unmanaged;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.Expressions;
    using Melmedex.Core.Units;
    using Melmedex.DesignXplorer.API.Common;
    using Melmedex.DesignXplorer.DataModel;
    using Melmedex.DesignXplorer.EvaluationManager;
    using Melmedex.DesignXplorer.ParameterManager;
    using Melmedex.DesignXplorer.Utils;
    using Melmedex.Utilities;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Threading.Tasks;

    public class ParameterRelationshipEvaluatorHelper : IParameterRelationshipEvaluatorHelper
    {
        /// <summary>
        /// One manager per parallel slot of a batch. Iteration k of a batch touches only
        /// _exprMgrs[k], so no two tasks share a manager.
        /// </summary>
        private readonly List<ExpressionManager> _exprMgrs;
        private IParameterSetItf _parameterSet;
        private IParameterRelationshipSet _parameterRelationshipSet;
        private string _bsModelID;
        /// <summary>
        /// Holds only non-derived, enabled inputs. Evaluate overwrites just these per point, while
        /// disabled inputs keep the initial value set by Initialize.
        /// </summary>
        private List<LightParameter<IParameterItf>> _enabledInputParameters;
        /// <summary>
        /// Sets both the number of managers and Evaluate's batch size. Field initializers run
        /// before the constructor body, so the value is ready when the list is filled.
        /// </summary>
        private readonly int _iNumExpMgr = Environment.ProcessorCount;

        /// <summary>
        /// Creates Environment.ProcessorCount managers with no variables; they receive variables
        /// only in Initialize.
        /// </summary>
        public ParameterRelationshipEvaluatorHelper()
        {
            _exprMgrs = new List<ExpressionManager>(_iNumExpMgr);
            for (int iMgr = 0; iMgr < _iNumExpMgr; iMgr++)
            {
                _exprMgrs.Add(new ExpressionManager());
            }
        }

        /// <summary>
        /// A point ends as INVALIDINPUT when an enabled input is missing, the variable update
        /// throws, a side cannot be evaluated or parsed, or a relationship is violated; otherwise
        /// it ends as UPTODATE. Each computed side is also written into the point under its
        /// expression ID.
        /// </summary>
        public void Evaluate(IListCpp pPoints)
        {
            int nPoints = pPoints.Count;

            // batch mode to use parallel for the relationship evaluation
            for (int iRow = 0; iRow < nPoints; iRow += _iNumExpMgr)
            {
                List<Pair<bool, Dictionary<string, string>>> designList = new List<Pair<bool, Dictionary<string, string>>>();

                int iLowerRow = iRow;
                // For example, 8 processors and 20 points give batches [0,8), [8,16) and [16,20);
                // the last batch uses managers 0 to 3.
                int iUpperRow = Math.Min(nPoints, iLowerRow + _iNumExpMgr);
                // Point values are read under the shared lock, which BuildNewDesignWithNoLock
                // expects its caller to hold.
                lock (Addin.Locker)
                {
                    for (int iCurrentRow = iLowerRow; iCurrentRow < iUpperRow; iCurrentRow++)
                    {
                        Dictionary<string, string> newDesign = BuildNewDesignWithNoLock(pPoints[iCurrentRow] as IPoint);
                        // The pair's First is true when the design is invalid; in that case
                        // BuildNewDesignWithNoLock has already set the point to INVALIDINPUT.
                        bool bInvalidInput = (newDesign == null);
                        Pair<bool, Dictionary<string, string>> newDesignWithRelationshipStatus = new Pair<bool, Dictionary<string, string>>(bInvalidInput, newDesign);
                        designList.Add(newDesignWithRelationshipStatus);
                    }
                }

                // Only the variable updates run in parallel. Each iteration writes its own
                // manager, and marking a point invalid after an exception takes the lock again.
                Parallel.For(iLowerRow, iUpperRow, delegate(int iDesignRow)
                {
                    Pair<bool, Dictionary<string, string>> newDesignWithRelationshipStatus = designList[iDesignRow - iLowerRow];
                    ExpressionManager exprMgr = _exprMgrs[iDesignRow - iLowerRow];

                    if (!newDesignWithRelationshipStatus.First)
                    {
                        try
                        {
                            exprMgr.ModifyVariables(newDesignWithRelationshipStatus.Second);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.ToString());
                            lock (Addin.Locker)
                            {
                                (pPoints[iDesignRow] as IPoint).State = enumPointState.INVALIDINPUT;
                            }
                        }
                    }
                });

                // This sequential pass reads the managers just updated, so it has to finish before
                // the next batch overwrites them.
                for (int iCurrentRow = iLowerRow; iCurrentRow < iUpperRow; iCurrentRow++)
                {
                    ExpressionManager exprMgr = _exprMgrs[iCurrentRow - iLowerRow];

                    IPoint point = pPoints[iCurrentRow] as IPoint;
                    if (point.State == enumPointState.INVALIDINPUT)
                    {
                        continue;
                    }

                    // A point is valid by default; any failing relationship below demotes it, and
                    // the remaining relationships are still evaluated.
                    point.State = enumPointState.UPTODATE;
                    for (int iCnt = 0; iCnt < _parameterRelationshipSet.Count; ++iCnt)
                    {
                        IParameterRelationship rel = _parameterRelationshipSet.get_Item(iCnt);
                        // Only enabled relationships of the model passed to Initialize are
                        // checked; the same filter chose which expressions became variables.
                        if ((rel.ModelID == _bsModelID) && rel.Enabled)
                        {
                            double[] sideValue = new double[2];
                            for (int i = 0; i < 2; i++)
                            {
                                string expressionID = (i == 0) ? rel.LeftExpressionID : rel.RightExpressionID;
                                // Side 0 is the left expression and side 1 the right. A failed
                                // evaluation comes back as an Exception object rather than being
                                // thrown.
                                object result = exprMgr.GetCurrentVariableValue(exprMgr.GlobalScope, expressionID);
                                if (result is Exception)
                                {
                                    point.State = enumPointState.INVALIDINPUT;
                                }
                                else
                                {
                                    Quantity q;
                                    // The result is turned into an invariant-culture string so it
                                    // can be parsed as a Quantity, that is, a value plus a unit.
                                    bool hr = Quantity.TryParse(Convert.ToString(result, CultureInfo.InvariantCulture), out q);
                                    if (hr && q.IsValid())
                                    {
                                        string quantityName = rel.QuantityName;
                                        double doubleInSI;
                                        // Without a quantity name the parsed value is used as is;
                                        // otherwise it is converted to the user unit of that
                                        // quantity, so both sides are compared in the same unit.
                                        if (string.IsNullOrEmpty(quantityName))
                                        {
                                            doubleInSI = q.Value;
                                        }
                                        else
                                        {
                                            doubleInSI = q.ConvertUnit(UnitsManager.GetUserUnitForQuantity(quantityName), quantityName).Value;
                                        }
                                        point.put_Value(expressionID, doubleInSI);

                                        sideValue[i] = doubleInSI;
                                    }
                                    else
                                    {
                                        point.State = enumPointState.INVALIDINPUT;
                                    }
                                }
                            }

                            // Once the point is invalid the comparison is skipped, so a side left
                            // at 0 after a failure is never compared.
                            if (point.State != enumPointState.FAILED && point.State != enumPointState.INVALIDINPUT)
                            {
                                // Ties pass for both types. For example, left 3 and right 3
                                // satisfy either type, while left 4 and right 3 fail
                                // LeftIsLessThanRightIsLessThan.
                                bool status = (rel.Type == enumParameterRelationshipType.LeftIsLessThanRightIsLessThan) ?
                                             (sideValue[0] <= sideValue[1]) : (sideValue[0] >= sideValue[1]);
                                if (!status)
                                {
                                    point.State = enumPointState.INVALIDINPUT;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Evaluate dereferences _parameterRelationshipSet and _enabledInputParameters, so after
        /// this reset Initialize must run before Evaluate is called again.
        /// </summary>
        public void Clear()
        {
            for (int iMgr = 0; iMgr < _iNumExpMgr; iMgr++)
            {
                _exprMgrs[iMgr].RemoveAllVariables();
            }
            _parameterSet = null;
            _parameterRelationshipSet = null;
            _enabledInputParameters = null;
            _bsModelID = null;
        }

        /// <summary>
        /// Returns without changing anything when a set is null or the model ID is empty, so any
        /// earlier state stays in place. Variables are added to every manager in the same order,
        /// which keeps the managers' variable sets identical.
        /// </summary>
        public void Initialize(string bsModelId, IParameterSetItf pParameterSet, IParameterRelationshipSet pParameterRelationshipSet)
        {
            if ((pParameterSet == null) || (pParameterRelationshipSet == null) || string.IsNullOrEmpty(bsModelId))
            {
                return;
            }

            _parameterSet = pParameterSet;
            _parameterRelationshipSet = pParameterRelationshipSet;
            _bsModelID = bsModelId;

            lock (Addin.Locker)
            {
                // The enabled-input list is rebuilt from scratch on each successful call.
                _enabledInputParameters = new List<LightParameter<IParameterItf>>();
                Dictionary<string, string> variableListForCreation = new Dictionary<string, string>();
                IDXParameterSetHelper helper = new DXParameterSetHelper();
                helper.ParameterSet = _parameterSet;

                const int iParamCategory = 262146;
                for (IParameterItf pParameter = helper.First(iParamCategory); pParameter != null; pParameter = helper.Next())
                {
                    string inputID = Addin.GetParamImmutableIdFromIParameterItf(pParameter);
                    string userUnit = UnmanagedParameterHelper.GetStringAttributeByName(pParameter, "WB2Units", null);
                    string quantityName = UnmanagedParameterHelper.GetStringAttributeByName(pParameter, "WB2Quantity", null);
                    var lightParameter = new LightParameter<IParameterItf>(pParameter, inputID, userUnit, quantityName);
                    // Derived parameters are skipped; every non-derived one becomes a variable in
                    // each manager, whether enabled or not.
                    if (!UnmanagedParameterHelper.IsDerived(pParameter))
                    {
                        double parameterValue;
                        // Enabled inputs start from their current value and are replaced per point
                        // in Evaluate; disabled inputs take their initial value and keep it.
                        if (UnmanagedParameterHelper.IsEnabled(pParameter))
                        {
                            parameterValue = Convert.ToDouble(UnmanagedParameterHelper.GetParameterValue(pParameter));
                            _enabledInputParameters.Add(lightParameter);
                        }
                        else
                        {
                            parameterValue = Convert.ToDouble(UnmanagedParameterHelper.GetParameterInitialValue(pParameter));
                        }

                        // The value and user unit are combined into a Quantity and stored as an
                        // invariant-culture string, the same form BuildNewDesignWithNoLock
                        // produces.
                        Quantity q = new Quantity(parameterValue, userUnit);
                        variableListForCreation[inputID] = Convert.ToString(q, CultureInfo.InvariantCulture);

                        for (int iMgr = 0; iMgr < _iNumExpMgr; iMgr++)
                        {
                            _exprMgrs[iMgr].AddVariable(_exprMgrs[iMgr].GlobalScope, inputID, variableListForCreation[inputID], quantityName,
                                            Variable.enumVariableType.FormulaType_Either, false, null);
                        }
                    }
                }
                // update the parameter relationship value
                for (int iCnt = 0; iCnt < _parameterRelationshipSet.Count; ++iCnt)
                {
                    IParameterRelationship rel = _parameterRelationshipSet.get_Item(iCnt);
                    // The left and right expressions become variables under their expression IDs
                    // and carry the relationship's quantity name, so Evaluate can read each side
                    // by ID.
                    if ((rel.ModelID == _bsModelID) && rel.Enabled)
                    {
                        variableListForCreation[rel.LeftExpressionID] = rel.LeftExpression;
                        variableListForCreation[rel.RightExpressionID] = rel.RightExpression;

                        for (int iMgr = 0; iMgr < _iNumExpMgr; iMgr++)
                        {
                            _exprMgrs[iMgr].AddVariable(_exprMgrs[iMgr].GlobalScope, rel.LeftExpressionID,
                                            rel.LeftExpression, rel.QuantityName, Variable.enumVariableType.FormulaType_Either, false, null);
                            _exprMgrs[iMgr].AddVariable(_exprMgrs[iMgr].GlobalScope, rel.RightExpressionID,
                                            rel.RightExpression, rel.QuantityName, Variable.enumVariableType.FormulaType_Either, false, null);
                        }
                    }
                }
            }
        }

        // Attention : this method should be called by a method which called lock(Addin.Locker)
        private Dictionary<string, string> BuildNewDesignWithNoLock(IPoint point)
        {
            // Builds the map from input ID to quantity string that ModifyVariables applies in
            // Evaluate, with one entry per enabled input.
            int numOfIParamItfs = _enabledInputParameters.Count;
            Dictionary<string, string> variableList = new Dictionary<string, string>(numOfIParamItfs);
            foreach (LightParameter<IParameterItf> it in _enabledInputParameters)
            {
                object value = point.get_Value(it.Id);
                // A missing value for any enabled input marks the point INVALIDINPUT and returns
                // null; Evaluate then never sends that point to a manager.
                if (value == null)
                {
                    point.State = enumPointState.INVALIDINPUT;
                    return null;
                }

                // The point's value is combined with the parameter's user unit, matching how
                // Initialize created the variable.
                double doubleValue = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                Quantity q = new Quantity(doubleValue, it.Unit);
                variableList[it.Id] = Convert.ToString(q, CultureInfo.InvariantCulture);
            }
            return variableList;
        }
    }
}
