namespace Melmedex.DesignXplorer.DataModel
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ResponseChartDataObjectEntityWriter : ResponseChartDataObjectEntityReader
    {
        private readonly Project _project;

        public ResponseChartDataObjectEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            this._project = project;
        }

        public object Mode
        {
            get
            {
                return base.Mode;
            }
            set
            {
                Dictionary<string, object> propertyMap = new Dictionary<string, object>();
                propertyMap.Add("Mode", value);
                this._project.SetProperties(this._entity, propertyMap);
            }
        }

        public bool Is3DModeAvailable
        {
            get
            {
                return base.Is3DModeAvailable;
            }
            set
            {
                Dictionary<string, object> propertyMap = new Dictionary<string, object>();
                propertyMap.Add("Is3DModeAvailable", value);
                this._project.SetProperties(this._entity, propertyMap);
            }
        }

        public int ChartResolutionAlongX
        {
            get
            {
                return base.ChartResolutionAlongX;
            }
            set
            {
                Dictionary<string, object> propertyMap = new Dictionary<string, object>();
                propertyMap.Add("ChartResolutionAlongX", value);
                this._project.SetProperties(this._entity, propertyMap);
            }
        }

        public int ChartResolutionAlongY
        {
            get
            {
                return base.ChartResolutionAlongY;
            }
            set
            {
                Dictionary<string, object> propertyMap = new Dictionary<string, object>();
                propertyMap.Add("ChartResolutionAlongY", value);
                this._project.SetProperties(this._entity, propertyMap);
            }
        }

        public int NumberOfSlices
        {
            get
            {
                return base.NumberOfSlices;
            }
            set
            {
                Dictionary<string, object> propertyMap = new Dictionary<string, object>();
                propertyMap.Add("NumberOfSlices", value);
                this._project.SetProperties(this._entity, propertyMap);
            }
        }

        public bool ShowDesignPoints
        {
            get
            {
                return base.ShowDesignPoints;
            }
            set
            {
                Dictionary<string, object> propertyMap = new Dictionary<string, object>();
                propertyMap.Add("ShowDesignPoints", value);
                this._project.SetProperties(this._entity, propertyMap);
            }
        }

        public object Axes
        {
            get
            {
                return base.Axes;
            }
            set
            {
                Dictionary<string, object> propertyMap = new Dictionary<string, object>();
                propertyMap.Add("Axes", value);
                this._project.SetProperties(this._entity, propertyMap);
            }
        }

        public DataReference ChartXY
        {
            get
            {
                return base.ChartXY;
            }
            set
            {
                Dictionary<string, object> propertyMap = new Dictionary<string, object>();
                propertyMap.Add("ChartXY", value);
                this._project.SetProperties(this._entity, propertyMap);
            }
        }

        public DataReference ChartXY_XAxis
        {
            get
            {
                return base.ChartXY_XAxis;
            }
            set
            {
                Dictionary<string, object> propertyMap = new Dictionary<string, object>();
                propertyMap.Add("ChartXY_XAxis", value);
                this._project.SetProperties(this._entity, propertyMap);
            }
        }

        public DataReference ChartXY_YAxis
        {
            get
            {
                return base.ChartXY_YAxis;
            }
            set
            {
                Dictionary<string, object> propertyMap = new Dictionary<string, object>();
                propertyMap.Add("ChartXY_YAxis", value);
                this._project.SetProperties(this._entity, propertyMap);
            }
        }

        public List<DataReference> ChartXY_Variables
        {
            get
            {
                return base.ChartXY_Variables;
            }
            set
            {
                Dictionary<string, object> propertyMap = new Dictionary<string, object>();
                propertyMap.Add("ChartXY_Variables", value);
                this._project.SetProperties(this._entity, propertyMap);
            }
        }

        public List<DataReference> ChartXY_DataVariables
        {
            get
            {
                return base.ChartXY_DataVariables;
            }
            set
            {
                Dictionary<string, object> propertyMap = new Dictionary<string, object>();
                propertyMap.Add("ChartXY_DataVariables", value);
                this._project.SetProperties(this._entity, propertyMap);
            }
        }

        public DataReference ChartXY_DOEVariable
        {
            get
            {
                return base.ChartXY_DOEVariable;
            }
            set
            {
                Dictionary<string, object> propertyMap = new Dictionary<string, object>();
                propertyMap.Add("ChartXY_DOEVariable", value);
                this._project.SetProperties(this._entity, propertyMap);
            }
        }

        public List<DataReference> ChartXY_DOEDataVariables
        {
            get
            {
                return base.ChartXY_DOEDataVariables;
            }
            set
            {
                Dictionary<string, object> propertyMap = new Dictionary<string, object>();
                propertyMap.Add("ChartXY_DOEDataVariables", value);
                this._project.SetProperties(this._entity, propertyMap);
            }
        }

        public List<DataReference> ChartXY_ManufVariables
        {
            get
            {
                return base.ChartXY_ManufVariables;
            }
            set
            {
                Dictionary<string, object> propertyMap = new Dictionary<string, object>();
                propertyMap.Add("ChartXY_ManufVariables", value);
                this._project.SetProperties(this._entity, propertyMap);
            }
        }

        public List<DataReference> ChartXY_ManufDataVariables
        {
            get
            {
                return base.ChartXY_ManufDataVariables;
            }
            set
            {
                Dictionary<string, object> propertyMap = new Dictionary<string, object>();
                propertyMap.Add("ChartXY_ManufDataVariables", value);
                this._project.SetProperties(this._entity, propertyMap);
            }
        }

        public DataReference ChartXYZ
        {
            get
            {
                return base.ChartXYZ;
            }
            set
            {
                Dictionary<string, object> propertyMap = new Dictionary<string, object>();
                propertyMap.Add("ChartXYZ", value);
                this._project.SetProperties(this._entity, propertyMap);
            }
        }

        public DataReference ChartXYZ_XAxis
        {
            get
            {
                return base.ChartXYZ_XAxis;
            }
            set
            {
                Dictionary<string, object> propertyMap = new Dictionary<string, object>();
                propertyMap.Add("ChartXYZ_XAxis", value);
                this._project.SetProperties(this._entity, propertyMap);
            }
        }

        public DataReference ChartXYZ_YAxis
        {
            get
            {
                return base.ChartXYZ_YAxis;
            }
            set
            {
                Dictionary<string, object> propertyMap = new Dictionary<string, object>();
                propertyMap.Add("ChartXYZ_YAxis", value);
                this._project.SetProperties(this._entity, propertyMap);
            }
        }

        public DataReference ChartXYZ_ZAxis
        {
            get
            {
                return base.ChartXYZ_ZAxis;
            }
            set
            {
                Dictionary<string, object> propertyMap = new Dictionary<string, object>();
                propertyMap.Add("ChartXYZ_ZAxis", value);
                this._project.SetProperties(this._entity, propertyMap);
            }
        }

        public DataReference ChartXYZ_Variable
        {
            get
            {
                return base.ChartXYZ_Variable;
            }
            set
            {
                Dictionary<string, object> propertyMap = new Dictionary<string, object>();
                propertyMap.Add("ChartXYZ_Variable", value);
                this._project.SetProperties(this._entity, propertyMap);
            }
        }

        public List<DataReference> ChartXYZ_DataVariables
        {
            get
            {
                return base.ChartXYZ_DataVariables;
            }
            set
            {
                Dictionary<string, object> propertyMap = new Dictionary<string, object>();
                propertyMap.Add("ChartXYZ_DataVariables", value);
                this._project.SetProperties(this._entity, propertyMap);
            }
        }

        public DataReference ChartXYZ_DOEVariable
        {
            get
            {
                return base.ChartXYZ_DOEVariable;
            }
            set
            {
                Dictionary<string, object> propertyMap = new Dictionary<string, object>();
                propertyMap.Add("ChartXYZ_DOEVariable", value);
                this._project.SetProperties(this._entity, propertyMap);
            }
        }

        public List<DataReference> ChartXYZ_DOEDataVariables
        {
            get
            {
                return base.ChartXYZ_DOEDataVariables;
            }
            set
            {
                Dictionary<string, object> propertyMap = new Dictionary<string, object>();
                propertyMap.Add("ChartXYZ_DOEDataVariables", value);
                this._project.SetProperties(this._entity, propertyMap);
            }
        }

        public DataReference ChartXYZ_ManufVariable
        {
            get
            {
                return base.ChartXYZ_ManufVariable;
            }
            set
            {
                Dictionary<string, object> propertyMap = new Dictionary<string, object>();
                propertyMap.Add("ChartXYZ_ManufVariable", value);
                this._project.SetProperties(this._entity, propertyMap);
            }
        }

        public List<DataReference> ChartXYZ_ManufDataVariables
        {
            get
            {
                return base.ChartXYZ_ManufDataVariables;
            }
            set
            {
                Dictionary<string, object> propertyMap = new Dictionary<string, object>();
                propertyMap.Add("ChartXYZ_ManufDataVariables", value);
                this._project.SetProperties(this._entity, propertyMap);
            }
        }
    }
}
