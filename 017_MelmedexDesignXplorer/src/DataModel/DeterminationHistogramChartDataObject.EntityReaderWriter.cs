/*
 * Gives typed, name-based access to the twelve stored properties of a
 * DeterminationHistogramChartDataObject entity: parameter lists, chart and axis references, the
 * determination type, the axes data and two R2 percentages. The reader validates the entity's type
 * string in its constructor and turns each property read into an IReadDataModel.GetProperty call,
 * casting the result to the declared type. The writer derives from the reader and hides each
 * property with a read-write version. It writes by handing Project.SetProperties a one-entry
 * dictionary keyed by the property name. Static Get and Set helpers create a reader or writer per
 * call, so each call repeats the type check.
 */
#pragma warning disable 1591
namespace Melmedex.DesignXplorer.DataModel
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public  class DeterminationHistogramChartDataObjectEntityReader
    {
        /// <summary>
        /// Must match DataReference.Type exactly under ordinal string comparison, or construction
        /// throws ArgumentException.
        /// </summary>
        public const string TypeString = "DeterminationHistogramChartDataObject";
    
        /// <summary>
        /// Protected so the writer's setters can address the same entity; set once in the
        /// constructor.
        /// </summary>
        protected readonly global::Melmedex.Core.DataModel.DataReference _entity;
        /// <summary>
        /// Private to the reader; the writer stores the same instance again, typed as Project, to
        /// reach SetProperties.
        /// </summary>
        private readonly global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;

        /// <summary>
        /// Checks the type before assigning either field. A null entityReference fails on the Type
        /// access, and a null project fails only at the first read.
        /// </summary>
        public DeterminationHistogramChartDataObjectEntityReader(global::Melmedex.Core.DataModel.DataReference entityReference, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                // The message carries the actual type string, so a wrong entity can be identified
                // from the exception alone.
                throw new global::System.ArgumentException("Expected entity of type DeterminationHistogramChartDataObject, got " + entityReference.Type, "entityReference");
            }

            this._entity = entityReference;
            this._project = project;
        }

        /// <summary>
        /// The output parameters of the moddel used for the histogram bar charts
        /// </summary>
        public global::System.Collections.Generic.List<global::Melmedex.Core.DataModel.DataReference> OutputParameters
        {
            get
            {
                // The List cast needs the exact runtime type List<DataReference>; a null stored
                // value passes through as null.
                return ((global::System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>)_project.GetProperty(_entity, "OutputParameters"));
            }
        }

        /// <summary>
        /// The input parameters of the moddel used for the histogram bar charts
        /// </summary>
        public global::System.Collections.Generic.List<global::Melmedex.Core.DataModel.DataReference> InputParameters
        {
            get
            {
                // Same lookup as OutputParameters but under the InputParameters name; the two
                // lists are fetched separately on each access.
                return ((global::System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>)_project.GetProperty(_entity, "InputParameters"));
            }
        }

        /// <summary>
        /// the bar chart of the determination plot
        /// </summary>
        public global::Melmedex.Core.DataModel.DataReference BarChart
        {
            get
            {
                // A single reference cast; a stored value of another type throws
                // InvalidCastException here.
                return ((global::Melmedex.Core.DataModel.DataReference)_project.GetProperty(_entity, "BarChart"));
            }
        }

        /// <summary>
        /// a stub referring to the choosen chartt
        /// </summary>
        public global::Melmedex.Core.DataModel.DataReference Label
        {
            get
            {
                // Stored under the singular name Label; the string must match the writer's key
                // exactly.
                return ((global::Melmedex.Core.DataModel.DataReference)_project.GetProperty(_entity, "Label"));
            }
        }

        /// <summary>
        /// The list of variable data references used in the bar graph
        /// </summary>
        public global::System.Collections.Generic.List<global::Melmedex.Core.DataModel.DataReference> Bar_Variables
        {
            get
            {
                // Names containing an underscore are used verbatim as the GetProperty key.
                return ((global::System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>)_project.GetProperty(_entity, "Bar_Variables"));
            }
        }

        /// <summary>
        /// The list of DataVariable data references used in the bar graph
        /// </summary>
        public global::System.Collections.Generic.List<global::Melmedex.Core.DataModel.DataReference> Bar_DataVariables
        {
            get
            {
                // This reader does not relate it to Bar_Variables; any pairing by index is kept by
                // the code that writes both lists.
                return ((global::System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>)_project.GetProperty(_entity, "Bar_DataVariables"));
            }
        }

        /// <summary>
        /// Determination Type: Sensitivity or Full Metamodel
        /// </summary>
        public object DeterminationType
        {
            get
            {
                // Returned as object with no conversion, so callers must cast it back to whatever
                // type was stored.
                return (object)(_project.GetProperty(_entity, "DeterminationType"));
            }
        }

        /// <summary>
        /// Axes properties for Bottom Axis
        /// </summary>
        public global::Melmedex.Core.DataModel.DataReference XBottomAxis
        {
            get
            {
                // Axis references are fetched like any other reference property; a null result
                // passes the cast.
                return ((global::Melmedex.Core.DataModel.DataReference)_project.GetProperty(_entity, "XBottomAxis"));
            }
        }

        /// <summary>
        /// Axes properties for Left Axis
        /// </summary>
        public global::Melmedex.Core.DataModel.DataReference YLeftAxis
        {
            get
            {
                // Read independently of XBottomAxis; the two axis references are not fetched or
                // cached together.
                return ((global::Melmedex.Core.DataModel.DataReference)_project.GetProperty(_entity, "YLeftAxis"));
            }
        }

        /// <summary>
        /// Axes data descrition as a string
        /// </summary>
        public object Axes
        {
            get
            {
                // Typed as object although most properties here have concrete types, so this cast
                // cannot fail.
                return (object)(_project.GetProperty(_entity, "Axes"));
            }
        }

        /// <summary>
        /// Full Model Threshold for model inputs
        /// </summary>
        public double FullModelR2
        {
            get
            {
                // Unboxing to double needs exactly a boxed double: a stored null throws
                // NullReferenceException, and a boxed int or float throws InvalidCastException.
                return ((double)_project.GetProperty(_entity, "FullModelR2"));
            }
        }

        /// <summary>
        /// Threshold for model inputs
        /// </summary>
        public double ThresholdR2
        {
            get
            {
                // Same unboxing rule as FullModelR2; a value written through the writer's double
                // setter is boxed as double and so reads back without error.
                return ((double)_project.GetProperty(_entity, "ThresholdR2"));
            }
        }

        /// <summary>
        /// The output parameters of the moddel used for the histogram bar charts
        /// </summary>
        public static global::System.Collections.Generic.List<global::Melmedex.Core.DataModel.DataReference> GetOutputParameters(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            // Builds a reader for this call only, so a wrong entity type throws ArgumentException
            // before the property is read.
            return (new DeterminationHistogramChartDataObjectEntityReader(entity, project)).OutputParameters;
        }

        /// <summary>
        /// The output parameters of the moddel used for the histogram bar charts
        /// </summary>
        public static void SetOutputParameters(global::Melmedex.Core.DataModel.DataReference entity, global::System.Collections.Generic.List<global::Melmedex.Core.DataModel.DataReference> OutputParameters, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            (new DeterminationHistogramChartDataObjectEntityWriter(entity, project)).OutputParameters = OutputParameters;
        }


        /// <summary>
        /// Reads the InputParameters list through a one-off reader, with the same type check as
        /// every static getter.
        /// </summary>
        public static global::System.Collections.Generic.List<global::Melmedex.Core.DataModel.DataReference> GetInputParameters(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return (new DeterminationHistogramChartDataObjectEntityReader(entity, project)).InputParameters;
        }

        /// <summary>
        /// The input parameters of the moddel used for the histogram bar charts
        /// </summary>
        public static void SetInputParameters(global::Melmedex.Core.DataModel.DataReference entity, global::System.Collections.Generic.List<global::Melmedex.Core.DataModel.DataReference> InputParameters, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            (new DeterminationHistogramChartDataObjectEntityWriter(entity, project)).InputParameters = InputParameters;
        }


        /// <summary>
        /// Returns the chart reference; a wrong entity type throws from the reader constructor.
        /// </summary>
        public static global::Melmedex.Core.DataModel.DataReference GetBarChart(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return (new DeterminationHistogramChartDataObjectEntityReader(entity, project)).BarChart;
        }

        /// <summary>
        /// the bar chart of the determination plot
        /// </summary>
        public static void SetBarChart(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.DataReference BarChart, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            (new DeterminationHistogramChartDataObjectEntityWriter(entity, project)).BarChart = BarChart;
        }


        /// <summary>
        /// Returns the Label reference through a per-call reader.
        /// </summary>
        public static global::Melmedex.Core.DataModel.DataReference GetLabel(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return (new DeterminationHistogramChartDataObjectEntityReader(entity, project)).Label;
        }

        /// <summary>
        /// a stub referring to the choosen chartt
        /// </summary>
        public static void SetLabel(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.DataReference Label, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            (new DeterminationHistogramChartDataObjectEntityWriter(entity, project)).Label = Label;
        }


        /// <summary>
        /// The list of variable data references used in the bar graph
        /// </summary>
        public static global::System.Collections.Generic.List<global::Melmedex.Core.DataModel.DataReference> GetBar_Variables(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            // Creates a reader on each call, so repeated calls repeat both the type check and the
            // lookup.
            return (new DeterminationHistogramChartDataObjectEntityReader(entity, project)).Bar_Variables;
        }

        /// <summary>
        /// The list of variable data references used in the bar graph
        /// </summary>
        public static void SetBar_Variables(global::Melmedex.Core.DataModel.DataReference entity, global::System.Collections.Generic.List<global::Melmedex.Core.DataModel.DataReference> Bar_Variables, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            (new DeterminationHistogramChartDataObjectEntityWriter(entity, project)).Bar_Variables = Bar_Variables;
        }


        /// <summary>
        /// Static counterpart of Bar_DataVariables, reading the list under its own name.
        /// </summary>
        public static global::System.Collections.Generic.List<global::Melmedex.Core.DataModel.DataReference> GetBar_DataVariables(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return (new DeterminationHistogramChartDataObjectEntityReader(entity, project)).Bar_DataVariables;
        }

        /// <summary>
        /// The list of DataVariable data references used in the bar graph
        /// </summary>
        public static void SetBar_DataVariables(global::Melmedex.Core.DataModel.DataReference entity, global::System.Collections.Generic.List<global::Melmedex.Core.DataModel.DataReference> Bar_DataVariables, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            (new DeterminationHistogramChartDataObjectEntityWriter(entity, project)).Bar_DataVariables = Bar_DataVariables;
        }


        /// <summary>
        /// Determination Type: Sensitivity or Full Metamodel
        /// </summary>
        public static object GetDeterminationType(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            // The value comes back as stored, typed object.
            return (new DeterminationHistogramChartDataObjectEntityReader(entity, project)).DeterminationType;
        }

        /// <summary>
        /// Determination Type: Sensitivity or Full Metamodel
        /// </summary>
        public static void SetDeterminationType(global::Melmedex.Core.DataModel.DataReference entity, object DeterminationType, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            (new DeterminationHistogramChartDataObjectEntityWriter(entity, project)).DeterminationType = DeterminationType;
        }


        /// <summary>
        /// Static read of XBottomAxis; nothing is cached between calls.
        /// </summary>
        public static global::Melmedex.Core.DataModel.DataReference GetXBottomAxis(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return (new DeterminationHistogramChartDataObjectEntityReader(entity, project)).XBottomAxis;
        }

        /// <summary>
        /// Axes properties for Bottom Axis
        /// </summary>
        public static void SetXBottomAxis(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.DataReference XBottomAxis, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            (new DeterminationHistogramChartDataObjectEntityWriter(entity, project)).XBottomAxis = XBottomAxis;
        }


        /// <summary>
        /// Static read of YLeftAxis through a per-call reader.
        /// </summary>
        public static global::Melmedex.Core.DataModel.DataReference GetYLeftAxis(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return (new DeterminationHistogramChartDataObjectEntityReader(entity, project)).YLeftAxis;
        }

        /// <summary>
        /// Axes properties for Left Axis
        /// </summary>
        public static void SetYLeftAxis(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.DataReference YLeftAxis, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            (new DeterminationHistogramChartDataObjectEntityWriter(entity, project)).YLeftAxis = YLeftAxis;
        }


        /// <summary>
        /// Returns the Axes value without conversion.
        /// </summary>
        public static object GetAxes(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return (new DeterminationHistogramChartDataObjectEntityReader(entity, project)).Axes;
        }

        /// <summary>
        /// Axes data descrition as a string
        /// </summary>
        public static void SetAxes(global::Melmedex.Core.DataModel.DataReference entity, object Axes, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            (new DeterminationHistogramChartDataObjectEntityWriter(entity, project)).Axes = Axes;
        }


        /// <summary>
        /// Subject to the same double unboxing rule as FullModelR2, so a null stored value throws.
        /// </summary>
        public static double GetFullModelR2(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return (new DeterminationHistogramChartDataObjectEntityReader(entity, project)).FullModelR2;
        }

        /// <summary>
        /// Full Model Threshold for model inputs
        /// </summary>
        public static void SetFullModelR2(global::Melmedex.Core.DataModel.DataReference entity, double FullModelR2, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            (new DeterminationHistogramChartDataObjectEntityWriter(entity, project)).FullModelR2 = FullModelR2;
        }


        /// <summary>
        /// Reads ThresholdR2 with the same double unboxing rule as GetFullModelR2.
        /// </summary>
        public static double GetThresholdR2(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return (new DeterminationHistogramChartDataObjectEntityReader(entity, project)).ThresholdR2;
        }

        /// <summary>
        /// Threshold for model inputs
        /// </summary>
        public static void SetThresholdR2(global::Melmedex.Core.DataModel.DataReference entity, double ThresholdR2, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            (new DeterminationHistogramChartDataObjectEntityWriter(entity, project)).ThresholdR2 = ThresholdR2;
        }
    }


    /// <summary>
    /// Entity writer for writable properties of DeterminationHistogramChartDataObject.
    /// This is part of an auto-generated typed data model. Do not modify.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public  class DeterminationHistogramChartDataObjectEntityWriter : DeterminationHistogramChartDataObjectEntityReader
    {
        /// <summary>
        /// The same project instance passed to the base, typed as Project here because writes go
        /// through SetProperties.
        /// </summary>
        private readonly global::Melmedex.Core.DataModel.ProjectSystem.Project _project;

        /// <summary>
        /// The base constructor validates the entity type first, so a wrong type throws before this
        /// body runs.
        /// </summary>
        public DeterminationHistogramChartDataObjectEntityWriter(global::Melmedex.Core.DataModel.DataReference entityReference, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        /// <summary>
        /// The output parameters of the moddel used for the histogram bar charts
        /// </summary>
        public new global::System.Collections.Generic.List<global::Melmedex.Core.DataModel.DataReference> OutputParameters
        {
            get
            {
                // Reads defer to the reader's getter. The new modifier hides it rather than
                // overriding it, so the setter is reachable only through a writer-typed reference.
                return base.OutputParameters;
            }
            set
            {
                // A fresh dictionary holding only this property is built on each assignment, so
                // one assignment causes one SetProperties call.
                global::System.Collections.Generic.Dictionary<string, object> dict = new global::System.Collections.Generic.Dictionary<string, object>();
                // The key must equal the name the base getter reads.
                dict.Add("OutputParameters", value);
                this._project.SetProperties(_entity, dict);
            }
        }

        /// <summary>
        /// The input parameters of the moddel used for the histogram bar charts
        /// </summary>
        public new global::System.Collections.Generic.List<global::Melmedex.Core.DataModel.DataReference> InputParameters
        {
            get
            {
                return base.InputParameters;
            }
            set
            {
                // Same single-entry write as OutputParameters, keyed InputParameters.
                global::System.Collections.Generic.Dictionary<string, object> dict = new global::System.Collections.Generic.Dictionary<string, object>();
                dict.Add("InputParameters", value);
                this._project.SetProperties(_entity, dict);
            }
        }

        /// <summary>
        /// the bar chart of the determination plot
        /// </summary>
        public new global::Melmedex.Core.DataModel.DataReference BarChart
        {
            get
            {
                return base.BarChart;
            }
            set
            {
                // Writes the chart reference under BarChart; a null value is stored as given.
                global::System.Collections.Generic.Dictionary<string, object> dict = new global::System.Collections.Generic.Dictionary<string, object>();
                dict.Add("BarChart", value);
                this._project.SetProperties(_entity, dict);
            }
        }

        /// <summary>
        /// a stub referring to the choosen chartt
        /// </summary>
        public new global::Melmedex.Core.DataModel.DataReference Label
        {
            get
            {
                return base.Label;
            }
            set
            {
                // Keyed Label to match the reader's GetProperty name.
                global::System.Collections.Generic.Dictionary<string, object> dict = new global::System.Collections.Generic.Dictionary<string, object>();
                dict.Add("Label", value);
                this._project.SetProperties(_entity, dict);
            }
        }

        /// <summary>
        /// The list of variable data references used in the bar graph
        /// </summary>
        public new global::System.Collections.Generic.List<global::Melmedex.Core.DataModel.DataReference> Bar_Variables
        {
            get
            {
                return base.Bar_Variables;
            }
            set
            {
                // The underscore is kept in the key so the write lands on the name the reader
                // uses.
                global::System.Collections.Generic.Dictionary<string, object> dict = new global::System.Collections.Generic.Dictionary<string, object>();
                dict.Add("Bar_Variables", value);
                this._project.SetProperties(_entity, dict);
            }
        }

        /// <summary>
        /// The list of DataVariable data references used in the bar graph
        /// </summary>
        public new global::System.Collections.Generic.List<global::Melmedex.Core.DataModel.DataReference> Bar_DataVariables
        {
            get
            {
                return base.Bar_DataVariables;
            }
            set
            {
                // Written on its own; updating both bar lists takes two separate SetProperties
                // calls.
                global::System.Collections.Generic.Dictionary<string, object> dict = new global::System.Collections.Generic.Dictionary<string, object>();
                dict.Add("Bar_DataVariables", value);
                this._project.SetProperties(_entity, dict);
            }
        }

        /// <summary>
        /// Determination Type: Sensitivity or Full Metamodel
        /// </summary>
        public new object DeterminationType
        {
            get
            {
                return base.DeterminationType;
            }
            set
            {
                // Any object is accepted; its type is not checked before it is stored.
                global::System.Collections.Generic.Dictionary<string, object> dict = new global::System.Collections.Generic.Dictionary<string, object>();
                dict.Add("DeterminationType", value);
                this._project.SetProperties(_entity, dict);
            }
        }

        /// <summary>
        /// Axes properties for Bottom Axis
        /// </summary>
        public new global::Melmedex.Core.DataModel.DataReference XBottomAxis
        {
            get
            {
                return base.XBottomAxis;
            }
            set
            {
                // Stores the bottom axis reference under XBottomAxis.
                global::System.Collections.Generic.Dictionary<string, object> dict = new global::System.Collections.Generic.Dictionary<string, object>();
                dict.Add("XBottomAxis", value);
                this._project.SetProperties(_entity, dict);
            }
        }

        /// <summary>
        /// Axes properties for Left Axis
        /// </summary>
        public new global::Melmedex.Core.DataModel.DataReference YLeftAxis
        {
            get
            {
                return base.YLeftAxis;
            }
            set
            {
                global::System.Collections.Generic.Dictionary<string, object> dict = new global::System.Collections.Generic.Dictionary<string, object>();
                dict.Add("YLeftAxis", value);
                this._project.SetProperties(_entity, dict);
            }
        }

        /// <summary>
        /// Axes data descrition as a string
        /// </summary>
        public new object Axes
        {
            get
            {
                return base.Axes;
            }
            set
            {
                // Accepts any object for Axes; no conversion is applied.
                global::System.Collections.Generic.Dictionary<string, object> dict = new global::System.Collections.Generic.Dictionary<string, object>();
                dict.Add("Axes", value);
                this._project.SetProperties(_entity, dict);
            }
        }

        /// <summary>
        /// Full Model Threshold for model inputs
        /// </summary>
        public new double FullModelR2
        {
            get
            {
                return base.FullModelR2;
            }
            set
            {
                // The double is boxed when added to the dictionary, which is the form the double
                // getters unbox without error.
                global::System.Collections.Generic.Dictionary<string, object> dict = new global::System.Collections.Generic.Dictionary<string, object>();
                dict.Add("FullModelR2", value);
                this._project.SetProperties(_entity, dict);
            }
        }

        /// <summary>
        /// Threshold for model inputs
        /// </summary>
        public new double ThresholdR2
        {
            get
            {
                return base.ThresholdR2;
            }
            set
            {
                // Boxed as double like FullModelR2, so ThresholdR2 reads back through the reader's
                // unboxing cast.
                global::System.Collections.Generic.Dictionary<string, object> dict = new global::System.Collections.Generic.Dictionary<string, object>();
                dict.Add("ThresholdR2", value);
                this._project.SetProperties(_entity, dict);
            }
        }
    }
}
#pragma warning restore 1591
