/*
 * Gives typed, name-based access to four stored properties of a
 * DesignPointsParallelChartDataObject entity in the project data model. The reader checks the
 * entity's type string once in its constructor. After that, every property read becomes an
 * IReadDataModel.GetProperty call by name, and the result is cast to the declared type. The writer
 * derives from the reader and hides each property with a read-write version whose setter passes a
 * one-entry name-to-value dictionary to Project.SetProperties. The static Get and Set helpers
 * build a new reader or writer on every call, so each call repeats the type check.
 */
#pragma warning disable 1591
namespace Melmedex.DesignXplorer.DataModel
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public  class DesignPointsParallelChartDataObjectEntityReader
    {
        /// <summary>
        /// Compared with the DataReference Type using string inequality, which is ordinal in C#, so
        /// spelling and case must match exactly.
        /// </summary>
        public const string TypeString = "DesignPointsParallelChartDataObject";
    
        /// <summary>
        /// Protected so the writer can pass the same entity to SetProperties; assigned only in the
        /// constructor, after the type check has passed.
        /// </summary>
        protected readonly global::Melmedex.Core.DataModel.DataReference _entity;
        /// <summary>
        /// Private and typed for reading only, so the writer keeps a second field, typed as
        /// Project, that holds the same instance.
        /// </summary>
        private readonly global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;

        /// <summary>
        /// Reads entityReference.Type before storing anything, so a null reference fails there and
        /// a wrong type throws ArgumentException. The project argument is not checked, and a null
        /// one fails only at the first property read.
        /// </summary>
        public DesignPointsParallelChartDataObjectEntityReader(global::Melmedex.Core.DataModel.DataReference entityReference, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new global::System.ArgumentException("Expected entity of type DesignPointsParallelChartDataObject, got " + entityReference.Type, "entityReference");
            }

            this._entity = entityReference;
            this._project = project;
        }

        /// <summary>
        /// This is specific to SWBU project type.
        /// </summary>
        public global::Melmedex.Core.DataModel.DataReference Labels
        {
            // Every read goes back to the project through GetProperty and nothing is cached, so
            // two reads can return different results if the entity changes in between.
            get
            {
                // A null stored value passes the cast as null; a value of another runtime type
                // throws InvalidCastException here rather than at the caller.
                return ((global::Melmedex.Core.DataModel.DataReference)_project.GetProperty(_entity, "Labels"));
            }
        }

        /// <summary>
        /// Stores a dictionary of ParamReference to Variable DataReference
        /// </summary>
        public global::System.Collections.Generic.Dictionary<global::Melmedex.Core.DataModel.DataReference, global::Melmedex.Core.DataModel.DataReference> Variables
        {
            get
            {
                // The cast needs the exact generic type, so a dictionary stored with other key or
                // value type arguments throws InvalidCastException.
                return ((global::System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.DataReference, Melmedex.Core.DataModel.DataReference>)_project.GetProperty(_entity, "Variables"));
            }
        }

        /// <summary>
        /// Stores a dictionary of ParamReference to DataVariable DataReference
        /// </summary>
        public global::System.Collections.Generic.Dictionary<global::Melmedex.Core.DataModel.DataReference, global::Melmedex.Core.DataModel.DataReference> DataVariables
        {
            get
            {
                // Read under its own property name, separately from Variables, though both have
                // the same dictionary type; swapping the two names would still compile and return
                // the other map.
                return ((global::System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.DataReference, Melmedex.Core.DataModel.DataReference>)_project.GetProperty(_entity, "DataVariables"));
            }
        }

        /// <summary>
        /// This is specific to SWBU project type.
        /// </summary>
        public object Colors
        {
            get
            {
                // Typed as object, so the cast here cannot fail; callers must check the runtime
                // type of the value themselves.
                return (object)(_project.GetProperty(_entity, "Colors"));
            }
        }

        public static global::Melmedex.Core.DataModel.DataReference GetLabels(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            // A reader is built just for this call, so a wrong entity throws ArgumentException
            // from the constructor before any property is read.
            return (new DesignPointsParallelChartDataObjectEntityReader(entity, project)).Labels;
        }

        /// <summary>
        /// This is specific to SWBU project type.
        /// </summary>
        public static void SetLabels(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.DataReference Labels, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            (new DesignPointsParallelChartDataObjectEntityWriter(entity, project)).Labels = Labels;
        }


        public static global::System.Collections.Generic.Dictionary<global::Melmedex.Core.DataModel.DataReference, global::Melmedex.Core.DataModel.DataReference> GetVariables(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            // Same per-call reader pattern as GetLabels; the result is whatever GetProperty
            // returns under the Variables name.
            return (new DesignPointsParallelChartDataObjectEntityReader(entity, project)).Variables;
        }

        /// <summary>
        /// Stores a dictionary of ParamReference to Variable DataReference
        /// </summary>
        public static void SetVariables(global::Melmedex.Core.DataModel.DataReference entity, global::System.Collections.Generic.Dictionary<global::Melmedex.Core.DataModel.DataReference, global::Melmedex.Core.DataModel.DataReference> Variables, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            (new DesignPointsParallelChartDataObjectEntityWriter(entity, project)).Variables = Variables;
        }


        public static global::System.Collections.Generic.Dictionary<global::Melmedex.Core.DataModel.DataReference, global::Melmedex.Core.DataModel.DataReference> GetDataVariables(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            // Reads the DataVariables entry, not Variables; the entity check runs again on every
            // call.
            return (new DesignPointsParallelChartDataObjectEntityReader(entity, project)).DataVariables;
        }

        /// <summary>
        /// Stores a dictionary of ParamReference to DataVariable DataReference
        /// </summary>
        public static void SetDataVariables(global::Melmedex.Core.DataModel.DataReference entity, global::System.Collections.Generic.Dictionary<global::Melmedex.Core.DataModel.DataReference, global::Melmedex.Core.DataModel.DataReference> DataVariables, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            (new DesignPointsParallelChartDataObjectEntityWriter(entity, project)).DataVariables = DataVariables;
        }


        /// <summary>
        /// This is specific to SWBU project type.
        /// </summary>
        public static object GetColors(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return (new DesignPointsParallelChartDataObjectEntityReader(entity, project)).Colors;
        }

        /// <summary>
        /// This is specific to SWBU project type.
        /// </summary>
        public static void SetColors(global::Melmedex.Core.DataModel.DataReference entity, object Colors, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            (new DesignPointsParallelChartDataObjectEntityWriter(entity, project)).Colors = Colors;
        }
    }


    /// <summary>
    /// Entity writer for writable properties of DesignPointsParallelChartDataObject.
    /// This is part of an auto-generated typed data model. Do not modify.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public  class DesignPointsParallelChartDataObjectEntityWriter : DesignPointsParallelChartDataObjectEntityReader
    {
        /// <summary>
        /// Holds the same project the base constructor received; it is kept here because the base
        /// field is private and typed as IReadDataModel, while the setters need the Project type.
        /// </summary>
        private readonly global::Melmedex.Core.DataModel.ProjectSystem.Project _project;

        /// <summary>
        /// The base constructor runs first, so a wrong entity type throws before _project is
        /// assigned; Project must also be usable as an IReadDataModel for this call to compile.
        /// </summary>
        public DesignPointsParallelChartDataObjectEntityWriter(global::Melmedex.Core.DataModel.DataReference entityReference, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        /// <summary>
        /// This is specific to SWBU project type.
        /// </summary>
        public new global::Melmedex.Core.DataModel.DataReference Labels
        {
            get
            {
                // Delegates to the reader's getter. The property is redeclared with new, so code
                // holding this object through a reader-typed variable sees only the read-only
                // version.
                return base.Labels;
            }
            set
            {
                // The value is wrapped in a name-to-value map because SetProperties takes a
                // dictionary; the key must be the same string the base getter reads, or writes and
                // reads would address different properties.
                global::System.Collections.Generic.Dictionary<string, object> dict = new global::System.Collections.Generic.Dictionary<string, object>();
                dict.Add("Labels", value);
                this._project.SetProperties(_entity, dict);
            }
        }

        /// <summary>
        /// Stores a dictionary of ParamReference to Variable DataReference
        /// </summary>
        public new global::System.Collections.Generic.Dictionary<global::Melmedex.Core.DataModel.DataReference, global::Melmedex.Core.DataModel.DataReference> Variables
        {
            get
            {
                return base.Variables;
            }
            set
            {
                // Same one-entry write as Labels; a null dictionary is passed through as the
                // stored value without any check here.
                global::System.Collections.Generic.Dictionary<string, object> dict = new global::System.Collections.Generic.Dictionary<string, object>();
                dict.Add("Variables", value);
                this._project.SetProperties(_entity, dict);
            }
        }

        /// <summary>
        /// Stores a dictionary of ParamReference to DataVariable DataReference
        /// </summary>
        public new global::System.Collections.Generic.Dictionary<global::Melmedex.Core.DataModel.DataReference, global::Melmedex.Core.DataModel.DataReference> DataVariables
        {
            get
            {
                return base.DataVariables;
            }
            set
            {
                // Keyed DataVariables to match the base getter; each assignment sends one
                // SetProperties call for this property alone.
                global::System.Collections.Generic.Dictionary<string, object> dict = new global::System.Collections.Generic.Dictionary<string, object>();
                dict.Add("DataVariables", value);
                this._project.SetProperties(_entity, dict);
            }
        }

        /// <summary>
        /// This is specific to SWBU project type.
        /// </summary>
        public new object Colors
        {
            get
            {
                return base.Colors;
            }
            set
            {
                // Any object is accepted and stored as given; its type is not checked here.
                global::System.Collections.Generic.Dictionary<string, object> dict = new global::System.Collections.Generic.Dictionary<string, object>();
                dict.Add("Colors", value);
                this._project.SetProperties(_entity, dict);
            }
        }
    }

}
#pragma warning restore 1591
