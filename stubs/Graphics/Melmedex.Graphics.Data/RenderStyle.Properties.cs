// Stand-in of the host charting library (see README): a curve's render style as a data object of the chart's
// container, written from part 017's calls. It keeps the properties set on it by name; it draws nothing.
using System.Collections.Generic;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities;

namespace Melmedex.Graphics.Data
{
    [DataEntity("RenderStyle")]
    public partial class RenderStyle : DataObject
    {
        private readonly Dictionary<string, object> _properties = new Dictionary<string, object>();

        public RenderStyle(string name, DataObjectContainer container) : base(name, container) { }

        /// <summary>The properties set on the style (LineColors, FillColors, BarWidth, ...).</summary>
        public IDictionary<string, object> Properties { get { return _properties; } }

        public void SetProperty(string name, object value) { _properties[name] = value; }

        public void SetProperties(IDictionary<string, object> properties)
        {
            foreach (KeyValuePair<string, object> property in properties) _properties[property.Key] = property.Value;
        }

        public IEnumerable<Color> FillColors
        {
            get { object colors; return _properties.TryGetValue("FillColors", out colors) ? (IEnumerable<Color>)colors : new Color[0]; }
        }
    }
}
