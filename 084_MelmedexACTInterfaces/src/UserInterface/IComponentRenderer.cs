using System;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.UserInterface
{
    /// <summary>
    /// ACT components and containers all generate HTML.
    /// The IComponentRenderer interface is used for adding additional style or behavior.
    /// This is the ACT counterpart of a GUI 'widget wrapper' in WPF or .NET.
    /// </summary>
    [PublishedAttribute]
    [Melmedex.ACT.Interfaces.System.PublishedApplication("All")]
    public interface IComponentRenderer
    {
        /// <summary>
        /// Initializes the renderer from additional JSON configuration data.
        /// </summary>
        /// <param name="jsonData">The json data.</param>
        [PublishedAttribute]
        void InitDataFromJson(String jsonData);

        /// <summary>
        /// Forces a refresh of the UI.
        /// </summary>
        [PublishedAttribute]
        void Refresh();

        /// <summary>
        /// Gets the container associated to this renderer.
        /// </summary>
        /// <value>The container.</value>
        [PublishedAttribute]
        IContainer Container {
            // The container that this renderer is displayed in.
            get;
        }

        /// <summary>
        /// Gets or sets the name of the component to attach its bottom border to, or undefined to attach it to the parent
        /// </summary>
        /// <value>
        /// The bottom attachment.
        /// </value>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        string BottomAttachment
        {
            // Naming another component makes this border follow that component; leaving it
            // undefined makes it follow the parent.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name of the component to attach its right border to, or undefined to attach it to the parent
        /// </summary>
        /// <value>
        /// The right attachment.
        /// </value>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        string RightAttachment
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name of the component to attach its left border to, or undefined to attach it to the parent
        /// </summary>
        /// <value>
        /// The left attachment.
        /// </value>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        string LeftAttachment
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name of the component to attach its top border to, or undefined to attach it to the parent
        /// </summary>
        /// <value>
        /// The top attachment.
        /// </value>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        string TopAttachment
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the offset from the bottom border to the component.
        /// </summary>
        /// <value>
        /// The bottom offset.
        /// </value>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        int BottomOffset
        {
            // Distance measured from the bottom border of the attachment target.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the offset from the left border of the parent to the component.
        /// </summary>
        /// <value>
        /// The right offset.
        /// </value>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        int RightOffset
        {
            // Distance measured from the right border of the attachment target.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the offset from the left border of the parent to the component.
        /// </summary>
        /// <value>
        /// The left offset.
        /// </value>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        int LeftOffset
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the offset from the top border of the parent to the component.
        /// </summary>
        /// <value>
        /// The top offset.
        /// </value>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        int TopOffset
        {
            get;
            set;
        }

        /// <summary>
        /// The height type.
        /// </summary>
        /// <value>
        /// The height type.
        /// </value>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        ComponentLengthType HeightType {
            // Decides how Height is read, for example Percentage means 0 to 100 of another
            // component.
            get;
            set;
        }

        /// <summary>
        /// The width type.
        /// </summary>
        /// <value>
        /// The width type.
        /// </value>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        ComponentLengthType WidthType {
            // Decides how Width is read.
            get;
            set;
        }

        /// <summary>
        /// The height value, depending on the height type this property will have different meaning.
        /// </summary>
        /// <value>
        /// The height.
        /// </value>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        float Height {
            // Read according to HeightType: an absolute size for Fixed, a percentage for
            // Percentage.
            get;
            set;
        }

        /// <summary>
        /// The width value, depending on the width type, this property will have different meaning.
        /// </summary>
        /// <value>
        /// The width.
        /// </value>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        float Width
        {
            get;
            set;
        }

        /// <summary>
        /// The maximum height value, depending on the height type this property will have different meaning.
        /// </summary>
        /// <value>
        /// The maximum height.
        /// </value>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        int MaxHeight {
            // The upper limit, read according to HeightType, for example for RangedPercentage.
            get;
            set;
        }

        /// <summary>
        /// The maximum width value, depending on the width type, this property will have different meaning.
        /// </summary>
        /// <value>
        /// The maximum width.
        /// </value>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        int MaxWidth {
            // The upper limit, read according to WidthType.
            get;
            set;
        }

        /// <summary>
        /// Adds a CSS Rule to the panel definition for the renderer's HTML container <m>(dr)(dc)</m> element.
        /// </summary>
        /// <param name="name">The property name.</param>
        /// <param name="value">The property value.</param>
        /// <param name="filter">An optional css filter matched against the renderer's HTML element.
        /// This allows attaching css to subcomponents, the filter will be put between the parent 
        /// container and the child component class id.
        /// <example>
        /// child.AddCSSProperty('color', 'red', '>.mechButton') 
        /// <#dr#mechButton#dc id='mechButton' dl=''>
        ///   <#dt class='toggle-button' dl=''>
        ///    <#dd_button dl=''/>		
        ///   </#dt>
        /// <#dr#mechButton#dc class id='mechButton' dl=''/>		 
        /// </example>
        /// Called before the panel's HTML has been generated.
        /// </param>
        void AddCSSProperty(String name, String value, String filter = null);

        /// <summary>
        /// Returns the renderer's name as it is defined in the panel's XML.
        /// </summary>
        /// <value>The name.</value>
        String Name
        {
            // Matches the name used in the panel's XML, so IPanel.GetComponent can find the
            // renderer by it.
            get;
        }

        /// <summary>
        /// A renderer's control is always created on a panel when it is defined in the XML.
        /// This allows setting custom properties that can be processed server-side.
        /// <example>
        /// <br/>
        /// (Script)
        /// panel = bottomTabbar.get_Panel()
        /// Console.WriteLine('Panel: ' + panel.get_Layout())
        /// c0 = panel.GetComponent('AskameEvaluator')
        /// c0.set_Property('Command', 'RaiseBridge')
        ///
        /// (XML)
        /// <#p name='AskameEvaluator' p0=''>
        ///   <#pp n='Command' v='Print'/>
        ///  </#p>
        /// </example>
        /// </summary>
        /// <value>The panel.</value>
        IPanel Panel
        {
            // The panel that contains this renderer.
            get;
        }

        /// <summary>
        /// Shows the component if it was hidden via <see cref="Hide"/>.
        /// </summary>
        /// <param name="bubbleCall">if set to <c>true</c> shows all parent recursively until the panel has been compiled.</param>
        void Show(bool bubbleCall = true);

        /// <summary>
        /// Hides this component, the component will not be visible but its display area will be considered taken.
        /// In other words nothing is moved, the space reserved for this component will remain but hidden.
        /// </summary>
        void Hide();

        /// <summary>
        /// Get/Set arbitrary data to the component. Can be used to set an identifier.
        /// </summary>
        /// <value>The tag.</value>
        object Tag
        {
            // Stored for the caller only; the renderer itself never reads it.
            get;
            set;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is visible. A false value might not necessarily mean the component does not take place in the refresh, for that use the HideParentWhenHidden option.
        /// </summary>
        /// <value><c>true</c> if this instance is visible; otherwise, <c>false</c>.</value>
        bool IsVisible {
            // False can still leave the component's area in layout; HideParentWhenHidden controls
            // that.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the hide the parent, when this one is hidden. This is only useful if this component is ranged percentage, percentage or fill type.
        /// </summary>
        /// <value><c>true</c> if [hide parent when hidden]; otherwise, <c>false</c>.</value>
        bool HideParentWhenHidden {
            // Used only with percentage, ranged percentage or fill sizing.
            get;
            // Clears every pending suspension at once, not just the last one.
            set;
        }

        /// <summary>
        /// Call this method to reset the current stack of refresh suspensions.
        /// </summary>
        void AllowRefresh();

        /// <summary>
        /// Call this method to disable refreshing the renderer. When doing so, and for scripting only, call AllowRefresh right after to refresh the current panel. This needs to be called only once per panel.
        /// </summary>
        void SuspendRefresh();
        
    }    
}
