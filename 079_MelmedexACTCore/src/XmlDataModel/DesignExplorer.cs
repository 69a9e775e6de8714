/*
 * Extends SimEntity with design-exploration settings: a logfile flag and four parameter-count
 * limits, each defaulting to 100. It also binds callbacks on a user object. OnCreate returns an
 * object and CanRun a Boolean. Description, Configuration, Status and QuickHelp each return a
 * string, while OnRelease and the two edit notifications return nothing.
 */
using System;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.ACT.Core.XmlDataModel
{
	public class DesignExplorer : SimEntity
	{
		/// <summary>
		/// Defaults to false when the attribute is absent.
		/// </summary>
		[XmlAttribute("logfile", DefaultValue = false)]
		public bool Logfile { get; set; }

		/// <summary>
		/// The four limits are plain integers that default to 100; no range is enforced on them
		/// here.
		/// </summary>
		[XmlAttribute("maximumnumberofdoublelistparameters", DefaultValue = 100)]
		public int MaximumNumberOfDoubleListParameters { get; set; }

		[XmlAttribute("maximumnumberofdoubleparameters", DefaultValue = 100)]
		public int MaximumNumberOfDoubleParameters { get; set; }

		[XmlAttribute("maximumnumberofinputparameters", DefaultValue = 100)]
		public int MaximumNumberOfInputParameters { get; set; }
		
		[XmlAttribute("maximumnumberofintegerlistparameters", DefaultValue = 100)]
		public int MaximumNumberOfIntegerListParameters { get; set; }

		/// <summary>
		/// FuncCallback types return a value from the user object, while ActionCallback types only
		/// notify.
		/// </summary>
		[XmlTagCallback("OnCreate", CallbackType = typeof(FuncCallback<IUserObject, Object>))]
		public Callback OnCreate { get; set; }

		[XmlTagCallback("OnRelease", CallbackType = typeof(ActionCallback<IUserObject>))]
		public Callback OnRelease { get; set; }

		[XmlTagCallback("CanRun", CallbackType = typeof(FuncCallback<IUserObject, Boolean>))]
		public Callback CanRun { get; set; }

		[XmlTagCallback("Description", CallbackType = typeof(FuncCallback<IUserObject, String>))]
		public Callback Description { get; set; }


		[XmlTagCallback("Configuration", CallbackType = typeof(FuncCallback<IUserObject, String>))]
		public Callback Configuration { get; set; }


		[XmlTagCallback("Status", CallbackType = typeof(FuncCallback<IUserObject, String>))]
		public Callback Status { get; set; }


		[XmlTagCallback("QuickHelp", CallbackType = typeof(FuncCallback<IUserObject, String>))]
		public Callback QuickHelp { get; set; }

		/// <summary>
		/// InputParametersEdited and MethodPropertiesEdited receive only the user object, with no
		/// details of what changed.
		/// </summary>
		[XmlTagCallback("InputParametersEdited", CallbackType = typeof(ActionCallback<IUserObject>))]
		public Callback InputParametersEdited { get; set; }


		[XmlTagCallback("MethodPropertiesEdited", CallbackType = typeof(ActionCallback<IUserObject>))]
		public Callback MethodPropertiesEdited { get; set; }
	}
}
