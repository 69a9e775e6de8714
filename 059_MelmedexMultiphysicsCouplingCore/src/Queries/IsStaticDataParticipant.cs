using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;

namespace Melmedex.MultiphysicsCoupling.Core.Queries {
[Query(
    "IsStaticDataParticipant",
    Exposure = ExposureLevel.Default,
    Namespace = @"MultiphysicsCoupling"
    )]
[DataEntityMethodForJournaling(@"Melmedex.MultiphysicsCoupling.Core.Addin:Setup", @"SystemCouplingParticipant", @"IsStaticData")]
public class IsStaticDataParticipant : IQuery
{
    #region Contructors
    public IsStaticDataParticipant(
        ) { }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static IsStaticDataParticipant Create()
    {
        return new IsStaticDataParticipant();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static IsStaticDataParticipant Create(
            DataReference Participant
    )
    {
        IsStaticDataParticipant query = new IsStaticDataParticipant();

        query.SetParticipant(Participant);
        Output<bool> output = new Output<bool>();
        query.SetIsStaticData(output);

        return query;
    }
    #endregion

    #region Parameters
    /// <summary>
    /// System coupling participant
    /// </summary>
    [Parameter]
    public DataReference Participant;

    /// <summary>
    /// A Boolean value suggesting if the participant is a static data participant or not.
    /// True if the participant is a Static Data Participant
    /// </summary>
    [Parameter(IsReturnValue = true)]
    public Output<bool> IsStaticData;
    #endregion

    #region API methods
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<bool> InvokeAsync(IQueryContext context, DataReference Participant)
    {
        IsStaticDataParticipant query = new IsStaticDataParticipant();
        query.SetParticipant(Participant);
        Output<bool> output = new Output<bool>();
        query.SetIsStaticData(output);

        context.InvokeAsync(query);
        return output;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static bool InvokeAndWait(IQueryContext context, DataReference Participant)
    {
        IsStaticDataParticipant query = new IsStaticDataParticipant();
        query.SetParticipant(Participant);
        Output<bool> output = new Output<bool>();
        query.SetIsStaticData(output);

        InvokeConfiguration configuration = new InvokeConfiguration();
        configuration.WillBeWaitedFor = true;
        context.InvokeAsync(configuration, query).Wait();
        return output.Get();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<bool> InvokeAsync(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference Participant)
    {
        IsStaticDataParticipant query = new IsStaticDataParticipant();
        query.SetParticipant(Participant);
        Output<bool> output = new Output<bool>();
        query.SetIsStaticData(output);

        context.InvokeAsync(progressMonitor, query);
        return output;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static bool InvokeAndWait(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference Participant)
    {
        IsStaticDataParticipant query = new IsStaticDataParticipant();
        query.SetParticipant(Participant);
        Output<bool> output = new Output<bool>();
        query.SetIsStaticData(output);

        InvokeConfiguration configuration = new InvokeConfiguration();
        configuration.WillBeWaitedFor = true;
        configuration.ProgressMonitor = progressMonitor;
        context.InvokeAsync(configuration, query).Wait();
        return output.Get();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<bool> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference Participant)
    {
        IsStaticDataParticipant query = new IsStaticDataParticipant();
        query.SetParticipant(Participant);
        Output<bool> output = new Output<bool>();
        query.SetIsStaticData(output);

        context.InvokeAsync(invokeConfiguration, query);
        return output;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static bool InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference Participant)
    {
        IsStaticDataParticipant query = new IsStaticDataParticipant();
        query.SetParticipant(Participant);
        Output<bool> output = new Output<bool>();
        query.SetIsStaticData(output);

        invokeConfiguration = invokeConfiguration.Clone();
        invokeConfiguration.WillBeWaitedFor = true;
        context.InvokeAsync(invokeConfiguration, query).Wait();
        return output.Get();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<bool> InvokeAsync(DataReference Participant)
    {
        IsStaticDataParticipant query = new IsStaticDataParticipant();
        query.SetParticipant(Participant);
        Output<bool> output = new Output<bool>();
        query.SetIsStaticData(output);

        CurrentContext.AsQueryContext.InvokeAsync(query);
        return output;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static bool InvokeAndWait(DataReference Participant)
    {
        IsStaticDataParticipant query = new IsStaticDataParticipant();
        query.SetParticipant(Participant);
        Output<bool> output = new Output<bool>();
        query.SetIsStaticData(output);

        InvokeConfiguration configuration = new InvokeConfiguration();
        configuration.WillBeWaitedFor = true;
        CurrentContext.AsQueryContext.InvokeAsync(configuration, query).Wait();
        return output.Get();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<bool> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Participant)
    {
        IsStaticDataParticipant query = new IsStaticDataParticipant();
        query.SetParticipant(Participant);
        Output<bool> output = new Output<bool>();
        query.SetIsStaticData(output);

        CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
        return output;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static bool InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Participant)
    {
        IsStaticDataParticipant query = new IsStaticDataParticipant();
        query.SetParticipant(Participant);
        Output<bool> output = new Output<bool>();
        query.SetIsStaticData(output);

        invokeConfiguration = invokeConfiguration.Clone();
        invokeConfiguration.WillBeWaitedFor = true;
        CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
        return output.Get();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public IsStaticDataParticipant SetParticipant(
            DataReference new_Participant
    )
    {
        Participant = new_Participant;
        _arguments_.Add("Participant");
        return this;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public IsStaticDataParticipant SetIsStaticData(
            Output<bool> new_IsStaticData
    )
    {
        IsStaticData = new_IsStaticData;
        _arguments_.Add("IsStaticData");
        return this;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public bool InvokeAndWait(IQueryContext context)
    {
        if (IsStaticData == null)
        {
            SetIsStaticData(new Output<bool>());
        }

        context.InvokeAsync(this).Wait();
        return IsStaticData.Get();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public Output<bool> InvokeAsync(IQueryContext context)
    {
        if (IsStaticData == null)
        {
            SetIsStaticData(new Output<bool>());
        }

        context.InvokeAsync(this);
        return IsStaticData;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public bool InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
    {
        if (IsStaticData == null)
        {
            SetIsStaticData(new Output<bool>());
        }

        context.InvokeAsync(progressMonitor, this).Wait();
        return IsStaticData.Get();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public Output<bool> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
    {
        if (IsStaticData == null)
        {
            SetIsStaticData(new Output<bool>());
        }

        context.InvokeAsync(progressMonitor, this);
        return IsStaticData;
    }
    #endregion

    #region Destructors
    #endregion

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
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

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static string _GetDocumentation_(string paramName)
    {
        if (paramName.Length == 0)
        {
            return "<summary>\r\n" + " Returns true if the participant is a static data participant.\r\n" + " </summary>";
        }
        else if (paramName == "Participant")
        {
            return "System coupling participant";
        }
        else if (paramName == "IsStaticData")
        {
            return "A Boolean value suggesting if the participant is a static data participant or not. " + "True if the participant is a Static Data Participant";
        }

        return null;
    }

    #region Private members
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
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

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public bool _IsArgListProcessed_;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    private List<string> _argumentsList_;
    #endregion
    public void Execute(IQueryContext context)
    {
        Output.SetIfNotNull(IsStaticData, context.Project.TryBind<SystemCouplingStaticDataParticipant>(Participant) != null);
    }
}}
