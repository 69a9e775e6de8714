using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Resources;
using System.ComponentModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel;
using Melmedex.CFX.Foundation.Data;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.CFX.Foundation.Commands
{
    [Command(Exposure=ExposureLevel.Developer,Namespace="CFX")]
    public class DeleteParameterCommand:ICommand
    {
        [Parameter]
        public object _Loc;
        
        [Parameter]
        public string Name;
        
        #region ICommand Members
        public void Execute(IFullContext context)
        {
            DataObject _DataObject = null;
            DataObjectContainer container = _Loc as DataObjectContainer;
            using (context.ContainerReadLock(container.ContainerReference))
            {
                foreach(DataObject o in container.GetDataObjectsByType("ParameterAdapter"))
                    if (o.Name==this.Name) { _DataObject = o; break; }
                if (_DataObject==null) return;
            }

            var parameters= Melmedex.ParameterManager.Queries.GetParametersForEntityPropertyQuery.InvokeAndWait(context, _DataObject.GetDataReference(), "Value");
            foreach(var p in parameters)
            {
                Melmedex.ParameterManager.Commands.DisassociateParameterCommand.InvokeAndWait(context, p, _DataObject.GetDataReference(), "Value");
                try
                {
                    Melmedex.ParameterManager.Commands.DeleteParameterCommand.InvokeAndWait(context, p);
                }
                catch
                {                    
                }
            }

            using (context.ContainerWriteLock(container.ContainerReference))
                container.DeleteDataObject(_DataObject);
        }
        #endregion

        #region Automatically generated helper functions
        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public static CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context, Object _Loc, String Name)
        {
            DeleteParameterCommand command = new DeleteParameterCommand();
            command.Set_Loc(_Loc);
            command.SetName(Name);
            return context.InvokeAsync(command);
        }
      
        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context, Object _Loc, String Name)
        {
            DeleteParameterCommand command = new DeleteParameterCommand();
            command.Set_Loc(_Loc);
            command.SetName(Name);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true; 
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
      
        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public static CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context,  global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Object _Loc, String Name)
        {
            DeleteParameterCommand command = new DeleteParameterCommand();
            command.Set_Loc(_Loc);
            command.SetName(Name);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context,  global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Object _Loc, String Name)
        {
            DeleteParameterCommand command = new DeleteParameterCommand();
            command.Set_Loc(_Loc);
            command.SetName(Name);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true; 
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public static CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context,  InvokeConfiguration invokeConfiguration, Object _Loc, String Name)
        {
            DeleteParameterCommand command = new DeleteParameterCommand();
            command.Set_Loc(_Loc);
            command.SetName(Name);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context,  InvokeConfiguration invokeConfiguration, Object _Loc, String Name)
        {
            DeleteParameterCommand command = new DeleteParameterCommand();
            command.Set_Loc(_Loc);
            command.SetName(Name);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true; 
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
      
        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public static CommandAsyncResult InvokeAsync(Object _Loc, String Name)
        {
            DeleteParameterCommand command = new DeleteParameterCommand();
            command.Set_Loc(_Loc);
            command.SetName(Name);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }
      
        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public static void InvokeAndWait(Object _Loc, String Name)
        {
            DeleteParameterCommand command = new DeleteParameterCommand();
            command.Set_Loc(_Loc);
            command.SetName(Name);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true; 
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, Object _Loc, String Name)
        {
            DeleteParameterCommand command = new DeleteParameterCommand();
            command.Set_Loc(_Loc);
            command.SetName(Name);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, Object _Loc, String Name)
        {
            DeleteParameterCommand command = new DeleteParameterCommand();
            command.Set_Loc(_Loc);
            command.SetName(Name);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true; 
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }
      
        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public static DeleteParameterCommand Create()
        {
            return new DeleteParameterCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public static DeleteParameterCommand Create(Object _Loc, String Name)
        {
            DeleteParameterCommand command = new DeleteParameterCommand();
            command.Set_Loc(_Loc);
            command.SetName(Name);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public DeleteParameterCommand Set_Loc(Object new__Loc)
        {
            _Loc=new__Loc;
            this._arguments_.Add("_Loc");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public DeleteParameterCommand SetName(String new_Name)
        {
            Name=new_Name;
            this._arguments_.Add("Name");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public void InvokeAndWait(global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public CommandAsyncResult InvokeAsync(global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }
      
        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public bool _IsArgListProcessed_;
      
        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        private List<string> _argumentsList_=null;
      
        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return this._argumentsList_; }
            set { this._argumentsList_ = new List<string>(value); }
        }
      
        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (this._argumentsList_==null)
                {
                    this._argumentsList_ = new List<string>();
                }
                return this._argumentsList_;
            }
        }
        #endregion
      
        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length==0)
                return "<summary>\r\n Delete one CFX input parameter from the given Container.\r\n </summary>";
            if (paramName=="_Loc")
                return @"Container of parameters";
            if (paramName=="Name")
                return @"Name of the parameter to be delected";
            return null;
        }
    }
}
