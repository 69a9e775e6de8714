using System;
using Melmedex.Core.Locale;
using Melmedex.EngineeringData.GUI.Models;
using Melmedex.Utilities;

namespace Melmedex.EngineeringData.Gui
{
    /// <summary>
    /// Class contains all the strings for the Engineering Data Module
    /// </summary>
    internal sealed class Locale
    {
        /// <summary>
        /// Constructor
        /// </summary>
        private Locale() { }

        /// <summary>
        /// Argument Array for Message.Format() to handle
        /// a couple of localization issues
        /// </summary>
        private static readonly object[] EmptyArgArray = new object[] { string.Empty };

        /// <summary>
        /// "Delete"
        /// </summary>
        internal static string DeleteItem
        {
            // Every getter calls Format again on each read, so the text reflects the localization
            // service at the moment of access rather than being cached.
            get
            {
                // The literal is the text handed to the localization service. Rewording it changes
                // what is looked up, not just what is displayed.
                return Melmedex.Core.Locale.Message.Format(
                    "Delete",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Duplicate"
        /// </summary>
        internal static string DuplicateItem
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Duplicate",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "This action will discard any unsaved changes. Do you want to continue to refresh from the linked source?"
        /// </summary>
        internal static string RefreshItem
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "This action will discard any unsaved changes. Do you want to continue to refresh from the linked source?",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// Perform Localization of a string
        /// </summary>
        /// <param name="name">Name to localize</param>
        /// <returns>Localized string</returns>
        [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string LocalizeString(string name)
        {
            // The caller's text itself is used as the key, with braces in it escaped so they are
            // not read as placeholders.
            return Melmedex.Core.Locale.Message.Format(
                name.Replace("{", "{{").Replace("}", "}}"),
                EmptyArgArray);
        }

        /// <summary>
        /// Marks a material as beta
        /// "{0} Beta"
        /// </summary>
        /// <param name="name">string to localize</param>
        /// <returns>the localized string with Beta marked</returns>
        [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string MarkAsBeta(string name)
        {
            // The suffix comes from Features.GetFeatureLevelString and is joined onto the key
            // before formatting. The key passed to Format therefore depends on that call's result
            // rather than being a fixed literal.
            return Melmedex.Core.Locale.Message.Format(
                "{0} " + Features.GetFeatureLevelString(Melmedex.Utilities.FeatureLevel.FEATURE_BETA), new object[] { name });
        }

        /// <summary>
        /// Marks a material as development
        /// "{0} Development"
        /// </summary>
        /// <param name="name">string to localize</param>
        /// <returns>the localized string with Development marked</returns>
        [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string MarkAsDevelopment(string name)
        {
            // As in MarkAsBeta, the key is "{0} " plus the feature-level text for
            // FEATURE_DEVELOPMENT, and the caller's name fills {0}.
            return Melmedex.Core.Locale.Message.Format(
                "{0} " + Features.GetFeatureLevelString(Melmedex.Utilities.FeatureLevel.FEATURE_DEVELOPMENT), new object[] { name });
        }

        /// <summary>
        /// Marks a field variable with the (User Field) label.
        /// </summary>
        /// <param name="name">string to localize</param>
        /// <returns>the localized string with (User Field) label marked</returns>
        internal static string MarkAsFieldVariable(string name)
        {
            // The name fills {0}. For example, "Temp" gives the translated form of "Temp (User
            // Field)".
            return Melmedex.Core.Locale.Message.Format("{0} (User Field)", new object[] { name });
        }

        /// <summary>
        /// Marks a UPF material
        /// "{0} UPF"
        /// </summary>
        /// <param name="name">string to localize</param>
        /// <returns>the string with UPF marked</returns>
        internal static string MarkAsUserMat(string name)
        {
            // This string is built by plain concatenation and never passes through Message.Format,
            // so " (UPF)" reads the same in every language. A null name yields just " (UPF)".
            return name + " (UPF)";
        }

        /// <summary>
        /// "Invalid Operation"
        /// </summary>
        internal static string InvalidOperation
        {
            // NoInlining keeps this getter as a separate method call instead of letting it be
            // folded into its callers.
            [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // This call passes an empty argument array rather than EmptyArgArray. The key has
                // no placeholders, so no slot needs filling.
                return Melmedex.Core.Locale.Message.Format(
                    "Invalid Operation",
                    new object[0]);
            }
        }

        /// <summary>
        /// "The data matches the source:\n\"{0}\""
        /// </summary>
        /// <param name="sourceLocation">source location</param>
        /// <returns>the formatted message</returns>
        internal static string SourceInSync(string sourceLocation)
        {
            return Melmedex.Core.Locale.Message.Format(
                "The data matches the source:\n\"{0}\"", new object[] { sourceLocation });
        }

        /// <summary>
        /// "A refresh is required to match the source:\n\"{0}\"\n"
        /// </summary>
        /// <param name="sourceLocation">source location</param>
        /// <returns>the formatted message</returns>
        internal static string SourceOutOfSync(string sourceLocation)
        {
            return Melmedex.Core.Locale.Message.Format(
                "A refresh is required to match the source:\n\"{0}\"\n", new object[] { sourceLocation });
        }

        /// <summary>
        /// "Unable to access the source:\n\"{0}\""
        /// </summary>
        /// <param name="sourceLocation">source location</param>
        /// <returns>the formatted message</returns>
        internal static string SourceDoesNotExist(string sourceLocation)
        {
            return Melmedex.Core.Locale.Message.Format(
                "Unable to access the source:\n\"{0}\"", new object[] { sourceLocation });
        }

        /// <summary>
        /// "Engineering Data"
        /// </summary>
        internal static string ApplicationName
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Engineering Data",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Click here to add a new material"
        /// </summary>
        internal static string PromptNewMaterialName
        {
            [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Click here to add a new material",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Blank Material"
        /// </summary>
        internal static string NewMaterialName
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Blank Material",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Unable to add the following items to {0}. Please save them first.\n {1}"
        /// </summary>
        /// <param name="names">string of names</param>
        internal static string SaveBeforeAddToFavorite(string names)
        {
            // FavoriteSources is evaluated on each call, so {0} carries the currently translated
            // "Favorites" text, and the caller's names fill {1}.
            return Melmedex.Core.Locale.Message.Format(
                 "Unable to add the following items to {0}. Please save them first.\n {1}", new object[] { FavoriteSources, names });
        }

        /// <summary>
        /// "Unable to add this item to {0}. Please save it first."
        /// </summary>
        /// <param name="name">string of item name</param>
        internal static string SaveItemBeforeAddToFavorite(string name)
        {
            return Melmedex.Core.Locale.Message.Format(
                 "Unable to add this item to {0}. Please save it first.", new object[] { FavoriteSources });
        }

        /// <summary>
        /// "Remove from Favorite Library"
        /// </summary>
        internal static string RemoveFromFavoriteLibraryList
        {
            get
            {
                // The library name is inserted through {0} rather than being written into the key,
                // so a single key covers it.
                return Melmedex.Core.Locale.Message.Format(
                    "Remove from {0}", new object[] { FavoriteSources });
            }
        }

        /// <summary>
        /// "Modifications may have been made to this library.  Do you want to save it?"
        /// </summary>
        internal static string SaveChangedContainer
        {
            [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Modifications may have been made to this library.  Do you want to save it?",
                    new object[0]);
            }
        }

        /// <summary>
        /// "Save"
        /// </summary>
        internal static string PromptForSave
        {
            [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Save",
                    new object[0]);
            }
        }

        /// <summary>
        /// "Edit Library"
        /// </summary>
        internal static string BeginwLibraryEdit
        {
            [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Edit Library",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Complete edit of library"
        /// </summary>
        internal static string EndLibraryEdit
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Complete edit of library",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Save {0}"
        /// </summary>
        /// <param name="itemName">item name</param>
        /// <returns>string</returns>
        internal static string SaveItem(string itemName)
        {
            return Melmedex.Core.Locale.Message.Format(
                "Save {0}", new object[] { itemName });
        }

        /// <summary>
        /// "Save {0} As..."
        /// </summary>
        /// <param name="itemName">item name</param>
        /// <returns>string</returns>
        internal static string SaveItemAs(string itemName)
        {
            return Melmedex.Core.Locale.Message.Format(
                "Save {0} As...", new object[] { itemName });
        }

        /// <summary>
        /// "CAD materials in this file came from Model: "
        /// </summary>
        internal static string CADMaterialsCameFromModel
        {
            get
            {
                return Message.Format(
                    "CAD materials in this file came from Model: ",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "{0} was unable to find a reader which supports the supplied data format."
        /// </summary>
        internal static string NoReaderSupport
        {
            get
            {
                // {0} is filled with DefaultProjectContainerName, which is itself translated at
                // the time of the call.
                return Melmedex.Core.Locale.Message.Format(
                    "{0} was unable to find a reader which supports the supplied data format.",
                    new object[] { DefaultProjectContainerName });
            }
        }

        /// <summary>
        /// "Engineering Data"
        /// </summary>
        internal static string DefaultProjectContainerName
        {
            get
            {
                // This is the same key as ApplicationName, so both return identical text.
                return Melmedex.Core.Locale.Message.Format(
                    "Engineering Data",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Library already exists"
        /// </summary>
        internal static string LibraryAlreadyExists
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Library already exists",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Include Property Group"
        /// </summary>
        internal static string IncludePropertyGroup
        {
            [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Include Property Group",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Additional Tabular Data"
        /// </summary>
        internal static string IncludeTabularData
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Additional Tabular Data",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Include Custom Model"
        /// </summary>
        internal static string IncludeCustomModel
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Include Custom Model",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Gasket - Additional Data"
        /// </summary>
        internal static string GasketAdditionalData
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                        "Gasket - Additional Data",
                        EmptyArgArray);
            }
        }

        /// <summary>
        /// "Drucker-Prager - Additional Data"
        /// </summary>
        internal static string DruckerPragerAdditionalData
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Drucker-Prager - Additional Data",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Menetrey-Willam - Additional Data"
        /// </summary>
        internal static string MenetreyWillamAdditionalData
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Menetrey-Willam - Additional Data",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Jointed Rock - Additional Data"
        /// </summary>
        internal static string JointedRockAdditionalData
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Jointed Rock - Additional Data",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Mohr-Coulomb - Additional Data"
        /// </summary>
        internal static string MohrCoulombAdditionalData
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Mohr-Coulomb - Additional Data",
                    EmptyArgArray);
            }
        }
        /// <summary>
        /// "Gurson - Additional Data"
        /// </summary>
        internal static string GursonAdditionalData
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Gurson - Additional Data",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Shift Function - Additional Data"
        /// </summary>
        internal static string ShiftFunctionAdditionalData
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Shift Function - Additional Data",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Uniaxial Plastic Strain - Additional Test Data"
        /// </summary>
        internal static string UniaxialPlasticStrainAdditionalTestData
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Uniaxial Plastic Strain - Additional Test Data",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Viscoelastic - Additional Test Data"
        /// </summary>
        internal static string ViscoelasticAdditionalTestData
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Viscoelastic - Additional Test Data",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "{0} was not found. Do you want to remove it from the list?"
        /// </summary>
        /// <param name="name">Item name</param>
        /// <returns>string</returns>
        internal static string RemoveNotExistItem(string name)
        {
            return Melmedex.Core.Locale.Message.Format(
                "{0} was not found. Do you want to remove it from the list?", new object[] { name });
        }

        /// <summary>
        /// "Error"
        /// </summary>
        internal static string ErrorDialogTitle
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Error",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Libary {0} does not exist. Do you want to remove it from the library list?"
        /// </summary>
        /// <param name="name">Library name</param>
        /// <returns>string</returns>
        internal static string RemoveNotExistLibrary(string name)
        {
            return Melmedex.Core.Locale.Message.Format(
                "Libary {0} does not exist. Do you want to remove it from the library list?", new object[] { name });
        }

        /// <summary>
        /// "Not Saved"
        /// </summary>
        internal static string NotSaved
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Not Saved",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Materials"
        /// </summary>
        internal static string Materials
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Materials",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "From File..."
        /// </summary>
        internal static string FromFile
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "From File...", EmptyArgArray);
            }
        }

        /// <summary>
        /// "From WebService..."
        /// </summary>
        internal static string FromWebService
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "From WebService...", EmptyArgArray);
            }
        }

        /// <summary>
        /// "Solver"
        /// </summary>
        internal static string Solver
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Solver",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "System"
        /// </summary>
        internal static string System
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "System",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "All Files"
        /// </summary>
        internal static string AllFiles
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "All Files",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Confirm"
        /// </summary>
        internal static string Confirm
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Confirm",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Material not found in dictionary"
        /// </summary>
        internal static string MaterialIDNotFound
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Material not found in dictionary",
                    EmptyArgArray);
            }
        }

        #region Table Headers

        /// <summary>
        /// "Offset"
        /// </summary>
        internal static string OffsetLabel
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Offset",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Scale"
        /// </summary>
        internal static string Scale
        {
            [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Scale",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Undefined"
        /// </summary>
        internal static string UndefVal
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Undefined",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Invalid row index {0}"
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <returns></returns>
        internal static string InvalidRowIndex(string rowIndex)
        {
            return Message.Format(
                "Invalid row index {0}", new object[] { rowIndex });
        }

        /// <summary>
        /// Outline Row {0}:
        /// </summary>
        /// <param name="row">Name of row index</param>
        internal static string PropertyViewTabText(string row)
        {
            return Melmedex.Core.Locale.Message.Format(
                "Outline Row {0}:", new object[] { row });
        }

        /// <summary>
        /// "Passing the variable name to localize"
        /// </summary>
        /// <param name="name">Passing the variable name</param>
        internal static string GetVariableName(string name)
        {
            // This and the similar wrappers that follow all go through LocalizeString, so they
            // share its single-element argument array.
            return LocalizeString(name);
        }

        /// <summary>
        /// "Passing the type name to localize"
        /// </summary>
        /// <param name="name">Passing the type name</param>
        internal static string GetTypeName(string name)
        {
            return LocalizeString(name);
        }

        /// <summary>
        /// "Passing the category name to localize"
        /// </summary>
        /// <param name="categoryName">Passing the category name</param>
        internal static string DefinitionMethodCategory(string categoryName)
        {
            return LocalizeString(categoryName);
        }

        /// <summary>
        /// "Value"
        /// </summary>
        internal static string Value
        {
            [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Value",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Unit"
        /// </summary>
        internal static string Unit
        {
            [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Unit",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Suppression"
        /// </summary>
        internal static string SuppressionColumn
        {
            [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Suppression",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Unsuppress"
        /// </summary>
        internal static string SuppressedCell
        {
            // This property is named for the suppressed state but returns "Unsuppress", the action
            // offered for that state. UnsuppressedCell mirrors it with "Suppress".
            [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Unsuppress",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Suppress"
        /// </summary>
        internal static string UnsuppressedCell
        {
            [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Suppress",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "dependent"
        /// </summary>
        internal static string Dependent
        {
            get
            {
                return Message.Format(
                    "dependent",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Table"
        /// </summary>
        internal static string Table
        {
            get
            {
                return Message.Format(
                    "Table",
                    new object[0]);
            }
        }

        /// <summary>
        /// "Tabular"
        /// </summary>
        internal static string MultiDependent
        {
            get
            {
                return Message.Format(
                    "Tabular",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Passing the qualifier name to localize"
        /// </summary>
        /// <param name="name">Passing the qualifier name</param>
        internal static string GetQualifierName(string name)
        {
            return LocalizeString(name);
        }

        /// <summary>
        /// "Property"
        /// </summary>
        internal static string PropertyColumnHeader
        {
            [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return Message.Format(
                    "Property",
                    new object[0]);
            }
        }

        /// <summary>
        /// "Properties Row {0}: {1}" {rowID} {propertyDataName}
        /// </summary>
        /// <param name="rowID">Four digit property index  e.g. 1024 </param>
        /// <param name="propertyDataName">name of the property (may be localized) e.g., "Viscosity"</param>
        [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string TableOfDetail(string rowID, string propertyDataName)
        {
            // The property name is localized on its own first, so the row text and the name are
            // each translated separately. For example, ("1024", "Viscosity") gives the translated
            // "Properties Row 1024: " followed by the translated "Viscosity".
            string localizedName = LocalizeString(propertyDataName);
            return Melmedex.Core.Locale.Message.Format(
                "Properties Row {0}: {1}", new object[] { rowID, localizedName });
        }

        /// <summary>
        ///  "Parameterized"
        /// </summary>
        internal static string IsParameterized
        {
            get
            {
                return Message.Format(
                    "Parameterized",
                    new object[0]);
            }
        }

        /// <summary>
        ///  "Not parameterized"
        /// </summary>
        internal static string IsNotParameterized
        {
            get
            {
                return Message.Format(
                    "Not parameterized",
                    new object[0]);
            }
        }

        #endregion

        #region Curve Fitting Headers

        /// <summary>
        /// "Fit Type: {Fit Type}"
        /// </summary>
        internal static string FitTypeLabel(string fitType)
        {
            // The label and the value are translated separately and then joined with ": " in code.
            // The separator and the label-first order are therefore the same in every language.
            string fitTypeLabel = Message.Format(
                "Fit Type",
                new object[0]);

            fitType = LocalizeString(fitType);

            // For example, a fitType of "Linear" produces the translated "Fit Type" followed by ":
            // " and the translated "Linear".
            return fitTypeLabel + ": " + fitType;
        }

        /// <summary>
        /// "Data Set"
        /// </summary>
        internal static string DataSet
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Data Set",
                    EmptyArgArray);
            }
        }
        /// <summary>
        /// "Property should have at lease one Data Set"
        /// </summary>
        internal static string CannotDeleteDataSet
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Property should have at lease one Data Set",
                    EmptyArgArray);
            }
        }
        #endregion

        /// <summary>
        /// "Unable to set as default item."
        /// </summary>
        internal static string RemoveDefaultMaterial
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Unable to set as default item.",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Set As Default"
        /// </summary>
        internal static string SetAsDefaultMaterial
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Set As Default",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Data Source"
        /// </summary>
        internal static string DataLocationColumn
        {
            [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Data Source",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Location"
        /// </summary>
        internal static string PathColumn
        {
            [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Location",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Description"
        /// </summary>
        internal static string DescriptionColumn
        {
            [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Description",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Color"
        /// </summary>
        internal static string ColorColumn
        {
            [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                      "Color",
                      EmptyArgArray);
            }
        }

        /// <summary>
        /// "All Content"
        /// </summary>
        internal static string ProjectContainerDescriptionNoFilter
        {
            [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                         "All Content",
                         EmptyArgArray);
            }
        }

        /// <summary>
        /// "Contents of {0} in System {1}."
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string ProjectContainerDescription(string systemName)
        {
            // ApplicationName fills {0} and the caller's systemName fills {1}.
            return Melmedex.Core.Locale.Message.Format(
                "Contents of {0} in System {1}.", new object[] { ApplicationName, systemName });
        }

        /// <summary>
        /// "Contents filtered for {1}."
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string ProjectContainerDescriptionFiltered(string systemName)
        {
            // The message only references {1}, but ApplicationName still fills slot {0}. This
            // keeps systemName at index 1, where the key expects it; dropping the first element
            // would leave {1} without an argument.
            return Melmedex.Core.Locale.Message.Format(
                "Contents filtered for {1}.", new object[] { ApplicationName, systemName });
        }

        /// <summary>
        /// "Contents for {1}."
        /// </summary>
        internal static string ProjectContainerDescriptionNonfiltered(string systemName)
        {
            // As in ProjectContainerDescriptionFiltered, slot {0} is filled only so that
            // systemName lands at index {1}, which is the only placeholder in this key.
            return Melmedex.Core.Locale.Message.Format(
                "Contents for {1}.", new object[] { ApplicationName, systemName });
        }

        /// <summary>
        /// "Favorites"
        /// </summary>
        internal static string FavoriteSources
        {
            [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Favorites",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Quick access list and default items"
        /// </summary>
        internal static string FavoriteMaterialsDescription
        {
            [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Quick access list and default items",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Click here to add a new library"
        /// </summary>
        internal static string NewLibrary
        {
            [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Click here to add a new library",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "New Library"
        /// </summary>
        internal static string NewLibraryName
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "New Library",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Click icon to add an existing library"
        /// </summary>
        internal static string AddLibraryFromFile
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Click icon to add an existing library", EmptyArgArray);
            }
        }

        /// <summary>
        /// "Create or access library of {0}"
        /// </summary>
        internal static string AddLibraryDescription
        {
            get
            {
                // {0} is filled with ApplicationName on every read.
                return Melmedex.Core.Locale.Message.Format(
                    "Create or access library of {0}",
                    new object[] { ApplicationName });
            }
        }

        /// <summary>
        /// "Not Found"
        /// </summary>
        internal static string NotFoundFavoriteItem
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Not Found",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Engineering Data Sources"
        /// </summary>
        internal static string OutlineFilter
        {
            [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Engineering Data Sources",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Contents of "
        /// </summary>
        internal static string ContentsOfColumn
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Contents of ",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Source"
        /// </summary>
        internal static string SourceColumn
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Source",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Save as"
        /// </summary>
        internal static string SaveLibraryAs
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Save as",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Add an existing data source from file"
        /// </summary>
        internal static string AddDataSourceFromFile
        {
            [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Add an existing data source from file",
                    new object[0]);
            }
        }

        /// <summary>
        /// "Parameterize"
        /// </summary>
        internal static string ParameterColumn
        {
            [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return Message.Format(
                    "Parameterize",
                    new object[0]);
            }
        }

        /// <summary>
        /// "Remove Parameterization"
        /// </summary>
        internal static string ParameterizedCell
        {
            // This follows the same state-to-action pairing as SuppressedCell: a parameterized
            // cell offers removal of the parameterization.
            [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Remove Parameterization",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Parameterize"
        /// </summary>
        internal static string NonParameterizedCell
        {
            // This uses the same key as ParameterColumn, so the column header and the cell action
            // always show the same translation.
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Parameterize",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Default"
        /// </summary>
        internal static string DefaultMaterialForSimulationColumn
        {
            get
            {
                return Message.Format(
                    "Default",
                    new object[0]);
            }
        }

        /// <summary>
        /// "Default item for new systems"
        /// </summary>
        internal static string DefaultMaterialForNewContainerColumn
        {
            get
            {
                return Message.Format(
                    "Default item for new systems",
                    new object[0]);
            }
        }

        /// <summary>
        /// "Add"
        /// </summary>
        internal static string InProjectColumn
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Add",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Set as the default material for the model"
        /// </summary>
        internal static string DefaultMaterialForSimulationCell
        {
            get
            {
                return Message.Format(
                    "Set as the default material for the model",
                    new object[0]);
            }
        }

        /// <summary>
        /// "Set as the default material for new systems"
        /// </summary>
        internal static string DefaultMaterialForNewContainerCell
        {
            get
            {
                return Message.Format(
                    "Set as the default material for new systems",
                    new object[0]);
            }
        }

        /// <summary>
        /// "Add to {0}: {1}"
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string AddToProject(string systemID, string containerName)
        {
            // systemID fills {0} and containerName fills {1}. The same ordering applies to
            // UsedInProject and NotUsedInProject.
            return Melmedex.Core.Locale.Message.Format(
                "Add to {0}: {1}", new object[] { systemID, containerName });
        }

        /// <summary>
        /// "Used in {0}: {1}"
        /// </summary>
        internal static string UsedInProject(string systemID, string containerName)
        {
            return Message.Format(
               "Used in {0}: {1}", new object[] { systemID, containerName });
        }

        /// <summary>
        /// "Not used in {0}: {1}"
        /// </summary>
        internal static string NotUsedInProject(string systemID, string containerName)
        {
            return Message.Format(
               "Not used in {0}: {1}", new object[] { systemID, containerName });
        }

        /// <summary>
        /// "Schematic {0}: {1}"
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string OutlineOfProjectContainer(string schematicID, string name)
        {
            // schematicID fills {0} and name fills {1}.
            return Melmedex.Core.Locale.Message.Format(
                "Schematic {0}: {1}", new object[] { schematicID, name });
        }

        /// <summary>
        /// "No validation message available."
        /// </summary>
        internal static string NoValidationMessage
        {
            get
            {
                return Message.Format(
                    "No validation message available.",
                    new object[0]);
            }
        }

        /// <summary>
        /// "Invalid Material"
        /// </summary>
        internal static string InvalidMaterial
        {
            get
            {
                return Message.Format(
                    "Invalid Material",
                    new object[0]);
            }
        }

        /// <summary>
        /// "Cannot add to project while a library is in edit mode."
        /// </summary>
        internal static string CannotAddToProjectWhileLibraryInEditMode
        {
            [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return Message.Format(
                    "Cannot add to project while a library is in edit mode.",
                    new object[0]);
            }
        }
        #region Correlation

        /// <summary>
        /// "Curve Fitting"
        /// </summary>
        internal static string CurveFitting
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Curve Fitting",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Error Norm for Fit"
        /// </summary>
        public static string ErrorNormForFit = Melmedex.Core.Locale.Message.Format(
                    "Error Norm for Fit",
                    EmptyArgArray);

        /// <summary>
        /// "Normalized Error"
        /// </summary>
        public static string NormalizedError = Melmedex.Core.Locale.Message.Format(
            "Normalized Error",
             EmptyArgArray);

        /// <summary>
        /// "Absolute Error"
        /// </summary>
        public static string AbsoluteError = Melmedex.Core.Locale.Message.Format(
            "Absolute Error",
            EmptyArgArray);

        /// <summary>
        /// "Residual"
        /// </summary>
        public static string Residual = Melmedex.Core.Locale.Message.Format(
            "Residual",
            EmptyArgArray);

        /// <summary>
        /// "Name"
        /// </summary>
        internal static string NameColumn
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Name",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Seed Value"
        /// </summary>
        internal static string SeedValueColumn
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Seed Value",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Seed Unit"
        /// </summary>
        internal static string SeedUnitColumn
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Seed Unit",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Fix Seed Value"
        /// </summary>
        internal static string FixSeedValueColumn
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Fix Seed Value",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Calculated Value"
        /// </summary>
        internal static string CalculatedValueColumn
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Calculated Value",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Calculated Unit"
        /// </summary>
        internal static string CalculatedUnitColumn
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Calculated Unit",
                    EmptyArgArray);
            }
        }

        #endregion

        /// <summary>
        /// "Add this experimental data, to include it in the curve fitting."
        /// </summary>
        internal static string UndefinedExperimentalData
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Add this experimental data, to include it in the curve fitting.",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Add this experimental data, to include it in the response."
        /// </summary>
        internal static string UndefinedExperimentalDataResponseFunction
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Add this experimental data, to include it in the response.",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Upstream data has been modified since it was last read.  Would you like to read the upstream data?"
        /// </summary>
        internal static string ReadChangedUpstreamData
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Upstream data has been modified since it was last read.  Would you like to read the upstream data?",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "MELMEDEX Workbench"
        /// </summary>
        internal static string MELMEDEXWorkbench
        {
            get
            {
                return Message.Format(
                    "MELMEDEX Workbench",
                    new object[0]);
            }
        }

        /// <summary>
        /// "Import Delimited Data  ..."
        /// </summary>
        internal static string ImportDelimitedText
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Import Delimited Data  ...",
                    new object[0]);
            }
        }

        /// <summary>
        /// "Delimited Data Import"
        /// </summary>
        internal static string DelimitedDataImport
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Delimited Data Import",
                    new object[0]);
            }
        }

        /// <summary>
        /// "Browse"
        /// </summary>
        internal static string Browse
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Browse",
                    new object[0]);
            }
        }

        /// <summary>
        /// "File Format"
        /// </summary>
        internal static string FileFormat
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "File Format",
                    new object[0]);
            }
        }

        /// <summary>
        /// "Data"
        /// </summary>
        internal static string Data
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Data",
                    new object[0]);
            }
        }

        /// <summary>
        /// "Delimited Text"
        /// </summary>
        internal static string DelimitedText
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Delimited Text",
                    new object[0]);
            }
        }

        /// <summary>
        /// "Variable"
        /// </summary>
        internal static string VariableRow
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Variable",
                    new object[0]);
            }
        }

        /// <summary>
        /// "Unit"
        /// </summary>
        internal static string UnitRow
        {
            // This is the same key as Unit, UnitsColumn and the Unit case in
            // FieldVariableProperty, so all of them share one translation.
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Unit",
                    new object[0]);
            }
        }

        /// <summary>
        /// "File"
        /// </summary>
        internal static string FileRow
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                        "File",
                        new object[0]);
            }
        }

        /// <summary>
        /// "Select the delimiter that separates individual values in the import file."
        /// </summary>
        internal static string DelimiterToolTip()
        {
            return Melmedex.Core.Locale.Message.Format(
                "Select the delimiter that separates individual values in the import file.",
                new object[0]);
        }

        /// <summary>
        /// This returns the tooltip text for the read-line control. The wording states that line
        /// numbering starts at 1.
        /// </summary>
        internal static string ReadLineToolTip()
        {
            return Melmedex.Core.Locale.Message.Format(
                "Specify the line in the import file to start reading data (numeric values).  The file begins at line \"1\".",
                new object[0]);
        }

        /// <summary>
        /// The figure of 50 lines appears in this text only; the preview length itself is not set
        /// here.
        /// </summary>
        internal static string PreviewFile()
        {
            return Melmedex.Core.Locale.Message.Format(
                "View the first 50 lines of the import file.",
                new object[0]);
        }

        /// <summary>
        /// This is the tooltip text for reading the entire import file.
        /// </summary>
        internal static string ReadFullFile()
        {
            return Melmedex.Core.Locale.Message.Format(
                "View the entire import file.",
                new object[0]);
        }

        /// <summary>
        /// "Automatically set controls based on the file format."
        /// </summary>
        internal static string AutoDetectToolTip()
        {
            return Melmedex.Core.Locale.Message.Format(
                "Automatically set controls based on the file format.",
                new object[0]);
        }

        /// <summary>
        /// This is the button caption paired with AutoDetectToolTip.
        /// </summary>
        internal static string AutoDetect()
        {
            return Melmedex.Core.Locale.Message.Format(
                "Auto Detect",
                new object[0]);
        }

        /// <summary>
        /// "Import File"
        /// </summary>
        internal static string ImportFile()
        {
            return Melmedex.Core.Locale.Message.Format(
                "Import File",
                new object[0]);
        }

        /// <summary>
        /// "Data Starts at Line"
        /// </summary>
        internal static string StartImport()
        {
            return Melmedex.Core.Locale.Message.Format(
                "Data Starts at Line",
                new object[0]);
        }

        /// <summary>
        /// "Delimiter Type"
        /// </summary>
        internal static string DelimiterType()
        {
            return Melmedex.Core.Locale.Message.Format(
                "Delimiter Type",
                new object[0]);
        }

        /// <summary>
        /// "Preview"
        /// </summary>
        internal static string Preview()
        {
            return Melmedex.Core.Locale.Message.Format(
                "Preview",
                new object[0]);
        }

        /// <summary>
        /// "Full File"
        /// </summary>
        internal static string FullFile()
        {
            return Melmedex.Core.Locale.Message.Format(
                "Full File",
                new object[0]);
        }

        /// <summary>
        /// "Verify that the setting for "Data Starts at Line" is correct, if so unselect column for import (data cannot be imported as is)."
        /// </summary>
        internal static string VerifyReadLine
        {
            get
            {
                // The inner quotes are escaped so that the control name "Data Starts at Line"
                // appears quoted within the message.
                return Melmedex.Core.Locale.Message.Format(
                    "Verify that the setting for \"Data Starts at Line\" is correct, if so unselect column for import (data cannot be imported as is).",
                    new object[0]);
            }
        }

        /// <summary>
        /// "Unable to read file: {message}"
        /// </summary>
        internal static string UnableToReadFile(string message)
        {
            // The caller's message is inserted as given, untranslated, into {0}.
            return Melmedex.Core.Locale.Message.Format(
                "Unable to read file: {0}", new object[] { message });
        }

        /// <summary>
        /// "At least one column in the table must be marked for import."
        /// </summary>
        internal static string NoColumns()
        {
            return Melmedex.Core.Locale.Message.Format(
                "At least one column in the table must be marked for import.",
                new object[0]);
        }

        /// <summary>
        /// "The value entered for the "Data Starts at Line" property must be a positive integer."
        /// </summary>
        internal static string DataStartsAtPositiveInteger()
        {
            // The inner quotes are escaped so that the property name appears quoted in the
            // message.
            return Melmedex.Core.Locale.Message.Format(
                "The value entered for the \"Data Starts at Line\" property must be a positive integer.",
                new object[0]);
        }

        /// <summary>
        /// "Value must be a valid delimiter type"
        /// </summary>
        internal static string Delimiter()
        {
            return Melmedex.Core.Locale.Message.Format(
                "Value must be a valid delimiter type",
                new object[0]);
        }

        /// <summary>
        /// "Import file does not exist"
        /// </summary>
        /// <returns></returns>
        internal static string ImportFileDoesNotExist()
        {
            return Melmedex.Core.Locale.Message.Format(
                "Import file does not exist",
                new object[0]);
        }

        /// <summary>
        /// "{0} cannot be empty."
        /// </summary>
        internal static string CanNotBeEmpty(string what)
        {
            return Melmedex.Core.Locale.Message.Format(
                "{0} cannot be empty.", new object[] { what });
        }

        /// <summary>
        /// "{0} must be unique."
        /// </summary>
        internal static string MustBeUnique(string what)
        {
            return Melmedex.Core.Locale.Message.Format(
                "{0} must be unique.", new object[] { what });
        }

        /// <summary>
        /// "Table has one or more invalid entries ({0})"
        /// </summary>
        internal static string InvalidTable(string message)
        {
            // The caller's message is inserted as given into the parentheses.
            return Melmedex.Core.Locale.Message.Format(
                "Table has one or more invalid entries ({0})", new object[] { message });
        }

        /// <summary>
        /// "{0} is not a valid selection."
        /// </summary>
        internal static string InvalidSelection(string what)
        {
            return Melmedex.Core.Locale.Message.Format(
                "{0} is not a valid selection.", new object[] { what });
        }

        /// <summary>
        /// "Specified text was not recognized as a valid {0}.\n{1}"
        /// </summary>
        internal static string UnableToRead(string type, string text)
        {
            // The type name is translated before insertion, while the offending text is inserted
            // as entered. For example, ("Date", "abc") yields the translated form of "Specified
            // text was not recognized as a valid Date.\nabc".
            return Melmedex.Core.Locale.Message.Format(
                "Specified text was not recognized as a valid {0}.\n{1}", new object[] { LocalizeString(type), text });
        }

        /// <summary>
        /// "Model must contain at least one variable"
        /// </summary>
        internal static string EmptyTablesError
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Model must contain at least one variable",
                    new object[0]);
            }
        }

        /// <summary>
        /// "Invalid name.\nCustom model {name} already exists"
        /// </summary>
        internal static string InvalidName(string text)
        {
            // The doc text shows {name}, but the key uses {0}, which is filled from text.
            return Melmedex.Core.Locale.Message.Format(
                "Invalid Name.\nCustom model {0} already exists.", new object[] { text });
        }

        /// <summary>
        /// "Model"
        /// </summary>
        internal static string Model()
        {
            return Melmedex.Core.Locale.Message.Format(
                "Model",
                new object[0]);
        }

        /// <summary>
        /// "Name"
        /// </summary>
        internal static string ModelName()
        {
            // This is the same key as NameColumn.
            return Melmedex.Core.Locale.Message.Format(
                "Name",
                new object[0]);
        }

        /// <summary>
        /// "Type"
        /// </summary>
        internal static string ModelType()
        {
            return Melmedex.Core.Locale.Message.Format(
                "Type",
                new object[0]);
        }

        /// <summary>
        /// "Coefficient"
        /// </summary>
        internal static string Coefficient()
        {
            return Melmedex.Core.Locale.Message.Format(
            "Coefficient",
            new object[0]);
        }

        /// <summary>
        /// "State Variable"
        /// </summary>
        internal static string StateVariable()
        {
            return Melmedex.Core.Locale.Message.Format(
               "State Variable",
               new object[0]);
        }

        /// <summary>
        /// "Delete Row"
        /// </summary>
        internal static string DeleteRow
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Delete Row",
                    new object[0]);
            }
        }

        /// <summary>
        /// "Index"
        /// </summary>
        internal static string IndexColumn()
        {
            return Melmedex.Core.Locale.Message.Format(
                "Index",
                new object[0]);
        }

        /// <summary>
        /// "Initial State"
        /// </summary>
        internal static string InitialState()
        {
            return Melmedex.Core.Locale.Message.Format(
                "Initial State",
                new object[0]);
        }

        /// <summary>
        /// "Default Value"
        /// </summary>
        internal static string DefaultValue()
        {
            return Melmedex.Core.Locale.Message.Format(
                "Default Value",
                new object[0]);
        }

        /// <summary>
        /// "Create Custom Model ..."
        /// </summary>
        internal static string CreateCustomModel()
        {
            // This call uses EmptyArgArray, while the neighbouring custom-model texts pass an
            // empty array. The key has no placeholder either way.
            return Melmedex.Core.Locale.Message.Format(
                "Create Custom Model ...",
                EmptyArgArray);
        }

        /// <summary>
        /// "Create Custom Model"
        /// </summary>
        internal static string CreateCustomModelTitle()
        {
            return Melmedex.Core.Locale.Message.Format(
                "Create Custom Model",
                new object[0]);
        }

        /// <summary>
        /// "Edit Custom Model ..."
        /// </summary>
        internal static string EditCustomModel()
        {
            return Melmedex.Core.Locale.Message.Format(
                "Edit Custom Model ...",
                new object[0]);
        }

        /// <summary>
        /// "Edit Custom Model"
        /// </summary>
        internal static string EditCustomModelTitle()
        {
            return Melmedex.Core.Locale.Message.Format(
                "Edit Custom Model",
                new object[0]);
        }

        /// <summary>
        /// "Custom Material Models"
        /// </summary>
        internal static string CustomModel()
        {
            return Melmedex.Core.Locale.Message.Format(
                "Custom Material Models",
                new object[0]);
        }

        /// <summary>
        /// "Field Variables"
        /// </summary>
        internal static string FieldVariables()
        {
            return Melmedex.Core.Locale.Message.Format(
                "Field Variables",
                new object[0]);
        }

        /// <summary>
        /// "Create Field Variable ..."
        /// </summary>
        internal static string CustomFieldVariable()
        {
            return Melmedex.Core.Locale.Message.Format(
                "Create Field Variable ...",
                new object[0]);
        }

        /// <summary>
        /// "Chart"
        /// </summary>
        internal static string Chart()
        {
            return Message.Format(
                "Chart",
                new object[0]);
        }

        /// <summary>
        /// "Charts"
        /// </summary>
        internal static string Charts()
        {
            return Message.Format(
                "Charts",
                new object[0]);
        }

        /// <summary>
        /// "Variable Name"
        /// </summary>
        internal static string VariableNameColumn()
        {
            return Message.Format(
                "Variable Name",
                new object[0]);
        }

        /// <summary>
        /// "Quantity Type"
        /// </summary>
        internal static string QuantityTypeColumn()
        {
            return Message.Format(
                "Quantity Type",
                new object[0]);
        }

        /// <summary>
        /// "Unit"
        /// </summary>
        internal static string UnitsColumn()
        {
            return Message.Format(
                "Unit",
                new object[0]);
        }

        /// <summary>
        /// "Show"
        /// </summary>
        internal static string HiddenColumn()
        {
            return Message.Format(
                "Show",
                new object[0]);
        }

        /// <summary>
        /// "Cell cannot be empty."
        /// </summary>
        internal static string EmptyCell()
        {
            return Message.Format(
                "Cell cannot be empty.",
                new object[0]);
        }

        /// <summary>
        /// "Indexes"
        /// </summary>
        internal static string Indexes()
        {
            return Message.Format(
                "Indexes",
                new object[0]);
        }

        /// <summary>
        /// "Invalid value."
        /// </summary>
        internal static string InvalidValue()
        {
            return Message.Format(
                "Invalid value.",
                new object[0]);
        }

        /// <summary>
        /// "The value shown in cell ({0}:{1}) is invalid."
        /// </summary>
        internal static string InvalidCellAtIndex(string row, string column)
        {
            // row fills {0} and column fills {1}, so swapping the arguments swaps the positions
            // shown to the user.
            return Message.Format(
                "The value shown in cell ({0}:{1}) is invalid.", new object[] { row, column });
        }

        /// <summary>
        /// "{1} is not a valid {0}."
        /// </summary>
        internal static string InvalidType(string type, string text)
        {
            // The array order is { type, text }, so the entered text fills {1} and appears inside
            // quotes. The type fills {0}.
            return Message.Format(
                "\"{1}\" is not a valid {0}.", new object[] { type, text });
        }

        /// <summary>
        /// "All {0} values must be unique."
        /// </summary>
        internal static string TypeMustBeUnique(string type)
        {
            return Message.Format(
                "All {0} values must be unique.", new object[] { type });
        }

        /// <summary>
        /// "The cell value must be positive."
        /// </summary>
        internal static string MustBePositive()
        {
            return Message.Format(
                "The cell value must be positive.",
                new object[0]);
        }

        /// <summary>
        /// "Invalid selection."
        /// </summary>
        internal static string InvalidSelection()
        {
            // This is the parameterless overload. InvalidSelection(string) uses a different key
            // that has a {0} slot.
            return Message.Format(
                "Invalid selection.",
                new object[0]);
        }

        /// <summary>
        /// "The name, {0}, is too long, at most 28 characters (not including spaces) is allowed."
        /// </summary>
        internal static string NameIsTooLong(string name)
        {
            // The 28-character figure is part of the message text only. This method enforces no
            // length limit itself.
            return Message.Format(
                "The name, {0}, is too long, at most 28 characters (not including spaces) is allowed.", new object[] { name });
        }

        /// <summary>
        /// "The name, {0}, is reserved. Please use a different name."
        /// </summary>
        internal static string NameIsReserved(string name)
        {
            return Message.Format(
                "The name, {0}, is reserved. Please use a different name.", new object[] { name });
        }

        /// <summary>
        /// "Variable Name"
        /// </summary>
        internal static string VariableName
        {
            // This is the same key as VariableNameColumn() and the VariableName case in
            // FieldVariableProperty.
            get
            {
                return Message.Format(
                    "Variable Name",
                    new object[0]);
            }
        }

        /// <summary>
        /// "Variable names"
        /// </summary>
        internal static string VariableNames
        {
            get
            {
                return Message.Format(
                    "Variable names",
                    new object[0]);
            }
        }

        /// <summary>
        /// "Quantity Type"
        /// </summary>
        internal static string QuantityType
        {
            // This is the same key as QuantityTypeColumn().
            get
            {
                return Message.Format(
                    "Quantity Type",
                    new object[0]);
            }
        }

        /// <summary>
        /// Field variable property
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        internal static string FieldVariableProperty(FieldVariableProperties property)
        {
            // Each enum value maps to its own fixed key. Data is shown as "Default Data", not
            // "Data".
            switch (property)
            {
                case FieldVariableProperties.VariableName:
                    return Melmedex.Core.Locale.Message.Format(
                        "Variable Name",
                        new object[0]);
                case FieldVariableProperties.Unit:
                    return Melmedex.Core.Locale.Message.Format(
                        "Unit",
                        new object[0]);
                case FieldVariableProperties.Data:
                    return Melmedex.Core.Locale.Message.Format(
                        "Default Data",
                        new object[0]);
                case FieldVariableProperties.LowerLimit:
                    return Melmedex.Core.Locale.Message.Format(
                        "Lower Limit",
                        new object[0]);
                case FieldVariableProperties.UpperLimit:
                    return Melmedex.Core.Locale.Message.Format(
                        "Upper Limit",
                        new object[0]);
            }
            // Any FieldVariableProperties value without a case above ends here. Adding a new
            // member to that enum requires a new case, or callers get NotImplementedException.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Localize the property 'Algorithm Type'
        /// </summary>
        /// <param name="qualifier"></param>
        /// <returns></returns>
        internal static string LocalizeQualifier(string qualifier)
        {
            switch (qualifier)
            {
                // The case labels are internal identifiers, while the keys below are display
                // wording. For example, "Normalized" maps to the key "Normalize" and "Cached" maps
                // to "Cache", so the two do not have to match.
                case "AlgorithmType":
                    return Melmedex.Core.Locale.Message.Format(
                        "Algorithm Type",
                        new object[0]);
                case "Normalized":
                    return Melmedex.Core.Locale.Message.Format(
                        "Normalize",
                        new object[0]);
                case "Cached":
                    return Melmedex.Core.Locale.Message.Format(
                        "Cache",
                        new object[0]);
            }
            // Qualifiers without a case come back untranslated and exactly as passed in, including
            // null.
            return qualifier;
        }

        /// <summary>
        /// "Field variable with given name already exists"
        /// </summary>
        internal static string UniqueName
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Field variable with given name already exists",
                    new object[0]);
            }
        }

        /// <summary>
        /// "Specified text was not recognized as a valid {0}.\n{1}"
        /// </summary>
        internal static string InvalidNumber(string text, string type)
        {
            // The parameters arrive as (text, type) but are placed as { type, text }. So {0}
            // receives the type and {1} the text, and callers must pass them in the declared
            // order. Unlike UnableToRead, the type is inserted without going through
            // LocalizeString.
            return Melmedex.Core.Locale.Message.Format(
                "Specified text was not recognized as a valid {0}.\n{1}", new object[] { type, text });
        }

        /// <summary>
        /// "Value must be positive"
        /// </summary>
        internal static string ValueMustBePositive()
        {
            return Melmedex.Core.Locale.Message.Format(
                "Value must be positive",
                new object[0]);
        }

        /// <summary>
        /// "Invalid entry. Upper limit must be greater than the lower limit."
        /// </summary>
        internal static string UpperLimitLowerLimit()
        {
            return Melmedex.Core.Locale.Message.Format(
                "Invalid entry. Upper limit must be greater than the lower limit.",
                new object[0]);
        }

        /// <summary>
        /// "Invalid entry. Lower limit must be less than the upper limit."
        /// </summary>
        internal static string LowerLimitUpperLimit()
        {
            return Melmedex.Core.Locale.Message.Format(
                "Invalid entry. Lower limit must be less than the upper limit.",
                new object[0]);
        }

        /// <summary>
        /// "Create Field Variable"
        /// </summary>
        internal static string CreateFieldVariable
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Create Field Variable",
                    new object[0]);
            }
        }

        /// <summary>
        /// <para>** DON'T CALL METHOD **</para>
        /// Marks strings that should be in resx but are currently hard coded somewhere.
        /// </summary>
        internal static void LocalizeStrings()
        {
            // The results are discarded. Each call exists only so that these literals appear as
            // Format keys in code.
            Melmedex.Core.Locale.Message.Format("Material", EmptyArgArray);
            Melmedex.Core.Locale.Message.Format("Number of Terms", EmptyArgArray);

            Melmedex.Core.Locale.Message.Format("Interpolation Options", EmptyArgArray);
            Melmedex.Core.Locale.Message.Format("Linear Multivariate", EmptyArgArray);
            Melmedex.Core.Locale.Message.Format("Nearest Neighbor", EmptyArgArray);
            Melmedex.Core.Locale.Message.Format("Radial Basis", EmptyArgArray);
        }

        /// <summary>
        /// "Curve Fit Results"
        /// </summary>
        internal static string CurveFitResults
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Curve Fit Results",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Derive from"
        /// </summary>
        internal static string DeriveFrom
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Derive from",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Extended Definition Methods"
        /// </summary>
        internal static string ExtendedDefinitionMethods
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Extended Definition Methods",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Fitted Data Results"
        /// </summary>
        internal static string FittedDataRegistryResults
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Fitted Data Results",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Response function failed"
        /// </summary>
        internal static string ResponseFunctionFailed
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Response function failed",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Response Function Results"
        /// </summary>
        internal static string ResponseFunctionRegistryResults
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Response Function Results",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Response Function Results"
        /// </summary>
        internal static string ResponseFunctionResults
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Response Function Results",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Response Function Status"
        /// </summary>
        internal static string ResponseFunctionStatus
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Response Function Status",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Derive the thermal conductivity from the thermal resistivity"
        /// </summary>
        internal static string ThermConductDeriveFromTooltipText
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Derive the thermal conductivity from the thermal resistivity",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Enter the thermal conductivity as a table"
        /// </summary>
        internal static string ThermConductTabularDeriveFromTooltipText
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Enter the thermal conductivity as a table",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Derive the thermal resistivity from the thermal conductivity"
        /// </summary>
        internal static string ThermResistDeriveFromTooltipText
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Derive the thermal resistivity from the thermal conductivity",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "Enter the thermal resistivity as a table"
        /// </summary>
        internal static string ThermResistTabularDeriveFromTooltipText
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Enter the thermal resistivity as a table",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// "A custom model named {0} already exists."
        /// </summary>
        internal static string CustomModelAlreadyExists(string name)
        {
            return Melmedex.Core.Locale.Message.Format(
                "A custom model named {0} already exists.",
                new object[] { name });
        }

        /// <summary>
        /// "Tabular"
        /// </summary>
        internal static string Tabular
        {
            get
            {
                return Melmedex.Core.Locale.Message.Format(
                    "Tabular",
                    EmptyArgArray);
            }
        }

        /// <summary>
        /// The name of the HDF5 material file format (as its reader declares it).
        /// </summary>
        internal const string Hdf5MaterialFormat = "HDF5";
    }
}
