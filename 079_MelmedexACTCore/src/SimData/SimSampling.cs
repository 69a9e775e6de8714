/*
 * Represents a sampling design-exploration entity. Its sampling contexts are stored as an
 * XML-serialized list in the entity attribute named contextsampling and are decoded lazily on
 * first read. The CustomTable flag maps directly to a data-model attribute.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.Messages;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Melmedex.ACT.Core.SimData
{
	[Serializable]
	[DataModelSimEntityMap("Sampling")]
	public class SimSampling : SimDesignExplorer
	{
		private List<ContextSamplingEnum> _contextSampling;

		// ----------------------------------------
		public List<ContextSamplingEnum> ContextSampling
		{
			get
			{
				// The decoded list is cached, so later reads return the same instance. When the
				// attribute is absent, nothing is cached and null is returned, so each read looks
				// again.
				if (_contextSampling == null)
				{
					string serializedContextSampling = (string)this.Attributes["contextsampling"];
					if (serializedContextSampling != null)
					{
						try
						{
							StringReader stringReader = new StringReader(serializedContextSampling);
							System.Xml.Serialization.XmlSerializer sampling = new System.Xml.Serialization.XmlSerializer(typeof(List<ContextSamplingEnum>));
							_contextSampling = (List<ContextSamplingEnum>)sampling.Deserialize(stringReader);
						}
						catch
						{
							// Malformed XML yields an empty list, and that list is cached, so the
							// warning is logged only once.
							_contextSampling = new List<ContextSamplingEnum>();
							string warningMessage = Melmedex.Core.Locale.Message.Format("Unable to load the sampling context.");
							Log.WriteWarning(warningMessage);
						}
					}
				}

				return _contextSampling;
			}
		}

		// ========================================
		[DataModelAttributeMap("CustomTable")]
		public bool CustomTable { get; set; }

		// ========================================
		public SimSampling(SimDataManager manager)
			: base(manager)
		{
		}

		// ----------------------------------------
		public SimSampling(SimDataManager manager, int id)
			: base(manager, id)
		{
		}

		// ----------------------------------------
		protected SimSampling(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }
	}
}
