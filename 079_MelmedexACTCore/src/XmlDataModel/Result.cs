using System;
using System.Collections.Generic;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Interfaces.Post;
using Melmedex.ACT.Interfaces.System;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.ACT.Core.XmlDataModel
{
    /// <summary>
    /// Definition of simulation result
    /// </summary>
    [SimEntity("Result", Description = "Simulation Result.", Public = true)]
    [PublishedApplication("Mechanical")]
    public class Result : SimEntity
    {
        #region XML Attributes

        /// <summary>
        /// Indicate the location information of the result.
        /// </summary>
        /// <value>
        /// The location.
        /// </value>
        [XmlAttribute("location", Mandatory = true, AllowedValues = new[] { "node", "element", "elemnode" }, MappedValues = new object[] { ResultLocationEnum.Node, ResultLocationEnum.Element, ResultLocationEnum.ElementNode })]
        public ResultLocationEnum Location { get; set; }

        /// <summary>
        /// Indicate the type of the simulation result
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        [XmlAttribute("type", Mandatory = true, AllowedValues = new[] { "Scalar", "Vector" })]
        public ResultTypeEnum Type { get; set; }

        /// <summary>
        /// Indicate the unit of value.
        /// </summary>
        /// <value>
        /// The unit.
        /// </value>
        [XmlAttribute("unit", DefaultValue="Dimensionless")]
        public string Unit { get; set; }

        /// <summary>
        /// Stores the declared averaging. The getter may report a different value, so read this
        /// field directly only when the raw setting is needed.
        /// </summary>
        private ResultAveragingEnum _averaging;
        /// <summary>
        /// Indicate the averaging method for result.
        /// </summary>
        /// <value>
        /// The averaging.
        /// </value>
        [XmlAttribute("averaging", DefaultValue = ResultAveragingEnum.None)]
        public ResultAveragingEnum Averaging
        {
            // Nodal results with no averaging are reported as ProjectToVertices. Any explicitly
            // chosen method is returned unchanged, and non-nodal locations always return the
            // stored value.
            get
            {
                // Location is read at each access, so changing Location after Averaging has been
                // set changes what this getter returns. With the default None and a nodal
                // location, callers never see None.
                return (this.Location == ResultLocationEnum.Node && _averaging == ResultAveragingEnum.None) ? ResultAveragingEnum.ProjectToVertices : _averaging;
            }
            set
            {
                // The raw value is kept, even None on a nodal result. This lets the substitution
                // follow later changes to Location instead of being fixed when the attribute is
                // set.
                _averaging = value;
            }
        }
        
        /// <summary>
        /// Indicate if the result should have an imaginary part.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the result should has an imaginary part; otherwise, <c>false</c>.
        /// </value>
        [XmlAttribute("hasimaginary", DefaultValue = true)]
        public bool HasImaginary { get; set; }

        /// <summary>
        /// Indicate if the result could be plot over time.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the result could be plot over time; otherwise, <c>false</c>.
        /// </value>
        [XmlAttribute("timehistory", DefaultValue = true)]
        public bool TimeHistory { get; set; }

        /// <summary>
        /// Indicate if the result should return contact result.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the result return contact result; otherwise, <c>false</c>.
        /// </value>
        [XmlAttribute("iscontactresult", DefaultValue = false, Public = false)]
        public bool IsContactResult { get; set; }
        #endregion

        #region Callbacks configuration
        /// <summary>
        /// Gets or sets the callback to obtain result values.
        /// </summary>
        /// <value>
        /// The callback that retrieve data
        /// </value>
        [XmlTagCallback("GetValue", Obsolete = true, CallbackType = typeof(GetValue))]
        public Callback GetValue { get; set; }

        /// <summary>
        /// Gets or sets the callback for initializing the evaluator.
        /// </summary>
        /// <value>
        /// The start evaluation callback
        /// </value>
        [XmlTagCallback("OnStartEval", Obsolete=true, CallbackType=typeof(StartEndEval))]
        public Callback OnStartEval { get; set; }

        /// <summary>
        /// Gets or sets the callback for terminating the evaluator.
        /// </summary>
        /// <value>
        /// The end evaluation callback
        /// </value>
        [XmlTagCallback("OnEndEval", Obsolete=true, CallbackType=typeof(StartEndEval))]
        public Callback OnEndEval { get; set; }

        /// <summary>
        /// Gets or sets the evaluate event handler that actually does the evaluation.
        /// </summary>
        /// <value>
        /// The callback that does the evaluation
        /// </value>
        [XmlTagCallback("Evaluate", CallbackType = typeof(Evaluate))]
        public Callback Evaluate { get; set; }

        /// <summary>
        /// Gets or sets the field count callback  that does the evaluation.
        /// </summary>
        /// <value>
        /// The callback that obtain number of fields 
        /// </value>
        [XmlTagCallback("GetFieldCount", CallbackType = typeof(GetFieldCount))]
        public Callback GetFieldCount { get; set; }


        /// <summary>
        /// Gets or sets the callback for initializing the result.
        /// </summary>
        /// <value>
        /// The start evaluation callback
        /// </value>
        [XmlTagCallback("OnStartPost", Public=false, CallbackType=typeof(ActionCallback<IUserResult>))]
        public Callback OnStartPost { get; set; }

        /// <summary>
        /// Gets or sets the callback for terminating the result.
        /// </summary>
        /// <value>
        /// The end evaluation callback
        /// </value>
        [XmlTagCallback("OnEndPost", Public=false, CallbackType=typeof(ActionCallback<IUserResult>))]
        public Callback OnEndPost { get; set; }

        /// <summary>
        /// Gets or sets the list of actions defined by the result definition.
        /// </summary>
        /// <value>
        /// The Actions.
        /// </value>
        [XmlTagCallback("Action", Public=false, CallbackType=null)]
        public List<Action> Actions { get; set; }
        
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="Result"/> class.
        /// </summary>
        public Result()
        {
        }
    }
}
