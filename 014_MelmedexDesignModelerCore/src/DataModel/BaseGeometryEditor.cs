namespace Melmedex.DesignModeler.Core.DataModel
{
	using System;
	using System.Collections.Generic;

	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;
	using Melmedex.Core.FileManagement;
	using Melmedex.Core.FileManagement.Commands;
	using Melmedex.Core.Locale;
	using Melmedex.Core.Units;

	using Melmedex.Addins.Infrastructure;


	using Melmedex.DesignModeler.Core.Commands;

	

	/// <summary>
	/// Provides an abstract base class for a Geometry Editor
	/// </summary>
	public abstract class BaseGeometryEditor
	{
		/// <summary>
		/// Geometry Editor specific implementation may want to do something different here, 
		/// default icon is "cad_editor."
		/// </summary> 

		//default value
		protected string _iconName = "cad_editor";

		/// <summary>
		/// Indicates whether the editor is started in batch mode
		/// </summary>
		protected bool _startInBatchMode;

		/// <summary>
		/// Indicates whether the unit box is suppressed on start
		/// </summary>
		protected bool _suppressUnitBox;

		/// <summary>
		/// Instantiates a default Geometry Editor instance
		/// </summary>
		public BaseGeometryEditor(GeometryDataObject geometryDataObject)
			: base()
		{
			// The constructor dereferences geometryDataObject on the next statement, so passing
			// null throws before Guid is set.
			_geometryDataObject = geometryDataObject;

			// cache the Guid for the BaseGeometryEditor instance
			// note: the GeometryDataObject and BaseGeometryEditor instances will have matching guids.
			Guid = _geometryDataObject.Guid; 
		}

		/// <summary>
		/// Detaches this editor from the old data object first, so the old object never keeps a
		/// stale back-reference once the editor is rebound to the new one.
		/// </summary>
		public virtual void ResetGeometryDataObject(IFullContext context, DataReference geometryDataObjectRef)
		{
			_geometryDataObject.GeometryEditor = null;

			// bind the Geometry Data Object
			_geometryDataObject = context.Project.Bind<GeometryDataObject>(geometryDataObjectRef);
			_geometryDataObject.GeometryEditor = this;

			// Guid must follow the newly bound object, keeping the rule that editor and data
			// object share the same Guid.
			Guid = _geometryDataObject.Guid;
		}

		/// <summary>
		/// The base editor cannot start anything; -1 reports that starting is not supported, and
		/// derived editors must override to launch a real application.
		/// </summary>
		public virtual int Start(IFullContext context, DataContainerReference geometryContainer, 
			bool startInBatchMode, bool suppressUnitBox, string StartupArguments)
		{
			// -1 follows the same "not supported" convention used by Open, Save, Import, Export
			// and Generate.
			return -1;
		}

		/// <summary>
		/// This member is used to "save as" project when using direct modeling in 
		/// Icem Ensight GEOMETRY Editor. Default implementation is left empty for now.
		/// </summary>
		public virtual void Duplicate(IFullContext context, 
			DataReference geometryDataObjectRef, DataReference duplicatedGeometryDataObjectRef, 
			string duplicatedCellFile)
		{
			
		}

		/// <summary>
		/// Exit and ExitAndWait do nothing here, so callers of the base class must not assume the
		/// editor process has stopped.
		/// </summary>
		public virtual void Exit()
		{
			
		}

		public virtual void ExitAndWait()
		{
			
		}

		/// <summary>
		/// This method is called to open the custom toolbar of an 1.0
		/// geometry editor. Not to be confused with this.CreateToolbar,
		/// which is the method for MP 1.0 toolbar.
		/// <param name="tbID">Safety, not required; not used; may have to remove in the future</param>
		/// </summary>
		public virtual int CreateCustomToolbar(int tbID)
		{
			// -1 reports that no custom toolbar was created; tbID is ignored.
			return -1;
		}

		public virtual int GetModelerState()
		{
			// 0 is the neutral state a base editor reports, since it never runs.
			return 0;
		}

		public virtual bool IsRunning()
		{
			// Always false in the base class; callers such as UpdateTransferData throw when this
			// is false, so editors that transfer data must override it.
			return false;
		}

		public virtual void FileNew()
		{
			
		}

		/// <summary>
		/// This method should return the following values:
		/// <para>-1: Open command not supported.</para>
		/// <para>0: Geometry has been opened successfully.</para>
		/// <para>1: Geometry editor did not open the file, geometry editor should be closed.</para>
		/// <para>2: Geometry editor did not open the file, geommetry editor should not be closed.</para>
		/// </summary>
		public virtual int Open(string filePath)
		{
			// -1 means the open command is not supported, as listed above.
			return -1;
		}

		/// <summary>
		/// This method should return the following values:
		/// <para>-1: Save command not supported.</para>
		/// <para>0: Geometry has been saved successfully.</para>
		/// <para>1: Geometry could not be saved in the old format, and has been saved
		/// in the new format instead.</para>
		/// </summary>
		public virtual int Save(string filePath)
		{
			return -1;
		}

		/// <summary>
		/// This method should return the following values:
		/// <para>-1: -Import command not supported.</para>
		/// <para>0: The geometry has been imported successfully.</para>
		/// <para>1: The file was invalid, and it could not be imported.</para>
		/// </summary>
		public virtual int Import(string filePath, int fileType)
		{
			// -1 means import is not supported; fileType is ignored.
			return -1; 
		}

		/// <summary>
		/// The method has been made virtual so that only Workbench has an 
		/// implementation of this method. For all other geometry editors, it is 
		/// handled in the appropriate addin for the geometry editor.
		/// </summary>
		public virtual string ImportBGD(Dictionary<string, string> importOptions)
		{
			// Returns an empty string rather than null so callers can use the result without a
			// null check.
			return "";
		}

		/// <summary>
		/// This method should return the following values:
		/// <para>-1: Export command not supported.</para>
		/// <para>0: Export Successful.</para>
		/// <para>1: Failed to do export because the bundle file is not available for refering</para>
		/// </summary>
		public virtual int Export(string strFileName)
		{
			// -1 means export is not supported.
			return -1;
		}

		/// <summary>
		/// This method should return the following values:
		/// <para>-1: Generate command not supported.</para>
		/// <para>0: Generate command was successful.</para>
		/// <para>1: The geometry must be modified.</para>
		/// <para>2: The geometry has been modified. Should call RefrehsImportFeature, 
		/// RefreshAttachFeature, and RefreshImportBGDFeatures methods.</para>
		/// </summary>
		public virtual int Generate()
		{
			// -1 means generate is not supported.
			return -1;
		}

		/// <summary>
		/// This method should return the following values:
		/// <para>-1: Running scripts or macros is not supported.</para>
		/// <para>0: Script executed successfully.</para>
		/// <para>1: Script execution failed.</para>
		/// </summary>
		public virtual int RunScript(string filePath, bool useAsMacro)
		{
			// -1 means scripts and macros are not supported.
			return -1;
		}

		/// <summary>
		/// This method should check if the geometry imported has been modified. Workbench
		/// already calls this function on exit from DM, SC and GB. This method will not 
		/// apply to ICEMCFD.
		/// </summary>
		public virtual void RefreshImportFeature(string filePath, string projectFolder)
		{
		}

		/// <summary>
		/// This method is supposed to check if attached files have been modified. This 
		/// method will not apply to ICEMCFD.
		/// </summary>
		public virtual void RefreshAttachFeature(string filePath, string projectFolder, bool useEditorParams)
		{
		}

		/// <summary>
		/// This method is supposed to replace a import file with a new file. This method will not 
		/// be applicable for ICEMCFD.
		/// </summary>
		public virtual void ReplaceImportFeatureSource(string originalPath, string newPath, string projectFolder)
		{
		}

		/// <summary>
		/// This method is supposed to replace an associated file with a new file. This method will not 
		/// be applicable for ICEMCFD.
		/// </summary>
		public virtual void ReplaceAttachFeatureSource(string originalPath, string newPath, string projectFolder)
		{
		}

		/// <summary>
		/// This method is supposed to repair the Import or Attached file that has or might have changed their path.
		/// If isRepaired is false, we have to set the IsAttachRepaired or IsImportRepaired Property to false, or leave it untouched 
		/// if it was already false, within each EditorTreeGeometryImportObject or EditorTreeSesamGroupObject object whose path is the originalPath.
		/// If isRepaired is true, we have to update the property path according to newPath, and set the IsAttachRepaired or IsImportRepaired Property to true, 
		/// or leave it untouched if it was already true, within each EditorTreeGeometryImportObject or EditorTreeSesamGroupObject object whose path is the originalPath.
		/// </summary>
		public virtual void RepairImportAttachFeatureSource(string originalPath, string newPath, bool isRepaired)
		{
		}

		/// <summary>
		/// This method should check and register all files asssociated with the geometry.
		/// Only applicable for Dmco Workbench.
		/// </summary>
		public virtual void RegisterFiles()
		{

		}

		/// <summary>
		/// Redrawing is left to the derived editor; the base has no user interface.
		/// </summary>
		public virtual void RefreshGUI()
		{
			
		}
		
		/// <summary>
		/// This method should return the following values:
		/// <para>-1: Refresh command not supported.</para>
		/// <para>0: No action required.</para>
		/// <para>1: Geometry out of date. Refresh needed, run Generate command.</para>
		/// </summary>
		public virtual int RefreshImportBGDFeatures(Dictionary<string, Dictionary<string, string>> featureList)
		{
			// -1 means refresh is not supported; featureList is not read.
			return -1;
		}

		/// <summary>
		/// Receives input parameters but ignores them by default.
		/// </summary>
		public virtual void RefreshICEngineManagerFeature(Dictionary<string, double> inputParameters)
		{			
		}

		/// <summary>
		/// The default does not push CAD parameters anywhere.
		/// </summary>
		public virtual void UpdateCADParameters()
		{
		}

		/// <summary>
		/// This method is supposed to set the param values coming out of SC, WB*, etc. back to WB1.
		/// </summary>
		/// <param name="paramsInWB2"></param>
		/// <param name="unitArray"></param>
		/// <param name="isParamAssignmentSucceeded"></param>
		/// <param name="isParameterValuesChanged"></param>
		public virtual void UpdateParameters(Dictionary<string, double> paramsInWB2, int[] unitArray, out bool isParamAssignmentSucceeded, out bool isParameterValuesChanged) 
		{
			// Both out parameters must be assigned before return; false/false tells the caller
			// nothing was assigned or changed.
			isParamAssignmentSucceeded = false;
			isParameterValuesChanged = false;	
		}

		/// <summary>
		/// Removes Parameters created during the last session from the Parameter List
		/// </summary>
		public virtual void RemoveParametersCreatedDuringTheSession(Guid dataRefGuid)
		{
		}

		/// <summary>
		/// This method is used to push all WB2 preferences from 
		/// Geometry Editor to WB1.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="WB1PreferencesMap"></param>
		public virtual void UpdateAllWB2ToEditorPreferences(IFullContext context, Dictionary<string, object> WB1PreferencesMap)
		{
		}

		/// <summary>
		/// The default performs no registration.
		/// </summary>
		public virtual void RegisterWithWB1()
		{
		}

		/// <summary>
		/// The default ignores the status value.
		/// </summary>
		public virtual void SetProjectSaveStatus(int status)
		{
		}

		/// <summary>
		/// Obtain the untyped or type erased version of the server side
		/// PlugInInstance object.
		/// Cast Conversion is handled by the MarshalByRefObjectProxy
		/// This void returns the type of the AddIn instance and breaks
		/// the usage of this method for other purposes than just to 
		/// retrieve the type name
		/// </summary>
		public virtual string GetPlugInInstance()
		{
			// Empty string because the base class has no plug-in instance whose type name it could
			// report.
			return "";
		}

		/// <summary>
		/// The four name and id setters ignore their input by default.
		/// </summary>
		public virtual void SetProjectName(string name)
		{
		}

		public virtual void SetSystemName(string name)
		{
		}

		public virtual void SetSystemId(string id)
		{
		}

		public virtual void SetUniqueSystemName(string name)
		{
		}

		/// <summary>
		/// Sets the Process ID of MainAppWindow associated with a Geometry Modeler
		/// </summary>
		public virtual void SetFrameworkPID(int pid)
		{
		}

		/// <summary>
		/// Returns "cad_editor" unless a derived class changes _iconName.
		/// </summary>
		public virtual string GetIconName()
		{
			return _iconName;
		}

		/// <summary>
		/// This method should be implemented if the derived classes are expected to handle
		/// units properly. The parameters follow WB1 values from CommonTypes.DESIGN_MODELER_UNITS
		/// enumeration. Length unit values are 0:-1 where 0-Nano, 1-Micron, 2-Millimeter, 
		/// 3-Centimeter, 4-Meter, 5-Inch, and 6-Foot. Angle unit values are 0-3 where 0-Deg, 
		/// 1-Rad, 2-Grad, and 3-arcmin - this may not apply to all the derived classes.
		/// </summary>
		protected virtual void SetUnitSystem(int lengthUnit, int angleUnit)
		{

			
		}

		/// <summary>
		/// Unknown unit strings are expected to convert to a negative value, which blocks the call
		/// below.
		/// </summary>
		public virtual void SetLengthUnit(string lengthUnit, string angleUnit)
		{
			//convert the string lengtUnit/angleUnit to int
			int lengthUnitInt = Addin.ConvertLengthString2Int(lengthUnit);
			// Both units are converted before the check, so a valid length unit alone is not
			// enough.
			int angleUnitInt = Addin.ConvertAngleString2Int(angleUnit);

			// SetUnitSystem is called only when both conversions give a value of zero or more;
			// otherwise the current units stay as they were.
			if ((lengthUnitInt >= 0) && 
				(angleUnitInt >= 0))
			{
				// Dispatches to the protected virtual hook, which does nothing unless a derived
				// editor overrides it.
				this.SetUnitSystem(lengthUnitInt, angleUnitInt); 
			}
		}

		/// <summary>
		/// The flag is ignored by default, and GetNeedSaving reports 0 regardless of it.
		/// </summary>
		public virtual void SetNeedSaving(int flag) 
		{
		}

		public virtual int GetNeedSaving()
		{
			return 0;
		}

		/// <summary>
		/// Empty rather than null so callers can treat the result as a path string.
		/// </summary>
		public virtual string GetModelFile()
		{
			return string.Empty;
		}

		public virtual void SetGeometryCellRefreshing(bool refreshing)
		{
		}

		public virtual void AllowCallbacks(bool enable)
		{
		}

		/// <summary>
		/// -1 means attach is not supported; all arguments are ignored.
		/// </summary>
		public virtual int AttachToGeometry(string fileName, string plugInName, int importAttachOption, bool isTransferredGeom)
		{
			return -1;
		}
		
		public virtual void UpdateGeometryPreferences(
			Melmedex.Core.Commands.IFullContext context, 
			Melmedex.Core.DataModel.DataReference geometryDataObjectRef)
		{
			
		}


		/// <summary>
		/// Returns a new empty list, never null, so UpdateTransferData gets no features from the
		/// base editor.
		/// </summary>
		public virtual List<Dictionary<string, string>> GetTransferDataFeatures()
		{
			List<Dictionary<string, string>> transferDataFeatures = new List<Dictionary<string,string>>();
			return transferDataFeatures;
		}

		
		/// <summary>
		/// Returns null, which UpdateTransferData treats as "no transfer file written".
		/// </summary>
		public virtual string WriteTransferFile(Melmedex.Core.Commands.IFullContext context, 
			DataContainerReference container)
		{
			string fileName = null;
			return fileName;
		}

		/// <summary>
		/// GeometryDataObject member associated with this instance
		/// </summary>
		protected GeometryDataObject _geometryDataObject;

		/// <summary>
		/// GUID needed to associate an instance of this instance in SpaceClaim, WB1, and WB2/Mechanical.
		/// </summary>
		public string Guid;
	}
}
