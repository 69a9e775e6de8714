using System;

using Melmedex.Core.Commands;
using Melmedex.MELMEDEX.DataModel;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.MELMEDEX.Core;
using Melmedex.Core.Locale;
using Melmedex.Core.DataModel;
using Melmedex.MELMEDEX;
using Melmedex.ParameterManager.Commands;

namespace Melmedex.MELMEDEX.Commands
{
    /// <summary>
    /// Publishes a MAPDL variable located in an input file as a parameter.
    /// </summary>
    [DataEntityMethodForJournaling(
        "Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup",
        "MapdlInputFile",
        "PublishMapdlParameter")]
    [DocumentCommand(Namespace = "MAPDL")]
    public class PublishMapdlParameterCommand : ICommand
    {
        private DataReference entity;
        private string name;
        private bool isDirectOutput;

        /// <summary>
        /// Reference to the input file.
        /// </summary>
        [Parameter]
        public DataReference Entity
        {
            get { return entity; }
            set { entity = value; }
        }

        /// <summary>
        /// Specifies name of the MAPDL parameter.
        /// </summary>
        [Parameter]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Specifies whether the parameter is an output.
        /// </summary>
        [Parameter(IsOptional = true)]
        public bool IsDirectOutput
        {
            get { return isDirectOutput; }
            set { isDirectOutput = value; }
        }

        /// <summary>
        /// Executes the command
        /// </summary>
        /// <param name="context"></param>
        public void Execute(IFullContext context)
        {
            // TryBind yields null when the reference does not resolve to an input file; the
            // command then stops before touching any parameter.
            var entity = context.TryBind<InputFileDataObject>(this.Entity);
            if (entity == null)
            {
                throw new InvalidOperationException();
            }

            // Find returns null when no parameter has this base name, and the command then
            // stops, so Name must match an existing BaseName exactly, including case.
            var param = entity.Parameters.Find(dr => dr.BaseName == this.Name);
            if (param == null)
            {
                throw new InvalidOperationException("No parameter named '" + this.Name + "' exists in the input file.");
            }
            // The parameter's own BaseName is passed as the display name, so the published
            // parameter keeps the variable's name from the input file.
            CreateParameterCommand.InvokeAndWait((IProtectedContext)context, param, "Value", null, this.IsDirectOutput, null, param.BaseName);
        }
    }
}
