using System;
using System.Collections;
using System.Collections.Generic;
using Melmedex.ICEngine.Data;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic.Commands;

namespace Melmedex.ICEngine.Commands
{
    [Command("ActivateICESolverCommand")]
    public class ActivateICESolverCommand : ICommand, ICommandBase
    {
        [Parameter]
        public DataContainerReference Container;
        [Parameter]
        public ICESolverType Solver;
        [Parameter]
        public enumICForteSimulationType ForteSim;

        public void Execute(IFullContext context)
        {
            DataReference dr = null;
            using (context.ContainerReadLock(Container))
            {
                dr = context.Project.GetDataReferencesByType(Container, "ICEData")[0];
            }

            if (dr != null)
            {
                using (context.ContainerWriteLock(Container))
                {
                    context.Project.SetProperty(dr, "ICSolver", Solver);
                }
            }

            if (Solver == ICESolverType.eNone)
            {
                return;
            }

            DataReference masterComp = GetMasterComponentForContainerQuery.InvokeAndWait(Container);
            DataReference system = GetSystemForComponentQuery.InvokeAndWait(masterComp);
            DataReference procmesh = GetComponentQuery.InvokeAndWait(system, "Mesh");

            RemoveComponentAndBelowFromSystemCommand.InvokeAndWait(procmesh, system);

            DataReference geom = GetComponentQuery.InvokeAndWait(system, "Geometry");

            DataReference procmesh1;
            string strMesh = "SimulationMeshingModelCellTemplate";
            
            if (Solver == ICESolverType.eForte && ForteSim == enumICForteSimulationType.eICSMG)
            {
                strMesh = "ForteSMGTemplate";
            }
            else
            {
                strMesh = "SimulationMeshingModelCellTemplate";
            }

            AddNewComponent(context, strMesh, "Mesh", system, geom, out procmesh1);


            DataReference setup;
            string strSetupDis = "ICESetupComponentTemplate";
            
            AddNewComponent(context, strSetupDis, "ICE Solver Setup", system, procmesh1, out setup);


            DataReference solution;
            string strSetup = "";
            string strSetupName = "";
            if (Solver == ICESolverType.eFluent)
            {
                strSetup = "FluentSetupCellTemplate";
                strSetupName = "Setup";
            }
            else
            {
                strSetup = "ForteSetupTemplate";
                strSetupName = "Forte";
            }

            AddNewComponent(context, strSetup, strSetupName, system, setup, out solution);

            DataReference results1 = null;
            string strsolution = "";
            if (Solver == ICESolverType.eFluent)
                strsolution = "FluentResultsCellTemplate";
            else
                strsolution = "ForteSolutionTemplate";
            if (Solver == ICESolverType.eFluent)
                AddNewComponent(context, strsolution, "Solution", system, solution, out results1);


            DataReference results;
            string strresults = "CFDPostTemplate";
            
            if (Solver == ICESolverType.eFluent)
                AddNewComponent(context, strresults, "Results", system, results1, out results);
            else
                AddNewComponent(context, strresults, "Results", system, solution, out results);

            List<DataReference> componentList;
            using (context.ContainerReadLock(system.Container))
            {
                componentList = (List<DataReference>)context.Project.GetProperty(system, "Components");
            }
            
            string[] knownDataIceGenerated = {"ICEData", "ICESetupData", "SimulationGeneratedMesh"};

            DataReference res = null;
            DataContainerReference resl = null;
            foreach (DataReference cr in componentList)
            {
                if (cr.Name.Contains("Results")) 
                {
                    res = cr;
                    resl = GetContainerForComponentQuery.InvokeAndWait(context, cr);
                    using (context.ContainerReadLock(resl))
                    {
                        DataReference cd = context.Project.GetDataReferencesByType(resl, "CFDResults")[0];
                    }
                    resl.EntitiesCreated += new EventHandler<EntitiesCreatedEventArgs>(resultcont_EntityCreated);
                    break;
                }

            }
                
            foreach (DataReference cr in componentList)
            {
                if (cr.Name.Equals("ICE"))
                {
                    AddSourceToComponentCommand.InvokeAndWait(cr, res);
                }

            }

            SetInternallyProvidedDataCommand.InvokeAndWait(context, solution.Container, new List<string>(knownDataIceGenerated), false);
            DataReference mesh = GetComponentQuery.InvokeAndWait(system, "Mesh");
            try
            {
                AddSourceToComponentCommand.InvokeAndWait(mesh, solution);
            }
            catch
            {
            }
            
            if (Solver == ICESolverType.eFluent)
            {
                DataReference geometry = GetComponentQuery.InvokeAndWait(system, "ICE");
                try
                {
                    AddSourceToComponentCommand.InvokeAndWait(geometry, solution);
                }
                catch
                {
                }

                try
                {
                    AddSourceToComponentCommand.InvokeAndWait(procmesh1, solution);
                }
                catch
                {
                }

                try
                {
                    AddSourceToComponentCommand.InvokeAndWait(setup, solution);
                }
                catch
                {
                }
            }

            using (context.ContainerReadLock(system.Container))
            {
                componentList = (List<DataReference>)context.Project.GetProperty(system, "Components");
            }
        }

        void AddNewComponent(IFullContext context, string lTemplateName, string lComponentName, DataReference system, DataReference componentToFollow, out DataReference newComponent)
        {
            DataReference template = GetComponentTemplateByNameQuery.InvokeAndWait(lTemplateName);
            DataContainerReference container = GetContainerForComponentQuery.InvokeAndWait(componentToFollow);
            SystemPropertyDictionary properties = GetSystemPropertiesForContainerQuery.InvokeAndWait(container);

            Output<DataReference> outputComponent = new Output<DataReference>();
            CreateComponentFromTemplateCommand.InvokeAndWait(template, lComponentName, system, new DataReference[] { componentToFollow }, properties, outputComponent);

            newComponent = outputComponent.Get();

            DataReference componentToPlaceItAfter = null;
            AddComponentToSystemCommand.InvokeAndWait(newComponent, system, componentToPlaceItAfter);
            try
            {
                AddSourceToComponentCommand.InvokeAndWait(componentToFollow, newComponent);
            }
            catch { }
            DataContainerReference containerprocmesh = GetContainerForComponentQuery.InvokeAndWait(context, newComponent);
            using (context.ContainerWriteLock(containerprocmesh))
            {
                context.Project.SignalOutputsReset(containerprocmesh);   
            }
        }

        public void resultcont_EntityCreated(object sender, EntitiesCreatedEventArgs e)
        {
            IFullContext ctx = e.Context;
            DataContainerReference resCont = (DataContainerReference) sender;
            IEnumerable<Entity> entities = e.Entities;
            DataReference q1 = null;
            using (ctx.ContainerReadLock(resCont))
            {
                q1 = ctx.Project.GetDataReferencesByType(resCont, "CFDResults")[0];
            }
            Addin.resetCFDPostCell(ctx,q1, resCont);
        }
    
        #region Class code

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ICEngine.Data.ICESolverType Solver, Melmedex.ICEngine.Data.enumICForteSimulationType ForteSim)
        {
            ActivateICESolverCommand command = new ActivateICESolverCommand();
            command.SetContainer(Container);
            command.SetSolver(Solver);
            command.SetForteSim(ForteSim);
            return context.InvokeAsync(command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ICEngine.Data.ICESolverType Solver, Melmedex.ICEngine.Data.enumICForteSimulationType ForteSim)
        {
            ActivateICESolverCommand command = new ActivateICESolverCommand();
            command.SetContainer(Container);
            command.SetSolver(Solver);
            command.SetForteSim(ForteSim);
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ICEngine.Data.ICESolverType Solver, Melmedex.ICEngine.Data.enumICForteSimulationType ForteSim)
        {
            ActivateICESolverCommand command = new ActivateICESolverCommand();
            command.SetContainer(Container);
            command.SetSolver(Solver);
            command.SetForteSim(ForteSim);
            return context.InvokeAsync(progressMonitor, command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ICEngine.Data.ICESolverType Solver, Melmedex.ICEngine.Data.enumICForteSimulationType ForteSim)
        {
            ActivateICESolverCommand command = new ActivateICESolverCommand();
            command.SetContainer(Container);
            command.SetSolver(Solver);
            command.SetForteSim(ForteSim);
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ICEngine.Data.ICESolverType Solver, Melmedex.ICEngine.Data.enumICForteSimulationType ForteSim)
        {
            ActivateICESolverCommand command = new ActivateICESolverCommand();
            command.SetContainer(Container);
            command.SetSolver(Solver);
            command.SetForteSim(ForteSim);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ICEngine.Data.ICESolverType Solver, Melmedex.ICEngine.Data.enumICForteSimulationType ForteSim)
        {
            ActivateICESolverCommand command = new ActivateICESolverCommand();
            command.SetContainer(Container);
            command.SetSolver(Solver);
            command.SetForteSim(ForteSim);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ICEngine.Data.ICESolverType Solver, Melmedex.ICEngine.Data.enumICForteSimulationType ForteSim)
        {
            ActivateICESolverCommand command = new ActivateICESolverCommand();
            command.SetContainer(Container);
            command.SetSolver(Solver);
            command.SetForteSim(ForteSim);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ICEngine.Data.ICESolverType Solver, Melmedex.ICEngine.Data.enumICForteSimulationType ForteSim)
        {
            ActivateICESolverCommand command = new ActivateICESolverCommand();
            command.SetContainer(Container);
            command.SetSolver(Solver);
            command.SetForteSim(ForteSim);
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ICEngine.Data.ICESolverType Solver, Melmedex.ICEngine.Data.enumICForteSimulationType ForteSim)
        {
            ActivateICESolverCommand command = new ActivateICESolverCommand();
            command.SetContainer(Container);
            command.SetSolver(Solver);
            command.SetForteSim(ForteSim);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ICEngine.Data.ICESolverType Solver, Melmedex.ICEngine.Data.enumICForteSimulationType ForteSim)
        {
            ActivateICESolverCommand command = new ActivateICESolverCommand();
            command.SetContainer(Container);
            command.SetSolver(Solver);
            command.SetForteSim(ForteSim);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ActivateICESolverCommand Create()
        {
            return new ActivateICESolverCommand();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ActivateICESolverCommand Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ICEngine.Data.ICESolverType Solver, Melmedex.ICEngine.Data.enumICForteSimulationType ForteSim)
        {
            ActivateICESolverCommand command = new ActivateICESolverCommand();
            command.SetContainer(Container);
            command.SetSolver(Solver);
            command.SetForteSim(ForteSim);
            return command;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ActivateICESolverCommand SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ActivateICESolverCommand SetSolver(Melmedex.ICEngine.Data.ICESolverType new_Solver)
        {
            Solver = new_Solver;
            _arguments_.Add("Solver");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ActivateICESolverCommand SetForteSim(Melmedex.ICEngine.Data.enumICForteSimulationType new_ForteSim)
        {
            ForteSim = new_ForteSim;
            _arguments_.Add("ForteSim");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return _argumentsList_;
            }

            set
            {
                _argumentsList_ = new System.Collections.Generic.List<string>(value);
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static System.String _GetDocumentation_(System.String paramName)
        {
            return null;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new System.Collections.Generic.List<string>();
                }
                return _argumentsList_;
            }
        }

        #endregion
    }
}
