// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.UI.Toolkit;

namespace Melmedex.UI.Interfaces
{
    /// <summary>What the host's file dialogs ask of a repository add-in: browse for a file, open a connection.</summary>
    public interface IRepositoryBrowser
    {
        DialogResult LaunchRepositoryBrowser(Dialog parent, string filters, int defaultFilterIndex, string repositoryInfo, out string selectedFileInfo);

        bool OpenRepositoryConnection(Dialog parent, string repositoryInfo, out string errorMessage);
    }
}
