/*
 * Presents a file-system directory as a browser node. Children yields, in order, a ".." entry when
 * a parent exists, then visible subdirectories sorted by name, then visible files sorted by name.
 * The sequence is lazy, so the disk is read only when it is iterated.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.Utilities;

namespace Melmedex.ACT.Core.UI.Views
{
    public class DirectoryInfoBrowserElement : IBrowserElement
    {
        private DirectoryInfo _di;

        public DirectoryInfoBrowserElement(DirectoryInfo di)
        {
            _di = di;
            Caption = _di.Name;
        }

        public string Caption { get; private set; }

        public IEnumerable<IBrowserElement> Children
        {
            get
            {
                if (_di.Parent != null)
                {
                    var dirSelf = new DirectoryInfoBrowserElement(_di.Parent);
                    // Only the caption changes; CurrentPath still returns the parent's full path,
                    // so choosing this entry moves up a level.
                    dirSelf.Caption = "..";
                    yield return dirSelf;
                }

                // An entry is kept only when neither flag is set, e.g. a folder that is hidden but
                // not system gives a nonzero mask and is skipped.
                foreach (var di in _di.EnumerateDirectories().Where(
                    e => (e.Attributes & (FileAttributes.System | FileAttributes.Hidden)) == 0)
                                                         .Select(e => new DirectoryInfoBrowserElement(e))
                                                         .OrderBy(n => n.Caption))
                {
                    yield return di;
                }

                foreach (var fi in _di.EnumerateFiles().Where(
                                        e => (e.Attributes & (FileAttributes.System | FileAttributes.Hidden)) == 0)
                                                 .Select(e => new FileInfoBrowserElement(e))
                                                 .OrderBy(n => n.Caption))
                {
                    yield return fi;
                }    
            }
        }

        public string CurrentPath
        {
            get { return _di.FullName; }
        }

        public IBrowserElement Parent
        {
            // Null at a root directory; this node keeps the folder's real name as its caption.
            get { return _di.Parent == null ? null : new DirectoryInfoBrowserElement(_di.Parent); }
        }

        public string Type
        {
            get { return "folder"; }
        }
    }
}
