/*
 * Builds a runtime converter from its XML description. The constructor stores the application and
 * the XML data, fills the Product and DataModel properties and the four callback fields from their
 * attribute maps, and creates one UserObjectConverter per XML user-object converter entry, each
 * holding a reference back to this instance. GetConvertersForUserObject later picks from that list
 * the converters whose UserObject string matches an object's name.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Core.Xml;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Core.UserObject;
using System.Linq;
using Melmedex.ACT.Interfaces.DataModel;
using RetVal = System.Int32;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Core.XmlDataModel.Application;

#endregion

namespace Melmedex.ACT.Core.CustomApplication
{
    public class ProductDataModelConverter 
    {
		#region Private Members
		
        protected XmlDataModel.Application.ProductDataModelConverter _xmlData;
        protected Application _application;
		
		public ProductDataModelConverter(Application application, XmlDataModel.Application.ProductDataModelConverter xmlData)
        {
            _application = application;
            _xmlData = xmlData;

            // Runs after both fields are set because ReadDataModel reads _application.Extension
            // and _xmlData.
            ReadDataModel();
        }
		
		[DataModelCallbackMap("OnWriteInput")]
        public ActionCallback<IApplicationDataModel, StreamWriter> OnWriteInput;

        [DataModelCallbackMap("OnReadInput")]
        public ActionCallback<IApplicationDataModel, StreamWriter> OnReadInput;

        [DataModelCallbackMap("OnSendData")]
        public ActionCallback<object, IExtAPI> OnSendData;

        [DataModelCallbackMap("OnSendBackData")]
        public ActionCallback<object, IExtAPI> OnSendBackData;
		
		protected List<UserObjectConverter> _converters = new List<UserObjectConverter>();
		
		/// <summary>
		/// This is a lazy filter that compares UserObject with userObject.Name by ordinal string
		/// equality and yields nothing when no converter matches. The lambda runs only on
		/// enumeration, so a null userObject throws only at that point.
		/// </summary>
		public IEnumerable<UserObjectConverter> GetConvertersForUserObject(DataModelUserObject userObject)
        {
            return _converters.Where(c => c.UserObject == userObject.Name);
        }

        #endregion

        #region Public Methods 
		
		[DataModelAttributeMap("Product")]
        public string Product { get; set; }
        
		[DataModelAttributeMap("DataModel")]
        public string DataModel { get; set; }
        
        #endregion

        #region Initialization

        private void ReadDataModel()
        {
            XmlHelpers.PopulatePropertiesFromDataModel(this, _xmlData);
            AttributeHelper.InitializeCallbacksAndController(_application.Extension, _xmlData, this);

            // Converters are added in XML order, which is the order GetConvertersForUserObject
            // yields them.
            foreach (var converter in _xmlData.UserObjectConverters)
            {
                var o = new UserObjectConverter(_application, this, converter);
                _converters.Add(o);
            }
        }

        #endregion
    }
}
