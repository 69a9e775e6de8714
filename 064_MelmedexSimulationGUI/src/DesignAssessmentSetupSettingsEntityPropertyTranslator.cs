/*
 * Supplies table rows for the two design assessment properties of a settings entity,
 * "SolverTarget" and "UserAttributeFile", and handles edits to them; IsForDA limits both to design
 * assessment systems. The target row lists every menu entry valid on the current platform plus
 * "User Defined". The file row appears only for a user-defined target and is read-only. Setting
 * the target resolves an attribute file from the chosen entry or a file dialog, processes it for
 * the entity's container, and then stores the target value.
 */
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement;
using Melmedex.Core.Locale;
using Melmedex.Simulation.Core.DataModel.StringConstants;
using Melmedex.Simulation.GUI;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using System;
using Message = Melmedex.Core.Locale.Message;

class DesignAssessmentSetupSettingsEntityPropertyTranslator : DataReferenceTableModel.IDataReferencePropertyTranslator
{
    /// <summary>
    /// Labels are localized once per translator instance and reused for every record.
    /// </summary>
    public DesignAssessmentSetupSettingsEntityPropertyTranslator()
    {
        setupSolverTargetGroupLabel = Message.Format("Design Assessment Settings");
        solverTargetLabel = Message.Format("Assessment Type");
        userFileNameLable = Message.Format("User Attribute File");
    }

    public PropertyRecord GetPropertyRecord(IQueryContext context, DataReference entity, string memberName, object memberValue, int position)
    {
        if(IsForDA(context, entity))
        {
            if (memberName == "SolverTarget")
            {
                DesignAssessmentContextMenuData daData = Addin.DesignAssessmentContextMenuData;
                string setupSolverTarget = DataModelHelper.GetProperty<string>(context, entity, "SolverTarget");

                // The stored value "UserDefined" is mapped to the display string so it matches the
                // last option in the list.
                if (setupSolverTarget.Equals("UserDefined"))
                {
                    setupSolverTarget = "User Defined";
                }

                // Create group of options
                OptionSpec setupSolverTargetSpec = new OptionSpec();
                // One slot per entry valid on this platform plus one for "User Defined". With
                // three entries of which two list "Windows", the array holds those two names and
                // then "User Defined".
                string[] options = new string[daData.ValidForPlatformCount(GetCurrentPlatform()) + 1];
                int count = 0;
                foreach (var entry in daData.menuItems)
                {
                    if (entry.Validity.Contains(GetCurrentPlatform()))
                    {
                        options[count] = entry.Name;
                        count++;
                    }
                }

                // Prep for the User Defined selection
                options[count] = "User Defined";
                setupSolverTargetSpec.Options = options;
                setupSolverTargetSpec.OptionLabels = options;


                // Set default to the default entry
                if (setupSolverTarget == "")
                {
                    foreach (var entry in daData.menuItems)
                    {
                        if (entry.bDefaultItem)
                        {
                            setupSolverTarget = entry.Name;
                        }
                    }
                }
                
                setupSolverTargetSpec.Default = new string[] { setupSolverTarget };
                setupSolverTargetSpec.Group = setupSolverTargetGroupLabel;
                setupSolverTargetSpec.Label = solverTargetLabel;

                return new PropertyRecord(
                    entity,
                    setupSolverTargetSpec,
                    "SolverTarget",
                    new string[] { setupSolverTarget },
                    isReadOnlyProperty: false
                );
            }

            // The file row is built only when the target is user-defined in either spelling;
            // otherwise execution falls through to the final null.
            if (memberName == "UserAttributeFile")
            {
                string setupSolverTarget = DataModelHelper.GetProperty<string>(context, entity, "SolverTarget");
                string userAttribFileName = DataModelHelper.GetProperty<string>(context, entity, "UserAttributeFile");

                if (setupSolverTarget.Equals("UserDefined") || setupSolverTarget.Equals("User Defined"))
                {
                    var userAttributeFileSpec = new StringSpec
                    {
                        Access = SpecAccess.ReadOnly,
                        Group = setupSolverTargetGroupLabel,
                        Label = userFileNameLable
                    };

                    return new PropertyRecord(
                        entity,
                        userAttributeFileSpec,
                        "UserAttributeFile",
                        userAttribFileName,
                        false,
                        1
                    );
                }
            }
        }

        // Null means no row for this member, which is how both rows stay hidden for other entities
        // and targets.
        return null;
    }

    /// <summary>
    /// Availability depends only on the member name; whether a row really appears is decided by
    /// GetPropertyRecord returning a record or null.
    /// </summary>
    public bool IsPropertyAvailable(IQueryContext context, DataReference entity, string memberName, object memberValue)
    {
        // Always show these : we control their visibility in the spec
        if (memberName == "SolverTarget")
        {
            return true;
        }

        if (memberName == "UserAttributeFile")
        {
            return true;
        }

        return false;
    }

    public bool OnPropertyMemberSetValue(IProtectedContext context, DataReference entity, string memberName, string memberValue)
    {
        if(IsForDA(context, entity))
        {
            if (memberName == "SolverTarget")
            {
                Addin.DesignAssessmentContextMenuData.UpdateCheckedItem(memberValue);

                SetupDesignAssessmentHelper setupDesignAssessmentHelper = new SetupDesignAssessmentHelper();

                string fileToUse;
                // A named entry supplies its file, and a bare file name is joined to the default
                // attribute directory by string concatenation.
                if (memberValue != "User Defined") // User Defined
                {
                    DesignAssessmentContextMenuData.MenuEntry entry = Addin.DesignAssessmentContextMenuData.GetEntryByName(memberValue);

                    if (System.IO.Path.GetDirectoryName(entry.File) == string.Empty)
                    {
                        fileToUse = setupDesignAssessmentHelper.GetDefaultAttribFileDirectory();
                        fileToUse += entry.File;
                    }
                    else
                    {
                        fileToUse = entry.File;
                    }

                }
                else
                {
                    // The dialog opens in the last directory remembered under this key and offers
                    // only .xml files. On OK only the file name is stored in "UserAttributeFile",
                    // while the full path is processed below; on cancel the path is cleared so no
                    // file is processed.
                    string userDirectory = RecentlyUsedFilesManager.GetLastDirectory("DesignAssessment:UserAttribFile");
                    DialogResult result = FileDialog.ShowOpenDialog(
                        null,
                        userDirectory,
                        "DesignAssessmentFile(*.xml)|*.xml",
                        10,
                        out fileToUse);

                    if (result == DialogResult.OK)
                    {
                        string userFileName = System.IO.Path.GetFileName(fileToUse);
                        SetEntityPropertyCommand.InvokeAndWait(context, entity, "UserAttributeFile", userFileName);

                    }
                    else
                    {
                        fileToUse = "";
                    }
                }

                if (fileToUse != "")
                {
                    setupDesignAssessmentHelper.ProcessSelectedFile(context, entity.Container, fileToUse);
                }

                // The target is stored even when the dialog was cancelled, after any file
                // processing.
                SetEntityPropertyCommand.InvokeAndWait(context, entity, "SolverTarget", memberValue);

                return true;
            }

            // Edits to "UserAttributeFile" are reported as handled without storing anything; that
            // value is only written from the file dialog path above.
            if (memberName == "UserAttributeFile")
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Applies the same solver, physics and analysis type test that the entity-created handler
    /// uses, after first requiring the design assessment settings entity type.
    /// </summary>
    private bool IsForDA(IQueryContext context, DataReference entity)
    {
        if (entity.Type == SimulationStringConstants.szDesignAssessmentSetupSettingsType)
        {
            DataObjectContainer toplevelContainer = (DataObjectContainer)context.Project.GetContainerObject(entity.Container, SimulationStringConstants.szMagicKey);
            Melmedex.Simulation.Core.DataModel.SystemTypeObject systemType = Melmedex.Simulation.Core.Addin.GetDataObject<Melmedex.Simulation.Core.DataModel.SystemTypeObject>(toplevelContainer);
            if ((systemType != null) &&
                   (systemType.SolverType == SimulationStringConstants.szSolverTypeMelmedex &&
                    systemType.PhysicsType == SimulationStringConstants.szPhysicsTypeCustomizable &&
                    systemType.AnalysisType == SimulationStringConstants.szAnalysisTypeDesignAssessment))
            {
                return true;
            }
        }
        return false;
    }

    private static string GetCurrentPlatform()
    {
        // Any platform other than Win32NT is reported as "Linux"; the returned string must match
        // the values in each menu entry's Validity.
        if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            return "Linux";
        else
            return "Windows";
        
    }


    private string setupSolverTargetGroupLabel;
    private string solverTargetLabel;
    private string userFileNameLable;
}
