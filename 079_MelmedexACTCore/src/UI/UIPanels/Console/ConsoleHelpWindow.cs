/*
 * Builds a closable 500 by 500 help dialog whose HTML lists the console's key shortcuts and
 * explains snippets. The content is assembled once in the constructor, and Show only displays the
 * dialog.
 */
using System.Text;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.Core.Locale;

namespace Melmedex.ACT.Core.UI.UIPanels.Console
{
    public class ConsoleHelpWindow
    {
        readonly DialogComponentRenderer _helpDialog;
        readonly HtmlComponentRenderer _htmlComponent;

        public ConsoleHelpWindow(
                PanelComponentRenderer parent)
        {
            // CreateDialog returns the dialog and hands back its HTML component through the out
            // parameter; that component receives the finished content at the end of the
            // constructor.
            _helpDialog = parent.CreateDialog<HtmlComponentRenderer>("Help", "htmlComponent",
                "Help", 500, 500, out _htmlComponent);
            _helpDialog.Closable = true;

            // Each label and description goes through Message.Format from the Locale namespace,
            // while the HTML tags around them stay fixed.
            var content = new StringBuilder();
            content.Append("<h2>" + Message.Format("Key Shortcuts") + "</h2>");
            content.Append("<p>");
            content.Append("<ul>");
            content.Append("<li><b>" + Message.Format("Enter") + "</b>: " + Message.Format("Execute commands.")  + "</li>");
            content.Append("<li><b>" + Message.Format("Shift + Enter") + "</b>:"  + Message.Format("Insert a new line.") +  "</li>");
            content.Append("<li><b>" + Message.Format("Ctrl + up-arrow") + "</b>: " + Message.Format("Go to the previous history command.") + "</li>");
            content.Append("<li><b>" + Message.Format("Ctrl + down-arrow") + "</b>: " + Message.Format("Go to the next history command.") +"</li>");
            content.Append("<li><b>" + Message.Format("Ctrl + space") + "</b>: " + Message.Format("Open auto-completion tooltip.") + "</li>");
            // The Esc key name is written literally, unlike the other key names passed through
            // Message.Format.
            content.Append("<li><b>Esc</b>: " + Message.Format("Close auto-completion tooltip.") + "</li>");
            content.Append("<li><b>" + Message.Format("Enter") + "</b>: " + Message.Format("Apply auto-completion suggestion.") + "</li>");
            content.Append("</ul>");
            content.Append("</p>");

            // The Snippets heading is written literally, unlike the Key Shortcuts heading.
            content.Append ("<h2>Snippets</h2>");
            content.Append ("<p>");
            content.Append (Message.Format ("Snippets help you to enter a predefined command in the command line editor. They can be organized in folders and contain two properties:"));
            content.Append ("<ul>");
            content.Append ("<li><b>" + Message.Format ("Caption") + "</b>: " + Message.Format ("The label displayed") + "</li>");
            content.Append ("<li><b>" + Message.Format ("Value") + "</b>: " + Message.Format ("The command to be saved in the snippet.") + "</li>");
            content.Append ("</ul>");
            content.Append (Message.Format ("Click a snippet or folder to perform the following actions:"));
            content.Append ("<ul>");
            content.Append ("<li><b>" + Message.Format ("Left-click") + "</b>: " + Message.Format ("Automatically enter the command from the <b>Value</b> property in the command line editor.")+  "</li>");
            // This list item is left open so that the nested placement list sits inside it; the
            // closing tag comes after that list.
            content.Append ("<li><b>" + Message.Format ("Right-click") + "</b>: " + Message.Format ("Open a context menu with options to add, delete, or modify properties for snippets. The placement of a new snippet or folder is determined as follows:"));
            content.Append ("<ul>");
            content.Append ("<li>" + Message.Format ("If you right-click a folder, the snippet is placed inside the folder.")+  "</li>");
            content.Append ("<li>" + Message.Format ("If you right-click a snippet, the snippet is placed at the same level as the selected snippet.") +  "</li>");
            content.Append ("<li>" + Message.Format ("If you right-click in the whitespace of the <b>snippet</b> menu, the new snippet is placed at the root of the tree.")+  "</li>");
            content.Append ("</ul>");
            content.Append ("</li>");
            content.Append ("</ul>");
            content.Append ("</p>");

            // Content is set only here, so text changes apply only to windows constructed
            // afterwards.
            _htmlComponent.Content = content.ToString();
        }

        /// <summary>
        /// Each call reuses the dialog and content built in the constructor.
        /// </summary>
        public void Show()
        {
            _helpDialog.Show(true);
        }
    }
}
