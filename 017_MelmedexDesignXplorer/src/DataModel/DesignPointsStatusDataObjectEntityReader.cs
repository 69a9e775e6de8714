namespace Melmedex.DesignXplorer.DataModel
{
    using System;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DesignPointsStatusDataObjectEntityReader
    {
        public const string TypeString = "DesignPointsStatusDataObject";

        /// <summary>
        /// Gets a reference to the represented entity.
        /// </summary>
        protected readonly DataReference _entity;

        private readonly IReadDataModel _project;

        public DesignPointsStatusDataObjectEntityReader (DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new System.ArgumentException("Expected entity of type DesignPointsStatusDataObject, got " + entityReference.Type, "entityReference");

            _entity = entityReference;
            _project = project;
        }

		/// <summary>
        /// Gets the value for the Model property.
        /// </summary>
        public DataReference Model
        {
            get { return (DataReference) _project.GetProperty (_entity, "Model"); }
        }

		/// <summary>
        /// Gets the value for the DesignPointsCount property.
        /// </summary>
        public int DesignPointsCount
        {
            get { return (int) _project.GetProperty (_entity, "DesignPointsCount"); }
        }

		/// <summary>
        /// Gets the value for the OutOfDateCount property.
        /// </summary>
        public int OutOfDateCount
        {
            get { return (int) _project.GetProperty (_entity, "OutOfDateCount"); }
        }

		/// <summary>
        /// Gets the value for the UpToDateReusedCount property.
        /// </summary>
        public int UpToDateReusedCount
        {
            get { return (int) _project.GetProperty (_entity, "UpToDateReusedCount"); }
        }

		/// <summary>
        /// Gets the value for the UpToDateSubmittedCount property.
        /// </summary>
        public int UpToDateSubmittedCount
        {
            get { return (int) _project.GetProperty (_entity, "UpToDateSubmittedCount"); }
        }

		/// <summary>
        /// Gets the value for the FailedSubmittedCount property.
        /// </summary>
        public int FailedSubmittedCount
        {
            get { return (int) _project.GetProperty (_entity, "FailedSubmittedCount"); }
        }

		/// <summary>
        /// Gets the value for the Failure property.
        /// </summary>
        public string Failure
        {
            get { return (string) _project.GetProperty (_entity, "Failure"); }
        }


        #region Static accessor methods.

        public static DataReference GetModel (DataReference entity, IReadDataModel project)
        {
            return new DesignPointsStatusDataObjectEntityReader (entity, project).Model;
        }

        public static void SetModel (DataReference entity, DataReference Model, Project project)
        {
            new DesignPointsStatusDataObjectEntityWriter (entity, project).Model = Model;
        }

        public static int GetDesignPointsCount (DataReference entity, IReadDataModel project)
        {
            return new DesignPointsStatusDataObjectEntityReader (entity, project).DesignPointsCount;
        }

        public static void SetDesignPointsCount (DataReference entity, int DesignPointsCount, Project project)
        {
            new DesignPointsStatusDataObjectEntityWriter (entity, project).DesignPointsCount = DesignPointsCount;
        }

        public static int GetOutOfDateCount (DataReference entity, IReadDataModel project)
        {
            return new DesignPointsStatusDataObjectEntityReader (entity, project).OutOfDateCount;
        }

        public static void SetOutOfDateCount (DataReference entity, int OutOfDateCount, Project project)
        {
            new DesignPointsStatusDataObjectEntityWriter (entity, project).OutOfDateCount = OutOfDateCount;
        }

        public static int GetUpToDateReusedCount (DataReference entity, IReadDataModel project)
        {
            return new DesignPointsStatusDataObjectEntityReader (entity, project).UpToDateReusedCount;
        }

        public static void SetUpToDateReusedCount (DataReference entity, int UpToDateReusedCount, Project project)
        {
            new DesignPointsStatusDataObjectEntityWriter (entity, project).UpToDateReusedCount = UpToDateReusedCount;
        }

        public static int GetUpToDateSubmittedCount (DataReference entity, IReadDataModel project)
        {
            return new DesignPointsStatusDataObjectEntityReader (entity, project).UpToDateSubmittedCount;
        }

        public static void SetUpToDateSubmittedCount (DataReference entity, int UpToDateSubmittedCount, Project project)
        {
            new DesignPointsStatusDataObjectEntityWriter (entity, project).UpToDateSubmittedCount = UpToDateSubmittedCount;
        }

        public static int GetFailedSubmittedCount (DataReference entity, IReadDataModel project)
        {
            return new DesignPointsStatusDataObjectEntityReader (entity, project).FailedSubmittedCount;
        }

        public static void SetFailedSubmittedCount (DataReference entity, int FailedSubmittedCount, Project project)
        {
            new DesignPointsStatusDataObjectEntityWriter (entity, project).FailedSubmittedCount = FailedSubmittedCount;
        }

        public static string GetFailure (DataReference entity, IReadDataModel project)
        {
            return new DesignPointsStatusDataObjectEntityReader (entity, project).Failure;
        }

        public static void SetFailure (DataReference entity, string Failure, Project project)
        {
            new DesignPointsStatusDataObjectEntityWriter (entity, project).Failure = Failure;
        }


		#endregion

    }
}
