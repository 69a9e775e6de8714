/*
 * Creates SimProperty and SimPropertyGroup objects through the ACT simulation factory using the
 * stored application API. Each new object gets its name, caption and control, is added to the
 * Properties of a user object or an enclosing group, and is returned so callers can configure it
 * further. Every add method goes through CreateSimProperty, so a failed creation throws before
 * anything is added.
 */
using System;
using Melmedex.ACT.Core.Application;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.DesignXplorer.RomViewer.Utils
{
    internal class SimPropertyFactory
    {
        private readonly ApplicationAPI _applicationApi;

        #region Ctors

        internal SimPropertyFactory(ApplicationAPI applicationApi)
        {
            _applicationApi = applicationApi;
        }

        #endregion

        #region Methods

        internal SimProperty AddPropertyToUserObject(string name, string caption, string control,
            ICustomUserObject userObject)
        {
            // The control is stored as given; elsewhere in this class a type name from
            // SimPropertyConstants, such as text, is passed for it.
            var simProperty = CreateSimProperty("property", name, caption, control);
            userObject.Properties.Add(simProperty);
            return simProperty;
        }

        internal SimProperty AddPropertyToSimPropertyGroup(string name, string caption, string control,
            ISimPropertyGroup propGroup)
        {
            var simProperty = CreateSimProperty("property", name, caption, control);
            propGroup.Properties.Add(simProperty);
            return simProperty;
        }

        internal SimPropertyGroup AddPropertyGroupToUserObject(string name, string caption, ICustomUserObject userObject,
            PropertyDisplayEnum display = PropertyDisplayEnum.Expanded)
        {
            // Groups are created with the "propertygroup" kind and the text control type. Display
            // defaults to Expanded.
            var propGroup = CreateSimProperty("propertygroup", name, caption, SimPropertyConstants.StringType) as
                SimPropertyGroup;
            propGroup.Display = display;

            userObject.Properties.Add(propGroup);
            return propGroup;
        }

        /// <summary>
        /// Nests a new group inside an existing one by adding it to the outer group's Properties.
        /// </summary>
        internal SimPropertyGroup AddPropertyGroupToSimPropertyGroup(string name, string caption,
            ISimPropertyGroup propGroup, PropertyDisplayEnum display = PropertyDisplayEnum.Expanded)
        {
            var innerPropGroup = CreateSimProperty("propertygroup", name, caption, SimPropertyConstants.StringType) as
                SimPropertyGroup;
            innerPropGroup.Display = display;

            propGroup.Properties.Add(innerPropGroup);
            return innerPropGroup;
        }

        /// <summary>
        /// Throws when the factory returns null or an object that is not a SimProperty; in that
        /// case no name, caption or control is set.
        /// </summary>
        private SimProperty CreateSimProperty(string type, string name, string caption, string control)
        {
            var prop = SimulationFactory.CreateProperty(type, _applicationApi) as SimProperty;
            if (prop == null) throw new Exception("Cannot instanciate SimProperty.");

            prop.Name = name;
            prop.Caption = caption;
            prop.Control = control;
            return prop;
        }

        #endregion
    }
}
