/*
 * Wraps a node from the ingress data manager as a browser node. The constructor keeps whatever
 * FindByPath returns for the given object's path, not the object itself. Children and Parent wrap
 * their nodes the same way, and children are sorted by display name.
 */
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using com.melmedex.ingress.client.api;
using com.melmedex.ingress.connector.model;

namespace Melmedex.ACT.Core.UI.Views
{
    public class EKMBrowserElement : IBrowserElement
    {
        private ModelObject _model; //the current ModelObject (file or directory or root element)
        private DataManager _dm; //API navigation tool

        public EKMBrowserElement(DataManager dm, ModelObject model)
        {
            _dm = dm;
            _model = _dm.FindByPath(model.Path);
        }

        public string Caption
        {
            get { return _model.GetDisplayName(); }
        }

        public IEnumerable<IBrowserElement> Children
        {
            get { 
                    return _model.Children.Values
                            .Select(e => new EKMBrowserElement(_dm, e))
                            .OrderBy(n => n.Caption)
                ;
                }
        }

        public string CurrentPath
        {
            get { return _model.Path; }
        }

        public IBrowserElement Parent
        {
            get {
                    // A missing parent, or one that is not a ModelObject, yields null, which ends
                    // upward navigation.
                    var parent = _model.Parent as ModelObject;
                    if ( parent == null )
                    {
                        return null;
                    }
                    return new EKMBrowserElement(_dm, parent);
                }
        }

        public string Type
        {
            // Only FILE references count as files; any other reference type is reported as a
            // folder.
            get { return _model.RefType == Reference.ReferenceType.FILE ? "file" : "folder"; }
        }
    }
}
