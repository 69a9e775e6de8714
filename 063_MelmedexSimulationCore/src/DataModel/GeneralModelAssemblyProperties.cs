/*
 * Declares the assembly settings object that lives in a simulation model container: length unit,
 * object renaming mode, grouping by source, and internal flags. Each field's spec attribute gives
 * its label, options and default. Reset writes those defaults back through SetProperty.
 */
using System;

using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using static Melmedex.Simulation.Core.Addin;
using Melmedex.Addins.Infrastructure.Interfaces;

namespace Melmedex.Simulation.Core.DataModel
{
    [DataEntityAttribute("GeneralModelAssemblyProperties", ContainerTypes = "Melmedex.Simulation.Core.Addin:SimulationModel", Exposure = ExposureLevel.Advanced, Usage = SpecUsage.Internal)]
    public class GeneralModelAssemblyProperties : DataObject, IResettable
    {
        /// <summary>
        /// Options and OptionLabels are matched by position, so the value at index 5, "um", is
        /// shown as "um".
        /// </summary>
        [SpecAttribute(Label = "Length Unit",
                       Group = "General Model Assembly Properties",
                       IsParameterizable = false,
                       Options = new string[] { "m", "cm", "ft", "in", "mm", "um" },
                       OptionLabels = new string[] { "m", "cm", "ft", "in", "mm", "um" },
                       Default = "m",
                       Exposure = ExposureLevel.Advanced)]
        public string LengthUnit;

        /// <summary>
        /// Off through BasedOnUserInput take the values 0 to 3. Disabled is another name for Off,
        /// so it also equals 0 and adds no new value.
        /// </summary>
        public enum ObjectRenamingTypeInMechanical
        {
            Off,
            BasedOnCellId,
            BasedOnSystemName,
            BasedOnUserInput,
            // The name other callers give "Off".
            Disabled = Off
        }


        /// <summary>
        /// The four labels follow the enum's declaration order, so value 3 (BasedOnUserInput) shows
        /// as "User Specified Tag". A new enum member needs a label added at the matching position.
        /// </summary>
        [SpecAttribute(Label = "Object Renaming",
                       Group = "General Model Assembly Properties",
                       IsParameterizable=false,
                       Default = ObjectRenamingTypeInMechanical.BasedOnSystemName,
                       Exposure = ExposureLevel.Advanced,
                       OptionLabels = new string[]{ "Off", "Based on Cell Id", "Based on System Name", "User Specified Tag" })]
        public ObjectRenamingTypeInMechanical ObjectRenaming; 

        [SpecAttribute(Label = "Group Objects By Source",
                      Group = "General Model Assembly Properties",
                      IsParameterizable = false,
                      Default = true,
                      Exposure = ExposureLevel.Advanced)]
        public bool GroupObjectsBySource;

        [SpecAttribute( Default = false,
                        Exposure = ExposureLevel.Internal)]
        public bool LastAssemblyWasPreview;

        [SpecAttribute( Default = true,
                        Exposure = ExposureLevel.Internal, Usage = SpecUsage.Internal)]
        public bool ObjectRenamingEnabled;

        [SpecAttribute(Exposure = ExposureLevel.Internal, Usage = SpecUsage.Internal, Access=SpecAccess.Read)]
        public DataReference AttachType;

        public GeneralModelAssemblyProperties(string name, DataObjectContainer container) : base(name, container)
        {
            // no op
        }

        /// <summary>
        /// The values here repeat the spec defaults and must be kept in step with them. SetProperty
        /// finds each field by its name string, so renaming a field also means changing the string
        /// here. AttachType is not touched by this method.
        /// </summary>
        public void Reset()
        {
            this.SetProperty("LengthUnit", "m");
            this.SetProperty("LastAssemblyWasPreview", false);
            this.SetProperty("ObjectRenaming", ObjectRenamingTypeInMechanical.BasedOnSystemName);
            this.SetProperty("ObjectRenamingEnabled", true);
            this.SetProperty("GroupObjectsBySource", true);
        }


    }

}
