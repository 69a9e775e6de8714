using System;

using Melmedex.MELMEDEX.Commands;
using Melmedex.MELMEDEX.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Views;
using Melmedex.Core.DataSpecs;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Solving.Gui;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;
using Melmedex.UI.Standard;
using System.Collections.ObjectModel;
using static Melmedex.MELMEDEX.DataModel.SetupDataObject;
using Melmedex.Core.Preference.Queries;
using System.Collections.Generic;
using Melmedex.Core.FileManagement;
using Melmedex.UI.Toolkit;

using Melmedex.UI.Views.DataReferenceTableModel;
using Melmedex.Units.Commands;
using Melmedex.Units.Queries;

namespace Melmedex.MELMEDEX.GUI
{
    /// <summary>
    /// Loads/Edits the MELMEDEX setup, this command will not check the translation state.
    /// </summary>
    [GuiOperation( "Edit in Mechanical APDL...", AllowNestedOperations = true,
        ImageName = "MELMEDEX" ),
    ContextMenuEntry( Priority = 1.001f ),
    Visibility( AttributeOptions.SchematicView | AttributeOptions.SingleWorkspaceSelection ),
    Validation( new int[ ] { 10003 } )]
    public class LoadAndEditSetup : IGuiOperation, IGuiOperationContainer
    {
        /// <include file='Documentation.xml' path='Documentation/Member[@name="Invoke"]/*' />
        public void Invoke( GuiOperationContext context )
        {
            // Ensures that the view is the schematic, and that only an existing entity in the schematic is selected.
            if( !GUIFilters.IsMELMEDEXSetupSelected( context.View ) ||
                !GUIFilters.IsSchematicView( context.View ) )
                return;

            // The guard above ensures exactly one setup cell is selected in the schematic, so
            // element 0 is that cell.
            DataContainerReference dataContainerReference = context.View.GetSelection<DataContainerReference>( ).Items[ 0 ];

            // Sync upstream data.
            // schematic host changes in remote agents are not visible while loading the setup from 
            // the 'edit' menu item - unlike the 'load input file / result file' menu items and
            // the edit entity double-click handler. So, this was resulting in cases when translated 
            // cells reverted back to being in the 'pending' state even after loading and editing from 
            // this menu item. Now the update-pending-file-sync function is being called before edit
            // to ensure that the upsream data is synced.
            bool shouldInvoke = true;
            // Remote agents' schematic host changes are not visible to this menu item as they are
            // to the load-file items and the double-click handler. Without this sync, translated
            // cells could fall back to the pending state after an edit.
            if( UIHelpers.ShouldPromptUserToRefreshContainers( context, null,
                                                               new DataContainerReference[ ] { context.View.GetSelection<DataContainerReference>( ).Items[ 0 ] } ) )
            {
                // Declining the prompt only skips the component refresh. The edit below still runs
                // on the data as it stands.
                if( !UIHelpers.PromptToRefreshUpstreamData( ) )
                    shouldInvoke = false;
            }

            if( shouldInvoke )
            {
                // The false argument is passed through as is. Only the first component returned is
                // refreshed, and an empty result skips the refresh.
                ReadOnlyCollection<DataReference> results = GetComponentsForContainerQuery.InvokeAndWait( context.CommandContext, dataContainerReference, false );
                if( results.Count > 0 )
                    RefreshComponentCommand.InvokeAndWait( context.CommandContext, results[ 0 ] );
            }

            // This runs whether or not the refresh happened. It differs from the "Open Mechanical
            // APDL..." operation only in the last argument.
            MELMEDEXEditSetupCommand.InvokeAndWait( context.CommandContext, dataContainerReference, true, true );

            // The title is updated after the edit command returns, because InvokeAndWait blocks
            // until then.
            Addin.UpdateTitle( context.CommandContext, dataContainerReference, context.View );
        }

        /// <include file='Documentation.xml' path='Documentation/Member[@name="GuiItemCallBack"]/*' />
        public void GuiItemCallBack( GuiInformationContext context )
        {
            // The item starts hidden so that every early return below leaves it hidden.
            context.Visible = false;

            // Ensures that the view is the schematic, and that only an existing entity in the schematic is selected.
            bool isExistingSelectionInSchematic = GUIFilters.IsMELMEDEXSetupSelected( context.View ) &&
                                                  GUIFilters.IsSchematicView( context.View );
            if( !isExistingSelectionInSchematic )
                return;

            // The item is shown only when a setup cell is selected in the schematic view itself.
            context.Visible = true;
        }
    }

    /// <summary>
    /// We use this to put common functionality among all These GUI Operatiosn for determining
    /// whether clicking on the displayed entity in the context/file menu will enable or disable a function.
    /// </summary>
    internal static class GUIFilters
    {
        /// <summary>
        /// These view names are passed to Workspace.GetView and must match the registered view
        /// names.
        /// </summary>
        internal const string ProjectSchematicName = "ProjectSchematic";
        private const string DataName = "Data";

        /// <summary>
        /// To determine whether a GUI operation will be enabled or not, we must first
        /// ensure that there is an MELMEDEX setup selected.
        /// </summary>
        internal static bool IsMELMEDEXSetupSelected( View view )
        {
            // A view that is not attached to a workspace can never have a setup selected.
            if( view == null || view.Workspace == null )
                return false;

            // Schematic view must be available in the workspace.
            View schematicView = view.Workspace.GetView( ProjectSchematicName, true );
            // Selection is always read from the schematic view, even when the view passed in is a
            // different one.
            if( schematicView == null )
                return false;

            // Ensures that the selected object is an MelmedexSetup.
            var container = GetMELMEDEXDataContainer( view );

            // A selection counts only when it is a single container of the setup container type.
            return container != null;
        }

        internal static bool IsInputFileSelected( View view )
        {
            // Unlike IsMELMEDEXSetupSelected, a null view here throws instead of returning false.
            if( view == null )
                throw new ArgumentNullException( "view" );

            var workspace = view.Workspace;
            if( workspace == null )
                return false;
            View dataView = workspace.GetView( DataName, true );
            // The selection must come from the Data view itself, so an input-file row selected in
            // another view is not matched.
            if( dataView == null || dataView != view )
                return false;

            DataReference reference = dataView.GetSingleUISelection<DataReference>( );
            if( reference == null )
                return false;

            // This is an exact, case-sensitive match on the data reference type name.
            return reference.Type == "MapdlInputFile";
        }

        internal static bool IsReferenceFileSelected( View view )
        {
            if( view == null )
                throw new ArgumentNullException( "view" );

            var workspace = view.Workspace;
            if( workspace == null )
                return false;

            View dataView = workspace.GetView( DataName, true );
            if( dataView == null || dataView != view )
                return false;

            DataReference reference = dataView.GetSingleUISelection<DataReference>( );
            if( reference == null )
                return false;

            // Same rules as IsInputFileSelected, but for the reference-file type.
            return reference.Type == "MapdlReferenceFile";
        }

        internal static bool IsSchematicView( View view )
        {
            if( view == null )
                throw new ArgumentNullException( nameof(view) );

            if( view.Workspace == null )
                return false;

            View schematicView = view.Workspace.GetView( ProjectSchematicName, true );
            // Reference equality: this is true only when the passed view is the workspace's
            // schematic view instance.
            return ( schematicView == view );
        }

        internal static DataReference GetSelectedReference( View view )
        {
            if( view == null )
                throw new ArgumentNullException( nameof(view) );

            var workspace = view.Workspace;

            if( workspace == null )
                return null;

            View dataView = workspace.GetView( DataName, true );
            // Null is returned for any view other than the Data view, as well as for a missing
            // workspace.
            if( dataView == null || dataView != view )
                return null;

            // The selection is null when nothing, or more than one item, is selected.
            DataReference reference = view.GetSingleUISelection<DataReference>( );
            return reference;
        }

        internal static DataContainerReference GetMELMEDEXDataContainer( View view )
        {
            if( view == null )
                throw new ArgumentNullException( "view" );

            var workspace = view.Workspace;
            // The project is read before the workspace check. It is used only once a schematic
            // selection exists.
            var readModel = view.Project;

            if( workspace == null )
                return null;

            View schematicView = workspace.GetView( ProjectSchematicName, true );
            if( schematicView == null )
                return null;

            // A multi-selection yields null here, so this helper only ever returns one container.
            DataContainerReference dataContainerReference = schematicView.GetSingleUISelection<DataContainerReference>( );
            if( dataContainerReference == null )
                return null;

            // Only the setup container type passes. Other container types in the same system yield
            // null.
            if( readModel.GetContainerType( dataContainerReference ) != AddinConstants.ContainerDataReferenceMelmedexSetup )
                return null;

            return dataContainerReference;
        }
    }

    [GuiOperation( "Browse...", ImageName = "import" ),
    ContextMenuEntry( MenuLocationString = "Add Input File",
                      Priority = 1.003f ),
    Visibility( AttributeOptions.SchematicView | AttributeOptions.SingleWorkspaceSelection ),
    Validation( new int[ ] { 10003 } )]
    public class LoadInputFile : IGuiOperation, IGuiOperationContainer
    {
        /// <include file='Documentation.xml' path='Documentation/Member[@name="Invoke"]/*' />
        public void Invoke( GuiOperationContext context )
        {
            // The selection guard in GuiItemCallBack makes this the selected setup container.
            DataContainerReference dataContainerReference = GUIFilters.GetMELMEDEXDataContainer( context.View );

            string path = string.Empty;
            // Index 0 selects the input-deck entry of the filter string as the initial filter.
            int filter = 0;
            // The dialog opens in the last directory recorded under this key.
            string directory = RecentlyUsedFilesManager.GetLastDirectory( "MELMEDEXInputFile" );
            string filters = Melmedex.Core.Locale.Message.Format( "MELMEDEX Input Deck (*.inp;*.dat;*.cdb;*.mac;*.anf)|*.inp;*.dat;*.cdb;*.mac;*.anf|All Files (*)|*" );
            // The chosen file comes back through ref path. Nothing is loaded unless the dialog
            // returns OK.
            DialogResult dialogResult = FileDialog.ShowOpenDialog( null, directory, filters, filter, ref path );
            if( dialogResult == DialogResult.OK )
            {
                // if reference file was selected, then let's find the setup container, else otherwise
                // we'll use the selected setup container and load the result file into that setup.
                if( context.Project.GetContainerType( dataContainerReference ) != AddinConstants.ContainerDataReferenceMelmedexSetup )
                {
                    DataReference systemReference = Core.Addin.GetSystemReferenceFromMelmedexContainerReference( dataContainerReference );
                    dataContainerReference = Core.Addin.GetMelmedexDataContainerReferenceByContainerType( AddinConstants.ContainerDataReferenceMelmedexSetup, context.CommandContext, systemReference );
                }
                // The load blocks until it finishes, so loads from repeated menu use do not
                // overlap.
                LoadInputFileCommand.InvokeAndWait( context.CommandContext, dataContainerReference, path );
            }
        }

        /// <include file='Documentation.xml' path='Documentation/Member[@name="GuiItemCallBack"]/*' />
        public void GuiItemCallBack( GuiInformationContext context )
        {
            context.Visible = false;

            // Ensures that the view is the schematic, and that only an existing entity in the schematic is selected.
            bool isExistingSelectionInSchematic = GUIFilters.IsMELMEDEXSetupSelected( context.View ) && GUIFilters.IsSchematicView( context.View );
            if( !isExistingSelectionInSchematic )
                return;

            // The item is hidden while the project is updating, so no file is loaded into a setup
            // mid-update.
            if( context.QueryContext.Project.Status.IsUpdating )
                return;

            context.Visible = true;
        }
    }

    [GuiOperation( "Browse...", ImageName = "import" ),
    Visibility( AttributeOptions.SchematicView | AttributeOptions.SingleWorkspaceSelection ),
    ContextMenuEntry( MenuLocationString = "Add Reference File(s)",
                      Priority = 1.004f, IsDefault = false ),
    Validation( new int[ ] { 10003 } )]
    public class LoadResultFile : IGuiOperation, IGuiOperationContainer
    {
        public void Invoke( GuiOperationContext context )
        {
            // Same container resolution as LoadInputFile; a second type check follows after the
            // dialog.
            DataContainerReference dataContainerReference = GUIFilters.GetMELMEDEXDataContainer( context.View );

            //MAPDL only loads the result file, not the geometry, discrete model or parameter definition
            //So no need to check for dirty tracked merges

            int filter = 0;
            // This key is separate from the input-file key, so each kind of file remembers its own
            // directory.
            string directory = RecentlyUsedFilesManager.GetLastDirectory( "MELMEDEXReferenceFile" );
            string filters = Melmedex.Core.Locale.Message.Format( "MELMEDEX Reference files (*.db;*.rst;*.rth;*.rfl;*.mac)|*.db;*.rst;*.rth;*.rfl;*.mac|All Files (*)|*" );

            string[] paths = null;
            // The active window is cast to FrameWindow to parent the dialog. The same filter
            // variable is passed as both the initial index and the returned index.
            DialogResult dialogResult = FileDialog.ShowOpenFilesDialog( ( (FrameWindow)UIManager.Instance.ActiveWindow ).Window,
                                                                        directory, filters, filter, ref paths,
                                                                        ref filter, Melmedex.Core.Locale.Message.Format( "Select Reference File(s)" ), null );
            // Paths are filled only on OK, so the loop below never sees the null initial value.
            if( dialogResult == DialogResult.OK )
            {
                // if reference file was selected, then let's find the setup container, else otherwise
                // we'll use the selected setup container and load the result file into that setup.
                if( context.Project.GetContainerType( dataContainerReference ) != AddinConstants.ContainerDataReferenceMelmedexSetup )
                {
                    DataReference systemReference = Core.Addin.GetSystemReferenceFromMelmedexContainerReference( dataContainerReference );
                    dataContainerReference = Core.Addin.GetMelmedexDataContainerReferenceByContainerType( AddinConstants.ContainerDataReferenceMelmedexSetup, context.CommandContext, systemReference );
                }

                // Files load one at a time in the order the dialog returns them, each finishing
                // before the next starts.
                foreach( string path in paths )
                {
                    AddFileInvoker.InvokeAndWait( context.CommandContext, dataContainerReference, path);
                }
            }
        }

        /// <include file='Documentation.xml' path='Documentation/Member[@name="GuiItemCallBack"]/*' />
        public void GuiItemCallBack( GuiInformationContext context )
        {
            context.Visible = false;

            // Ensures that the view is the schematic, and that only an existing entity in the schematic is selected.
            bool isExistingSelectionInSchematic = GUIFilters.IsMELMEDEXSetupSelected( context.View ) &&
                                                  GUIFilters.IsSchematicView( context.View );
            if( !isExistingSelectionInSchematic )
                return;

            if( context.QueryContext.Project.Status.IsUpdating )
                return;

            context.Visible = true;
        }
    }

    /// <summary>
    /// Opens MAPDL without reloading the input file or result file.
    /// </summary>
    [GuiOperation( "Open Mechanical APDL...", AllowNestedOperations = true,
        ImageName = "MELMEDEX" ),
    ContextMenuEntry( Priority = 1.002f, IsDefault = false ),
    Visibility( AttributeOptions.SchematicView | AttributeOptions.SingleWorkspaceSelection ),
    Validation( new int[ ] { 10003 } )]
    public class EditSetup : IGuiOperation, IGuiOperationContainer
    {
        /// <include file='Documentation.xml' path='Documentation/Member[@name="Invoke"]/*' />
        public void Invoke( GuiOperationContext context )
        {
            // Ensures that the view is the schematic, and that only an existing entity in the schematic is selected.
            if( !GUIFilters.IsMELMEDEXSetupSelected( context.View ) ||
                !GUIFilters.IsSchematicView( context.View ) )
                return;

            DataContainerReference dataContainerReference = context.View.GetSelection<DataContainerReference>( ).Items[ 0 ];

            // Same as LoadAndEditSetup but without the upstream refresh, and with false as the
            // last argument.
            MELMEDEXEditSetupCommand.InvokeAndWait( context.CommandContext, dataContainerReference, true, false );

            Addin.UpdateTitle( context.CommandContext, dataContainerReference, context.View );
        }

        /// <include file='Documentation.xml' path='Documentation/Member[@name="GuiItemCallBack"]/*' />
        public void GuiItemCallBack( GuiInformationContext context )
        {
            context.Visible = false;

            // Ensures that the view is the schematic, and that only an existing entity in the schematic is selected.
            bool isExistingSelectionInSchematic = GUIFilters.IsMELMEDEXSetupSelected( context.View ) &&
                                                  GUIFilters.IsSchematicView( context.View );
            if( !isExistingSelectionInSchematic )
                return;

            context.Visible = true;
        }
    }


    /// <summary>
    /// General utility class for determining how the workbench data model and MELMEDEX MAPDL-specific data model
    /// handle the translation of values.
    /// </summary>
    internal class PropertyTranslator : IDataReferencePropertyTranslator
    {
        public PropertyRecord GetPropertyRecord( IQueryContext context, DataReference entity,
                                                 string memberName, object memberValue, int position )
        {
            // Only setup entities get custom records. Every other entity falls back to the
            // default.
            if( entity.Type == AddinConstants.EntityType_MapdlSetup )
            {
                if( memberName == AddinConstants.SetupDataObjectPropertyLicense )
                {
                    OptionSpec optionSpec = new OptionSpec( );
                    // The licenses come from the same requirement id 10003 used in the operations'
                    // Validation attributes.
                    List<Pair<string, string>> licenses = Validator.GetRequirement( 10003 );
                    // One extra slot holds the "use preference" entry. For example, 2 licenses
                    // give 3 options, with index 0 empty and the licenses at 1 and 2.
                    string[] options = new string[ licenses.Count + 1 ];
                    string[] optionLabels = new string[ licenses.Count + 1 ];
                    options[ 0 ] = String.Empty;
                    optionLabels[ 0 ] = Melmedex.Core.Locale.Message.Format( "Use License Preference" );
                    for( int i = 0; i < licenses.Count; i++ )
                    {
                        options[ i + 1 ] = licenses[ i ].First;
                        optionLabels[ i + 1 ] = licenses[ i ].Second;
                    }

                    optionSpec.Options = options;
                    optionSpec.OptionLabels = optionLabels;
                    // The empty string as the default selects the "Use License Preference" entry.
                    optionSpec.Default = new string[ 1 ] { String.Empty };
                    // The current value is read from the entity and shown as the selected value.
                    string license = context.GetProperty<string>( entity, AddinConstants.SetupDataObjectPropertyLicense );
                    var record = new PropertyRecord( entity, optionSpec, AddinConstants.SetupDataObjectPropertyLicense,
                                                                new string[ ] { license }, false, 0 );
                    return record;
                }
                else if( memberName == AddinConstants.SetupDataObjectPropertyUnitSystem )
                {
                    OptionSpec optionSpec = new OptionSpec( );
                    // These are option keys, not labels. No OptionLabels are set, so the keys are
                    // what the list shows.
                    optionSpec.Options = new string[ ]
                        {"DS_SOLV_BFT", "DS_SOLV_BIN", "DS_SOLV_CGS",
                                                                 "DS_SOLV_MKS", "DS_SOLV_NMM", "DS_SOLV_UMKS"};

                    optionSpec.Default = new string[ ] { "DS_SOLV_MKS" };

                    // Get from UnitSystem view/commands
                    DataReference unitSystemReference = GetContainerUnitSystemQuery.InvokeAndWait( context, entity.Container );
                    // The selected value comes from the container's unit system object, not from
                    // the setup entity's own property.
                    string selectedUnitSystemType = context.GetProperty<string>( unitSystemReference, AddinConstants.UnitSystemDataObjectPropertyUnitSystemName );

                    var record = new PropertyRecord( entity, optionSpec, AddinConstants.SetupDataObjectPropertyUnitSystem,
                                                                            new string[ ] { selectedUnitSystemType }, false, 0 );
                    return record;
                }
                else if( memberName == AddinConstants.SetupDataObjectPropertyGraphics )
                {
                    string selectedGraphicsDevice = context.GetProperty<string>( entity, AddinConstants.SetupDataObjectPropertyGraphics );
                    List<string> graphicsDevices;
                    // The offered devices depend on the host platform; "3D" is common to both.
                    if( ApplicationConfiguration.DefaultConfiguration.IsUnix )
                        graphicsDevices = new List<string>( new string[ ] { "3D", "X11", "X11C" } );
                    else
                        graphicsDevices = new List<string>( new string[ ] { "3D", "WIN32", "WIN32C" } );

                    // Add the actual value if it is not in the list - AR254630, AR304008
                    if( !graphicsDevices.Contains( selectedGraphicsDevice ) )
                        graphicsDevices.Add( selectedGraphicsDevice );

                    OptionSpec optionSpec = new OptionSpec( );
                    optionSpec.Options = graphicsDevices.ToArray( );
                    optionSpec.Label = Melmedex.Core.Locale.Message.Format( "Graphics Device" );
                    // The default is the current value, not a fixed device.
                    optionSpec.Default = new string[ ] { selectedGraphicsDevice };
                    var record = new PropertyRecord( entity, optionSpec, AddinConstants.SetupDataObjectPropertyGraphics,
                                                        new string[ ] { selectedGraphicsDevice }, false, 0 );
                    return record;
                }
                else if( memberName == AddinConstants.SetupDataObjectPropertyGPUAccelerator )
                {
                    // The preference is unboxed directly, so it must hold a bool.
                    bool showBetaOptions = (bool)GetPreferenceValueQuery.InvokeAndWait( context, "ShowBetaOptions" );
                    GPUAcceleratorEnum selectedGPUAccelerator = context.GetProperty<GPUAcceleratorEnum>( entity, AddinConstants.SetupDataObjectPropertyGPUAccelerator );
                    string selectedGPUAcceleratorString = String.Empty;
                    // The displayed value is the localized label, not the option key. An enum
                    // member not listed here leaves it empty.
                    switch( selectedGPUAccelerator )
                    {
                        case GPUAcceleratorEnum.None:
                            selectedGPUAcceleratorString = Melmedex.Core.Locale.Message.Format( "None" );
                            break;
                        case GPUAcceleratorEnum.Amd:
                            // When beta options are hidden, a stored AMD value is shown as None,
                            // because AMD is not in the option list then.
                            selectedGPUAcceleratorString = showBetaOptions ? Melmedex.Core.Locale.Message.Format( "AMD" ) : Melmedex.Core.Locale.Message.Format( "None" );
                            break;
                        case GPUAcceleratorEnum.NVIDIA:
                            selectedGPUAcceleratorString = Melmedex.Core.Locale.Message.Format( "NVIDIA" );
                            break;
                        case GPUAcceleratorEnum.Intel:
                            selectedGPUAcceleratorString = Melmedex.Core.Locale.Message.Format( "Intel" );
                            break;
                    }

                    List<string> GPUAcceleratorEnumValues;
                    List<string> GPUAcceleratorLabels;
                    if( showBetaOptions )
                    {
                        // Values and labels are parallel lists, so their lengths and order must
                        // match.
                        GPUAcceleratorEnumValues = new List<string>( new string[ ] { "None", "AMD", "NVIDIA", "Intel" } );
                        GPUAcceleratorLabels = new List<string>( new string[ ] { Melmedex.Core.Locale.Message.Format( "None" ), Melmedex.Core.Locale.Message.Format( "AMD" ), Melmedex.Core.Locale.Message.Format( "NVIDIA" ), Melmedex.Core.Locale.Message.Format( "Intel" ) } );
                    }
                    else
                    {
                        GPUAcceleratorEnumValues = new List<string>( new string[ ] { "None", "NVIDIA", "Intel" } );
                        GPUAcceleratorLabels = new List<string>( new string[ ] { Melmedex.Core.Locale.Message.Format( "None" ), Melmedex.Core.Locale.Message.Format( "NVIDIA" ), Melmedex.Core.Locale.Message.Format( "Intel" ) } );
                    }
                    OptionSpec optionSpec = new OptionSpec( );
                    optionSpec.Label = "GPU Accelerator";
                    optionSpec.Options = GPUAcceleratorEnumValues.ToArray( );
                    optionSpec.OptionLabels = GPUAcceleratorLabels.ToArray( );
                    // The default is the None accelerator, independent of the stored value.
                    optionSpec.Default = new string[ ] { AddinConstants.GPUAcceleratorNone };
                    var record = new PropertyRecord( entity, optionSpec, AddinConstants.SetupDataObjectPropertyGPUAccelerator,
                                                            new string[ ] { selectedGPUAcceleratorString }, false, 0 );
                    return record;
                }
                else if( memberName == "NumberOfGpusPerMachine" )
                {
                    // Removing show this since we are supporting more than 1 GPU on a single system for AMD and 
                    // also since the meaning of NumberOfGpusPerMachine isn't generic for Nvidia and Intel:
                    //   Defines the number of GPU command line for AMD only. 
                    //   Defines the number of GPU in the machine that distributed parallel has been used for NVIDIA and Intel.
                    return null;
                }
            }
            // Null means the default record is used for any member or entity not handled above.
            return null; // use default
        }

        /// <summary>
        /// Returns whether we should show a disabled value in the property record window.
        /// </summary>
        public bool IsPropertyAvailable( IQueryContext context, DataReference entity,
                                         string memberName, object memberValue )
        {
            if( memberName == AddinConstants.SetupDataObjectPropertyLicense )
            {
                // These four properties are always reported available, whatever their value.
                return true; // Always made visible
            }
            else if( memberName == AddinConstants.SetupDataObjectPropertyUnitSystem )
            {
                return true;
            }
            else if( memberName == AddinConstants.SetupDataObjectPropertyGraphics )
            {
                return true;
            }
            else if( memberName == AddinConstants.SetupDataObjectPropertyGPUAccelerator )
            {
                return true;
            }
            else if( memberName == "NumberOfGpusPerMachine" )
            {
                // The property counts as available only when beta options are hidden and the
                // stored accelerator is AMD.
                bool showBetaOptions = (bool)GetPreferenceValueQuery.InvokeAndWait( context, "ShowBetaOptions" );
                GPUAcceleratorEnum selectedGPUAccelerator = context.GetProperty<GPUAcceleratorEnum>( entity, AddinConstants.SetupDataObjectPropertyGPUAccelerator );
                if( !showBetaOptions && selectedGPUAccelerator == GPUAcceleratorEnum.Amd )
                    return true;
            }
            // False means the default decides for every other member.
            return false; // Use default
        }

        /// <summary>
        /// Returns whether we should show a changed value in the property record window.
        /// </summary>
        /// <returns>Return true if the handling values for this property is taken care off here, false otherwise.
        /// </returns>
        public bool OnPropertyMemberSetValue( IProtectedContext context, DataReference entity,
                                              string memberName, string memberValue )
        {
            if( memberName == AddinConstants.SetupDataObjectPropertyLicense )
            {
                // False lets the standard property record store the value unchanged.
                return false; // We don't need to make any changes to the standard propertyrecord
            }
            else if( memberName == AddinConstants.SetupDataObjectPropertyUnitSystem )
            {
                // Unit system command will perform more browser level set-up of various UI interface.
                RegisterContainerUnitSystemCommand.InvokeAndWait( context, entity.Container, memberValue );
                SetEntityPropertyCommand.InvokeAndWait( context, entity, memberName, memberValue );
                // True tells the caller the value was fully handled here and must not be stored
                // again.
                return true;
            }
            else if( memberName == AddinConstants.SetupDataObjectPropertyGraphics )
            {
                // No special treatment needed
            }
            // Graphics and unknown members use standard handling.
            return false;
        }
    }

    /// <summary>
    /// Class which represents a recently used files input file. In Addins, a member
    /// class is required for each menu item with a priority weight that
    /// will create a unique menu item. 
    /// </summary>    
    public class RecentlyUsedInputFileOperation : RecentProjectBaseOperation
    {

        public RecentlyUsedInputFileOperation( )
            :
                base( )
        {
            // The type selects which recent-file list GetPath reads from.
            SetType( AddinConstants.RecentlyUsedFileType_MelmedexInputFile );
        }

        /// <summary>
        /// Opens a recent project based on the index selected.
        /// </summary>
        public override void Invoke( GuiOperationContext context )
        {
            // The path comes from the list type and the index set by the subclass.
            string path = GetPath( );

            // An empty slot in the recent list does nothing.
            if( string.IsNullOrEmpty( path ) )
                return;

            // Select/Load Input File
            DataContainerReference dataContainerReference = GUIFilters.GetMELMEDEXDataContainer( context.View );
            // Resolution as in LoadInputFile: a non-setup container is replaced by the setup
            // container of its system.
            if( context.Project.GetContainerType( dataContainerReference ) != AddinConstants.ContainerDataReferenceMelmedexSetup )
            {
                DataReference systemReference = Core.Addin.GetSystemReferenceFromMelmedexContainerReference( dataContainerReference );
                dataContainerReference = Core.Addin.GetMelmedexDataContainerReferenceByContainerType( AddinConstants.ContainerDataReferenceMelmedexSetup, context.CommandContext, systemReference );
            }
            LoadInputFileCommand.InvokeAndWait( context.CommandContext, dataContainerReference, path );
        }

        /// <summary>
        /// Controls how the operation interacts with the operation menus.
        /// </summary>
        /// <param name="context">The information context.</param>
        public override void GuiItemCallBack( GuiInformationContext context )
        {
            // The base call decides visibility first. The checks below can only hide the item,
            // never show one the base hid.
            base.GuiItemCallBack( context );
            if( context.Visible == true )
            {
                context.Visible = false;

                // Ensures that the view is the schematic, and that only an existing entity in the schematic is selected.
                bool isExistingSelectionInSchematic = GUIFilters.IsMELMEDEXSetupSelected( context.View ) &&
                                                      GUIFilters.IsSchematicView( context.View );
                if( !isExistingSelectionInSchematic )
                    return;

                if( context.QueryContext.Project.Status.IsUpdating )
                    return;

                context.Visible = true;
            }
        }
    }

    /// <summary>
    /// The priority of each numbered entry orders it after the Browse entry and among its siblings.
    /// </summary>
    [GuiOperation( "Add Input File1" ),
    ContextMenuEntry( MenuLocationString = "Add Input File", Priority = 1.113f ),
    Visibility( AttributeOptions.SchematicView | AttributeOptions.SingleWorkspaceSelection | AttributeOptions.ProjectExist ) ]
    public class RecentlyUsedInputFile1Operation : RecentlyUsedInputFileOperation
    {
        public RecentlyUsedInputFile1Operation( )
            :
                base( )
        {
            // Indices 1 to 4 pair with the 1.113 to 1.143 priorities, so entry n shows recent file
            // n.
            SetIndex( 1 );
        }
    }

    [GuiOperation( "Add Input File2" ),
    ContextMenuEntry( MenuLocationString = "Add Input File", Priority = 1.123f ),
    Visibility( AttributeOptions.SchematicView | AttributeOptions.SingleWorkspaceSelection | AttributeOptions.ProjectExist ) ]
    public class RecentlyUsedInputFile2Operation : RecentlyUsedInputFileOperation
    {
        public RecentlyUsedInputFile2Operation( )
            :
                base( )
        {
            SetIndex( 2 );
        }
    }

    [GuiOperation( "Add Input File3" ),
    ContextMenuEntry( MenuLocationString = "Add Input File", Priority = 1.133f ),
    Visibility( AttributeOptions.SchematicView | AttributeOptions.SingleWorkspaceSelection | AttributeOptions.ProjectExist ) ]
    public class RecentlyUsedInputFile3Operation : RecentlyUsedInputFileOperation
    {
        public RecentlyUsedInputFile3Operation( )
            :
                base( )
        {
            SetIndex( 3 );
        }
    }

    [GuiOperation( "Add Input File4" ),
    ContextMenuEntry( MenuLocationString = "Add Input File", Priority = 1.143f ),
    Visibility( AttributeOptions.SchematicView | AttributeOptions.SingleWorkspaceSelection | AttributeOptions.ProjectExist ) ]
    public class RecentlyUsedInputFile4Operation : RecentlyUsedInputFileOperation
    {
        public RecentlyUsedInputFile4Operation( )
            :
                base( )
        {
            SetIndex( 4 );
        }
    }

    /// <summary>
    /// Class which represents a recently used files ref file. In Addins, a member
    /// class is required for each menu item with a priority weight that
    /// will create a unique menu item. 
    /// </summary>    
    public class RecentlyUsedReferenceFileOperation : RecentProjectBaseOperation
    {

        public RecentlyUsedReferenceFileOperation( )
            :
                base( )
        {
            SetType( AddinConstants.RecentlyUsedFileType_MelmedexReferenceFile );
        }

        /// <summary>
        /// Opens a recent project based on the index selected.
        /// </summary>
        public override void Invoke( GuiOperationContext context )
        {
            string path = GetPath( );

            // An empty recent slot does nothing.
            if( string.IsNullOrEmpty( path ) )
                return;

            // Select Reference File
            DataContainerReference dataContainerReference = GUIFilters.GetMELMEDEXDataContainer( context.View );

            //MAPDL only loads the result file, not the geometry, discrete model or parameter definition
            //So no need to check for dirty tracked merges

            // if reference file was selected, then let's find the setup container, else otherwise
            // we'll use the selected setup container and load the result file into that setup.
            if( context.Project.GetContainerType( dataContainerReference ) != AddinConstants.ContainerDataReferenceMelmedexSetup )
            {
                DataReference systemReference = Core.Addin.GetSystemReferenceFromMelmedexContainerReference( dataContainerReference );
                dataContainerReference = Core.Addin.GetMelmedexDataContainerReferenceByContainerType( AddinConstants.ContainerDataReferenceMelmedexSetup, context.CommandContext, systemReference );
            }
            // A single file is loaded per recent entry, unlike the multi-select Browse operation.
            AddFileInvoker.InvokeAndWait( context.CommandContext, dataContainerReference, path );
        }

        /// <summary>
        /// Controls how the operation interacts with the operation menus.
        /// </summary>
        /// <param name="context">The information context.</param>
        public override void GuiItemCallBack( GuiInformationContext context )
        {
            base.GuiItemCallBack( context );
            if( context.Visible == true )
            {
                context.Visible = false;

                // Ensures that the view is the schematic, and that only an existing entity in the schematic is selected.
                bool isExistingSelectionInSchematic = GUIFilters.IsMELMEDEXSetupSelected( context.View ) &&
                                                      GUIFilters.IsSchematicView( context.View );
                if( !isExistingSelectionInSchematic )
                    return;

                if( context.QueryContext.Project.Status.IsUpdating )
                    return;

                context.Visible = true;
            }
        }
    }

    [GuiOperation( "Add Reference File1" ), Visibility( AttributeOptions.SchematicView | AttributeOptions.SingleWorkspaceSelection | AttributeOptions.ProjectExist ),
    ContextMenuEntry( MenuLocationString = "Add Reference File(s)", Priority = 1.114f ) ]
    public class RecentlyUsedReferenceFile1Operation : RecentlyUsedReferenceFileOperation
    {
        public RecentlyUsedReferenceFile1Operation( )
            :
                base( )
        {
            // Indices 1 to 4 pair with the 1.114 to 1.144 priorities.
            SetIndex( 1 );
        }
    }

    [GuiOperation( "Add Reference File2" ), Visibility( AttributeOptions.SchematicView | AttributeOptions.SingleWorkspaceSelection | AttributeOptions.ProjectExist ),
    ContextMenuEntry( MenuLocationString = "Add Reference File(s)", Priority = 1.124f ) ]
    public class RecentlyUsedReferenceFile2Operation : RecentlyUsedReferenceFileOperation
    {
        public RecentlyUsedReferenceFile2Operation( )
            :
                base( )
        {
            SetIndex( 2 );
        }
    }

    [GuiOperation( "Add Add Reference File File3" ), Visibility( AttributeOptions.SchematicView | AttributeOptions.SingleWorkspaceSelection | AttributeOptions.ProjectExist ),
    ContextMenuEntry( MenuLocationString = "Add Reference File(s)", Priority = 1.134f ) ]
    public class RecentlyUsedReferenceFile3Operation : RecentlyUsedReferenceFileOperation
    {
        public RecentlyUsedReferenceFile3Operation( )
            :
                base( )
        {
            SetIndex( 3 );
        }
    }

    [GuiOperation( "Add Reference File4" ), Visibility( AttributeOptions.SchematicView | AttributeOptions.SingleWorkspaceSelection | AttributeOptions.ProjectExist ),
    ContextMenuEntry( MenuLocationString = "Add Reference File(s)", Priority = 1.144f ) ]
    public class RecentlyUsedReferenceFile4Operation : RecentlyUsedReferenceFileOperation
    {
        public RecentlyUsedReferenceFile4Operation( )
            :
                base( )
        {
            SetIndex( 4 );
        }
    }

    /// <summary>
    /// This GUI command interrupts the update that is in progress for the MELMEDEX response session.
    /// </summary>
    [GuiOperation( "Interrupt Update", AllowNestedOperations = true, IsNestableOperation = true ),
        ContextMenuEntry( Priority = 50.23f ), Visibility( AttributeOptions.SingleWorkspaceSelection | AttributeOptions.NonmodalWindow | AttributeOptions.ProjectExist ) ]
    public class InterruptAnalysisGuiOperation : InterruptSolverTaskGuiOperationBase
    {
        /// <summary>
        /// The base operation uses this key and ContainerType to find the setup session whose
        /// update is interrupted.
        /// </summary>
        protected override ContainerKey ContainerKey
        {
            get
            {
                return Core.Addin.MelmedexMagicKey;
            }
        }

        protected override string ContainerType
        {
            get
            {
                // Only setup containers are targeted by this interrupt.
                return AddinConstants.ContainerDataReferenceMelmedexSetup;
            }
        }
    }
}
