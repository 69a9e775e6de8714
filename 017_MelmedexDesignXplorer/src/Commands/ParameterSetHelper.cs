/*
 * Static helpers that set default ranges on parameters and copy parameter properties between
 * parameter sets. GetParamVec, GetOutputParamVec and UpdateDerivedParametersExpression hold
 * Addin.Locker for their whole loop, while the methods ending in NoLock never take it. Both copy
 * methods pair parameters across two sets by the string returned from
 * GetManagedIdFromParameterItfNoLock. Each builds a dictionary from the source set and looks up
 * every target parameter in it, so targets with no match are left as they were. Input copying
 * moves state, nature, bounds, levels, initial value and distribution, converting units where
 * needed; output copying moves attributes stored under container names.
 */
using System;
using System.Collections.Generic;
using Melviren.ParameterManager.Unmanaged;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.ParameterManager.Data;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    ///  Helper class
    /// </summary>
    static class ParameterSetHelper
    {
        #region Methods

        /// <summary>
        ///  Set the default range to the input parameters.
        /// The reason is that by default WB puts 0 to the lower bound and 1 to the upper bound, if there is not a good estimation.
        /// </summary>
        /// <param name="paramSet">Input parameter set</param>
        public static void SetDefaultRangeToInputParametersNoLock(IParameterSetItf paramSet)
        {
            // Count is read once, before the loop, and the parameters are visited by index from 0
            // to Count-1 without taking Addin.Locker.
            for (int i = 0, count = paramSet.Count; i < count; ++i)
            {
                IParameterItf parameter = paramSet[i];
                // Only continuous parameters that are not outputs and have no distribution are
                // changed. A parameter that already has a distribution keeps its range.
                if ((parameter.Access != ParameterAccess.Output) && parameter.Nature == ParameterNature.Continuous && parameter.Distribution == null)
                {
                    // A continuous parameter whose ValueContainer is not IContinuousItf is skipped
                    // by the null check below, without any error.
                    IContinuousItf icontinuous = parameter.ValueContainer as IContinuousItf;
                    if (icontinuous != null)
                    {
                        IParameterTemplateItf template = parameter.Template;
                        // The template limits only clamp the computed bounds. They are never
                        // copied to the parameter as they are.
                        double inputLowerBound = template.LowerBound;
                        double inputUpperBound = template.UpperBound;
                        double curValue = icontinuous.CurrentValue;
                        // A current value of zero has no size to take 10% of, so it gets a fixed
                        // range instead. For example, 20 with template limits 0..100 gives 18..22,
                        // while 5 with a template lower limit of 4.8 gives 4.5, which is clamped
                        // up to 4.8.
                        if (curValue != 0)
                        {
                            // Set lower and upper bounds less and more than the current value on 10% but still inside limits
                            double lowerBound = curValue - Math.Abs(curValue) * 0.1;
                            // Clamping each end on its own keeps both bounds inside the template
                            // limits, as long as the current value itself lies inside them.
                            if (lowerBound < inputLowerBound)
                            {
                                lowerBound = inputLowerBound;
                            }

                            // The upper bound mirrors the lower one. For example, 200 with a
                            // template upper limit of 210 gives 220, which is clamped down to 210.
                            double upperBound = curValue + Math.Abs(curValue) * 0.1;
                            if (upperBound > inputUpperBound)
                            {
                                upperBound = inputUpperBound;
                            }

                            // The 10% step uses the absolute value, so lowerBound stays below
                            // upperBound for negative values too; e.g. -50 gives lowerBound -55
                            // and upperBound -45, and each template limit is applied to its own end.
                            icontinuous.UpperBound = upperBound;
                            // Only the bounds and InitialValue are written in this branch;
                            // CurrentValue is left as it was.
                            icontinuous.LowerBound = lowerBound;

                            // Set initial value
                            icontinuous.InitialValue = curValue;
                        }
                        else // set default 0 to 10 range
                        {
                            // The lower bound 0 is not checked against the template lower limit;
                            // only the upper end is capped. A template upper limit of 4 gives
                            // 0..4, and one of 50 gives 0..10.
                            icontinuous.LowerBound = 0;
                            if (inputUpperBound < 10)
                            {
                                icontinuous.UpperBound = inputUpperBound;
                            }
                            else
                            {
                                icontinuous.UpperBound = 10;
                            }

                            // In this branch both InitialValue and CurrentValue are written back
                            // as 0, which the nonzero branch does not do for CurrentValue.
                            icontinuous.InitialValue = curValue;
                            icontinuous.CurrentValue = curValue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Create a parameter vector from parameter
        /// </summary>
        /// <param name="paramSet">The parameter set</param>
        /// <returns>Parameter vector</returns>
        public static List<IParameterItf> GetParamVec(IParameterSetItf paramSet)
        {
            List<IParameterItf> paramVec;
            // Count and every parameter are read while Addin.Locker is held. The list is newly
            // created for each call and belongs to the caller.
            lock (Addin.Locker)
            {
                int numOfParams = paramSet.Count;
                // The capacity is the full set size, because the number of parameters that will
                // pass the filter is not known in advance.
                paramVec = new List<IParameterItf>(numOfParams);
                for (int i = 0; i < numOfParams; ++i)
                {
                    IParameterItf param = paramSet[i];
                    // If parameter is disabled, skip it.
                    if (!param.Disabled && param.Access != ParameterAccess.Output)
                    {
                        // Besides disabled parameters, only those with Output access are dropped;
                        // every other access value is kept. An empty set gives an empty list.
                        paramVec.Add(param);
                    }
                }
            }

            return paramVec;
        }

        /// <summary>
        /// Create an output parameter vector from parameter
        /// </summary>
        /// <param name="paramSet">The parameter set</param>
        /// <returns>Parameter vector</returns>
        public static List<IParameterItf> GetOutputParamVec(IParameterSetItf paramSet)
        {
            List<IParameterItf> paramVec;
            // The lock is taken for the whole scan, as in GetParamVec, so each IsDerived check
            // runs under Addin.Locker too.
            lock (Addin.Locker)
            {
                int numOfParams = paramSet.Count;
                paramVec = new List<IParameterItf>(numOfParams);
                for (int i = 0; i < numOfParams; ++i)
                {
                    IParameterItf param = paramSet[i];
                    // If parameter is disabled, skip it.
                    if (!param.Disabled && param.Access != ParameterAccess.Input && !UnmanagedParameterHelper.IsDerived(param))
                    {
                        // The test is GetParamVec's with Input in place of Output, plus a check
                        // that drops derived parameters. The result holds enabled parameters that
                        // are neither inputs nor derived.
                        paramVec.Add(param);
                    }
                }
            }

            return paramVec;
        }

        /// <summary>
        /// Update custom parameter expression, if they exist, from the DX parameter to the managed parameter, so the update after INP will compute the new values
        /// </summary>
        /// <param name="context"></param>
        /// <param name="paramSet"></param>
        public static void UpdateDerivedParametersExpression(IProtectedContext context, IParameterSetItf paramSet)
        {
            // Addin.Locker is held for the entire loop, and each container read lock is nested
            // inside it.
            lock (Addin.Locker)
            {
                for (int i = 0, paramCount = paramSet.Count; i < paramCount; ++i)
                {
                    IParameterItf param = paramSet[i];
                    // Only derived parameters are touched. All other parameters in paramSet are
                    // passed over without any project lookup.
                    if (UnmanagedParameterHelper.IsDerived(param))
                    {
                        // This maps the unmanaged parameter back to its project data reference.
                        // The read lock on that reference's container is held while both
                        // properties are read.
                        DataReference dr = Addin.GetProjectParameterFromIParameterItf(context, param);
                        using (context.ContainerReadLock(dr.Container))
                        {
                            // make sure the expression is valid
                            bool validExpression = ((ExpressionType)context.Project.GetProperty(dr, "ExpressionType") == ExpressionType.Customize);
                            if (validExpression)
                            {
                                // The expression is read from the project and written onto the
                                // parameter. The as string cast sets Expression to null if the
                                // property is not a string.
                                object expr = context.Project.GetProperty(dr, "Expression");
                                param.Expression = expr as string;

                                // and restore the custom expression
                                IParameterItf projParam = UnmanagedParameterHelper.ManagedParameterSet[i];
                                string derivedDependsFromOutput = UnmanagedParameterHelper.GetStringAttributeByName(projParam, "DerivedDependsFromOutput", null);
                                UnmanagedParameterHelper.AddOrChangeAttribute<string>(param, "DerivedDependsFromOutput", "DerivedDependsFromOutput", derivedDependsFromOutput);
                            }
                            else
                            {
                                // A derived parameter whose expression type is not Customize ends
                                // the whole method. Parameters updated earlier in the loop keep
                                // their new expressions.
                                throw new System.Exception("Failed to update the expression of the custom parameter " + param.Caption);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copy the input parameters properties from one parameter set to another
        /// </summary>
        /// <param name="parameterSetFrom">Parameter set from copy from</param>
        /// <param name="parameterSetTo">Parameter set to copy to</param>
        public static void CopyInputParameterPropertiesToNoLock(IParameterSetItf parameterSetFrom, IParameterSetItf parameterSetTo)
        {
            int numOfParamFrom = parameterSetFrom.Count;
            // Source inputs are keyed by managed ID. Null entries and non-inputs are skipped, and
            // Dictionary.Add throws ArgumentException if two source inputs give the same ID.
            Dictionary<string, IParameterItf> dicParamFrom = new Dictionary<string, IParameterItf>(numOfParamFrom);
            for (int i = 0; i < numOfParamFrom; ++i)
            {
                IParameterItf paramFrom = parameterSetFrom[i];
                if (paramFrom != null)
                {
                    if (UnmanagedParameterHelper.IsInput(paramFrom))
                    {
                        dicParamFrom.Add(GetManagedIdFromParameterItfNoLock(paramFrom), paramFrom);
                    }
                }
            }

            int numOfParamTo = parameterSetTo.Count;
            for (int i = 0; i < numOfParamTo; ++i)
            {
                IParameterItf paramTo = parameterSetTo[i];
                if (paramTo != null)
                {
                    if (UnmanagedParameterHelper.IsInput(paramTo))
                    {
                        IParameterItf paramFrom;
                        // A target input with no source input under the same ID is left unchanged.
                        if (dicParamFrom.TryGetValue(GetManagedIdFromParameterItfNoLock(paramTo), out paramFrom))
                        {
                            // Copy properties which are general for all parameter type
                            // Copy Disabled
                            paramTo.Disabled = paramFrom.Disabled;

                            // Copy nature
                            paramTo.ChangeNature(paramFrom.Nature);

                            // Copy other properties
                            object valueContainerTo = paramTo.ValueContainer;
                            // The container is fetched only after ChangeNature, so this type test
                            // sees the target container as it is after the nature copy.
                            if (valueContainerTo is IContinuousItf)
                            {
                                IContinuousItf continuousTo = (IContinuousItf)valueContainerTo;
                                // The source container is cast directly, so a source whose
                                // container is not IContinuousItf throws InvalidCastException when
                                // the target's container is continuous.
                                IContinuousItf continuousFrom = (IContinuousItf)paramFrom.ValueContainer;

                                //Check Quantities and Units
                                string quantityFrom = UnmanagedParameterHelper.GetStringAttributeByName(paramFrom, "WB2Quantity", string.Empty);
                                string unitFrom = UnmanagedParameterHelper.GetStringAttributeByName(paramFrom, "WB2Units", string.Empty);
                                string quantityTo = UnmanagedParameterHelper.GetStringAttributeByName(paramTo, "WB2Quantity", string.Empty);
                                string unitTo = UnmanagedParameterHelper.GetStringAttributeByName(paramTo, "WB2Units", string.Empty);

                                // There are three outcomes. If both quantities are empty, or the
                                // quantities and units match, the value is copied as it is. If the
                                // quantities match but the units differ, needConversion is set. If
                                // the quantities differ, noChange is set, which leaves the
                                // target's bounds, levels and initial value as they were.
                                bool needConversion = false;
                                bool noChange = false;

                                if (string.IsNullOrEmpty(quantityTo) && string.IsNullOrEmpty(quantityFrom))
                                {
                                    continuousTo.InitialValue = continuousFrom.InitialValue;
                                }
                                else if (quantityTo == quantityFrom)
                                {
                                    if(unitTo==unitFrom)                                    
                                    {
                                        continuousTo.InitialValue = continuousFrom.InitialValue;
                                    }
                                    else
                                    {
                                        needConversion = true;
                                        // ConvertUnit receives the value, the source unit, the
                                        // target unit and the shared quantity, so the target
                                        // stores the value in its own unit.
                                        continuousTo.InitialValue = UnitsManager.ConvertUnit(continuousFrom.InitialValue, unitFrom, unitTo, quantityTo);
                                    }
                                }
                                else
                                {
                                    noChange = true;
                                }

                                // Copy distribution info
                                if (paramFrom.Distribution != null)
                                {
                                    // A new distribution is created through a new
                                    // DistributionManagerItf instead of sharing the source object;
                                    // only its Type is copied straight across.
                                    IDistributionManagerItf distributionManager = new DistributionManagerItf();
                                    IDistributionItf distributionTo = distributionManager.AddDistribution();
                                    distributionTo.Type = paramFrom.Distribution.Type;

                                    paramTo.Distribution = distributionTo;
                                    IDistributionAttributesItf distributionAttributesTo = distributionTo.DistributionAttributes;
                                    IDistributionAttributesItf distributionAttributesFrom = paramFrom.Distribution.DistributionAttributes;

                                    // When the quantities differ, the target still gets a
                                    // distribution of the source's type, but no attribute values
                                    // are copied into it.
                                    if (!noChange)
                                    {
                                        // ManualValidation is switched on before the attribute
                                        // loop and off after it. Attributes are matched by type,
                                        // types missing on the source are skipped, and a value the
                                        // target rejects is traced and skipped without stopping
                                        // the loop.
                                        distributionAttributesTo.ManualValidation = true;
                                        for (int j = 0; j < distributionAttributesTo.Count; j++)
                                        {
                                            IDistributionAttributeItf distributionAttributeTo = distributionAttributesTo[j];
                                            IDistributionAttributeItf distributionAttributeFrom = distributionAttributesFrom.get_DistributionAttributeByType(distributionAttributeTo.Type);
                                            if (distributionAttributeFrom != null)
                                            {
                                                try
                                                {
                                                    distributionAttributeTo.Value = distributionAttributeFrom.Value;
                                                }
                                                catch (Exception ex)
                                                {
                                                    System.Diagnostics.Trace.WriteLine(ex);
                                                }
                                            }
                                        }
                                        distributionAttributesTo.ManualValidation = false;
                                    }
                                }
                                // On the conversion path the bounds, the initial value and each
                                // level are converted. Levels are cleared first, so the target
                                // ends up with exactly the source's levels, in source order.
                                if (needConversion)
                                {
                                    continuousTo.LowerBound = UnitsManager.ConvertUnit(continuousFrom.LowerBound, unitFrom, unitTo, quantityTo);
                                    continuousTo.UpperBound = UnitsManager.ConvertUnit(continuousFrom.UpperBound, unitFrom, unitTo, quantityTo);
                                    continuousTo.UseLevels = continuousFrom.UseLevels;
                                    continuousTo.InitialValue = UnitsManager.ConvertUnit(continuousFrom.InitialValue, unitFrom, unitTo, quantityTo);

                                    continuousTo.ClearLevels();
                                    for (int j = 0; j < continuousFrom.NumberOfLevels; j++)
                                    {
                                        continuousTo.AddLevel(UnitsManager.ConvertUnit(continuousFrom.get_LevelByIndex(j), unitFrom, unitTo, quantityTo));
                                    }
                                }
                                else if (!noChange)
                                {
                                    // When the units match, bounds, UseLevels, initial value and
                                    // levels are copied without conversion. When noChange is set,
                                    // neither branch runs.
                                    continuousTo.LowerBound = continuousFrom.LowerBound;
                                    continuousTo.UpperBound = continuousFrom.UpperBound;
                                    continuousTo.UseLevels = continuousFrom.UseLevels;
                                    continuousTo.InitialValue = continuousFrom.InitialValue;

                                    continuousTo.ClearLevels();
                                    for (int j = 0; j < continuousFrom.NumberOfLevels; j++)
                                    {
                                        continuousTo.AddLevel(continuousFrom.get_LevelByIndex(j));
                                    }
                                }

                            }
                            // This check is separate from the continuous branch. A discrete target
                            // has its levels replaced by the source's, and true is passed to both
                            // the count and the index accessors.
                            IDiscreteItf discreteToFilter = valueContainerTo as IDiscreteItf;
                            if (discreteToFilter != null)
                            {
                                // The source container is cast directly, so a discrete target
                                // paired with a source whose container is not IDiscreteItf throws
                                // InvalidCastException.
                                IDiscreteItf discreteFrom = (IDiscreteItf)paramFrom.ValueContainer;

                                discreteToFilter.ClearLevels();
                                for (int j = 0; j < discreteFrom.get_NumberOfLevels(true); j++)
                                {
                                    discreteToFilter.AddLevel(discreteFrom.get_LevelByIndex(j, true));
                                }
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copy the output parameters properties from one parameter set to another
        /// </summary>
        /// <param name="parameterSetFrom">Parameter set from copy from</param>
        /// <param name="parameterSetTo">Parameter set to copy to</param>
        public static void CopyOutputParameterPropertiesToNoLock(List<DataContainerReference> containers, IParameterSetItf parameterSetFrom, IParameterSetItf parameterSetTo)
        {
            int numOfParamFrom = parameterSetFrom.Count;
            // The pairing is the same as in the input copy, but it covers every parameter that is
            // not an input. A duplicate ID among source parameters makes Dictionary.Add throw
            // ArgumentException.
            Dictionary<string, IParameterItf> dicParamFrom = new Dictionary<string, IParameterItf>(numOfParamFrom);
            for (int i = 0; i < numOfParamFrom; ++i)
            {
                IParameterItf paramFrom = parameterSetFrom[i];
                if (paramFrom != null)
                {
                    if (!UnmanagedParameterHelper.IsInput(paramFrom))
                    {
                        dicParamFrom.Add(GetManagedIdFromParameterItfNoLock(paramFrom), paramFrom);
                    }
                }
            }

            int numOfParamTo = parameterSetTo.Count;
            for (int i = 0; i < numOfParamTo; ++i)
            {
                IParameterItf paramTo = parameterSetTo[i];
                if (paramTo != null)
                {
                    if (!UnmanagedParameterHelper.IsInput(paramTo))
                    {
                        IParameterItf paramFrom;
                        // A target with no source under the same ID gets no attributes copied.
                        if (dicParamFrom.TryGetValue(GetManagedIdFromParameterItfNoLock(paramTo), out paramFrom))
                        {
                            // Copy output properties
                            foreach (var container in containers)
                            {
                                // Every container in the caller's list is visited for each matched
                                // pair, and attributes are stored under the container's name.
                                // Containers whose Type matches neither string are ignored.
                                if (container.Type == "Melmedex.DesignXplorer.Commands.Addin:Correlation")
                                {
                                    object valObj;

                                    // ignore in correlation
                                    valObj = paramFrom.GetAttributeValue(container.Name, "IgnoreForFiltering");
                                    // A missing source attribute (null) leaves the target
                                    // untouched. A present value is unboxed to int, so it must be
                                    // stored as int or InvalidCastException is thrown.
                                    if (valObj != null)
                                    {
                                        int ignore = (int)valObj;
                                        UnmanagedParameterHelper.AddOrChangeAttribute<int>(paramTo, container.Name, "IgnoreForFiltering", ignore);
                                    }
                                }
                                else if (container.Type == "Melmedex.DesignXplorer.Commands.Addin:ResponseSurface")
                                {
                                    object valObj;

                                    // InheritFromModelSettings
                                    valObj = paramFrom.GetAttributeValue(container.Name, "InheritFromModelSettings");
                                    // The response surface attributes are each copied only when
                                    // present, in the same way as the correlation attribute, so a
                                    // missing one never clears the target's value.
                                    if (valObj != null)
                                    {
                                        int inherit = (int)valObj;
                                        UnmanagedParameterHelper.AddOrChangeAttribute<int>(paramTo, container.Name, "InheritFromModelSettings", inherit);
                                    }

                                    // MaximumPredictedRelativeErrorOutput
                                    valObj = paramFrom.GetAttributeValue(container.Name, "MaximumPredictedRelativeErrorOutput");
                                    // Double attributes are unboxed as double, so a value stored
                                    // as a boxed int would throw InvalidCastException here.
                                    if (valObj != null)
                                    {
                                        double max = (double)valObj;
                                        UnmanagedParameterHelper.AddOrChangeAttribute<double>(paramTo, container.Name, "MaximumPredictedRelativeErrorOutput", max);
                                    }

                                    // EnableRefinement
                                    valObj = paramFrom.GetAttributeValue(container.Name, "EnableRefinement");
                                    if (valObj != null)
                                    {
                                        int enable = (int)valObj;
                                        UnmanagedParameterHelper.AddOrChangeAttribute<int>(paramTo, container.Name, "EnableRefinement", enable);
                                    }

                                    // TargetedTolerance
                                    valObj = paramFrom.GetAttributeValue(container.Name, "TargetedTolerance");
                                    if (valObj != null)
                                    {
                                        double target = (double)valObj;
                                        UnmanagedParameterHelper.AddOrChangeAttribute<double>(paramTo, container.Name, "TargetedTolerance", target);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The ID that pairs parameters in both copy methods comes from
        /// UnmanagedParameterHelper.GetStringAttributeByName, called with "ManagedParameter" and
        /// "ID". No lock is taken here.
        /// </summary>
        private static string GetManagedIdFromParameterItfNoLock(IParameterItf parameter)
        {
            return UnmanagedParameterHelper.GetStringAttributeByName(parameter, "ManagedParameter", "ID");
        }
        #endregion
    }
}
