/*
 * Describes a definition published by a named repository at a URI, whose category can be assigned.
 */
namespace Melmedex.ACT.Language.Core
{
	public interface IRemoteDefinition
	{
		BaseDefinition BaseDefinition { get; }
		
		string RepositoryName { get; }
		string Uri { get; }

		void SetCategory(Category category);
	}
}
