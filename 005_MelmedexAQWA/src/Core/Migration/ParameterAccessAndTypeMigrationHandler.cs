/*
 * Rewrites the stored "type-spec" of ParameterAdapter objects so that AQWAParameterAccess and
 * AQWAParameterType from either RemoteItf namespace point to Melmedex.AQWA.DataModel.Parameters,
 * and any other RemoteItf reference points to Melviren.AQWA.Core. Visit returns true to descend
 * into a node's children, so containers whose type is in the given list are entered, while others
 * go to the base handler.
 */
using Melviren.AQWA.RemoteItf;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.AQWA.Core.Migration
{
	internal class ParameterAccessAndTypeMigrationHandler : MigrationHandlerBase
	{
		private List<string> targetContainerTypes;

		public ParameterAccessAndTypeMigrationHandler(string name, PersistenceScope scope, IEnumerable<string> targetContainerTypes, Version version, Version fwversion) : base(name, scope)
		{
			base.TargetPersistableModelVersion = version;
			base.TargetFrameworkVersion = fwversion;
			// Copied at construction; later matching is an exact, case-sensitive List.Contains.
			this.targetContainerTypes = new List<string>(targetContainerTypes);
		}

		public override bool Visit(IStorageObjectWriter xmlStorage, XmlStorageVisitorContext context)
		{
			bool result;
			if (xmlStorage.Name == "Containers")
			{
				result = true;
			}
			else
			{
				// A Container whose type cannot be read or is not listed falls through to
				// base.Visit, since its name is not "Object".
				if (xmlStorage.Name == "Container")
				{
					MethodResult<string> containerTypeResult = xmlStorage.TryReadString("container-type");
					if (containerTypeResult.Success)
					{
						string containerType = containerTypeResult.ResultObject;
						if (targetContainerTypes.Contains(containerType))
						{
							return true;
						}
					}
				}
				if (xmlStorage.Name == "Object")
				{
					if (xmlStorage.SubName.Contains("ParameterAdapter"))
					{
						MethodResult<string> typeSpecResult = xmlStorage.TryReadString("type-spec");
						if (typeSpecResult.Success)
						{
							string typeSpec = typeSpecResult.ResultObject;
							// The specific type names are replaced before the general namespace;
							// otherwise Melviren.AQWA.RemoteItf.AQWAParameterType would become
							// Melviren.AQWA.Core.AQWAParameterType instead of
							// Melmedex.AQWA.DataModel.Parameters.ParameterType.
							if (typeSpec.Contains("Melviren.AQWA.RemoteItf.AQWAParameterAccess"))
							{
								typeSpec = typeSpec.Replace("Melviren.AQWA.RemoteItf.AQWAParameterAccess", "Melmedex.AQWA.DataModel.Parameters.ParameterAccess");
							}
							if (typeSpec.Contains("Melviren.AQWA.RemoteItf.AQWAParameterType"))
							{
								typeSpec = typeSpec.Replace("Melviren.AQWA.RemoteItf.AQWAParameterType", "Melmedex.AQWA.DataModel.Parameters.ParameterType");
							}
							if (typeSpec.Contains("Melmedex.AQWA.RemoteItf.AQWAParameterAccess"))
							{
								typeSpec = typeSpec.Replace("Melmedex.AQWA.RemoteItf.AQWAParameterAccess", "Melmedex.AQWA.DataModel.Parameters.ParameterAccess");
							}
							if (typeSpec.Contains("Melmedex.AQWA.RemoteItf.AQWAParameterType"))
							{
								typeSpec = typeSpec.Replace("Melmedex.AQWA.RemoteItf.AQWAParameterType", "Melmedex.AQWA.DataModel.Parameters.ParameterType");
							}
							// Any other type left in the old namespace is moved to
							// "Melviren.AQWA.Core", for both prefixes.
							if (typeSpec.Contains("Melviren.AQWA.RemoteItf"))
							{
								typeSpec = typeSpec.Replace("Melviren.AQWA.RemoteItf", "Melviren.AQWA.Core");
							}
							if (typeSpec.Contains("Melmedex.AQWA.RemoteItf"))
							{
								typeSpec = typeSpec.Replace("Melmedex.AQWA.RemoteItf", "Melviren.AQWA.Core");
							}
							// Written back whenever the read succeeds, even if nothing changed.
							xmlStorage.WriteString("type-spec", typeSpec);
						}
					}
					// Object nodes are never descended into, rewritten or not, and do not reach
					// base.Visit.
					result = false;
				}
				else
				{
					result = base.Visit(xmlStorage, context);
				}
			}
			return result;
		}
	}
}
