using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.Messages;
using Melmedex.Core.Locale;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Core.XmlDataModel
{
    /// <summary>
    /// Definition of an script
    /// </summary>
    [XmlTag("script", Description = "Python script")]
    [PublishedApplication("All", ExcludedApplications = new [] { "Wizard" })]
    public class Script : Tag
    {
        // Holds the filename after the obsolete prefix has been stripped. The getter never returns
        // the original text when it contained "[ext.Folder]".
        private string _src;

        /// <summary>
        /// Gets or sets the filename of the script.
        /// Obsolete: [ext.Folder] is not used anymore; the default working directory is the extension folder.
        /// </summary>
        /// <value>
        /// The filename.
        /// </value>
        [XmlAttribute("src")]
        public string Filename
        {
            // Returns the value as it was rewritten at assignment time, so reading it back may
            // differ from what was set.
            get { return _src; }
            // Filenames containing the token log a warning and are rewritten on each assignment.
            // Null passes through unchanged.
            set
            {
                _src = value;

                // Backward compatibility
                if (_src != null && _src.Contains("[ext.Folder]"))
                {
                    // The warning is logged at Debug visibility, so an obsolete file loads without
                    // a message being shown to the user.
                    Log.WriteWarning(Message.Format("Obsolete use of '[ext.Folder]', the default path is the extension folder."), LogMessageVisibility.Debug);
                    // Only the token followed by one of the listed separators is removed. A bare
                    // "[ext.Folder]" with no separator after it stays in the filename. The result
                    // is then relative to the extension folder, e.g. "[ext.Folder]/main.py"
                    // becomes "main.py".
                    _src = _src.Replace("[ext.Folder]/", "").Replace("[ext.Folder]\\", "").Replace(@"[ext.Folder]\\", "");
                }
            }
        }

        /// <summary>Indicate if the script is compiled or not
        /// Used to known if the embedded files must be saved as Source code or as pyc.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is compiled; otherwise, <c>false</c>.
        /// </value>
        [XmlAttribute("compiled", DefaultValue = false)]
        public bool Compiled { get; set;}

        /// <summary>
        /// Gets the content of the script.
        /// </summary>
        /// <value>
        /// The content.
        /// </value>
        [XmlContent]
        public string Content { get; set; }
    }
}
