// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Addins
{
    /// <summary>A component template: the commands and queries the schematic runs for one kind of cell.</summary>
    public partial class ComponentTemplateRecord
    {
        public ComponentTemplateRecord(string name) { Name = name; }

        public string Name { get; private set; }
        public string ValidationCodes { get; private set; }
        public Type CreatingCommand { get; private set; }
        public Type UpdateCommand { get; private set; }
        public Type RefreshCommand { get; private set; }
        public Type ComponentStatusQuery { get; private set; }
        public Type DuplicateContainerCommand { get; private set; }
        public Type DataSourceListChangedCommand { get; private set; }
        public Type ComponentPropertyDataQuery { get; private set; }
        public bool IsShareable { get; private set; }
        public Type DeletingCommand { get; private set; }
        public Type CanUseTransferDataQuery { get; private set; }
        public Type CleanCommand { get; private set; }
        public RequiredInput[][] RequiredInputTypes { get; private set; }
        public string ComponentImageName { get; set; }
        public string ComponentTypeAbbreviation { get; private set; }
        public string[] OutputTypes { get; private set; }

        public ComponentTemplateRecord SetValidationCodes(string value) { ValidationCodes = value; return this; }
        public ComponentTemplateRecord SetCreatingCommand(Type value) { CreatingCommand = value; return this; }
        public ComponentTemplateRecord SetUpdateCommand(Type value) { UpdateCommand = value; return this; }
        public ComponentTemplateRecord SetRefreshCommand(Type value) { RefreshCommand = value; return this; }
        public ComponentTemplateRecord SetComponentStatusQuery(Type value) { ComponentStatusQuery = value; return this; }
        public ComponentTemplateRecord SetDuplicateContainerCommand(Type value) { DuplicateContainerCommand = value; return this; }
        public ComponentTemplateRecord SetDataSourceListChangedCommand(Type value) { DataSourceListChangedCommand = value; return this; }
        public ComponentTemplateRecord SetComponentPropertyDataQuery(Type value) { ComponentPropertyDataQuery = value; return this; }
        public ComponentTemplateRecord SetIsShareable(bool value) { IsShareable = value; return this; }
        public ComponentTemplateRecord SetDeletingCommand(Type value) { DeletingCommand = value; return this; }
        public ComponentTemplateRecord SetCanUseTransferDataQuery(Type value) { CanUseTransferDataQuery = value; return this; }
        public ComponentTemplateRecord SetCleanCommand(Type value) { CleanCommand = value; return this; }
        public ComponentTemplateRecord SetRequiredInputTypes(RequiredInput[][] value) { RequiredInputTypes = value; return this; }
        public ComponentTemplateRecord SetComponentImageName(string value) { ComponentImageName = value; return this; }
        public ComponentTemplateRecord SetComponentTypeAbbreviation(string value) { ComponentTypeAbbreviation = value; return this; }
        public ComponentTemplateRecord SetOutputTypes(params string[] value) { OutputTypes = value; return this; }
    }
}
