/*
 * Gives typed, name-based access to ten stored properties of a DeveloperChartDataObject entity:
 * the axes map, the two axis natures, the 3D flag, five graphics references and the data variable
 * list. The reader validates the entity's type string in its constructor and forwards each
 * property read to IReadDataModel.GetProperty, casting the result to the declared type. The writer
 * derives from the reader, hides each property with a read-write version, and writes through
 * Project.SetProperties with a one-entry dictionary keyed by the property name. Static Get and Set
 * helpers construct a reader or writer per call, so the type check runs every time.
 */
#pragma warning disable 1591
namespace Melmedex.DesignXplorer.DataModel
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public  class DeveloperChartDataObjectEntityReader
    {
        /// <summary>
        /// Compared ordinally with DataReference.Type; any other string, even one differing only in
        /// case, makes the constructor throw.
        /// </summary>
        public const string TypeString = "DeveloperChartDataObject";
    
        /// <summary>
        /// Protected for the writer's setters; assigned only after the type check.
        /// </summary>
        protected readonly global::Melmedex.Core.DataModel.DataReference _entity;
        /// <summary>
        /// Private, so the writer keeps its own Project-typed field pointing at the same instance.
        /// </summary>
        private readonly global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;

        /// <summary>
        /// Validates before storing anything. A null entityReference fails on the Type access, and
        /// a null project is noticed only at the first read.
        /// </summary>
        public DeveloperChartDataObjectEntityReader(global::Melmedex.Core.DataModel.DataReference entityReference, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                // The message includes the actual type string.
                throw new global::System.ArgumentException("Expected entity of type DeveloperChartDataObject, got " + entityReference.Type, "entityReference");
            }

            this._entity = entityReference;
            this._project = project;
        }

        /// <summary>
        /// Axes of the parallel diagram
        /// </summary>
        public object Axes
        {
            get
            {
                // Typed as object here, so the cast cannot fail; callers cast the value to the
                // type that was stored.
                return (object)(_project.GetProperty(_entity, "Axes"));
            }
        }

        /// <summary>
        /// Is the nature of the X Axis categorical or numeric ?
        /// </summary>
        public object XAxisNature
        {
            get
            {
                // Returned as the stored object; an enum value stored here comes back boxed and
                // must be unboxed to its exact enum type.
                return (object)(_project.GetProperty(_entity, "XAxisNature"));
            }
        }

        /// <summary>
        /// Is the nature of the Y Axis categorical or numeric ?
        /// </summary>
        public object YAxisNature
        {
            get
            {
                // Read separately from XAxisNature, under its own name.
                return (object)(_project.GetProperty(_entity, "YAxisNature"));
            }
        }

        /// <summary>
        /// Boolean switch if 3D mode is available
        /// </summary>
        public bool Is3DModeAvailable
        {
            get
            {
                // Unboxing to bool throws NullReferenceException when the stored value is null and
                // InvalidCastException when it is not a boxed bool.
                return ((bool)_project.GetProperty(_entity, "Is3DModeAvailable"));
            }
        }

        /// <summary>
        /// graphics variable. 
        /// </summary>
        public global::Melmedex.Core.DataModel.DataReference GraphicsVariable
        {
            get
            {
                // A null reference passes the cast; any other stored type throws
                // InvalidCastException.
                return ((global::Melmedex.Core.DataModel.DataReference)_project.GetProperty(_entity, "GraphicsVariable"));
            }
        }

        /// <summary>
        /// fixed data variable for the graph color axis
        /// </summary>
        public global::Melmedex.Core.DataModel.DataReference GraphicsVariableManuf
        {
            get
            {
                // Read under its own name, independently of GraphicsVariable.
                return ((global::Melmedex.Core.DataModel.DataReference)_project.GetProperty(_entity, "GraphicsVariableManuf"));
            }
        }

        /// <summary>
        /// The three axis references have no summary; each is a single GetProperty read under a
        /// name matching the property.
        /// </summary>
        public global::Melmedex.Core.DataModel.DataReference GraphicsXAxis
        {
            get
            {
                return ((global::Melmedex.Core.DataModel.DataReference)_project.GetProperty(_entity, "GraphicsXAxis"));
            }
        }

        public global::Melmedex.Core.DataModel.DataReference GraphicsYAxis
        {
            get
            {
                return ((global::Melmedex.Core.DataModel.DataReference)_project.GetProperty(_entity, "GraphicsYAxis"));
            }
        }

        public global::Melmedex.Core.DataModel.DataReference GraphicsZAxis
        {
            get
            {
                return ((global::Melmedex.Core.DataModel.DataReference)_project.GetProperty(_entity, "GraphicsZAxis"));
            }
        }

        /// <summary>
        /// DataVariable data references
        /// </summary>
        public global::System.Collections.Generic.List<global::Melmedex.Core.DataModel.DataReference> DataVariables
        {
            get
            {
                // The list cast needs exactly List<DataReference> at run time.
                return ((global::System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>)_project.GetProperty(_entity, "DataVariables"));
            }
        }

        /// <summary>
        /// Axes of the parallel diagram
        /// </summary>
        public static object GetAxes(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            // A reader is built for this one call, so a wrong entity type throws ArgumentException
            // before the read.
            return (new DeveloperChartDataObjectEntityReader(entity, project)).Axes;
        }

        /// <summary>
        /// Axes of the parallel diagram
        /// </summary>
        public static void SetAxes(global::Melmedex.Core.DataModel.DataReference entity, object Axes, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            (new DeveloperChartDataObjectEntityWriter(entity, project)).Axes = Axes;
        }


        /// <summary>
        /// Is the nature of the X Axis categorical or numeric ?
        /// </summary>
        public static object GetXAxisNature(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            // Per-call reader; the result is the stored object, unchanged.
            return (new DeveloperChartDataObjectEntityReader(entity, project)).XAxisNature;
        }

        /// <summary>
        /// Is the nature of the X Axis categorical or numeric ?
        /// </summary>
        public static void SetXAxisNature(global::Melmedex.Core.DataModel.DataReference entity, object XAxisNature, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            (new DeveloperChartDataObjectEntityWriter(entity, project)).XAxisNature = XAxisNature;
        }


        /// <summary>
        /// Is the nature of the Y Axis categorical or numeric ?
        /// </summary>
        public static object GetYAxisNature(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return (new DeveloperChartDataObjectEntityReader(entity, project)).YAxisNature;
        }

        /// <summary>
        /// Is the nature of the Y Axis categorical or numeric ?
        /// </summary>
        public static void SetYAxisNature(global::Melmedex.Core.DataModel.DataReference entity, object YAxisNature, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            (new DeveloperChartDataObjectEntityWriter(entity, project)).YAxisNature = YAxisNature;
        }


        /// <summary>
        /// Boolean switch if 3D mode is available
        /// </summary>
        public static bool GetIs3DModeAvailable(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            // Follows the bool unboxing rule, so a null stored value throws here as well.
            return (new DeveloperChartDataObjectEntityReader(entity, project)).Is3DModeAvailable;
        }

        /// <summary>
        /// Boolean switch if 3D mode is available
        /// </summary>
        public static void SetIs3DModeAvailable(global::Melmedex.Core.DataModel.DataReference entity, bool Is3DModeAvailable, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            (new DeveloperChartDataObjectEntityWriter(entity, project)).Is3DModeAvailable = Is3DModeAvailable;
        }


        /// <summary>
        /// graphics variable. 
        /// </summary>
        public static global::Melmedex.Core.DataModel.DataReference GetGraphicsVariable(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            // Reads GraphicsVariable through a fresh reader on each call.
            return (new DeveloperChartDataObjectEntityReader(entity, project)).GraphicsVariable;
        }

        /// <summary>
        /// graphics variable. 
        /// </summary>
        public static void SetGraphicsVariable(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.DataReference GraphicsVariable, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            (new DeveloperChartDataObjectEntityWriter(entity, project)).GraphicsVariable = GraphicsVariable;
        }


        /// <summary>
        /// fixed data variable for the graph color axis
        /// </summary>
        public static global::Melmedex.Core.DataModel.DataReference GetGraphicsVariableManuf(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return (new DeveloperChartDataObjectEntityReader(entity, project)).GraphicsVariableManuf;
        }

        /// <summary>
        /// fixed data variable for the graph color axis
        /// </summary>
        public static void SetGraphicsVariableManuf(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.DataReference GraphicsVariableManuf, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            (new DeveloperChartDataObjectEntityWriter(entity, project)).GraphicsVariableManuf = GraphicsVariableManuf;
        }


        /// <summary>
        /// Static read of GraphicsXAxis; like the other static getters, it validates the entity
        /// first.
        /// </summary>
        public static global::Melmedex.Core.DataModel.DataReference GetGraphicsXAxis(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return (new DeveloperChartDataObjectEntityReader(entity, project)).GraphicsXAxis;
        }

        /// <summary>
        /// Builds a writer, whose base constructor validates the entity, and assigns through its
        /// setter.
        /// </summary>
        public static void SetGraphicsXAxis(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.DataReference GraphicsXAxis, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            (new DeveloperChartDataObjectEntityWriter(entity, project)).GraphicsXAxis = GraphicsXAxis;
        }


        public static global::Melmedex.Core.DataModel.DataReference GetGraphicsYAxis(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return (new DeveloperChartDataObjectEntityReader(entity, project)).GraphicsYAxis;
        }

        public static void SetGraphicsYAxis(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.DataReference GraphicsYAxis, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            (new DeveloperChartDataObjectEntityWriter(entity, project)).GraphicsYAxis = GraphicsYAxis;
        }


        public static global::Melmedex.Core.DataModel.DataReference GetGraphicsZAxis(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return (new DeveloperChartDataObjectEntityReader(entity, project)).GraphicsZAxis;
        }

        public static void SetGraphicsZAxis(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.DataReference GraphicsZAxis, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            (new DeveloperChartDataObjectEntityWriter(entity, project)).GraphicsZAxis = GraphicsZAxis;
        }


        /// <summary>
        /// DataVariable data references
        /// </summary>
        public static global::System.Collections.Generic.List<global::Melmedex.Core.DataModel.DataReference> GetDataVariables(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            // Returns the DataVariables list fetched for this call.
            return (new DeveloperChartDataObjectEntityReader(entity, project)).DataVariables;
        }

        /// <summary>
        /// DataVariable data references
        /// </summary>
        public static void SetDataVariables(global::Melmedex.Core.DataModel.DataReference entity, global::System.Collections.Generic.List<global::Melmedex.Core.DataModel.DataReference> DataVariables, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            (new DeveloperChartDataObjectEntityWriter(entity, project)).DataVariables = DataVariables;
        }

    }


    /// <summary>
    /// Entity writer for writable properties of DeveloperChartDataObject.
    /// This is part of an auto-generated typed data model. Do not modify.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public  class DeveloperChartDataObjectEntityWriter : DeveloperChartDataObjectEntityReader
    {
        /// <summary>
        /// The same project instance as the base field, typed as Project for SetProperties.
        /// </summary>
        private readonly global::Melmedex.Core.DataModel.ProjectSystem.Project _project;

        /// <summary>
        /// The base constructor runs first, so the type check happens before this assignment.
        /// </summary>
        public DeveloperChartDataObjectEntityWriter(global::Melmedex.Core.DataModel.DataReference entityReference, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        /// <summary>
        /// Axes of the parallel diagram
        /// </summary>
        public new object Axes
        {
            get
            {
                // Reads go to the base getter; the new modifier hides it, so the setter exists
                // only on writer-typed references.
                return base.Axes;
            }
            set
            {
                // Builds a single-entry dictionary keyed exactly as the base getter reads, so a
                // write and a later read address the same property.
                global::System.Collections.Generic.Dictionary<string, object> dict = new global::System.Collections.Generic.Dictionary<string, object>();
                dict.Add("Axes", value);
                this._project.SetProperties(_entity, dict);
            }
        }

        /// <summary>
        /// Is the nature of the X Axis categorical or numeric ?
        /// </summary>
        public new object XAxisNature
        {
            get
            {
                return base.XAxisNature;
            }
            set
            {
                // Any object is stored as given; the nature value is not checked.
                global::System.Collections.Generic.Dictionary<string, object> dict = new global::System.Collections.Generic.Dictionary<string, object>();
                dict.Add("XAxisNature", value);
                this._project.SetProperties(_entity, dict);
            }
        }

        /// <summary>
        /// Is the nature of the Y Axis categorical or numeric ?
        /// </summary>
        public new object YAxisNature
        {
            get
            {
                return base.YAxisNature;
            }
            set
            {
                // Same single-entry write, keyed YAxisNature.
                global::System.Collections.Generic.Dictionary<string, object> dict = new global::System.Collections.Generic.Dictionary<string, object>();
                dict.Add("YAxisNature", value);
                this._project.SetProperties(_entity, dict);
            }
        }

        /// <summary>
        /// Boolean switch if 3D mode is available
        /// </summary>
        public new bool Is3DModeAvailable
        {
            get
            {
                return base.Is3DModeAvailable;
            }
            set
            {
                // The bool is boxed into the dictionary, matching the unboxing cast in the base
                // getter.
                global::System.Collections.Generic.Dictionary<string, object> dict = new global::System.Collections.Generic.Dictionary<string, object>();
                dict.Add("Is3DModeAvailable", value);
                this._project.SetProperties(_entity, dict);
            }
        }

        /// <summary>
        /// graphics variable. 
        /// </summary>
        public new global::Melmedex.Core.DataModel.DataReference GraphicsVariable
        {
            get
            {
                return base.GraphicsVariable;
            }
            set
            {
                // A null reference is passed on as the stored value.
                global::System.Collections.Generic.Dictionary<string, object> dict = new global::System.Collections.Generic.Dictionary<string, object>();
                dict.Add("GraphicsVariable", value);
                this._project.SetProperties(_entity, dict);
            }
        }

        /// <summary>
        /// fixed data variable for the graph color axis
        /// </summary>
        public new global::Melmedex.Core.DataModel.DataReference GraphicsVariableManuf
        {
            get
            {
                return base.GraphicsVariableManuf;
            }
            set
            {
                // Written under GraphicsVariableManuf only; GraphicsVariable is left untouched.
                global::System.Collections.Generic.Dictionary<string, object> dict = new global::System.Collections.Generic.Dictionary<string, object>();
                dict.Add("GraphicsVariableManuf", value);
                this._project.SetProperties(_entity, dict);
            }
        }

        /// <summary>
        /// As with the other axis setters, one assignment sends one SetProperties call.
        /// </summary>
        public new global::Melmedex.Core.DataModel.DataReference GraphicsXAxis
        {
            get
            {
                return base.GraphicsXAxis;
            }
            set
            {
                global::System.Collections.Generic.Dictionary<string, object> dict = new global::System.Collections.Generic.Dictionary<string, object>();
                dict.Add("GraphicsXAxis", value);
                this._project.SetProperties(_entity, dict);
            }
        }

        public new global::Melmedex.Core.DataModel.DataReference GraphicsYAxis
        {
            get
            {
                return base.GraphicsYAxis;
            }
            set
            {
                global::System.Collections.Generic.Dictionary<string, object> dict = new global::System.Collections.Generic.Dictionary<string, object>();
                dict.Add("GraphicsYAxis", value);
                this._project.SetProperties(_entity, dict);
            }
        }

        public new global::Melmedex.Core.DataModel.DataReference GraphicsZAxis
        {
            get
            {
                return base.GraphicsZAxis;
            }
            set
            {
                global::System.Collections.Generic.Dictionary<string, object> dict = new global::System.Collections.Generic.Dictionary<string, object>();
                dict.Add("GraphicsZAxis", value);
                this._project.SetProperties(_entity, dict);
            }
        }

        /// <summary>
        /// DataVariable data references
        /// </summary>
        public new global::System.Collections.Generic.List<global::Melmedex.Core.DataModel.DataReference> DataVariables
        {
            get
            {
                return base.DataVariables;
            }
            set
            {
                // Sends the given list under DataVariables in one SetProperties call.
                global::System.Collections.Generic.Dictionary<string, object> dict = new global::System.Collections.Generic.Dictionary<string, object>();
                dict.Add("DataVariables", value);
                this._project.SetProperties(_entity, dict);
            }
        }
    }

}
#pragma warning restore 1591
