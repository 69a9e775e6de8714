/*
 * Wires a buttons component to actions. Initialize looks up the panel component named by the
 * definition and, if it is a ButtonsComponentRenderer, adds one button per defined action. A click
 * finds the action by id, creates an instance tagged with this view's name, passes the application
 * as its Context input and executes it.
 */
using Melmedex.ACT.Core.CustomApplication;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.ACT.Language.Core;
using XmlActionsView = Melmedex.ACT.Core.XmlDataModel.Application.ActionsView;

namespace Melmedex.ACT.Core.UI.Views
{
    public class ActionsView : View
    {
        protected XmlActionsView _definition;

        public ActionsView(CustomApplication.Application application, XmlActionsView xmlDataModel, PanelComponentRenderer panel) 
            : base(application, xmlDataModel, panel)
        {
            _definition = xmlDataModel;
        }

        public override void Initialize()
        {
            var compRenderer = _panel.GetComponent( _definition.Component );
            // Any other component type gets no buttons and no handlers.
            if ( compRenderer is ButtonsComponentRenderer )
            {
                var buttonsView = compRenderer as ButtonsComponentRenderer;
                foreach ( var action in _definition.Actions )
                {
                    buttonsView.AddButton(action.Name, action.Caption);
                    // Every action adds its own handler to the same event, so one click runs all
                    // handlers and the name check picks the match; actions that share a name would
                    // all run.
                    buttonsView.ButtonClicked += ( sender, args ) =>
                        {
                            if (args.ButtonName == action.Name)
                            {
                                ActionDefinition actionDef = Repository.GetOrCreate().FindAction(action.ActionId);
                                ActionInstance actionInstance = Repository.GetOrCreate().CreateActionInstance(actionDef, "view_" + Name);
                                actionInstance.SetInputValue("Context", _application);
                                actionInstance.Execute();                                
                            }
                        };
                }
            }

        }
    }
}
