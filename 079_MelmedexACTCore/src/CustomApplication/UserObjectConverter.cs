/*
 * Holds one per-user-object converter read from XML. The constructor stores the application, the
 * owning ProductDataModelConverter and the XML entry, then fills the UserObject name and the four
 * callback fields from their attribute maps.
 */
#region Using Directives

using System;
using System.IO;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Core.Xml;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Core.UserObject;
using Melmedex.ACT.Interfaces.DataModel;
using RetVal = System.Int32;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Core.XmlDataModel.Application;

#endregion

namespace Melmedex.ACT.Core.CustomApplication
{
    public class UserObjectConverter
    {
        #region Private Members
        
        protected XmlDataModel.Application.UserObjectConverter _xmlData;
        protected Application _application;
		protected ProductDataModelConverter _modelConverter;
		
		/// <summary>
		/// These callbacks receive an IUserObject, where the product-level converter's callbacks
		/// receive the data model or a plain object.
		/// </summary>
		[DataModelCallbackMap("OnWriteInput")]
        public ActionCallback<IUserObject, StreamWriter> OnWriteInput;

        [DataModelCallbackMap("OnReadInput")]
        public ActionCallback<IUserObject, StreamWriter> OnReadInput;

        [DataModelCallbackMap("OnSendData")]
        public ActionCallback<IUserObject, IExtAPI> OnSendData;

        [DataModelCallbackMap("OnSendBackData")]
        public ActionCallback<IUserObject, IExtAPI> OnSendBackData;

		public UserObjectConverter(Application application, ProductDataModelConverter modelConverter, XmlDataModel.Application.UserObjectConverter xmlData)
        {
            _application = application;
			_modelConverter = modelConverter;
            _xmlData = xmlData;
            // Called last because binding the callbacks reads _application.Extension.
            ReadDataModel();
        }

		/// <summary>
		/// ProductDataModelConverter.GetConvertersForUserObject compares this value with
		/// DataModelUserObject.Name by ordinal string equality, so case must match exactly.
		/// </summary>
		[DataModelAttributeMap("UserObject")]
        public string UserObject { get; set; }
        
        #endregion

        #region Initialization

        private void ReadDataModel()
        {
			
            // Properties are filled before callbacks are bound, the same order
            // ProductDataModelConverter uses.
            XmlHelpers.PopulatePropertiesFromDataModel(this, _xmlData);
            AttributeHelper.InitializeCallbacksAndController(_application.Extension, _xmlData, this);

            
        }

        #endregion
    }
}
