/*
 * Declares a list of preview rows and a method to refresh it.
 */
using System.Collections.Generic;

namespace Melmedex.ExternalLoad.Core
{
    public interface IPreviewFileData
    {
        List<PreviewRowData> PreviewRows { get; }

        void UpdatePreviewRows();
    }
}
