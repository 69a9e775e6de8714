using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    /// <summary>
    /// Implementation of <see cref="IAboutWizardComponentRenderer"/> for HTML5.
    /// </summary>
    public class AboutWizardWebObject : DataWebObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AboutWizardWebObject"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public AboutWizardWebObject(string name)
            : base(name)
        {

        }
        /// <summary>
        /// Gets or sets the icon.
        /// </summary>
        /// <value>The icon.</value>
        [JsonProperty]
        public string Icon { get; set; }
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [JsonProperty]
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the author.
        /// </summary>
        /// <value>The author.</value>
        [JsonProperty]
        public string Author { get; set; }
        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>The version.</value>
        [JsonProperty]
        public string Version { get; set; }
        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        [JsonProperty]
        public string Description { get; set; }
        /// <summary>
        /// Gets or sets the objects.
        /// </summary>
        /// <value>The objects.</value>
        [JsonProperty]
        public Dictionary<string, string> Objects { set; get; }
    }
}
