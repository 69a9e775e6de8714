using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System;
using System.Collections.Generic;

namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class CanDuplicateSetupInvoker 
    {
        private readonly ArgumentDictionary _args = new ArgumentDictionary();
        public static String Name = "CanDuplicateSetup";
    	
        public static Output<bool> InvokeAsync(IQueryContext context, 
            Dictionary<String, List<String>> DuplicatingSystemProperties, 
            Dictionary<String, List<String>> NewSystemProperties)
        {
            var builder = new CanDuplicateSetupInvoker();
            builder.SetDuplicatingSystemProperties(DuplicatingSystemProperties);
            builder.SetNewSystemProperties(NewSystemProperties);
            var output = new Output<bool>();
            builder.SetCanDuplicate(output);
            context.InvokeAsync(CanDuplicateSetupInvoker.Name, builder._args);
            return output;
        }
    	
        public static bool InvokeAndWait(IQueryContext context, 
            Dictionary<String, List<String>> DuplicatingSystemProperties, 
            Dictionary<String, List<String>> NewSystemProperties)
        {
            var builder = new CanDuplicateSetupInvoker();
            builder.SetDuplicatingSystemProperties(DuplicatingSystemProperties);
            builder.SetNewSystemProperties(NewSystemProperties);
            var output = new Output<bool>();
            builder.SetCanDuplicate(output);
            context.InvokeAsync(CanDuplicateSetupInvoker.Name, builder._args).Wait();
            return output.Get();
        }
    	
        public static CanDuplicateSetupInvoker Create()
        {
            return new CanDuplicateSetupInvoker();
        }
        public CanDuplicateSetupInvoker SetDuplicatingSystemProperties(Dictionary<String, List<String>> DuplicatingSystemProperties)
        {
            _args["DuplicatingSystemProperties"] = DuplicatingSystemProperties;
            return this;
        }
        public CanDuplicateSetupInvoker SetNewSystemProperties(Dictionary<String, List<String>> NewSystemProperties)
        {
            _args["NewSystemProperties"] = NewSystemProperties;
            return this;
        }
        public CanDuplicateSetupInvoker SetCanDuplicate(Output<bool> CanDuplicate)
        {
            _args["CanDuplicate"] = CanDuplicate;
            return this;
        }
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
