namespace Melmedex.CFX.CFXCore.Commands
{
    using Melmedex.Core;
    using Melmedex.Core.Commands;
    using Melmedex.CFX.CFXCore;
    using Melmedex.Core.CodeGeneration;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    
    
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class BuildSystemCouplingParticipantInvoker
    {
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Xml)
        {
            BuildSystemCouplingParticipantInvoker invokerInstance = new BuildSystemCouplingParticipantInvoker();
            invokerInstance.SetContainer(Container);
            invokerInstance.SetXml(Xml);
            Output<DataReference> SystemCouplingParticipant = new Output<Melmedex.Core.DataModel.DataReference>();
            invokerInstance.SetSystemCouplingParticipant(SystemCouplingParticipant);
            context.InvokeAsync(Name, invokerInstance._args);
            return SystemCouplingParticipant;
        }
        
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Xml)
        {
            BuildSystemCouplingParticipantInvoker invokerInstance = new BuildSystemCouplingParticipantInvoker();
            invokerInstance.SetContainer(Container);
            invokerInstance.SetXml(Xml);
            Output<DataReference> SystemCouplingParticipant = new Output<Melmedex.Core.DataModel.DataReference>();
            invokerInstance.SetSystemCouplingParticipant(SystemCouplingParticipant);
            context.InvokeAsync(Name, invokerInstance._args).Wait();
            return SystemCouplingParticipant.Get();
        }
        
        public static BuildSystemCouplingParticipantInvoker Create()
        {
            return new BuildSystemCouplingParticipantInvoker();
        }
        
        public BuildSystemCouplingParticipantInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        
        public BuildSystemCouplingParticipantInvoker SetXml(string Xml)
        {
            _args["Xml"] = Xml;
            return this;
        }
        
        public BuildSystemCouplingParticipantInvoker SetSystemCouplingParticipant(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> SystemCouplingParticipant)
        {
            _args["SystemCouplingParticipant"] = SystemCouplingParticipant;
            return this;
        }
        #region non-static methods
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
        #endregion
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        
        /// <summary>
        /// Instantiate an BuildSystemCouplingParticipantInvoker for the command named BuildSystemCouplingParticipant.
        /// </summary>
        public BuildSystemCouplingParticipantInvoker()
        {
        }
        
        /// <summary>
        /// A string constant for the command named BuildSystemCouplingParticipant.
        /// </summary>
        public static string Name = "BuildSystemCouplingParticipant";
    }
}
