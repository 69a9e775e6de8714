/*
 * Shared base for the 'Disable all ... Parameters but' chart menu entries, where subclasses set
 * ParameterIndex. Each callback creates a new DisableChartParameterOperationsHelper. Invoke asks
 * it to disable every parameter except the one at that index. GuiItemCallBack initialises it with
 * the view and query context, sets the entry visible only for an existing parameter the helper
 * allows, and puts that parameter's name in the menu text.
 */
#region Using directives

using System;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.GUI;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;
using Melmedex.UI.Views;
using Melmedex.Utilities;

#endregion

namespace Melmedex.DesignXplorer.GUI
{
    /// <summary>
    /// This command disables all the parameters in a chart but one
    /// </summary>
    public class DisableAllButChartParameterBaseOperation : GuiOperation
    {
        /// <summary>
        /// Declared uint, so indices start at 0 and cannot be negative.
        /// </summary>
        protected uint ParameterIndex { get; set; }

        #region GuiOperation Overrides

        public override void Invoke(GuiOperationContext context)
        {
            var helper = new DisableChartParameterOperationsHelper();
            helper.DisableAllButParameter(context, ParameterIndex);
        }

        public override void GuiItemCallBack(GuiInformationContext context)
        {
            var helper = new DisableChartParameterOperationsHelper();
            helper.Initialize(context.View, context.QueryContext);

            DataReference param = helper.GetParameter(ParameterIndex);

            // The action will be visible
            if ((param != null) && (helper.CanDisableAllButParameter(param)))
            {
                context.Visible = true;
                // Any type other than 'InputParameter' gets the output wording.
                if (param.Type == "InputParameter")
                {
                    context.Text = Message.Format("Disable all Input Parameters but {0}", param.Name);
                }
                else
                {
                    context.Text = Message.Format("Disable all Output Parameters but {0}", param.Name);
                }
            }
        }

        #endregion
    }
}
