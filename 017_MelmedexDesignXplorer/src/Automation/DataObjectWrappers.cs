/*
 * Exposes read-only views of DesignXplorer data-model objects to the published automation API.
 * Each class holds one data object, passed to its internal constructor, and each public property
 * reads straight through to that object on every call. InputParameter and OptimizationCriterion
 * also return nested wrappers, such as discrete levels, custom properties and the history chart,
 * by passing their child data objects through WrapperHelpers.GetDataEntityWrapper, so a caller
 * walks from a parameter or criterion down to these smaller wrappers. No class here has setters or
 * keeps any state beyond its one data object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Math;
using Melmedex.ACT.Core.Utilities;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using CustomParameterPropertiesDataObject = Melmedex.DesignXplorer.DataModel.CustomParameterPropertiesDataObject;
using DiscreteLevelDataObject = Melmedex.DesignXplorer.DataModel.DiscreteLevelDataObject;
using PublishedAPIAttribute = Melmedex.Utilities.Sdk.PublishedAttribute;
using PublishedApplicationAttribute = Melmedex.ACT.Interfaces.System.PublishedApplicationAttribute;

namespace Melmedex.DesignXplorer.Automation
{
    #region Class CustomConstraintProperties
    /// <summary>
    /// Properties of a custom constraint defined in the Optimization for the project's current design point.
    /// </summary>
    [PublishedApplication("DesignXplorer")]
    [PublishedAPI]
    [Wrapper(typeof(Melmedex.DesignXplorer.DataModel.CustomConstraintPropertiesDataObject))]
    public class CustomConstraintProperties
    {
        /// <summary>
        /// The wrapped data object, assigned only by the constructor below and never reassigned in
        /// this class. No null check is made, so a wrapper built with null throws
        /// NullReferenceException on its first DisplayText read.
        /// </summary>
        private Melmedex.DesignXplorer.DataModel.CustomConstraintPropertiesDataObject _internalObject;
        /// <summary>
        /// Internal, so code outside this assembly cannot call it directly and gets these wrappers
        /// through other code instead.
        /// </summary>
        internal CustomConstraintProperties(Melmedex.DesignXplorer.DataModel.CustomConstraintPropertiesDataObject obj)
        {
            _internalObject = obj;
        }


        /// <summary>
        /// Casts to DataObject first, so the DisplayText member is chosen by that static type. If
        /// the derived data object hides DisplayText with its own member, this getter still reads
        /// the DataObject one.
        /// </summary>
        [PublishedAPI]
        public string DisplayText { get { return ((DataObject)_internalObject).DisplayText; } }

    }
    #endregion


    #region Class CustomObjectiveProperties
    /// <summary>
    /// Properties of an objective defined in the Optimization for the project's current design point.
    /// </summary>
    [PublishedApplication("DesignXplorer")]
    [PublishedAPI]
    [Wrapper(typeof(Melmedex.DesignXplorer.DataModel.CustomObjectivePropertiesDataObject))]
    public class CustomObjectiveProperties
    {
        /// <summary>
        /// Same single-object ownership as the constraint wrapper: set only by the constructor and
        /// read by every getter.
        /// </summary>
        private Melmedex.DesignXplorer.DataModel.CustomObjectivePropertiesDataObject _internalObject;
        internal CustomObjectiveProperties(Melmedex.DesignXplorer.DataModel.CustomObjectivePropertiesDataObject obj)
        {
            _internalObject = obj;
        }


        /// <summary>
        /// Same DataObject-cast read as in CustomConstraintProperties. The text is fetched anew on
        /// each access and never cached.
        /// </summary>
        [PublishedAPI]
        public string DisplayText { get { return ((DataObject)_internalObject).DisplayText; } }

    }
    #endregion


    #region Class CustomParameterProperties
    /// <summary>
    /// Properties of a custom parameter.
    /// </summary>
    [PublishedApplication("DesignXplorer")]
    [PublishedAPI]
    [Wrapper(typeof(Melmedex.DesignXplorer.DataModel.CustomParameterPropertiesDataObject))]
    public class CustomParameterProperties
    {
        /// <summary>
        /// Holds the data object that InputParameter.CustomDefinitionList hands to the wrapper
        /// helper element by element.
        /// </summary>
        private Melmedex.DesignXplorer.DataModel.CustomParameterPropertiesDataObject _internalObject;
        internal CustomParameterProperties(Melmedex.DesignXplorer.DataModel.CustomParameterPropertiesDataObject obj)
        {
            _internalObject = obj;
        }


        /// <summary>
        /// Reads through the DataObject static type, like the other custom-property wrappers.
        /// </summary>
        [PublishedAPI]
        public string DisplayText { get { return ((DataObject)_internalObject).DisplayText; } }

    }
    #endregion


    #region Class DiscreteLevel
    /// <summary>
    /// The discrete level defined for this input parameter.
    /// </summary>
    [PublishedApplication("DesignXplorer")]
    [PublishedAPI]
    [Wrapper(typeof(Melmedex.DesignXplorer.DataModel.DiscreteLevelDataObject))]
    public class DiscreteLevel
    {
        /// <summary>
        /// Holds the level data object that InputParameter.DiscreteLevels passes through the
        /// wrapper helper.
        /// </summary>
        private Melmedex.DesignXplorer.DataModel.DiscreteLevelDataObject _internalObject;
        internal DiscreteLevel(Melmedex.DesignXplorer.DataModel.DiscreteLevelDataObject obj)
        {
            _internalObject = obj;
        }


        /// <summary>
        /// Index, Value and DisplayText read the data object with no cast. DisplayText here
        /// therefore resolves against DiscreteLevelDataObject itself, unlike the DataObject-cast
        /// reads in the custom-property wrappers.
        /// </summary>
        [PublishedAPI]
        public int Index { get { return _internalObject.Index; } }

        /// <summary>
        /// Returned as object, so callers must check its runtime type themselves before using it as
        /// a number or text.
        /// </summary>
        [PublishedAPI]
        public object Value { get { return _internalObject.Value; } }

        [PublishedAPI]
        public string DisplayText { get { return _internalObject.DisplayText; } }

    }
    #endregion


    #region Class HistoryChart
    /// <summary>
    /// The Optimization History Chart.
    /// </summary>
    [PublishedApplication("DesignXplorer")]
    [PublishedAPI]
    [Wrapper(typeof(Melmedex.DesignXplorer.DataModel.HistoryChartDataObject))]
    public class HistoryChart
    {
        /// <summary>
        /// Holds the chart data object that OptimizationCriterion.HistoryChart wraps on each read.
        /// </summary>
        private Melmedex.DesignXplorer.DataModel.HistoryChartDataObject _internalObject;
        internal HistoryChart(Melmedex.DesignXplorer.DataModel.HistoryChartDataObject obj)
        {
            _internalObject = obj;
        }


        [PublishedAPI]
        public bool DisplayParameterFullName { get { return _internalObject.DisplayParameterFullName; } }

        /// <summary>
        /// Reports the flag as it stands at the moment of the read. Nothing is cached, so two reads
        /// can differ if the chart changes in between.
        /// </summary>
        [PublishedAPI]
        public bool IsUpToDate { get { return _internalObject.IsUpToDate; } }

        [PublishedAPI]
        public string DisplayText { get { return _internalObject.DisplayText; } }

    }
    #endregion


    #region Class InputParameter
    /// <summary>
    /// An input parameter in the Parameter Set.
    /// </summary>
    [PublishedApplication("DesignXplorer")]
    [PublishedAPI]
    [Wrapper(typeof(Melmedex.DesignXplorer.DataModel.InputParameterDataObject))]
    public class InputParameter
    {
        /// <summary>
        /// The only state of the wrapper. Every getter below, including the two sequence getters,
        /// reads from this object at call time.
        /// </summary>
        private Melmedex.DesignXplorer.DataModel.InputParameterDataObject _internalObject;
        internal InputParameter(Melmedex.DesignXplorer.DataModel.InputParameterDataObject obj)
        {
            _internalObject = obj;
        }


        [PublishedAPI]
        public bool Enabled { get { return _internalObject.Enabled; } }

        [PublishedAPI]
        public Melmedex.DesignXplorer.API.Common.enumSimulationType Type { get { return _internalObject.Type; } }

        /// <summary>
        /// Converted by an explicit cast into the ParameterManager enum type that the public API
        /// exposes.
        /// </summary>
        [PublishedAPI]
        public Melmedex.DesignXplorer.ParameterManager.ParameterNature Nature { get { return (Melmedex.DesignXplorer.ParameterManager.ParameterNature)_internalObject.Nature; } }

        /// <summary>
        /// The explicit cast to double sits inside the getter, so the conversion runs on every
        /// read, as it does for every other double property of this class.
        /// </summary>
        [PublishedAPI]
        public double LowerBound { get { return (double)_internalObject.LowerBound; } }

        [PublishedAPI]
        public double UpperBound { get { return (double)_internalObject.UpperBound; } }

        [PublishedAPI]
        public object ConstantValue { get { return _internalObject.ConstantValue; } }

        [PublishedAPI]
        public bool UseManufacturableValues { get { return _internalObject.UseManufacturableValues; } }

        [PublishedAPI]
        public int NumberOfLevels { get { return _internalObject.NumberOfLevels; } }

        /// <summary>
        /// Built with LINQ Select, so the sequence is lazy. Nothing is wrapped until the caller
        /// enumerates it, and each enumeration reads DiscreteLevels again and calls
        /// GetDataEntityWrapper once per element. A list of 3 levels enumerated twice makes 6
        /// helper calls. A null DiscreteLevels list makes Select throw ArgumentNullException at
        /// once.
        /// </summary>
        [PublishedAPI]
        public IEnumerable<Melmedex.DesignXplorer.Automation.DiscreteLevel> DiscreteLevels { get { return _internalObject.DiscreteLevels.Select(obj => {
       // Each element goes to the helper with the wrapper type as type argument. What is returned
       // for an element is decided by the helper, not by this class.
       return WrapperHelpers.GetDataEntityWrapper<Melmedex.DesignXplorer.Automation.DiscreteLevel>(obj);
    }); } }

        [PublishedAPI]
        public Melmedex.DesignXplorer.API.Common.enumDistributionType DistributionType { get { return _internalObject.DistributionType; } }

        [PublishedAPI]
        public double DistributionLowerBound { get { return (double)_internalObject.DistributionLowerBound; } }

        [PublishedAPI]
        public double DistributionUpperBound { get { return (double)_internalObject.DistributionUpperBound; } }

        [PublishedAPI]
        public double Attribute1 { get { return (double)_internalObject.Attribute1; } }

        [PublishedAPI]
        public double Attribute2 { get { return (double)_internalObject.Attribute2; } }

        [PublishedAPI]
        public double Mean { get { return (double)_internalObject.Mean; } }

        [PublishedAPI]
        public double StandardDeviation { get { return (double)_internalObject.StandardDeviation; } }

        [PublishedAPI]
        public double Skewness { get { return (double)_internalObject.Skewness; } }

        [PublishedAPI]
        public double Kurtosis { get { return (double)_internalObject.Kurtosis; } }

        /// <summary>
        /// Same lazy Select pattern as DiscreteLevels. Each enumeration wraps every custom
        /// definition again through the helper.
        /// </summary>
        [PublishedAPI]
        public IEnumerable<Melmedex.DesignXplorer.Automation.CustomParameterProperties> CustomDefinitionList { get { return _internalObject.CustomDefinitionList.Select(obj => {
       return WrapperHelpers.GetDataEntityWrapper<Melmedex.DesignXplorer.Automation.CustomParameterProperties>(obj);
    }); } }

        [PublishedAPI]
        public string Units { get { return _internalObject.Units; } }

        /// <summary>
        /// Read through the DataObject static type, like the custom-property wrappers.
        /// </summary>
        [PublishedAPI]
        public string DisplayText { get { return ((DataObject)_internalObject).DisplayText; } }

    }
    #endregion


    #region Class OptimizationCriterion
    /// <summary>
    /// Criterion used by the 'ParetoOptimization' and 'SingleObjectiveOptimization' API commands as input settings.
    /// </summary>
    [PublishedApplication("DesignXplorer")]
    [PublishedAPI]
    [Wrapper(typeof(Melmedex.DesignXplorer.DataModel.OptimizationCriterionDataObject))]
    public class OptimizationCriterion
    {
        /// <summary>
        /// The criterion data object behind every getter below. The three wrapper-returning
        /// properties call the helper on each access.
        /// </summary>
        private Melmedex.DesignXplorer.DataModel.OptimizationCriterionDataObject _internalObject;
        internal OptimizationCriterion(Melmedex.DesignXplorer.DataModel.OptimizationCriterionDataObject obj)
        {
            _internalObject = obj;
        }


        [PublishedAPI]
        public string Units { get { return _internalObject.Units; } }

        [PublishedAPI]
        public Melmedex.DesignXplorer.API.Optimization.enumGoalType ObjectiveType { get { return _internalObject.ObjectiveType; } }

        [PublishedAPI]
        public Melmedex.DesignXplorer.API.Optimization.enumConstraintType ConstraintType { get { return _internalObject.ConstraintType; } }

        /// <summary>
        /// Cast to double on each read. GridInterval below is the only numeric getter in this class
        /// left uncast.
        /// </summary>
        [PublishedAPI]
        public double LowerBound { get { return (double)_internalObject.LowerBound; } }

        [PublishedAPI]
        public double UpperBound { get { return (double)_internalObject.UpperBound; } }

        [PublishedAPI]
        public Melmedex.DesignXplorer.API.Optimization.enumAllowedContinuousValues AllowedValues { get { return _internalObject.AllowedValues; } }

        /// <summary>
        /// No cast is applied, so a null value reaches the caller as null instead of going through
        /// a conversion to double.
        /// </summary>
        [PublishedAPI]
        public double? GridInterval { get { return _internalObject.GridInterval; } }

        [PublishedAPI]
        public double StartingValue { get { return (double)_internalObject.StartingValue; } }

        [PublishedAPI]
        public double ObjectiveTargetValue { get { return (double)_internalObject.ObjectiveTargetValue; } }

        [PublishedAPI]
        public double ConstraintFirstValue { get { return (double)_internalObject.ConstraintFirstValue; } }

        [PublishedAPI]
        public double ConstraintSecondValue { get { return (double)_internalObject.ConstraintSecondValue; } }

        [PublishedAPI]
        public Melmedex.DesignXplorer.DataModel.OptimizationCriterionDataObject.enumImportanceLevel ObjectiveImportance { get { return _internalObject.ObjectiveImportance; } }

        [PublishedAPI]
        public Melmedex.DesignXplorer.DataModel.OptimizationCriterionDataObject.enumImportanceLevel ConstraintImportance { get { return _internalObject.ConstraintImportance; } }

        [PublishedAPI]
        public Melmedex.DesignXplorer.API.Optimization.enumConstraintHandlingType ConstraintHandling { get { return _internalObject.ConstraintHandling; } }

        /// <summary>
        /// Wraps a single child rather than a sequence, and calls GetDataEntityWrapper again every
        /// time HistoryChart is read.
        /// </summary>
        [PublishedAPI]
        public Melmedex.DesignXplorer.Automation.HistoryChart HistoryChart { get { return WrapperHelpers.GetDataEntityWrapper<Melmedex.DesignXplorer.Automation.HistoryChart>(_internalObject.HistoryChart); } }

        /// <summary>
        /// Lazy Select over the objective definitions. Re-enumerating re-reads the list and wraps
        /// every element again.
        /// </summary>
        [PublishedAPI]
        public IEnumerable<Melmedex.DesignXplorer.Automation.CustomObjectiveProperties> CustomObjectiveDefinitionList { get { return _internalObject.CustomObjectiveDefinitionList.Select(obj => {
       return WrapperHelpers.GetDataEntityWrapper<Melmedex.DesignXplorer.Automation.CustomObjectiveProperties>(obj);
    }); } }

        /// <summary>
        /// Same lazy pattern for the constraint definitions. A null list throws
        /// ArgumentNullException when this getter runs.
        /// </summary>
        [PublishedAPI]
        public IEnumerable<Melmedex.DesignXplorer.Automation.CustomConstraintProperties> CustomConstraintDefinitionList { get { return _internalObject.CustomConstraintDefinitionList.Select(obj => {
       return WrapperHelpers.GetDataEntityWrapper<Melmedex.DesignXplorer.Automation.CustomConstraintProperties>(obj);
    }); } }

        /// <summary>
        /// DataObject-cast read, matching InputParameter and the custom-property wrappers.
        /// </summary>
        [PublishedAPI]
        public string DisplayText { get { return ((DataObject)_internalObject).DisplayText; } }

    }
    #endregion


}
