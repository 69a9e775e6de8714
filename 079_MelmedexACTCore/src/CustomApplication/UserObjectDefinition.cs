using System;
using Melmedex.ACT.Core.XmlDataModel.Application;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Core.XmlDataModel;
using SimEntity = Melmedex.ACT.Core.XmlDataModel.SimEntity;

namespace Melmedex.ACT.Core.CustomApplication
{
    /// <summary>
    /// Defines a user object.
    /// </summary>
    public class UserObjectDefinition : SimDataDefinition
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UserObjectDefinition"/> class.
        /// </summary>
        /// <param name="type">Type of user object.</param>
        public UserObjectDefinition(Type type)
            : base(type, null)
        {
            
        }

        /// <summary>
        /// Gets or sets associated XML user object definition.
        /// </summary>
        public XmlDataModel.Application.UserObject XmlUserObject { get; set; }
        
        /// <summary>
        /// Gets or sets the cardinality.
        /// </summary>
        public string Cardinality { get; set; }

        /// <summary>
        /// Gets or sets flag indicating if user object definition is based on XML definition.
        /// </summary>
        public bool BasedOnXmlDefinition { get; set; }

        /// <summary>
        /// Reads data model.
        /// </summary>
        /// <param name="dataModel">Data model to read.</param>
        public override void ReadDataModel(SimEntity dataModel)
        {
            base.ReadDataModel(dataModel);

            // Throws InvalidCastException unless the data model is an XML UserObject.
            var uo = (XmlDataModel.Application.UserObject)dataModel;
            Cardinality = uo.Cardinality;
            BasedOnXmlDefinition = uo.BasedOnXmlDefinition;
        }
    }
}
