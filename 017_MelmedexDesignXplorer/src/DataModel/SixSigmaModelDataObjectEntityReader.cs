namespace Melmedex.DesignXplorer.DataModel
{
    using System;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SixSigmaModelDataObjectEntityReader
    {
        public const string TypeString = "SixSigmaModelDataObject";

        /// <summary>
        /// Gets a reference to the represented entity.
        /// </summary>
        protected readonly DataReference _entity;

        private readonly IReadDataModel _project;

        public SixSigmaModelDataObjectEntityReader (DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new System.ArgumentException("Expected entity of type SixSigmaModelDataObject, got " + entityReference.Type, "entityReference");

            _entity = entityReference;
            _project = project;
        }

		/// <summary>
        /// Gets the value for the SampleGenType property.
        /// </summary>
        public object SampleGenType
        {
            get { return _project.GetProperty (_entity, "SampleGenType"); }
        }

		/// <summary>
        /// Gets the value for the NumSamp property.
        /// </summary>
        public int NumSamp
        {
            get { return (int) _project.GetProperty (_entity, "NumSamp"); }
        }


        #region Static accessor methods.

        public static object GetSampleGenType (DataReference entity, IReadDataModel project)
        {
            return new SixSigmaModelDataObjectEntityReader (entity, project).SampleGenType;
        }

        public static void SetSampleGenType (DataReference entity, object SampleGenType, Project project)
        {
            new SixSigmaModelDataObjectEntityWriter (entity, project).SampleGenType = SampleGenType;
        }

        public static int GetNumSamp (DataReference entity, IReadDataModel project)
        {
            return new SixSigmaModelDataObjectEntityReader (entity, project).NumSamp;
        }

        public static void SetNumSamp (DataReference entity, int NumSamp, Project project)
        {
            new SixSigmaModelDataObjectEntityWriter (entity, project).NumSamp = NumSamp;
        }


		#endregion

    }
}
