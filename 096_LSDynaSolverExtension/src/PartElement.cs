/*
 * Wraps a mesh element together with the part it belongs to, passing the element's id, type and
 * node lists straight through and taking the part id from that part. ChangePart can swap the part
 * while the element stays fixed, and the copy constructor shares both references.
 */
using System.Collections.Generic;
using Melmedex.ACT.Interfaces.Mesh;

namespace LSDynaSolverExtension
{
    public class PartElement
    {
        private readonly IElement _elem;
	    public long PartId
	    {
	        get
	        {
	            return _body.ID;
	        }
	    }

	    public ElementTypeEnum Type
	    {
	        get { return _elem.Type; }
	    }

	    private LsDynaPart _body;

        public PartElement(IElement elem, LsDynaPart body)
		{
			_elem = elem;
		    _body = body;
        }

        public PartElement(PartElement copy)
        {
            _elem = copy._elem;
            _body = copy._body;
        }
        
        public int Id
        {
            get { return _elem.Id; }
        }

        public IList<int> NodeIds
        {
            get { return _elem.NodeIds; }
        }

        public IList<int> CornerNodeIds
        {
            get { return _elem.CornerNodeIds; }
        }

        internal void ChangePart(LsDynaPart part)
        {
            _body = part;
        }
    }
}
