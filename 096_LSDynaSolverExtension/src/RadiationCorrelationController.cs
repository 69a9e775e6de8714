using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.UI.Toolkit;

namespace LSDynaSolverExtension
{
    public class RadiationCorrelationController : PropertyControllerObjBase
    {
        public RadiationCorrelationController(IMechanicalExtAPI api, IUserLoad entity, ISimProperty property) : base(api, entity, property)
        {
        }

        /// <summary>
        /// OnActivate() is called each time the user selected a specific property in the display list.
        /// </summary>
        public override void onactivate(IUserObject entity, ISimProperty prop)
        {
            // Options are rebuilt each activation, so the list always holds exactly two entries.
            SetRadiationCorrelation(entity as IUserLoad, prop);
        }

        /// <summary>
        /// onvalidate() is called each time the value in the property is changed.
        /// In our case the drop down list is not editable, but it is just ok to
        /// use this method. Just call another method you have to implement
        /// yourself;
        /// </summary>
        public override void onvalidate(IUserObject entity, ISimProperty prop)
        {
            ShowHideEnclosure(entity as IUserLoad, prop);
        }

        /*
         * SetRadiationCorrelation: Set Options of Correlation
         */
        private static void SetRadiationCorrelation(IUserLoad loadObj, ISimProperty loadProperty)
        {
            // because enclosure is optional, we should first clear all exising options.
            loadProperty.ClearOptions();

            // then add two different options by id
            loadProperty.AddOption(LSDynaSolverExtension.ID_To_Ambient);
            loadProperty.AddOption(LSDynaSolverExtension.ID_Surface_to_Surface); 
        }

        /*
         * ShowHideEnclosure: Show or hide the Enclosure property depending on the Correlation
         */
        private static void ShowHideEnclosure(IUserLoad loadObj, ISimProperty loadProperty)
        {
            // Any correlation other than To Ambient, including an empty value, shows the
            // enclosure.
            if (loadObj.Properties.GetByName("Correlation").ValueString == LSDynaSolverExtension.ID_To_Ambient)
            {
                // hide enclosure
                loadObj.Properties.GetByName("Enclosure").Visible = false;
                // The tree is redrawn so the visibility change appears without further user
                // action.
                WBLSDynaModel.RedrawTree(loadObj);

            }
            else
            {
                // display enclosure
                loadObj.Properties.GetByName("Enclosure").Visible = true;
                WBLSDynaModel.RedrawTree(loadObj);
            }
        }
    }
}
