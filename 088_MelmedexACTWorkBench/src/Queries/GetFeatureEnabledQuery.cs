// DO NOT CHANGE CODE IN THIS FILE. ANY CHANGE WOULD BE OVERWRITTEN WHEN THIS CODE IS REGENERATED.

using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core;

namespace Melmedex.ACT.WorkBench.Queries
{
	[Query("GetFeatureEnabled", Namespace="Extensions", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Public)]
    public class GetFeatureEnabledQuery
: IQuery
{
    [Parameter]
    public string FeatureName;

    [Parameter(IsReturnValue=true)]
    public Output<bool> Enabled;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public bool _IsArgListProcessed_;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    private List<string> _argumentsList_;

    public void Execute(Melmedex.Core.Commands.IQueryContext context)
    {
        lock (Melmedex.ACT.WorkBench.Addin.MagicKey)
        {
            bool enabled;
            enabled = Melmedex.Utilities.Features.Current.GetFeatureState(FeatureName).IsEnabled;
            Enabled.Set(enabled);
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<bool> InvokeAsync(IQueryContext context, string FeatureName)
    {
        var query = new GetFeatureEnabledQuery();
        query.SetFeatureName(FeatureName);
        var Enabled = new Output<bool>();
        query.SetEnabled(Enabled);
        context.InvokeAsync(query);
        return Enabled;
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static bool InvokeAndWait(IQueryContext context, string FeatureName)
    {
        var query = new GetFeatureEnabledQuery();
        query.SetFeatureName(FeatureName);
        var Enabled = new Output<bool>();
        query.SetEnabled(Enabled);
        var invokeConfiguration = new InvokeConfiguration();
        invokeConfiguration.WillBeWaitedFor = true;
        context.InvokeAsync(invokeConfiguration, query).Wait();
        return Enabled.Get();
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<bool> InvokeAsync(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, string FeatureName)
    {
        var query = new GetFeatureEnabledQuery();
        query.SetFeatureName(FeatureName);
        var Enabled = new Output<bool>();
        query.SetEnabled(Enabled);
        context.InvokeAsync(progressMonitor, query);
        return Enabled;
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static bool InvokeAndWait(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, string FeatureName)
    {
        var query = new GetFeatureEnabledQuery();
        query.SetFeatureName(FeatureName);
        var Enabled = new Output<bool>();
        query.SetEnabled(Enabled);
        var invokeConfiguration = new InvokeConfiguration();
        invokeConfiguration.WillBeWaitedFor = true;
        invokeConfiguration.ProgressMonitor = progressMonitor;
        context.InvokeAsync(invokeConfiguration, query).Wait();
        return Enabled.Get();
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<bool> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, string FeatureName)
    {
        var query = new GetFeatureEnabledQuery();
        query.SetFeatureName(FeatureName);
        var Enabled = new Output<bool>();
        query.SetEnabled(Enabled);
        context.InvokeAsync(invokeConfiguration, query);
        return Enabled;
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static bool InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, string FeatureName)
    {
        var query = new GetFeatureEnabledQuery();
        query.SetFeatureName(FeatureName);
        var Enabled = new Output<bool>();
        query.SetEnabled(Enabled);
        invokeConfiguration = invokeConfiguration.Clone();
        invokeConfiguration.WillBeWaitedFor = true;
        context.InvokeAsync(invokeConfiguration, query).Wait();
        return Enabled.Get();
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<bool> InvokeAsync(string FeatureName)
    {
        var query = new GetFeatureEnabledQuery();
        query.SetFeatureName(FeatureName);
        var Enabled = new Output<bool>();
        query.SetEnabled(Enabled);
        CurrentContext.AsQueryContext.InvokeAsync(query);
        return Enabled;
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static bool InvokeAndWait(string FeatureName)
    {
        var query = new GetFeatureEnabledQuery();
        query.SetFeatureName(FeatureName);
        var Enabled = new Output<bool>();
        query.SetEnabled(Enabled);
        var invokeConfiguration = new InvokeConfiguration();
        invokeConfiguration.WillBeWaitedFor = true;
        CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
        return Enabled.Get();
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<bool> InvokeAsync(InvokeConfiguration invokeConfiguration, string FeatureName)
    {
        var query = new GetFeatureEnabledQuery();
        query.SetFeatureName(FeatureName);
        var Enabled = new Output<bool>();
        query.SetEnabled(Enabled);
        CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
        return Enabled;
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static bool InvokeAndWait(InvokeConfiguration invokeConfiguration, string FeatureName)
    {
        var query = new GetFeatureEnabledQuery();
        query.SetFeatureName(FeatureName);
        var Enabled = new Output<bool>();
        query.SetEnabled(Enabled);
        invokeConfiguration = invokeConfiguration.Clone();
        invokeConfiguration.WillBeWaitedFor = true;
        CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
        return Enabled.Get();
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static GetFeatureEnabledQuery Create()
    {
        return new GetFeatureEnabledQuery();
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static GetFeatureEnabledQuery Create(string FeatureName)
    {
        var query = new GetFeatureEnabledQuery();
        query.SetFeatureName(FeatureName);
        var Enabled = new Output<bool>();
        query.SetEnabled(Enabled);
        return query;
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public GetFeatureEnabledQuery SetFeatureName(string new_FeatureName)
    {
        FeatureName = new_FeatureName;
        _arguments_.Add("FeatureName");
        return this;
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public GetFeatureEnabledQuery SetEnabled(Output<bool> new_Enabled)
    {
        Enabled = new_Enabled;
        _arguments_.Add("Enabled");
        return this;
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public bool InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
    {
        if (Enabled == null)
        {
            SetEnabled(new Melmedex.Core.Commands.Output<bool>());
        }
    
        context.InvokeAsync(this).Wait();
        return Enabled.Get();
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public Melmedex.Core.Commands.Output<bool> InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
    {
        if (Enabled == null)
        {
            SetEnabled(new Melmedex.Core.Commands.Output<bool>());
        }
    
        context.InvokeAsync(this);
        return Enabled;
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public bool InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
    {
        if (Enabled == null)
        {
            SetEnabled(new Melmedex.Core.Commands.Output<bool>());
        }
    
        context.InvokeAsync(progressMonitor, this).Wait();
        return Enabled.Get();
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public Melmedex.Core.Commands.Output<bool> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
    {
        if (Enabled == null)
        {
            SetEnabled(new Melmedex.Core.Commands.Output<bool>());
        }
    
        context.InvokeAsync(progressMonitor, this);
        return Enabled;
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public IEnumerable<string> _SpecifiedArguments_
    {
        get
        {
            return _argumentsList_;
        }
        set
        {
            _argumentsList_ = new List<string>(value);
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static string _GetDocumentation_(string paramName)
    {

        if (paramName == "FeatureName")
        {
            return "Name of the feature.";
        }

        if (paramName == "Enabled")
        {
            return "";
        }

        return null;
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    private List<string> _arguments_
    {
        get
        {
            if (_argumentsList_ == null)
            {
                _argumentsList_ = new List<string>();
            }
    
            return _argumentsList_;
        }
    }
}
}
