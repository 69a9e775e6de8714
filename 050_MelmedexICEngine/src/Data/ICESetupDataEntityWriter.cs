using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System;
using System.Collections.Generic;

namespace Melmedex.ICEngine.Data
{
    /// <summary>
    /// This Entity Writer is used to set data on the data model.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ICESetupDataEntityWriter : ICESetupDataEntityReader
    {
        /// <summary>
        /// The _project is used to set the data to data model.
        /// </summary>
        private readonly Project _project = null;

        /// <summary>
        /// Initializes a new instance of the ICESetupDataEntityWriter class.
        /// </summary>
        /// <param name="entityReference">The data model reference object.</param>
        /// <param name="project">The project object.</param>
        public ICESetupDataEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        /// <summary>
        /// The C# writer property for CrankAngleSelector.
        /// </summary>
        public new string CrankAngleSelector
        {
            get
                        {
                return base.CrankAngleSelector;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"CrankAngleSelector", value } });
            }
        }

        /// <summary>
        /// The C# writer property for SolverSettingEditor.
        /// </summary>
        public new string SolverSettingEditor
        {
            get
                        {
                return base.SolverSettingEditor;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"SolverSettingEditor", value } });
            }
        }

        /// <summary>
        /// The C# writer property for SolverSettingEditorForte.
        /// </summary>
        public new string SolverSettingEditorForte
        {
            get
                        {
                return base.SolverSettingEditorForte;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"SolverSettingEditorForte", value } });
            }
        }

        /// <summary>
        /// The C# writer property for SetSolverProperies.
        /// </summary>
        public new List<double> SetSolverProperies
        {
            get
                        {
                return base.SetSolverProperies;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"SetSolverProperies", value } });
            }
        }

        /// <summary>
        /// The C# writer property for BoundaryConditions.
        /// </summary>
        public new Dictionary<string, string> BoundaryConditions
        {
            get
                        {
                return base.BoundaryConditions;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"BoundaryConditions", value } });
            }
        }

        /// <summary>
        /// The C# writer property for MonitorSettings.
        /// </summary>
        public new Dictionary<string, string> MonitorSettings
        {
            get
                        {
                return base.MonitorSettings;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"MonitorSettings", value } });
            }
        }

        /// <summary>
        /// The C# writer property for PatchSettings.
        /// </summary>
        public new List<string> PatchSettings
        {
            get
                        {
                return base.PatchSettings;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"PatchSettings", value } });
            }
        }

        /// <summary>
        /// The C# writer property for SpeciesModelSettings.
        /// </summary>
        public new Dictionary<string, string> SpeciesModelSettings
        {
            get
                        {
                return base.SpeciesModelSettings;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"SpeciesModelSettings", value } });
            }
        }

        /// <summary>
        /// The C# writer property for SpciesData.
        /// </summary>
        public new Dictionary<string, string> SpciesData
        {
            get
                        {
                return base.SpciesData;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"SpciesData", value } });
            }
        }

        /// <summary>
        /// The C# writer property for PostPlaneImages.
        /// </summary>
        public new Dictionary<string, string> PostPlaneImages
        {
            get
                        {
                return base.PostPlaneImages;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"PostPlaneImages", value } });
            }
        }

        /// <summary>
        /// The C# writer property for Injections.
        /// </summary>
        public new Dictionary<string, string> Injections
        {
            get
                        {
                return base.Injections;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"Injections", value } });
            }
        }

        /// <summary>
        /// The C# writer property for Sparks.
        /// </summary>
        public new Dictionary<string, string> Sparks
        {
            get
                        {
                return base.Sparks;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"Sparks", value } });
            }
        }

        /// <summary>
        /// The C# writer property for BasicSettings.
        /// </summary>
        public new Dictionary<string, string> BasicSettings
        {
            get
                        {
                return base.BasicSettings;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"BasicSettings", value } });
            }
        }

        /// <summary>
        /// The C# writer property for InitSettings.
        /// </summary>
        public new Dictionary<string, string> InitSettings
        {
            get
                        {
                return base.InitSettings;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"InitSettings", value } });
            }
        }

        /// <summary>
        /// The C# writer property for AdditionalQuanities.
        /// </summary>
        public new Dictionary<string, string> AdditionalQuanities
        {
            get
                        {
                return base.AdditionalQuanities;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"AdditionalQuanities", value } });
            }
        }

        /// <summary>
        /// The C# writer property for BCSaveFlag.
        /// </summary>
        public new bool BCSaveFlag
        {
            get
                        {
                return base.BCSaveFlag;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"BCSaveFlag", value } });
            }
        }

        /// <summary>
        /// The C# writer property for Profiles.
        /// </summary>
        public new List<string> Profiles
        {
            get
                        {
                return base.Profiles;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"Profiles", value } });
            }
        }

        /// <summary>
        /// The C# writer property for TransientTableFileNames.
        /// </summary>
        public new List<string> TransientTableFileNames
        {
            get
                        {
                return base.TransientTableFileNames;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"TransientTableFileNames", value } });
            }
        }

        /// <summary>
        /// The C# writer property for ProfileFileNames.
        /// </summary>
        public new List<string> ProfileFileNames
        {
            get
                        {
                return base.ProfileFileNames;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"ProfileFileNames", value } });
            }
        }

        /// <summary>
        /// The C# writer property for ProfileData.
        /// </summary>
        public new Dictionary<string, List<double>> ProfileData
        {
            get
                        {
                return base.ProfileData;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"ProfileData", value } });
            }
        }

        /// <summary>
        /// The C# writer property for SolutionControl.
        /// </summary>
        public new Dictionary<string, string> SolutionControl
        {
            get
                        {
                return base.SolutionControl;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"SolutionControl", value } });
            }
        }

        /// <summary>
        /// The C# writer property for FlagTimestepChanged.
        /// </summary>
        public new bool FlagTimestepChanged
        {
            get
                        {
                return base.FlagTimestepChanged;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"FlagTimestepChanged", value } });
            }
        }

        /// <summary>
        /// The C# writer property for FlagEqnChanged.
        /// </summary>
        public new bool FlagEqnChanged
        {
            get
                        {
                return base.FlagEqnChanged;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"FlagEqnChanged", value } });
            }
        }

        /// <summary>
        /// The C# writer property for TimeStepEvents.
        /// </summary>
        public new Dictionary<string, List<double>> TimeStepEvents
        {
            get
                        {
                return base.TimeStepEvents;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"TimeStepEvents", value } });
            }
        }

        /// <summary>
        /// The C# writer property for IsoSurfaces.
        /// </summary>
        public new Dictionary<string, string> IsoSurfaces
        {
            get
                        {
                return base.IsoSurfaces;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"IsoSurfaces", value } });
            }
        }

        /// <summary>
        /// The C# writer property for SelectedCrankAngles.
        /// </summary>
        public new List<double> SelectedCrankAngles
        {
            get
                        {
                return base.SelectedCrankAngles;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"SelectedCrankAngles", value } });
            }
        }

        /// <summary>
        /// The C# writer property for UnUsedCrankAngles.
        /// </summary>
        public new List<double> UnUsedCrankAngles
        {
            get
                        {
                return base.UnUsedCrankAngles;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"UnUsedCrankAngles", value } });
            }
        }

        /// <summary>
        /// The C# writer property for CADescription.
        /// </summary>
        public new Dictionary<double, string> CADescription
        {
            get
                        {
                return base.CADescription;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"CADescription", value } });
            }
        }

        /// <summary>
        /// The C# writer property for CAMeshStatus.
        /// </summary>
        public new Dictionary<double, string> CAMeshStatus
        {
            get
                        {
                return base.CAMeshStatus;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"CAMeshStatus", value } });
            }
        }

        /// <summary>
        /// The C# writer property for CASkewness.
        /// </summary>
        public new Dictionary<double, double> CASkewness
        {
            get
                        {
                return base.CASkewness;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"CASkewness", value } });
            }
        }

        /// <summary>
        /// The C# writer property for CANumElements.
        /// </summary>
        public new Dictionary<double, double> CANumElements
        {
            get
                        {
                return base.CANumElements;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"CANumElements", value } });
            }
        }

        /// <summary>
        /// The C# writer property for CAModelId.
        /// </summary>
        public new Dictionary<double, int> CAModelId
        {
            get
                        {
                return base.CAModelId;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"CAModelId", value } });
            }
        }

        /// <summary>
        /// The C# writer property for CAMeshFile.
        /// </summary>
        public new Dictionary<double, string> CAMeshFile
        {
            get
                        {
                return base.CAMeshFile;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"CAMeshFile", value } });
            }
        }

        /// <summary>
        /// The C# writer property for DefaultAngle.
        /// </summary>
        public new double DefaultAngle
        {
            get
                        {
                return base.DefaultAngle;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"DefaultAngle", value } });
            }
        }

        /// <summary>
        /// The C# writer property for CAMeshSettings.
        /// </summary>
        public new Dictionary<double, string> CAMeshSettings
        {
            get
                        {
                return base.CAMeshSettings;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"CAMeshSettings", value } });
            }
        }

        /// <summary>
        /// The C# writer property for CAMeshZoneList.
        /// </summary>
        public new Dictionary<double, string> CAMeshZoneList
        {
            get
                        {
                return base.CAMeshZoneList;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"CAMeshZoneList", value } });
            }
        }

        /// <summary>
        /// The C# writer property for CAMeshTopoType.
        /// </summary>
        public new Dictionary<double, string> CAMeshTopoType
        {
            get
                        {
                return base.CAMeshTopoType;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"CAMeshTopoType", value } });
            }
        }

        /// <summary>
        /// The C# writer property for PairSystem.
        /// </summary>
        public new DataReference PairSystem
        {
            get
                        {
                return base.PairSystem;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"PairSystem", value } });
            }
        }

        /// <summary>
        /// The C# writer property for KeyGridSytemType.
        /// </summary>
        public new int KeyGridSytemType
        {
            get
                        {
                return base.KeyGridSytemType;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"KeyGridSytemType", value } });
            }
        }

        /// <summary>
        /// The C# writer property for IsDuplicateSystem.
        /// </summary>
        public new bool IsDuplicateSystem
        {
            get
                        {
                return base.IsDuplicateSystem;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"IsDuplicateSystem", value } });
            }
        }

        /// <summary>
        /// The C# writer property for BasicSettingsForte.
        /// </summary>
        public new string BasicSettingsForte
        {
            get
                        {
                return base.BasicSettingsForte;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"BasicSettingsForte", value } });
            }
        }

        /// <summary>
        /// The C# writer property for BoundaryConditionsForte.
        /// </summary>
        public new Dictionary<string, string> BoundaryConditionsForte
        {
            get
                        {
                return base.BoundaryConditionsForte;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"BoundaryConditionsForte", value } });
            }
        }

        /// <summary>
        /// The C# writer property for MonitorSettingsForte.
        /// </summary>
        public new Dictionary<string, string> MonitorSettingsForte
        {
            get
                        {
                return base.MonitorSettingsForte;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"MonitorSettingsForte", value } });
            }
        }

        /// <summary>
        /// The C# writer property for InjectionSettingsForte.
        /// </summary>
        public new Dictionary<string, string> InjectionSettingsForte
        {
            get
                        {
                return base.InjectionSettingsForte;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"InjectionSettingsForte", value } });
            }
        }

        /// <summary>
        /// The C# writer property for SparkSettingsForte.
        /// </summary>
        public new Dictionary<string, string> SparkSettingsForte
        {
            get
                        {
                return base.SparkSettingsForte;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"SparkSettingsForte", value } });
            }
        }

        /// <summary>
        /// The C# writer property for InitSettingsForte.
        /// </summary>
        public new Dictionary<string, string> InitSettingsForte
        {
            get
                        {
                return base.InitSettingsForte;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"InitSettingsForte", value } });
            }
        }

        /// <summary>
        /// The C# writer property for Connections.
        /// </summary>
        public new System.Object Connections
        {
            get
                        {
                return base.Connections;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"Connections", value } });
            }
        }

        /// <summary>
        /// The C# writer property for Guids.
        /// </summary>
        public new System.Object Guids
        {
            get
                        {
                return base.Guids;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"Guids", value } });
            }
        }

        /// <summary>
        /// The C# writer property for ICResetMeshOnFailure.
        /// </summary>
        public new bool ICResetMeshOnFailure
        {
            get
                        {
                return base.ICResetMeshOnFailure;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"ICResetMeshOnFailure", value } });
            }
        }

        /// <summary>
        /// The C# writer property for UserBCProfileFile.
        /// </summary>
        public new string UserBCProfileFile
        {
            get
                        {
                return base.UserBCProfileFile;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"UserBCProfileFile", value } });
            }
        }

        /// <summary>
        /// The C# writer property for UserSettingsFilePath.
        /// </summary>
        public new string UserSettingsFilePath
        {
            get
                        {
                return base.UserSettingsFilePath;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"UserSettingsFilePath", value } });
            }
        }

        /// <summary>
        /// The C# writer property for PreIterationJournal.
        /// </summary>
        public new string PreIterationJournal
        {
            get
                        {
                return base.PreIterationJournal;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"PreIterationJournal", value } });
            }
        }

        /// <summary>
        /// The C# writer property for PreIterationJournalForte.
        /// </summary>
        public new string PreIterationJournalForte
        {
            get
                        {
                return base.PreIterationJournalForte;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"PreIterationJournalForte", value } });
            }
        }

        /// <summary>
        /// The C# writer property for PostIterationJournal.
        /// </summary>
        public new string PostIterationJournal
        {
            get
                        {
                return base.PostIterationJournal;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { {"PostIterationJournal", value } });
            }
        }
    }
}
