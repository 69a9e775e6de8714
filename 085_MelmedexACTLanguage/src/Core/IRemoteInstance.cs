/*
 * Identifies an instance by an integer reference paired with a URI.
 */
namespace Melmedex.ACT.Language.Core
{
	public interface IRemoteInstance
	{
		int Reference { get; }
		string Uri { get; }
	}
}
