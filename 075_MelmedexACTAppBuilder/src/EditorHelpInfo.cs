/*
 * Holds an editor help page's tooltip, title and content; tooltip and title start with default
 * captions while Content starts null.
 */
namespace Melmedex.ACT.AppBuilder
{
    public class EditorHelpInfo
    {
        public string Content;
        public string Title;
        public string Tooltip;

        public EditorHelpInfo()
        {
            Tooltip = "View Help";
            Title = "Help Page";
            Content = null; // No help
        }
    }
}
