/*
 * Keeps one lazily created parameter manager, one managed parameter set and a pair of generic
 * input and output template IDs in static fields, and offers extension methods that read and write
 * parameter values, bounds and attributes. Creation is on demand: CreateParameterTemplate and
 * CreateParameter build the manager and set themselves, so callers need no setup step, and Clear
 * drops every cached reference so the next access builds fresh ones. Each value accessor casts the
 * parameter's ValueContainer to the value interfaces in a fixed order and acts on the first match,
 * so the order decides how a container implementing several interfaces is treated.
 */
using System;
using System.Collections.Generic;
using Melmedex.DesignXplorer.ParameterManager;
using System.Globalization;

namespace Melviren.ParameterManager.Unmanaged
{
    public static class UnmanagedParameterHelper
    {
        /// <summary>
        /// Attribute names passed to HasAttribute and GetAttributeValue: IsPds tests for the
        /// uncertainty one, IsPDSOutput for the PDS output one, and GetIntrinsicTypeAttributeValue
        /// reads the intrinsic type one.
        /// </summary>
        public const string ATTRIB_UNCERTAINTY = "Uncertainty";
        public const string ATTRIB_PDSOUTPUT = "PDSOutput";
        public const string ATTRIB_PDSOUTPUTTYPE = "PDSOutputType";
        public const string ATTRIB_INTRINSICTYPE = "IntrinsicType";
        public const int PDSOUT_PROBABILITY = 0x4656;
        public const int PDSOUT_QUANTILE = 0x4657;
        public const int PDSOUT_SIGMA_LEVEL = 0x465A;
        /// <summary>
        /// Shared by every method of the class; created by CreateParameterManager on first need and
        /// set back to null only by Clear.
        /// </summary>
        private static IParameterManagerItf _parameterManager = null;
        private static IParameterSetItf _managedParameterSet = null;
        /// <summary>
        /// An empty string means the generic templates have not been made yet;
        /// CreateGenericTemplate tests only the input ID and always fills both IDs together.
        /// </summary>
        private static string _genericInputParameterTemplate = string.Empty;
        private static string _genericOutputParameterTemplate = string.Empty;
        /// <summary>
        /// Cache of templates keyed by ID, filled only by CreateParameterTemplate. GetTemplate
        /// looks only here, so a template added to the manager some other way is not found.
        /// </summary>
        private static Dictionary<string, IParameterTemplateItf> _templates = null;

        /// <summary>
        /// Runs the creation once; later calls return at once until Clear resets the field.
        /// </summary>
        private static void CreateParameterManager()
        {
            if (_parameterManager != null) return;
            _parameterManager = new ParameterManagerItf();
            if (_parameterManager == null) throw new OutOfMemoryException("Parameter Manager not created");
            return;
        }
        /// <summary>
        /// Builds the manager first because the set is added through it; an existing set, including
        /// one assigned through ManagedParameterSet, is kept.
        /// </summary>
        private static void CreateManagedSet()
        {
            if (_managedParameterSet != null) return;
            CreateParameterManager();
            _managedParameterSet = _parameterManager.ParameterSets.AddParameterSet();
            if (_managedParameterSet == null) throw new OutOfMemoryException("Managed Parameter Set not created!");
            return;
        }

        /// <summary>
        /// Both generic templates are requested with no bounds, so they reuse an existing template
        /// of matching access that is unbounded on both sides, or get new ones.
        /// </summary>
        private static void CreateGenericTemplate()
        {
            if (!String.IsNullOrEmpty(_genericInputParameterTemplate)) return;
            _genericInputParameterTemplate = CreateParameterTemplate(ParameterAccess.eInput, null, null);
            _genericOutputParameterTemplate = CreateParameterTemplate(ParameterAccess.eOutput, null, null);
            if (String.IsNullOrEmpty(_genericInputParameterTemplate) || String.IsNullOrEmpty(_genericOutputParameterTemplate))
                throw new ApplicationException("Did not create generic parameter templates");
        }

        /// <summary>
        /// Only the static references are dropped; nothing is removed from the old manager, and the
        /// next call that needs one creates a new manager.
        /// </summary>
        public static void Clear()
        {
            _parameterManager = null;
            _managedParameterSet = null;
            _genericInputParameterTemplate = String.Empty;
            _genericOutputParameterTemplate = String.Empty;
            _templates = null;
        }

        /// <summary>
        /// Template ID for unbounded input parameters, created on first read; the same string is
        /// returned on later reads until Clear.
        /// </summary>
        public static string InputTemplate
        {
            get
            {
                CreateGenericTemplate();
                return _genericInputParameterTemplate;
            }
        }

        /// <summary>
        /// Same as InputTemplate for outputs; both are created by the same call, so reading either
        /// one creates the other too.
        /// </summary>
        public static string OutputTemplate
        {
            get
            {
                CreateGenericTemplate();
                return _genericOutputParameterTemplate;
            }
        }

        /// <summary>
        /// The getter creates the manager and set if needed. The setter ignores null, so assigning
        /// null leaves the current set in place; a non-null value replaces it, and CreateManagedSet
        /// then never adds another.
        /// </summary>
        public static IParameterSetItf ManagedParameterSet
        {
            get
            {
                CreateManagedSet();
                return _managedParameterSet;
            }
            set
            {
                CreateParameterManager();
                if (value != null) _managedParameterSet = value;
            }
        }

        /// <summary>
        /// Searches the manager's templates in order for the first with the same access and the
        /// same bounds, where a null bound matches only an infinite bound on that side. For example
        /// (eInput, 0, null) reuses a template with LowerBound 0 and UpperBound positive infinity,
        /// else adds one. Bounds are compared with exact double equality. Repeated calls with the
        /// same arguments return the same ID, which is also recorded in the cache.
        /// </summary>
        public static string CreateParameterTemplate(ParameterAccess iAccess, double? iLowerBound, double? iUpperBound)
        {
            CreateParameterManager();
            int numTemplates = _parameterManager.ParameterTemplates.Count;
            IParameterTemplateItf logT = null;
            for (int i = 0; i < numTemplates; i++)
            {
                IParameterTemplateItf t = _parameterManager.ParameterTemplates[i];
                if (t.ParameterAccess != iAccess) continue;
                // No lower bound requested: only a template whose lower bound is negative infinity
                // qualifies.
                if (!iLowerBound.HasValue && !double.IsNegativeInfinity(t.LowerBound)) continue;
                if (iLowerBound.HasValue && iLowerBound.Value != t.LowerBound) continue;
                // Same rule for the upper side with positive infinity.
                if (!iUpperBound.HasValue && !double.IsPositiveInfinity(t.UpperBound)) continue;
                if (iUpperBound.HasValue && iUpperBound.Value != t.UpperBound) continue;
                logT = t;
                break;
            }
            if (logT == null)
            {
                // No match: a new template gets the access and any bounds given; a side with a
                // null bound keeps whatever the new template starts with.
                logT = _parameterManager.ParameterTemplates.AddTemplate();
                if (logT == null) throw new NullReferenceException("Parameter Template is null!");
                logT.ParameterAccess = iAccess;
                if (iLowerBound.HasValue) logT.LowerBound = iLowerBound.Value;
                if (iUpperBound.HasValue) logT.UpperBound = iUpperBound.Value;
            }
            if (_templates == null) _templates = new Dictionary<string, IParameterTemplateItf>();
            // Indexer assignment, so registering an already cached ID overwrites the entry instead
            // of throwing.
            _templates[logT.ID] = logT;
            return logT.ID;
        }

        /// <summary>
        /// Returns null when nothing has been cached yet or the ID was never returned by
        /// CreateParameterTemplate. Once the cache exists, a null ID makes TryGetValue throw
        /// ArgumentNullException.
        /// </summary>
        public static IParameterTemplateItf GetTemplate(string iTemplateID)
        {
            IParameterTemplateItf t = null;
            if (_templates != null) _templates.TryGetValue(iTemplateID, out t);
            return t;
        }

        /// <summary>
        /// Adds the parameter to the managed set, creating manager and set first if needed; the
        /// template ID normally comes from InputTemplate, OutputTemplate or
        /// CreateParameterTemplate.
        /// </summary>
        public static IParameterItf CreateParameter(string iTemplateID, ParameterNature iNatureOrNurture)
        {
            CreateManagedSet();
            IParameterItf par = _managedParameterSet.AddParameter(iTemplateID, iNatureOrNurture);
            if (par == null) throw new NullReferenceException("Parameter not created");
            return par;
        }

        /// <summary>
        /// Returns the value as an object, or null for a null parameter, array-based or vector
        /// output containers, and any unrecognised container. A continuous input using levels
        /// returns the level at its current index rather than CurrentValue. Discrete is tested
        /// before boolean, so a container implementing both is read as discrete.
        /// </summary>
        public static object GetParameterValue(this IParameterItf iPar)
        {
            if (iPar == null) return null;
            object val = iPar.ValueContainer;
            IContinuousItf cont = val as IContinuousItf;
            if (cont != null)
            {
                if (cont.UseLevels)
                {
                    int iLevel = cont.CurrentLevelIndex;
                    return cont.get_LevelByIndex(iLevel);
                }
                else
                    return cont.CurrentValue;
            }
            IContinuousOutputItf ct = val as IContinuousOutputItf;
            if (ct != null)
                return ct.Value;
            IDiscreteItf d = val as IDiscreteItf;
            IBooleanItf bit = val as IBooleanItf;
            if (d != null)
            {
                //Grab the next logical representation of the current discretized value (average value, not actual value)
                int iLevel = (int)d.CurrentLevelIndex;
                object o2 = d.get_LevelByIndex(iLevel, true);
                return o2;
            }
            else if (bit != null)
                return bit.CurrentValue;
            IArrayBasedItf ab = val as IArrayBasedItf;
            if (ab != null)
                return null;
            IVectorOutputItf vct = val as IVectorOutputItf;
            if (vct != null)
                return null;
            IDerivedOutputItf derOut = val as IDerivedOutputItf;
            if (derOut != null)
                return derOut.Value;

            return null;
        }

        /// <summary>
        /// A null expression returns before the parameter null check, so nothing happens even for a
        /// null parameter. Numbers are first unboxed with a cast, which only succeeds for a boxed
        /// double (or boxed int for booleans); anything else falls back to parsing ToString() with
        /// the current culture. For example a boxed int 5 fails the cast, "5" is parsed, and 5.0 is
        /// stored. A string that does not parse lets the FormatException escape.
        /// </summary>
        public static void SetParameterValue(this IParameterItf iPar, object iExpression)
        {
            if (iExpression == null) return;
            if (iPar == null) throw new NullReferenceException("Unmanaged parameter is null");

            //generic
            object val = iPar.ValueContainer;
            string sExpression = iExpression.ToString();
            IContinuousItf cont = val as IContinuousItf;
            //discrete is either a continuous with levels, a discrete, or a boolean
            if (cont != null)
            {
                if (cont.UseLevels)
                {
                    double dVal;
                    // The catch covers the InvalidCastException from unboxing a non-double, such
                    // as a boxed int or a string.
                    try { dVal = (double)iExpression; }
                    catch { dVal = double.Parse(sExpression); }
                    // A negative index means the value was not found among the defined levels,
                    // which is reported instead of setting a bad index.
                    int iLevel = cont.get_IndexOfLevel(dVal);
                    if (iLevel < 0) throw new ApplicationException(String.Format("Illegal manufacturable value {0}", dVal));
                    cont.CurrentLevelIndex = iLevel;
                }
                else
                {
                    try { cont.CurrentValue = (double)iExpression; }
                    catch { cont.CurrentValue = double.Parse(sExpression); }
                }
                return;
            }
            else
            {
                /************************************************************************/
                /* Continuous output                                                                     */
                /************************************************************************/
                IContinuousOutputItf ct = val as IContinuousOutputItf;
                if (ct != null)
                {
                    try { ct.Value = (double)iExpression; }
                    catch { ct.Value = double.Parse(sExpression); }
                    return;
                }
            }
            /************************************************************************/
            /* Discrete Input                                                     */
            /************************************************************************/
            IDiscreteItf d = val as IDiscreteItf;
            if (d != null)
            {
                // The expression is passed to the lookup as is, without conversion, so it must
                // match a level in whatever form the container compares.
                int iLevel = d.get_IndexOfLevel(iExpression);
                if (iLevel < 0) throw new ApplicationException("Illegal value " + iExpression + " for discrete parameter!");
                d.CurrentLevelIndex = iLevel;
            }
            else
            {
                /************************************************************************/
                /* Boolean Input                                                         */
                /************************************************************************/
                IBooleanItf b = val as IBooleanItf;
                if (b != null)
                {
                    // Boolean values are stored as integers; the cast only succeeds for a boxed
                    // int, so other inputs are parsed from their text.
                    try { b.CurrentValue = (int)iExpression; }
                    catch { b.CurrentValue = int.Parse(sExpression); }
                }
                else
                {
                    /************************************************************************/
                    /* Array-based Input                                                    */
                    /************************************************************************/
                    IArrayBasedItf ab = val as IArrayBasedItf;
                    if (ab != null)
                        throw new ApplicationException("Not supported");
                    else
                    {
                        /************************************************************************/
                        /* Vector Output                                                       */
                        /************************************************************************/
                        IVectorOutputItf vct = val as IVectorOutputItf;
                        if (vct != null)
                            throw new ApplicationException("Not supported");
                        else
                        {
                            /************************************************************************/
                            /* Derived Output                                                     */
                            /************************************************************************/
                            IDerivedOutputItf derOut = val as IDerivedOutputItf;
                            if (derOut != null)
                            {
                                try { derOut.Value = (double)iExpression; }
                                catch { derOut.Value = double.Parse(sExpression); }
                            }
                            else //we don't support other types
                            {
                                // The message names the parameter object's type, not the type of
                                // its value container.
                                Type t = iPar.GetType();
                                throw new ApplicationException("Unrecognized parameter type " + t);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each null argument leaves its field unchanged. Casts here are plain unboxing with no
        /// parsing fallback, so continuous fields need boxed doubles and discrete or boolean fields
        /// boxed ints; a boxed int for a continuous bound throws InvalidCastException. Unrecognised
        /// container types are ignored without error.
        /// </summary>
        public static void SetParameterFields(this IParameterItf iPar, object iLowerBound, object iUpperBound, object iInitialValue, object iCurrentValue)
        {
            if (iPar == null) throw new NullReferenceException("Unmanaged parameter is null");

            //generic
            object val = iPar.ValueContainer;
            IContinuousItf cont = val as IContinuousItf;
            IDiscreteItf d = val as IDiscreteItf;
            IBooleanItf b = val as IBooleanItf;
            if (cont != null)
            {
                if (iLowerBound != null) cont.LowerBound = (double)iLowerBound;
                if (iUpperBound != null) cont.UpperBound = (double)iUpperBound;
                // The initial value also becomes the current value, and an explicit current value
                // then overrides it: (null, null, 2.0, 3.0) leaves InitialValue 2 and CurrentValue
                // 3.
                if (iInitialValue != null) cont.InitialValue = cont.CurrentValue = (double)iInitialValue;
                if (iCurrentValue != null) cont.CurrentValue = (double)iCurrentValue;
            }
            else
            {
                /************************************************************************/
                /* Continuous output                                                    */
                /************************************************************************/
                IContinuousOutputItf ct = val as IContinuousOutputItf;
                if (ct != null)
                {
                    // Continuous outputs have no bounds or initial value here; only the current
                    // value is written.
                    if (iCurrentValue != null) ct.Value = (double)iCurrentValue;
                }
                else if (d != null)
                {
                    if (iLowerBound != null) d.LowerBound = (int)iLowerBound;
                    if (iUpperBound != null) d.UpperBound = (int)iUpperBound;
                    // For discrete parameters the initial argument is a level index, while the
                    // current value argument is not used at all.
                    if (iInitialValue != null) d.InitialValueIndex = (int)iInitialValue;
                }
                else if (b != null)
                {
                    // The lower argument sets the first value and also makes it the initial value;
                    // the upper sets the second value and becomes the initial value only when no
                    // lower was given. For example (0, 1, null, null) gives FirstValue 0,
                    // SecondValue 1 and InitialValue 0; an explicit initial argument overrides
                    // both.
                    if (iLowerBound != null)
                    {
                        b.FirstValue = (int)iLowerBound;
                        b.InitialValue = b.FirstValue;
                    }
                    if (iUpperBound != null)
                    {
                        b.SecondValue = (int)iUpperBound;
                        if (iLowerBound == null) b.InitialValue = b.SecondValue;
                    }
                    if (iInitialValue != null) b.InitialValue = (int)iInitialValue;
                }
                else
                {
                    /************************************************************************/
                    /* Array-based.  Nothing to set!!! */
                    /************************************************************************/
                    IArrayBasedItf ab = val as IArrayBasedItf;
                    if (ab != null)
                        return;
                    else
                    {
                        /************************************************************************/
                        /* Vector Output.  Nothing to set!!!         */
                        /************************************************************************/
                        IVectorOutputItf vct = val as IVectorOutputItf;
                        if (vct != null)
                            return;
                        else
                        {
                            /************************************************************************/
                            /* Derived output : can only set initial value                                      */
                            /************************************************************************/
                            IDerivedOutputItf derOut = val as IDerivedOutputItf;
                            // Only the initial argument affects a derived output, and it is
                            // written to its Value.
                            if (derOut != null && iInitialValue != null)
                                derOut.Value = (double)iInitialValue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Both outputs start as NaN and stay NaN for a null parameter or any non-continuous
        /// container; discrete bounds are not reported here, unlike GetParameterUpperBound and
        /// GetParameterLowerBound.
        /// </summary>
        public static void GetParameterBounds(this IParameterItf iPar, out double lowerBound, out double upperBound)
        {
            lowerBound = upperBound = double.NaN;
            if (iPar != null)
            {
                object val = iPar.ValueContainer;
                IContinuousItf cont = val as IContinuousItf;
                if (cont != null)
                {
                    lowerBound = cont.LowerBound;
                    upperBound = cont.UpperBound;
                }
            }
        }

        /// <summary>
        /// Returns a boxed continuous or discrete upper bound, or null for a null parameter or any
        /// other container.
        /// </summary>
        public static object GetParameterUpperBound(this IParameterItf iPar)
        {
            if (iPar == null) return null;
            object val = iPar.ValueContainer;
            IContinuousItf cont = val as IContinuousItf;
            if (cont != null)
                return cont.UpperBound;
            else
            {
                IDiscreteItf d = val as IDiscreteItf;
                if (d != null)
                    return d.UpperBound;
            }
            return null;
        }

        /// <summary>
        /// Lower-bound counterpart of GetParameterUpperBound, with the same null cases.
        /// </summary>
        public static object GetParameterLowerBound(this IParameterItf iPar)
        {
            if (iPar == null) return null;
            object val = iPar.ValueContainer;
            IContinuousItf cont = val as IContinuousItf;
            if (cont != null)
                return cont.LowerBound;
            else
            {
                IDiscreteItf d = val as IDiscreteItf;
                if (d != null)
                    return d.LowerBound;
            }
            return null;
        }

        /// <summary>
        /// For discrete parameters this returns the level value at InitialValueIndex, not the index
        /// itself, whereas SetParameterFields takes the index. Continuous outputs, derived outputs
        /// and others give null.
        /// </summary>
        public static object GetParameterInitialValue(this IParameterItf iPar)
        {
            if (iPar == null) return null;
            object val = iPar.ValueContainer;
            IContinuousItf cont = val as IContinuousItf;
            if (cont != null)
                return cont.InitialValue;
            else
            {
                IDiscreteItf d = val as IDiscreteItf;
                if (d != null)
                {
                    //Grab the next logical representation of the current discretized value (average value, not actual value)
                    int iLevel = (int)d.InitialValueIndex;
                    object o2 = d.get_LevelByIndex(iLevel, true);
                    return o2;
                }
                else
                {
                    IBooleanItf b = val as IBooleanItf;
                    if (b != null)
                        return b.InitialValue;
                }
            }
            return null;
        }

        /// <summary>
        /// These flag checks do not test for null, so a null parameter throws
        /// NullReferenceException.
        /// </summary>
        public static bool IsInput(this IParameterItf iPar)
        {
            return iPar.Access == ParameterAccess.eInput;
        }

        public static bool IsOutput(this IParameterItf iPar)
        {
            return iPar.Access == ParameterAccess.eOutput;
        }

        public static bool IsEnabled(this IParameterItf iPar)
        {
            return !iPar.Disabled;
        }

        public static bool IsDisabled(this IParameterItf iPar)
        {
            return iPar.Disabled;
        }

        /// <summary>
        /// Only inputs qualify, and continuous inputs that use levels still return true.
        /// </summary>
        public static bool IsContinuous(this IParameterItf iPar)
        {
            return (iPar.Access == ParameterAccess.eInput &&
                iPar.Nature == ParameterNature.eNatureContinuous);
        }

        /// <summary>
        /// Inputs only: discrete nature, or continuous nature with levels, judged from the
        /// parameter's own UseLevels rather than the container's.
        /// </summary>
        public static bool IsDiscreteOrContinuousUsingLevels(this IParameterItf iPar)
        {
            return (iPar.Access == ParameterAccess.eInput && ((iPar.Nature == ParameterNature.eNatureDiscrete) ||
                   (iPar.Nature == ParameterNature.eNatureContinuous && iPar.UseLevels)));
        }

        /// <summary>
        /// Unlike IsDiscreteOrContinuousUsingLevels, access is not checked, so outputs can match
        /// too.
        /// </summary>
        public static bool IsContinousUsingLevels(this IParameterItf iPar)
        {
            return (iPar.Nature == ParameterNature.eNatureContinuous && iPar.UseLevels);
        }

        /// <summary>
        /// Requires both the discrete nature and a discrete container; any exception, including
        /// from a null parameter, gives false.
        /// </summary>
        public static bool IsDiscrete(this IParameterItf iPar)
        {
            try
            {
                if (iPar.Nature != ParameterNature.eNatureDiscrete) return false;
                IDiscreteItf d = GetDiscreteItf(iPar);
                if (d == null) return false;
                return true;
            }
            catch { return false; }
        }

        public static bool IsBoolean(this IParameterItf iPar)
        {
            return (iPar.Nature == ParameterNature.eNatureBoolean);
        }

        public static bool IsArrayBased(this IParameterItf iPar)
        {
            return (iPar.Nature == ParameterNature.eNatureArrayBased);
        }

        public static bool IsDerived(this IParameterItf iPar)
        {
            return (iPar.Nature == ParameterNature.eNatureDerived);
        }

        /// <summary>
        /// Only the presence of the attribute counts; its value is not read.
        /// </summary>
        public static bool IsPds(this IParameterItf iPar)
        {
            return iPar.HasAttribute(ATTRIB_UNCERTAINTY);
        }

        public static bool IsPDSOutput(this IParameterItf iPar)
        {
            return iPar.HasAttribute(ATTRIB_PDSOUTPUT);
        }

        /// <summary>
        /// Any parameter without the uncertainty attribute counts, outputs included.
        /// </summary>
        public static bool IsOpt(this IParameterItf iPar)
        {
            return !IsPds(iPar);
        }

        /// <summary>
        /// These accessors return null when the container is of another kind and throw on a null
        /// parameter.
        /// </summary>
        public static IContinuousItf GetContinuousItf(this IParameterItf iPar)
        {
            object val = iPar.ValueContainer;
            IContinuousItf ctItf = val as IContinuousItf;
            return ctItf;
        }

        public static IDiscreteItf GetDiscreteItf(this IParameterItf iPar)
        {
            object val = iPar.ValueContainer;
            IDiscreteItf dcItf = val as IDiscreteItf;
            return dcItf;
        }

        public static IBooleanItf GetBooleanItf(this IParameterItf iPar)
        {
            object val = iPar.ValueContainer;
            IBooleanItf bItf = val as IBooleanItf;
            return bItf;
        }

        public static IContinuousOutputItf GetContinuousOutputItf(this IParameterItf iPar)
        {
            object val = iPar.ValueContainer;
            IContinuousOutputItf coItf = val as IContinuousOutputItf;
            return coItf;
        }

        public static IDerivedOutputItf GetDerivedOutputItf(this IParameterItf iPar)
        {
            object val = iPar.ValueContainer;
            IDerivedOutputItf doItf = val as IDerivedOutputItf;
            return doItf;
        }

        /// <summary>
        /// Read from the parameter's template, not from the value container that the continuous
        /// bound accessors below use, so the two can differ.
        /// </summary>
        public static double GetPhysicalLowerBoundForParameter(this IParameterItf iPar)
        {
            return iPar.Template.LowerBound;
        }

        public static double GetPhysicalUpperBoundForParameter(this IParameterItf iPar)
        {
            return iPar.Template.UpperBound;
        }



        /// <summary>
        /// The continuous accessors below all throw ApplicationException when the container does
        /// not implement the continuous interface.
        /// </summary>
        public static double GetLowerBoundForContinuousInputParameter(this IParameterItf iPar)
        {
            IContinuousItf ctItf = GetContinuousItf(iPar);
            if (ctItf == null) throw new ApplicationException("Parameter doesn't have a Continuous interface");
            return ctItf.LowerBound;
        }

        public static double GetUpperBoundForContinuousInputParameter(this IParameterItf iPar)
        {
            IContinuousItf ctItf = GetContinuousItf(iPar);
            if (ctItf == null) throw new ApplicationException("Parameter doesn't have a Continuous interface");
            return ctItf.UpperBound;
        }

        public static void SetLowerBoundForContinuousInputParameter(this IParameterItf iPar, double dVal)
        {
            IContinuousItf ctItf = GetContinuousItf(iPar);
            if (ctItf == null) throw new ApplicationException("Parameter doesn't have a Continuous interface");
            ctItf.LowerBound = (double)dVal;
        }

        public static void SetUpperBoundForContinuousInputParameter(this IParameterItf iPar, double dVal)
        {
            IContinuousItf ctItf = GetContinuousItf(iPar);
            if (ctItf == null) throw new ApplicationException("Parameter doesn't have a Continuous interface");
            ctItf.UpperBound = (double)dVal;
        }

        public static void SetCurrentValueForContinuousInputParameter(this IParameterItf iPar, double dVal)
        {
            IContinuousItf ctItf = GetContinuousItf(iPar);
            if (ctItf == null) throw new ApplicationException("Parameter doesn't have a Continuous interface");
            ctItf.CurrentValue = (double)dVal;
        }

        public static void SetInitialValueForContinuousInputParameter(this IParameterItf iPar, double dVal)
        {
            IContinuousItf ctItf = GetContinuousItf(iPar);
            if (ctItf == null) throw new ApplicationException("Parameter doesn't have a Continuous interface");
            ctItf.InitialValue = (double)dVal;
        }

        public static double GetCurrentValueForContinuousInputParameter(this IParameterItf iPar)
        {
            IContinuousItf ctItf = GetContinuousItf(iPar);
            if (ctItf == null) throw new ApplicationException("Parameter doesn't have a Continuous interface");
            return ctItf.CurrentValue;
        }

        public static double GetInitialValueForContinuousInputParameter(this IParameterItf iPar)
        {
            IContinuousItf ctItf = GetContinuousItf(iPar);
            if (ctItf == null) throw new ApplicationException("Parameter doesn't have a Continuous interface");
            return ctItf.InitialValue;
        }

        /// <summary>
        /// Three outcomes: null when the attribute exists with a null value, the string when its
        /// value is a string, and an empty string when the parameter is null, the attribute is
        /// missing, or the value is not a string (an integer value gives "").
        /// </summary>
        public static string GetStringAttributeByName(this IParameterItf param, string attributeName, string attributeValueName = null)
        {
            if (param != null && param.HasAttribute(attributeName))
            {
                object oValueAtt = param.GetAttributeValue(attributeName, attributeValueName);
                if (oValueAtt == null) return null;
                else if (oValueAtt is string)
                    return oValueAtt as string;
            }
            return string.Empty;
        }

        /// <summary>
        /// Dispatches on the static type T: int and double go to the typed setters, string to the
        /// string setter, and a null value to the string setter with null. Values are converted
        /// with the invariant culture. Any other IConvertible type, such as long or bool, throws
        /// ApplicationException.
        /// </summary>
        public static void AddOrChangeAttribute<T>(this IParameterItf iPar, string attName, string attValueTypeName, T newval)
            where T : IConvertible
        {
            Type vType = newval == null ? typeof(string) : typeof(T);
            if (vType == typeof(int))
            {
                int iNewVal = newval.ToInt32(CultureInfo.InvariantCulture);
                iPar.AddOrChangeIntegerAttribute(attName, attValueTypeName, iNewVal);
            }
            else if (vType == typeof(double))
            {
                double dNewVal = newval.ToDouble(CultureInfo.InvariantCulture);
                iPar.AddOrChangeDoubleAttribute(attName, attValueTypeName, dNewVal);
            }
            else if (vType == typeof(string))
            {
                string sNewVal = newval == null ? null : newval.ToString(CultureInfo.InvariantCulture);
                iPar.AddOrChangeStringAttribute(attName, attValueTypeName, sNewVal);
            }
            else throw new ApplicationException("Not supported");
        }

        /// <summary>
        /// Reads the attribute with the same name used as value name and parses it as a
        /// case-sensitive enum name or number. A missing, null, non-string or unparseable value
        /// falls back to continuous.
        /// </summary>
        public static ParameterNature GetIntrinsicTypeAttributeValue(this IParameterItf param)
        {
            string strVal = GetStringAttributeByName(param, ATTRIB_INTRINSICTYPE, ATTRIB_INTRINSICTYPE);
            ParameterNature retval;
            if (!String.IsNullOrEmpty(strVal) && Enum.TryParse(strVal, out retval))
                return retval;
            return ParameterNature.eNatureContinuous;
        }
    }
}
