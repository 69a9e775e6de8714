/*
 * Keeps the geometry editor in step with a run of design point updates. beginUpdate reads the
 * interactivity and restart preferences and closes any running editor for each geometry container.
 * In optimized mode it then reopens the editor. handleDPChange counts design point changes and,
 * once the restart interval is reached, calls handleDPCompletion, which exits and reopens a
 * running editor. The fields set in beginUpdate (IsOptimized, LeaveEditorOpen, the restart
 * settings and IsCurrentlyUpdatingDPs) are read by the other two methods, so beginUpdate has to
 * run before them.
 */
using System;

using Melmedex.Core.Preference;
using Melmedex.Core.Preference.Queries;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

using Melmedex.DesignModeler.Core;

namespace Melmedex.DesignModeler.Core
{
    /// <summary>
    /// This class encapsulate the detail of DesignPoint update action
    /// </summary>
    public class DesignPointUpdateManager
    {
        #region CONSTRUCTOR

        /// <summary>
        /// Simple constructor
        /// </summary>
        public DesignPointUpdateManager()
        {
            // Determine if interactive mode by default from DM app environment variable
            string envVar = System.Environment.GetEnvironmentVariable("MELVIREN_GEOM_INTERACTIVE");
            // Only the exact value "1" turns interactive mode on; an unset variable (null) or any
            // other text gives false.
            this.IsInteractive = (envVar == "1" ? true : false);
            this.IsOptimized = false;
            this.IsDPUpdateAll = false;
            // Stays Default until beginUpdate reads the preference through determineInteractivity.
            this.Interactivity = DataModel.enumInteractivityType.enumInteractivityType_Default;
        }

        #endregion CONSTRUCTOR

        #region PROPERTIES

        /// <summary>
        /// Determine if the IsOptimized property is true according to Parameter Manager.
        /// </summary>
        public bool IsOptimized { get; set; }
        public bool IsInteractive { get; set; }
        public bool IsDPUpdateAll { get; set; }

        /// <summary>
        /// True when an editor was running at the start of the update and the mode was not Batch;
        /// it makes handleDPCompletion reopen the editor even after the final completion.
        /// </summary>
        private bool LeaveEditorOpen { get; set; }
        private System.DateTime UpdateBegan { get; set; }
        private bool IsCurrentlyUpdatingDPs { get; set; }
        private bool RestartIntervalEnabled { get; set; }
        /// <summary>
        /// Number of design point changes between editor restarts; zero turns restarts off even
        /// when RestartIntervalEnabled is true.
        /// </summary>
        private uint RestartInterval { get; set; }
        /// <summary>
        /// Counts only while IsCurrentlyUpdatingDPs is true, and goes back to zero when
        /// handleDPCompletion restarts a running editor.
        /// </summary>
        private uint DPCounter { get; set; }
        private Melmedex.DesignModeler.Core.DataModel.enumInteractivityType Interactivity { get; set; }

        #endregion PROPERTIES

        #region METHODS

        /// <summary>
        /// Runs the loop body once per geometry container and reads the preferences again on each
        /// pass, so the flags hold whatever the last container set.
        /// </summary>
        public void beginUpdate(IFullContext context)
        {
            this.determineInteractivity(context);
            //  On update of one or more DPs.  check for and abort a geometry creation transaction is already in progress.
            //  Determine Optimized mode currently set from PDM.
            ProjectSystemDataContainerCollection containers = context.Project.GetContainersByType("Melmedex.DesignModeler.Core.Addin:Geometry");
            foreach (DataContainerReference dataContainerReference in containers)
            {
                DataReference geomDataReference = Addin.GetDataReferenceFromContainer(context, dataContainerReference, "Geometry");
                DataModel.GeometryDataObject geometryData =context.Project.Bind<DataModel.GeometryDataObject>(geomDataReference);
                // LeaveEditorOpen is cleared on every pass, so with several containers its final
                // value comes from the last container only.
                this.IsCurrentlyUpdatingDPs = true;
                this.LeaveEditorOpen = false;
                this.IsOptimized = Convert.ToBoolean(GetPreferenceValueQuery.InvokeAndWait(context, "GeometryImportDPUpdateOptimizeToggle"));
                this.RestartIntervalEnabled = Convert.ToBoolean(GetPreferenceValueQuery.InvokeAndWait(context, "GeometryImportDPUpdateRestartIntervalToggle"));
                // Convert.ToUInt32 throws if the preference value is negative or cannot be
                // converted.
                this.RestartInterval = Convert.ToUInt32(GetPreferenceValueQuery.InvokeAndWait(context, "GeometryImportDPUpdateRestartInterval"));
                if (geometryData.IsRunning)
                {
                    if (this.Interactivity != Melmedex.DesignModeler.Core.DataModel.enumInteractivityType.enumInteractivityType_Batch)
                    {
                        this.LeaveEditorOpen = true;
                    }
                    // The running editor is closed before the update begins; LeaveEditorOpen
                    // records whether it should come back afterwards.
                    Melmedex.DesignModeler.Core.Commands.ExitInvoker.InvokeAndWait(context, dataContainerReference);
                }
                this.UpdateBegan = System.DateTime.Now;
                if (this.IsOptimized)
                {
                    bool isSCInAddinMode = Addin.IsSCInAddinMode(context, dataContainerReference);
                    //  Start off an editor workflow, configured for easy exit upon reopen
                    bool useSpaceClaim = geometryData.IsSpaceClaimGeometry || Addin.IsGeometryFileSCDOC(geometryData.GeometryFilePath);
                    bool isDBFile = Addin.GetFileSuffix(geometryData.GeometryFilePath) == "AGDB";
                    // Reopens only for AGDB files, or for SpaceClaim geometry while in add-in
                    // mode; for example, an SCDOC file with add-in mode off is not reopened here.
                    if (isDBFile || (useSpaceClaim && isSCInAddinMode != false))
                    {
                        Melmedex.DesignModeler.Core.Commands.EditGeometry.InvokeAndWait(context, dataContainerReference, this.IsInteractive, isSCInAddinMode && useSpaceClaim, "");
                    }
                }
            }
        }

        /// <summary>
        /// Outside optimized mode this only cleans up failed design point attempts and does not
        /// count. Example: with restart on and an interval of 5, the fifth counted change gives 5
        /// &gt;= 5 and calls handleDPCompletion with finished false.
        /// </summary>
        public void handleDPChange(IFullContext context)
        {
            if (!this.IsOptimized)
            {
                Addin.CleanUpFailedDesignPointAttempts(context);
                return;
            }
            if (this.IsCurrentlyUpdatingDPs){
                ++this.DPCounter;
            }
            if (this.RestartIntervalEnabled && RestartInterval != 0 && DPCounter >= RestartInterval)
            {
                handleDPCompletion(context, false);
            }
        }

        /// <summary>
        /// finished is true for the end of the whole update and false for an interval restart; a
        /// null context does nothing.
        /// </summary>
        public void handleDPCompletion(IFullContext context, bool finished)
        {
            if (context == null)
            {
                return; 
            }

            ProjectSystemDataContainerCollection containers = context.Project.GetContainersByType("Melmedex.DesignModeler.Core.Addin:Geometry");
            foreach (DataContainerReference dataContainerReference in containers)
            {
                DataReference geomDataReference = Addin.GetDataReferenceFromContainer(context, dataContainerReference, "Geometry");
                DataModel.GeometryDataObject geometryData = context.Project.Bind<DataModel.GeometryDataObject>(geomDataReference);
                // Only an editor that is running and neither refreshing nor updating is exited and
                // reopened; in every other case the editor is opened only when LeaveEditorOpen is
                // set.
                if (geometryData.IsRunning && !geometryData.IsGeomCellRefreshing && !geometryData.IsGeomCellUpdating)
                {   
                    //  Reopen geometry editor after exiting.
                    this.DPCounter = 0; // Reset counter for restart
                    // A restart (finished false) keeps counting active, while the final completion
                    // stops further counting in handleDPChange.
                    this.IsCurrentlyUpdatingDPs = (finished) ? false : true;
                    bool isSCInAddinMode = Addin.IsSCInAddinMode(context, dataContainerReference);
                    Melmedex.DesignModeler.Core.Commands.ExitInvoker.InvokeAndWait(context, dataContainerReference);

                    // After the final completion, the editor is reopened only if it was open in
                    // non-batch mode when beginUpdate ran.
                    if (!finished || this.LeaveEditorOpen)
                    {
                        Melmedex.DesignModeler.Core.Commands.EditGeometry.InvokeAndWait(context, dataContainerReference, this.IsInteractive, isSCInAddinMode && geometryData.IsSpaceClaimGeometry, "");
                    }
                }
                else if (this.LeaveEditorOpen)
                {
                    bool isSCInAddinMode = Addin.IsSCInAddinMode(context, dataContainerReference);
                    bool useSpaceClaim = isSCInAddinMode && geometryData.IsSpaceClaimGeometry;
                    // Passes true for interactive here, whatever IsInteractive holds.
                    Melmedex.DesignModeler.Core.Commands.EditGeometry.InvokeAndWait(context, dataContainerReference,
                        true, useSpaceClaim, "");
                }
            }
        }

        /// <summary>
        /// Expects the preference as a string array and compares its first element without regard
        /// to case; any unrecognized text maps to Default. A value that is not a string array fails
        /// the cast, and an empty array fails on the index.
        /// </summary>
        public Melmedex.DesignModeler.Core.DataModel.enumInteractivityType queryInteractivity(IFullContext context)
        {
            object value = GetPreferenceValueQuery.InvokeAndWait(context, "GeometryImportDPUpdateInteractiveOption");
            string[] result = (string[]) value;
            if (result[0].ToUpper().CompareTo("DEFAULT") == 0)
            {
                return Melmedex.DesignModeler.Core.DataModel.enumInteractivityType.enumInteractivityType_Default;
            }
            else if (result[0].ToUpper().CompareTo("INTERACTIVE") == 0)
            {
                return Melmedex.DesignModeler.Core.DataModel.enumInteractivityType.enumInteractivityType_Interactive;
            }
            else if (result[0].ToUpper().CompareTo("BATCH") == 0)
            {
                return Melmedex.DesignModeler.Core.DataModel.enumInteractivityType.enumInteractivityType_Batch;
            }
            return Melmedex.DesignModeler.Core.DataModel.enumInteractivityType.enumInteractivityType_Default;
        }

        private void determineInteractivity(IFullContext context)
        {
            // Interactive and Batch override the value taken from the environment variable.
            this.Interactivity = queryInteractivity(context);
            // Default leaves IsInteractive as it already was, which starts from the
            // MELVIREN_GEOM_INTERACTIVE environment variable set in the constructor.
            if (this.Interactivity == DataModel.enumInteractivityType.enumInteractivityType_Interactive)
            {
                this.IsInteractive = true;
            }
            else if (this.Interactivity == DataModel.enumInteractivityType.enumInteractivityType_Batch)
            {
                this.IsInteractive = false;
            }
        }

        #endregion METHODS
    }

}
