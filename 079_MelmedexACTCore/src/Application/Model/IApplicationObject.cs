using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.ACT.Core.Application.Model
{
	public interface IApplicationObject
	{
		/// <summary>
		/// encapsulate all serialization and other information useful for identifing and matching the objects across systems
		/// </summary>
		ObjectIdentifier ObjectIdentifier { get; }

		/// <summary>
		/// Used with ObjectManager.BindEntityWithNewObject to place new objects.
		/// </summary>
		ObjectLocationEnum ObjectLocation { get; }

		IApplicationObject Parent { get; }

		IDataModelObject DataModelObject { get; }

		/// <summary>
		/// Equality is compared through this method, not Equals.
		/// </summary>
		bool AreEqual(IApplicationObject other);
	}
}
