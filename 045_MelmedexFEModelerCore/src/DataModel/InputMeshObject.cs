/*
 * Holds the settings for one imported mesh: a registered file reference, its format, and the
 * import options for unit system, body grouping and ID handling. Each option has a "Used" twin
 * that records the value actually applied; while a twin is Unknown or null, the option can change
 * without a prompt. The constructor sets defaults, loads the unit-system choices and subscribes to
 * property changes. When an option moves away from its twin, the user is asked to confirm: No
 * restores the old value, Yes kills the editor and resets both FEM models. UpdateFile and Delete
 * register and release the mesh file, and two small data holders for connection bookkeeping
 * follow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Melmedex.Core.DataModel;

using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Utilities.Collections;
using Melmedex.FEModeler.Core.DataModel;
using Melmedex.Core.Persistence;
using Melviren.FEModeler.RemoteItf;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.FEModeler.Core.Commands;

namespace Melmedex.FEModeler.Core.DataModel
{
    /// <summary>
    /// InputMeshObject Documentation
    /// </summary>
    /// 
    [DataEntity("FEMInputMesh", Exposure = ExposureLevel.Full)]
    public class InputMeshObject : DataObject, IFEMDataObject, IDisposable
    {
        /// <summary>
        /// Shared by all instances. Each constructor increments it and copies the new value into
        /// m_Index, so the first object created gets 1 and the second gets 2.
        /// </summary>
        private static int S_Count;
        /// <summary>
        /// The 1-based creation order of this instance, taken from S_Count when it was constructed.
        /// </summary>
        private int m_Index;
        /// <summary>
        /// FileReference Documentation
        /// </summary>
        /// 
        [Spec(Usage = SpecUsage.Input, Exposure = ExposureLevel.Full, Access = SpecAccess.ReadOnly)]
        public DataReference FileReference
        {
            get
            {
                return m_FileReference;
            }
            set
            {
                m_FileReference = value;
            }
        }
        /// <summary>
        /// Null when no file is registered. Delete and UpdateFile test it before they disassociate
        /// and unregister.
        /// </summary>
        private DataReference m_FileReference;

        /// <summary>
        /// FileFormat Documentation
        /// </summary>
        /// 
        [Spec(Label = "Mesh File Format", Group = "Mesh Source", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Input, Exposure = ExposureLevel.Full,
             OptionLabels = new string[] { "Unknown", "ABAQUSInput", "CFX Input", "Mesh Input", "Fluent Input", "ICEM Input", 
                "Mechanical APDL Input", "NASTRAN Bulk Data Input", "Mechanical Input", "STL Input", "ABAQUS Results", 
                "Mechanical APDL Results", "NASTRAN Results", "SAMCEF Results", "ACMO Input" })]
        public ModelType FileFormat
        {
            get
            {
                return m_FileFormat;
            }
            set
            {
                m_FileFormat = value;
            }
        }
        /// <summary>
        /// Unknown whenever no file is attached. GetAssociatedIconName throws for Unknown because
        /// it has no case for it.
        /// </summary>
        private ModelType m_FileFormat;

        /// <summary>
        /// UnitSystem Documentation
        /// </summary>
        /// 
        [Spec(Label = "Unit System", Group = "Importation", IsMultiSelect = false, Usage = SpecUsage.Input, Exposure = ExposureLevel.Full)]
        public string[] UnitSystem
        {
            get
            {
                return m_UnitSystem;
            }
            set
            {
                m_UnitSystem = value;
            }
        }
        /// <summary>
        /// Always used as a one-element array. The handler and UpdateUnitLists read and write only
        /// element 0, and SetUnitSystemToProjectDefault replaces the whole array.
        /// </summary>
        private string[] m_UnitSystem;

        /// <summary>
        /// UsedUnitSystem Documentation
        /// </summary>
        /// 
        [Spec(Default = null, Usage = SpecUsage.Input, Exposure = ExposureLevel.UserInterface)]
        public string UsedUnitSystem
        {
            get
            {
                return m_UsedUnitSystem;
            }
            set
            {
                m_UsedUnitSystem = value;
            }
        }
        /// <summary>
        /// Null means no unit system has been recorded as applied, so a UnitSystem change raises no
        /// question.
        /// </summary>
        private string m_UsedUnitSystem;

        /// <summary>
        /// BodyGrouping Documentation
        /// </summary>
        [Spec(Label = "Body Grouping", Group = "Importation", Default = Melviren.FEModeler.RemoteItf.BodyGrouping.ByBodyGroup, Usage = SpecUsage.Input, Exposure = ExposureLevel.Full,
         OptionLabels = new string[] { "Unknown", "None", "Materials", "Element Types", "Thicknesses", "Components" })]
        public Melviren.FEModeler.RemoteItf.BodyGrouping BodyGrouping
        {
            get
            {
                return m_BodyGrouping;
            }
            set
            {
                m_BodyGrouping = value;
            }
        }
        /// <summary>
        /// Starts as ByBodyGroup and returns to it on Reset.
        /// </summary>
        private Melviren.FEModeler.RemoteItf.BodyGrouping m_BodyGrouping;

        /// <summary>
        /// UsedBodyGrouping Documentation
        /// </summary>
        /// 
        [Spec(Default = Melviren.FEModeler.RemoteItf.BodyGrouping.Unknown, Usage = SpecUsage.Input, Exposure = ExposureLevel.UserInterface)]
        public Melviren.FEModeler.RemoteItf.BodyGrouping UsedBodyGrouping
        {
            get
            {
                return m_UsedBodyGrouping;
            }
            set
            {
                m_UsedBodyGrouping = value;
            }
        }
        /// <summary>
        /// Unknown means no grouping has been recorded as applied, so a BodyGrouping change raises
        /// no question.
        /// </summary>
        private Melviren.FEModeler.RemoteItf.BodyGrouping m_UsedBodyGrouping;

        /// <summary>
        /// IDHandling Documentation
        /// </summary>
        [Spec(Label = "ID Handling", Group = "Importation", Default = Melviren.FEModeler.RemoteItf.IDHandling.AutomaticNumbering, Usage = SpecUsage.Input, 
            Exposure = ExposureLevel.Full, OptionLabels = new string[]{"Unknown", "No Action", "Automatic Numbering"})]
        public Melviren.FEModeler.RemoteItf.IDHandling IDHandling
        {
            get
            {
                return m_IDHandling;
            }
            set
            {
                m_IDHandling = value;
            }
        }
        /// <summary>
        /// Starts as AutomaticNumbering and returns to it on Reset.
        /// </summary>
        private Melviren.FEModeler.RemoteItf.IDHandling m_IDHandling;

        /// <summary>
        /// UsedIDHandling Documentation
        /// </summary>
        /// 
        [Spec(Default = Melviren.FEModeler.RemoteItf.IDHandling.Unknown, Usage = SpecUsage.Input, Exposure = ExposureLevel.UserInterface)]
        public Melviren.FEModeler.RemoteItf.IDHandling UsedIDHandling
        {
            get
            {
                return m_UsedIDHandling;
            }
            set
            {
                m_UsedIDHandling = value;
            }
        }
        /// <summary>
        /// Unknown means no ID handling has been recorded as applied, so an IDHandling change
        /// raises no question.
        /// </summary>
        private Melviren.FEModeler.RemoteItf.IDHandling m_UsedIDHandling;

        /// <summary>
        /// DeleteFileWhenRemoved Documentation
        /// </summary>
        /// 
        [Spec(Default = false, Usage=SpecUsage.Input, Exposure=ExposureLevel.UserInterface)]
        public bool DeleteFileWhenRemoved
        {
            get
            {
                return m_DeleteFileWhenRemoved;
            }
            set
            {
                m_DeleteFileWhenRemoved = value;
            }
        }
        /// <summary>
        /// Passed as both flags to UnregisterFileCommand when the file is released, and replaced
        /// only when UpdateFile registers a new file.
        /// </summary>
        private bool m_DeleteFileWhenRemoved;


        /// <summary>
        /// InputMeshObject Documentation
        /// </summary>
        /// <remarks>
        /// DataEntity constructors shall not be called directly and are conventionally protected.  All DataEntities
        /// offer at least a protected constructor that takes, in order, the name of the DataObject and the DataObject
        /// container in which this object shall be created.  Conventionally, these constructors do nothing more than
        /// to invoke the appropriate base constructor: this configures some book-keeping operations so that the object
        /// is created in a fashion consistent with other DataObjects.
        /// </remarks>
        protected InputMeshObject(string name, DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
            // The chained assignment increments the shared counter and stores the same new value
            // as this instance's index.
            m_Index = S_Count = S_Count + 1;

            m_FileReference = null;
            m_FileFormat = ModelType.Unknown;
            m_UnitSystem = null;
            m_UsedUnitSystem = null;
            m_BodyGrouping = BodyGrouping.ByBodyGroup;
            m_UsedBodyGrouping = BodyGrouping.Unknown;
            m_IDHandling = IDHandling.AutomaticNumbering;
            m_UsedIDHandling = IDHandling.Unknown;
            m_DeleteFileWhenRemoved = false;

            // Project Default:
            this.SetUnitSystemToProjectDefault(Addin.Context);
            // Must follow the default unit system, because UpdateUnitLists reads m_UnitSystem[0],
            // which is still null right after the field resets above.
            this.UpdateUnitLists();

            // Hooks the confirmation logic that guards the three import options against changes
            // after they have been applied.
            this.PropertiesModified += new PropertiesModifiedHandler(InputMeshObject_PropertiesModified);
        }

        /// <summary>
        /// Scans the changed property names and, for the first import option that now differs from
        /// its applied value, queues a yes/no question. The loop then stops, so only one question
        /// is raised per event. For example, with UsedBodyGrouping = ByBodyGroup and BodyGrouping
        /// changed to another value, the body-grouping question is shown.
        /// </summary>
        private void InputMeshObject_PropertiesModified ( DataObject obj, string [] propNames, string [] memberPaths,
                                                          Dictionary<string, SpecUsage> propChangeUsages, 
                                                          Dictionary<string, SpecUsage> memberPathChangeUsages, bool isUnderlyingDataModified )
        {
            foreach ( string t in propNames )
            {
                if ( t == "BodyGrouping" )
                {
                    // Nothing has been applied yet, so the change needs no confirmation.
                    if ( m_UsedBodyGrouping == BodyGrouping.Unknown )
                        continue;
                    if ( m_BodyGrouping != m_UsedBodyGrouping )
                    {
                        // The new thread only queues the dialog through InvokeAsync, so this
                        // handler returns at once. The new value stays in place until the user
                        // answers.
                        Thread q = new Thread ( delegate()
                            {
                                UIManager.Instance.InvokeAsync ( "AskQuestionForBodyGroupingChange",
                                    delegate()
                                    {
                                        DialogResult r = MessageBox.Show ( ( (FrameWindow) UIManager.Instance.MainWindow ).Window,
                                            Message.Format ("This change will require all data to be reset. Any user created items (Components, Geometries, etc.) will be lost. Do you wish to proceed?"),
                                            Message.Format ("MELMEDEX Workbench"), MessageBoxType.Question, MessageBoxButtons.YesNo );

                                        // No puts the field back to the applied value. It writes
                                        // the field directly rather than through the property.
                                        if ( r == DialogResult.No )
                                        {
                                            this.m_BodyGrouping = this.m_UsedBodyGrouping;
                                        }
                                        else
                                        {
                                            // Yes discards the derived data. The container passed
                                            // here is the one that holds the object that raised
                                            // the event.
                                            CloseEditorsAndReset ( obj.Container.ContainerReference );
                                        }


                                    } );
                            }    
                            ) ;
                        q.Start ();
                        // Ends the scan, so any later names in propNames are not examined in this
                        // event.
                        break;
                    }
                }
                else if ( t == "UnitSystem" )
                {
                    if ( m_UsedUnitSystem == null )
                        continue;
                    // Only the first element of the array is compared with the applied unit
                    // system.
                    if ( m_UnitSystem [ 0 ] != m_UsedUnitSystem )
                    {
                        Thread q = new Thread ( delegate()
                        {
                            UIManager.Instance.InvokeAsync ( "AskQuestionForUnitSystemChange",
                                delegate()
                                {
                                    DialogResult r = MessageBox.Show ( ( (FrameWindow) UIManager.Instance.MainWindow ).Window,
                                        Message.Format ( "This change will require all data to be reset. Any user created items (Components, Geometries, etc.) will be lost. Do you wish to proceed?" ),
                                        Message.Format ( "MELMEDEX Workbench" ), MessageBoxType.Question, MessageBoxButtons.YesNo );

                                    if ( r == DialogResult.No )
                                    {
                                        // Writes the applied name back into the existing array
                                        // element.
                                        this.m_UnitSystem[0] = this.m_UsedUnitSystem;
                                    }
                                    else
                                    {
                                        CloseEditorsAndReset ( obj.Container.ContainerReference);
                                    }


                                } );
                        }
                        );
                        // Same pattern as the body-grouping branch: the question is queued and the
                        // handler returns.
                        q.Start();
                        break;
                    }
                }
                else if ( t == "IDHandling" )
                {
                    if ( m_UsedIDHandling == IDHandling.Unknown)
                        continue;
                    // Same confirmation rule as the other two options, applied to ID handling.
                    if ( m_IDHandling != m_UsedIDHandling )
                    {
                        Thread q = new Thread ( delegate()
                            {
                                UIManager.Instance.InvokeAsync ( "AskQuestionForIDHandlingChange",
                                    delegate()
                                    {
                                        DialogResult r = MessageBox.Show ( ( (FrameWindow) UIManager.Instance.MainWindow ).Window,
                                            Message.Format ("This change will require all data to be reset. Any user created items (Components, Geometries, etc.) will be lost. Do you wish to proceed?"),
                                            Message.Format ("MELMEDEX Workbench"), MessageBoxType.Question, MessageBoxButtons.YesNo );

                                        if ( r == DialogResult.No )
                                        {
                                            // No restores the applied ID handling.
                                            this.m_IDHandling = this.m_UsedIDHandling;
                                        }
                                        else
                                        {
                                            CloseEditorsAndReset ( obj.Container.ContainerReference );
                                        }
                                    } );
                            } );
                        q.Start();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Order matters: the editor for the container is killed first, and only after that are the
        /// FEM model and then the internal model reset. The exit uses the container passed in, but
        /// the model lookups use this object's own container.
        /// </summary>
        private void CloseEditorsAndReset ( DataContainerReference container )
        {
            // Waits for the exit to finish before any model is reset.
            Commands.ExitInvoker.InvokeAndWait ( Addin.Context
                     , container, Commands.ExitCommand.ExitOptions.Kill );

            DataReference docDataModelRef = Addin.GetFEMModel ( Addin.Context, Container.ContainerReference );
            ModelObject modelObject = Addin.Context.Project.Bind<ModelObject> ( docDataModelRef );
            // Resets the FEM model object bound from this object's container.
            modelObject.ResetDueToPropertyChange ( Addin.Context );

            DataReference docInternalDataModelRef = Addin.GetFEMInternalModel ( Addin.Context, Container.ContainerReference );
            InternalModelObject internalModelObject = Addin.Context.Project.Bind<InternalModelObject> ( docInternalDataModelRef );
            // Clears EditRequired, IncompatibleWithDPs and NeedsUpdate. It also sets
            // UserFileImported to NotYetImported unless it is NotApplicable.
            internalModelObject.ResetDueToPropertyChange ();
        }
        #region PerDocumentDataMembersAndAccessors
        #region Callbacks

        /// <summary>
        /// Performs callback augmentation of persisted data; should not 
        /// be invoked directly by users.
        /// </summary>
        /// <param name="dataPairs">
        /// The data container (always non-null) that shall eventually be
        /// persisted.  Implementers of this base method are expected to
        /// augment this list with additional data, which will then be 
        /// consumable under the same key in the IProjectReader
        /// </param>
        /// <param name="context">
        /// A protected command context which is used for augmentation.
        /// </param>
        /// <remarks>
        /// Callback augmentation is required wherever data falls outside
        /// of the realm covered by data specs.  All built-in data types
        /// are persistable, but other runtime-only structures such as
        /// DataReferences require augmentation.  Users are _not_ expected
        /// to call this method directly -it is invoked by the persistence
        /// system.
        /// </remarks>
        public override void AugmentPersistedData ( IDictionary<string, object> dataPairs, IProtectedContext context )
        {
            // Adds nothing beyond the base persistence data.
            base.AugmentPersistedData ( dataPairs, context );
        }

        /// <summary>
        /// Performs callback data-processing for persisted data; should 
        /// not be invoked directly by users.
        /// </summary>
        /// <param name="dataPairs">
        /// The data container (always non-null) from which the actual data
        /// should be read.  Implementers of this base method are expected
        /// to process the contents of the input dictionary to reconcile
        /// post-resume state with the data that was stored.
        /// </param>
        /// <param name="context">
        /// A protected command context which is used for augmentation.
        /// </param>
        /// <remarks>
        /// Callback data-processing is results from a similar infrastructure
        /// as AugmentPersistedData.  While all built-in data types are
        /// persistable, non-built-in types (such as DataReferences and all
        /// derivatives thereof) require augmentation and processing to load
        /// correctly.  Users are _not_ expected to call this method directly -
        /// it is invoked by the resume system.
        /// </remarks>
        public override void ProcessAugmentedPersistedData ( ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context )
        {
            // Reads nothing beyond what the base restores.
            base.ProcessAugmentedPersistedData ( dataPairs, context );
        }
        #endregion // Callbacks
        #endregion // PerDocumentDataMembersAndAccessors

        #region IDataObjectOverrides
        #region IFEMDataObject Members

        /// <summary>
        /// User authored cleanup callback, to be invoked by framework. Do not invoke directly.
        /// </summary>
        public void Clean ( IProtectedContext context )
        {
        }

        /// <summary>
        /// User authored delete callback, to be invoked by framework. Do not invoke directly.
        /// </summary>
        public void Delete ( IFullContext context )
        {
            // Acts only when a file is attached. It disassociates the file from the container,
            // then unregisters it.
            if ( m_FileReference != null )
            {
                DisassociateFileWithContainerCommand.InvokeAndWait ( context, m_FileReference, Container.ContainerReference );
                // The same flag is passed for both options, so whether the file is deleted follows
                // DeleteFileWhenRemoved.
                UnregisterFileCommand.InvokeAndWait ( context, m_FileReference, m_DeleteFileWhenRemoved, m_DeleteFileWhenRemoved );
                // Clearing the reference makes a second call, such as Dispose after Delete, do
                // nothing.
                this.m_FileReference = null;
            }
        }

        /// <summary>
        /// User authored post-resume command.  Not required in most cases.
        /// </summary>
        public void PerformPostResumeStep ( PersistenceContext context )
        {
        }

        /// <summary>
        /// User authored reset behavior, to be invoked by framework.
        /// Do not invoke directly.
        /// </summary>
        public void Reset ( IProtectedContext context )
        {
            // Restores the default unit system and clears every applied value, so the next option
            // change raises no question. The file reference, file format and delete flag are left
            // untouched.
            this.SetUnitSystemToProjectDefault(context);
            m_UsedUnitSystem = null;
            m_BodyGrouping = BodyGrouping.ByBodyGroup;
            m_UsedBodyGrouping = BodyGrouping.Unknown;

            m_IDHandling = IDHandling.AutomaticNumbering;
            m_UsedIDHandling = IDHandling.Unknown;
        }
        /// <summary>
        /// User authored object destructor.  Not invoked in normal workflows.
        /// </summary>
        public void Dispose ()
        {
            // Runs the same file release as Delete, using the add-in's context.
            this.Delete ( Addin.Context );
        }

        /// <summary>
        /// Returns the icon to be displayed in the schematic cell as well as tree icon
        /// </summary>
        /// <returns></returns>
        public virtual string GetAssociatedIconName()
        {
            // Maps the file format to an icon name. The results formats (AbaqusResults,
            // MechAPDLRST, NastranResults, SamcefResults) and ACMO all share "import_acmo".
            // Unknown, and any value not listed here, throws InvalidOperationException.
            switch(this.FileFormat)
            {
                case ModelType.Abaqus:
                    return "import_abaqus";
                case ModelType.AbaqusResults:
                    return "import_acmo";
                case ModelType.ACMO:
                    return "import_acmo";
                case ModelType.CFX:
                    return "import_cfx";
                case ModelType.CMDB:
                    return "import_meshing";
                case ModelType.FEModeler:
                    return "fe";
                case ModelType.Fluent:
                    return "import_fluent";
                case ModelType.Icem:
                    return "import_icem";
                case ModelType.MechAPDLCDB:
                    return "import_ansyscdwrite";
                case ModelType.MechAPDLRST:
                    return "import_acmo";
                case ModelType.Nastran:
                    return "import_nastran";
                case ModelType.NastranResults:
                    return "import_acmo";
                case ModelType.SamcefResults:
                    return "import_acmo";
                case ModelType.SimulationSetup:
                    return "import_ds";
                case ModelType.STL:
                    return "import_stl";
                default:
                    throw new InvalidOperationException(Message.Format ( 
                        "The file format is invalid. Impossible to deduce the associated Icon for this Input Mesh."));
            }
        }

        /// <summary>
        /// Returns the display text in the schematic
        /// </summary>
        /// <returns></returns>
        public virtual string GetDisplayText()
        {
            // Reads the registered file's Location property. A location such as "meshes/part.cdb"
            // yields the display text "part".
            string imgFileName = DataModelHelper.GetProperty<string>( Addin.Context, FileReference, "Location");
            return System.IO.Path.GetFileNameWithoutExtension ( imgFileName );
        }
        #endregion
        #endregion // IDataObjectOverrides

        #region Interface

        /// <summary>
        /// Replaces the attached file in two steps. First a live old reference is released. Then,
        /// if newFilePath is non-empty, the new file is registered, associated and stored together
        /// with its format and delete flag. An empty path therefore just detaches the current file.
        /// </summary>
        public void UpdateFile ( IProtectedContext context, ModelType newFileFormat, string newFilePath,
                                bool deleteFileWhenRemoved )
        {
            // A reference that is non-null but not alive is skipped here. It stays in the field
            // until a new path overwrites it.
            if ( m_FileReference != null && m_FileReference.IsAlive )
            {
                DisassociateFileWithContainerCommand.InvokeAndWait ( context, m_FileReference, Container.ContainerReference );
                // The old file is unregistered with the old delete flag, before the flag is
                // replaced below.
                UnregisterFileCommand.InvokeAndWait ( context, m_FileReference, m_DeleteFileWhenRemoved, m_DeleteFileWhenRemoved );
                this.m_FileReference = null;
                this.m_FileFormat = ModelType.Unknown;
            }

            if ( !string.IsNullOrEmpty ( newFilePath ) )
            {
                // The file is registered with a file-type reference derived from the new format,
                // then associated with this object's container.
                DataReference assocFileRef = RegisterFileCommand.InvokeAndWait ( context, newFilePath, null, Addin.GetFileReferenceForModelType ( context, newFileFormat ) );
                AssociateFileWithContainerCommand.InvokeAndWait ( context, assocFileRef, Container.ContainerReference );
                this.m_FileReference = assocFileRef;
                this.m_FileFormat = newFileFormat;
                this.m_DeleteFileWhenRemoved = deleteFileWhenRemoved;
            }
        }

        /// <summary>
        /// Sets both the spec default and the instance value to "NMM_STANDARD". A new one-element
        /// array is created, so element 0 is always present afterwards.
        /// </summary>
        internal void SetUnitSystemToProjectDefault ( IProtectedContext context )
        {
            OptionSpec spec = TypeSpec.GetMember ( "UnitSystem" ) as OptionSpec;
            spec.Default = "NMM_STANDARD";
            m_UnitSystem = new string[1] { "NMM_STANDARD" };
        }

        /// <summary>
        /// Reloads the known unit-system names into the UnitSystem option spec, with list1 as the
        /// option values and list2 as their labels. If the current choice is no longer defined, it
        /// falls back to "NMM_STANDARD", kills the editor, resets both models and publishes a
        /// warning naming the removed system.
        /// </summary>
        internal void UpdateUnitLists ()
        {
            List<string> list1;
            List<string> list2;

            Melmedex.Units.Core.Utils.UnitSystemUtils.GetDefinedUnitSystemNames ( out list1, out list2 );

            OptionSpec spec = TypeSpec.GetMember ( "UnitSystem" ) as OptionSpec;
            spec.Options = list1.ToArray ();
            spec.OptionLabels = list2.ToArray ();

            // Example: if the current choice is a custom system that has since been removed, it is
            // missing from list1 and the reset path runs. A choice still present leaves everything
            // unchanged.
            if ( !list1.Contains ( m_UnitSystem[0] ) )
            {
                // The old name is saved before it is overwritten, so the warning can name it.
                string deletedUnitSystem = m_UnitSystem[0];
                // Only the choice is changed here. m_UsedUnitSystem keeps its old value.
                m_UnitSystem [ 0 ] = "NMM_STANDARD";

                // Same kill-then-reset order as CloseEditorsAndReset, here always using this
                // object's container.
                Commands.ExitInvoker.InvokeAndWait ( Addin.Context
                                , Container.ContainerReference, Commands.ExitCommand.ExitOptions.Kill );

                DataReference docDataModelRef = Addin.GetFEMModel ( Addin.Context, Container.ContainerReference );
                ModelObject modelObject = Addin.Context.Project.Bind<ModelObject> ( docDataModelRef );
                modelObject.ResetDueToPropertyChange ( Addin.Context );

                DataReference docInternalDataModelRef = Addin.GetFEMInternalModel ( Addin.Context, Container.ContainerReference );
                InternalModelObject internalModelObject = Addin.Context.Project.Bind<InternalModelObject> ( docInternalDataModelRef );
                internalModelObject.ResetDueToPropertyChange ();


                ErrorHelper.PublishWarningMessage ( Message.Format (
                         "The Unit System '{0}' has been deleted. As this unit system was the one used by the Input Mesh, the Unit System property has been reset to its default value. You will have to import the input meshes again.",
                         deletedUnitSystem ) );
            }
        }

       
        #endregion
    }

    /// <summary>
    /// Event data that carries a connection count.
    /// </summary>
    public sealed class ConnectionsChangedEventArgs : System.EventArgs
    {
        public int ConnectionsCount;

        public ConnectionsChangedEventArgs(int connectionsCount)
        {
            // Stores the count unchanged. Nothing in this type checks its range.
            ConnectionsCount = connectionsCount;
        }
    }

    /// <summary>
    /// Record of one connection: the entity reference, a type string, a connection Guid and a
    /// Processed flag.
    /// </summary>
    public sealed class DataConnection
    {
        public DataReference Entity;
        public string Type;
        public Guid Connection;
        public bool Processed;

        /// <summary>
        /// Internal constructor, so only this assembly can create connection records.
        /// </summary>
        internal DataConnection(DataReference entity
                              , string type
                              , Guid connection)
        {
            this.Entity = entity;
            this.Type = type;
            this.Connection = connection;
            // Every new record starts unprocessed.
            this.Processed = false;
        }


    }
}
