/*
 * Drives a "MeshTranslucency" slider property. oninit sets its presentation, range and digit
 * attributes and a default value, then subscribes to value changes. Each new double value is
 * copied onto the translucency of the mesh shown in the scene graph.
 */
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.DesignXplorer.RomViewer.Core.PropertyControllers;

namespace Melmedex.DesignXplorer.RomViewer.DataModel.PropertyControllers.Tools
{
    public class MeshTranslucencyPropertyController : FloatPropertyController
    {
        internal const string DefaultPropertyName = "MeshTranslucency";
        internal const string DefaultPropertyCaption = "Mesh Translucency";

        public MeshTranslucencyPropertyController(ICustomAppExtAPI api, IUserObject userObject, SimProperty prop)
            : base(api, userObject, prop)
        {
            prop.Controller = this;  
        }

        public override void oninit(IUserObject userObject, ISimProperty prop)
        {
            // Replaces the base oninit; base.oninit is not called here.
            Property.Attributes.SetValue("presentation", "slider");
            Property.Attributes.SetValue("min", 0);
            Property.Attributes.SetValue("max", 1);
            Property.Attributes.SetValue("maxDigitsNumber", 2);
            // Assigns the default of 1 only when the property has no value yet, so an existing
            // value is kept.
            if (Property.Value == null)
                Property.Value = 1;

            // Each call to oninit adds another handler, so it is meant to run once per property.
            Property.ValueChanged += Property_ValueChanged;
        }

        void Property_ValueChanged(object sender, SimPropertyValueChangedEventArgs e)
        {
            // A new value that is not a boxed double leaves the displayed mesh unchanged.
            if (!(e.NewValue is double))
                return;

            ApplicationController.MainPanelController.SceneGraphController.DisplayedMesh.Translucency =
                (double)e.NewValue;
        }
    }
}
