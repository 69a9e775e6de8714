/*
 * Fixed top of the ingress browser tree: its caption and path are both /, it has no parent, and
 * its two children are fixed areas fetched by path from the data manager each time Children is
 * iterated.
 */
using System.Collections.Generic;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using com.melmedex.ingress.client.api;
using com.melmedex.ingress.connector.model;

namespace Melmedex.ACT.Core.UI.Views
{
    public class EKMRootBrowserElement : IBrowserElement
    {
        private ModelObject _model; //the current ModelObject (file or directory or root element)
        private DataManager _dm; //API navigation tool

        public EKMRootBrowserElement(DataManager dm)
        {
            _dm = dm;
        }

        public string Caption
        {
            get { return "/"; }
        }

        public IEnumerable<IBrowserElement> Children
        {
            get
            {
                // Each child's path is looked up here and looked up again by the EKMBrowserElement
                // constructor.
                yield return new EKMBrowserElement(_dm, _dm.FindByPath("/My Data"));
                yield return new EKMBrowserElement(_dm, _dm.FindByPath("/Shared Data"));
            }
        }

        public string CurrentPath
        {
            get { return "/"; }
        }

        public IBrowserElement Parent
        {
            get { return null; }
        }

        public string Type
        {
            get { return "folder"; }
        }
    }
}
