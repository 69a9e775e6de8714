/*
 * Registers ApplicationEntity with the IDE under the editor name "Application", adding nothing to
 * the base IDEEditor.
 */
using Melmedex.ACT.AppBuilder.Attributes;
using Melmedex.ACT.AppBuilder.Entities;

namespace Melmedex.ACT.AppBuilder.Editors
{
    [IDEEditor("Application")]
    internal class ApplicationEditor : IDEEditor<ApplicationEntity>
    {
        #region Ctor.

        public ApplicationEditor(ApplicationEntity entity)
            : base(entity)
        {
        }

        #endregion
    }
}
