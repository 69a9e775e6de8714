#pragma warning disable 1591

namespace Melmedex.ExternalModel.Core.Commands
{
    using System;
    using System.Collections.Generic;
    using Melmedex.Core.Commands;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CanDuplicateSetupInvoker
    {
        public static string Name = "CanDuplicateSetup";

        public static Output<System.Boolean> InvokeAsync(IQueryContext context, Dictionary<System.String, List<System.String>> DuplicatingSystemProperties, Dictionary<System.String, List<System.String>> NewSystemProperties)
        {
            CanDuplicateSetupInvoker obj = new CanDuplicateSetupInvoker();
            obj.SetDuplicatingSystemProperties(DuplicatingSystemProperties);
            obj.SetNewSystemProperties(NewSystemProperties);
            Output<System.Boolean> CanDuplicate_ = new Output<System.Boolean>();
            obj.SetCanDuplicate(CanDuplicate_);
            
            context.InvokeAsync(CanDuplicateSetupInvoker.Name, obj._args);
            return CanDuplicate_;
        }
        
        public static System.Boolean InvokeAndWait(IQueryContext context, Dictionary<System.String, List<System.String>> DuplicatingSystemProperties, Dictionary<System.String, List<System.String>> NewSystemProperties)
        {
            CanDuplicateSetupInvoker obj = new CanDuplicateSetupInvoker();
            obj.SetDuplicatingSystemProperties(DuplicatingSystemProperties);
            obj.SetNewSystemProperties(NewSystemProperties);
            Output<System.Boolean> CanDuplicate_ = new Output<System.Boolean>();
            obj.SetCanDuplicate(CanDuplicate_);
            
            context.InvokeAsync(CanDuplicateSetupInvoker.Name, obj._args).Wait();
            return CanDuplicate_.Get();
        }
        
        public static CanDuplicateSetupInvoker Create()
        {
            return new CanDuplicateSetupInvoker();
        }
        
        public CanDuplicateSetupInvoker SetDuplicatingSystemProperties(Dictionary<System.String, List<System.String>> DuplicatingSystemProperties)
        {
            _args[nameof(DuplicatingSystemProperties)] = DuplicatingSystemProperties;
            return this;
        }
        
        public CanDuplicateSetupInvoker SetNewSystemProperties(Dictionary<System.String, List<System.String>> NewSystemProperties)
        {
            _args[nameof(NewSystemProperties)] = NewSystemProperties;
            return this;
        }
        
        public CanDuplicateSetupInvoker SetCanDuplicate(Output<System.Boolean> CanDuplicate)
        {
            _args[nameof(CanDuplicate)] = CanDuplicate;
            return this;
        }
        
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(CanDuplicateSetupInvoker.Name, _args).Wait();
        }
        
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(CanDuplicateSetupInvoker.Name, _args);
        }

        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}

#pragma warning restore 1591
