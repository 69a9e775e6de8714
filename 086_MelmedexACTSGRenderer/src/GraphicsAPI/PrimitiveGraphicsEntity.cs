/*
 * Wraps one scene-graph SimpleObject and its Symbol as a selectable graphics entity, passing size,
 * animation, picking and shape settings straight through to them. A custom shape comes either from
 * an existing file path or from tessellations. Tessellations are written to a temporary OBJ file,
 * and that file's path is handed to the symbol. The most recent generated file is deleted when it
 * is replaced or when the entity is finalized. On attach the object gets the entity's render style
 * and is redrawn. Redraws are skipped while any suspend controller is present.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melviren.SceneGraph.Components;
using Melviren.SceneGraph.Core;
using Melviren.SceneGraph.Nodes;
using Melviren.SceneGraph.Properties;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Graphics;
using Melmedex.ACT.Core.Messages;
using Path=System.IO.Path;
using Tessellation=Melmedex.ACT.Core.Graphics.Tessellation;

namespace Melmedex.ACT.SGRenderer.GraphicsAPI
{
    internal abstract class PrimitiveGraphicsEntity : AbstractGraphicsEntity, ISelectableEntity
    {
        private readonly SimpleObject _primitiveObject;
        private readonly Symbol _symbol;

        private ObjFile _objFile;
        private int _objFileCount;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrimitiveGraphicsEntity" /> class.
        /// </summary>
        /// <param name="graphicsCollection">The graphics collection.</param>
        /// <seealso cref="GraphicsCollection.CreateGraphicsEntity"/>
        protected PrimitiveGraphicsEntity(GraphicsCollection graphicsCollection) : base(graphicsCollection)
        {
            // Both nodes come from the collection's factory. The entity then starts non-animated
            // and pickable.
            _primitiveObject = graphicsCollection.Factory.Create<SimpleObject>();
            _symbol = graphicsCollection.Factory.Create<Symbol>();
            Animate = false;
            Pickable = true;
            _objFile = null;
        }

        /// <summary>
        /// Removes the generated OBJ file, if any, when the entity is collected. A file set
        /// directly through CustomShapeFilePath is left alone.
        /// </summary>
        ~PrimitiveGraphicsEntity()
        {
            _objFile?.Delete();
        }

        public SymbolShape SymbolShape
        {
            get { return _symbol.Shape; }
            set
            {
                _symbol.Shape = value;
                // The symbol is assigned to the object as its shape again after each change of
                // shape.
                _primitiveObject.Shape = _symbol;
            }
        }

        public ulong NodeId => _primitiveObject.UniqueNodeId;

        public Vector3 Size
        {
            get { return _primitiveObject.Size; }
            set { _primitiveObject.Size = value; }
        }

        public bool Animate
        {
            get { return _primitiveObject.Animate; }
            set { _primitiveObject.Animate = value; }
        }

        public bool Pickable
        {
            get { return _primitiveObject.Pickable; }
            set { _primitiveObject.Pickable = value; }
        }

        public string CustomShapeFilePath
        {
            get { return _symbol.CustomShapeFilePath;}
            set
            {
                // The path must point to an existing file; otherwise FileNotFoundException is
                // thrown and the previous path stays.
                if (!File.Exists(value)) throw new FileNotFoundException();
                _symbol.CustomShapeFilePath = value;
            }
        }

        private ObjFile CreateObjFile(IList<Tessellation> tessellations)
        {
            // The runtime type name plus a new GUID gives each call a distinct file name under an
            // act_graphics folder in the user's temp directory.
            var randomTempPath = 
                Path.Combine(Path.GetTempPath(), "act_graphics", this.GetType().Name+Guid.NewGuid().ToString() + ".obj");
            _objFile = new ObjFile(tessellations, randomTempPath);
            return _objFile;
        }

        public void CustomSymbolShapeFromTessellation(IList<Tessellation> tessellations)
        {
            // Callers must set SymbolShape to SymbolShapeCustom before calling this; any other
            // shape throws ArgumentException.
            if (SymbolShape != SymbolShape.SymbolShapeCustom) throw new ArgumentException("Wrong SymbolShape. It must be a SymbolShapeCustom.");

            // The previously generated file is deleted before a new one replaces the field.
            _objFile?.Delete();
            _objFile = CreateObjFile(tessellations);
            // Goes through the property setter, so the generated file must exist on disk or
            // FileNotFoundException is thrown.
            CustomShapeFilePath = _objFile.FilePath;
        }

       

        public override void Redraw()
        {
            // Touching is skipped entirely while any suspend controller is registered.
            if (SuspendControllers.Any())
            {
                return;
            }
            _primitiveObject.Touch();
        }

        protected internal override void OnAttached()
        {
            RenderStyle.Attach(_primitiveObject);
            base.OnAttached();
            Redraw();
        }

        private void OnPrimitiveChanged(object sender, EventArgs e)
        {
            Redraw();
        }

        public void OnSelected(SelectedNode selectedNode)
        {
            // Logs the entity's runtime type name, then tells the owning collection that a child
            // was selected.
            Log.WriteMessage("You selected a " + this.GetType().Name);
            this.GraphicsCollection.OnChildSelected();
        }
    }
}
