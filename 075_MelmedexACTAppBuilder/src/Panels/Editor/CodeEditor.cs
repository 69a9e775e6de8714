/*
 * An IDE "Code" editor, shown with EditorCodePanel, that reads and writes callback source text.
 */
using Melmedex.ACT.AppBuilder.Attributes;
using Melmedex.ACT.AppBuilder.Entities;

namespace Melmedex.ACT.AppBuilder.Panels.Editor
{
    [IDEEditor("Code", Component = typeof(EditorCodePanel))]
    internal class CodeEditor : IDEEditor<CallbackEntity>
    {
        #region Ctor.

        public CodeEditor(CallbackEntity entity)
            : base(entity)
        {
        }

        #endregion

        #region Properties.

        /// <summary>
        /// Reads the Code of the CallbackEntity that SourceEntity.GetParentOfType returns; SetCode
        /// writes to that same entity.
        /// </summary>
        public string GetCode()
        {
            return SourceEntity.GetParentOfType<CallbackEntity>().Code;
        }

        public void SetCode(string code)
        {
            SourceEntity.GetParentOfType<CallbackEntity>().Code = code;
        }

        #endregion
    }
}
