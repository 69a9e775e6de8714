// Missing from the first commit: the rows the detail model shows under a curve fit's or a response function's results
// (written from the detail model's calls). Each row is a read-only label with its value in the Value column.
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.UI.Views;
using Melviren.TabularData;

namespace Melmedex.EngineeringData.Gui.Models
{
    internal static class CurveFitResponseFunctionInfoProvider
    {
        private static TreeNodeInfo Row(string label, object value)
        {
            TreeNodeInfo node = new TreeNodeInfo((object)null, (string)null);
            node.DisplayText = Locale.LocalizeString(label);
            node.ReadOnly = true;
            node.BackColor = TableView.ReadOnlyCellColor;
            node.Cells = new[] { new TableCellInfo(value ?? string.Empty, true) };
            return node;
        }

        internal static TreeNodeInfo SetError(string message) { return Row("Error", message); }

        internal static TreeNodeInfo SetErrorUnderDetermined(string status, string message)
        {
            return Row("Error", string.IsNullOrEmpty(message) ? status : status + ": " + message);
        }

        internal static TreeNodeInfo SetActiveDefinitionMethod(string definitionMethod) { return Row("Definition Method", definitionMethod); }

        internal static TreeNodeInfo SetFitInformationString(string information) { return Row("Fit Information", information); }

        /// <summary>The fit method, and whether the fit is solved again whenever its data change (a check box).</summary>
        internal static TreeNodeInfo SetFitMethodandAutoFitToggleCell(View view, DetailModel model, bool autoFitEnabled, string displayText, SelectionTag selectedNode)
        {
            TreeNodeInfo node = Row("Fit Method", displayText);
            node.Tag = selectedNode;
            node.Cells = new[] { new TableCellInfo(displayText, true), new TableCellInfo(new BooleanSpec(), autoFitEnabled.ToString()) { Tag = selectedNode } };
            return node;
        }

        internal static TreeNodeInfo SetFittedVariable(IQueryContext context, string cellValue) { return Row("Fitted Variable", cellValue); }

        internal static TreeNodeInfo SetIndependentVariable(IQueryContext context, string cellValue) { return Row("Independent Variable", cellValue); }

        internal static TreeNodeInfo SetRootMeanSquareError(object error) { return Row("Root Mean Square Error", error); }

        internal static TreeNodeInfo SetMinRange(string minimum) { return Row("Minimum", minimum); }

        internal static TreeNodeInfo SetMaxRange(string maximum) { return Row("Maximum", maximum); }

        internal static TreeNodeInfo SetResponseFormatted(string response) { return Row("Response", response); }

        internal static TreeNodeInfo SetDependentVariable2(string info) { return Row("Dependent Variable", info); }

        internal static TreeNodeInfo SetStatus(string status) { return Row("Status", status); }

        /// <summary>The active definition method of a curve-fit qualifier (its active option); false with a message
        /// where it has none.</summary>
        internal static bool TryRetrieveActiveDefinitionMethodName(IQualifier qualifier, out string message)
        {
            message = string.Empty;
            if (qualifier != null && !string.IsNullOrEmpty(qualifier.Qualification))
                return true;
            message = Locale.LocalizeString("The curve fit has no active definition method.");
            return false;
        }
    }
}
