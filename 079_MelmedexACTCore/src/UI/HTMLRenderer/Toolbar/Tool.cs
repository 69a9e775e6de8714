/*
 * Holds the fields shared by every toolbar tool and writes them to JSON under fixed names set by
 * Newtonsoft attributes. The separator flag, for example, is written as "Separator" even though
 * the C# property is AddSeparator. Type and ToolId are set once by a derived class's constructor
 * and cannot change after that, while ToolTip and the separator flag stay settable.
 */
using System;
using Newtonsoft.Json;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components.ToolbarComponents;
using Melmedex.ACT.Core.UI.HTMLRenderer.Toolbar;


namespace Melmedex.ACT.Core.UI.HTMLRenderer.Toolbar
{
    public abstract class Tool : ITool
    {
        private readonly string _type;
        private string _toolTip;
        private readonly int _toolId;
        private bool _separator;

        protected Tool(string type, int toolId)
        {
            _type = type;
            _toolId = toolId;
            // A new tool starts without a separator, and ToolTip stays null until a caller sets
            // it.
            _separator = false;
        }

        [JsonProperty("Type")]
        public string Type
        {
            get { return _type; }
        }

        [JsonProperty("ToolId")]
        public int ToolId
        {
            get
            {
                return _toolId;
            }
        }

        [JsonProperty("ToolTip")]
        public string ToolTip
        {
            get
            {
                return _toolTip;
            }
            set
            {
                _toolTip = value;
            }
        }

        [JsonProperty("Separator")]
        public bool AddSeparator
        {
            get
            {
                return _separator;
            }
            set
            {
                _separator = value;
            }
        }
    }
}
