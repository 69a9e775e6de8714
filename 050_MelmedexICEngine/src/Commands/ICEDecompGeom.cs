/*
 * Resolves the geometry container of the system that owns contRef and sends it four DesignModeler
 * commands in a fixed order, pushing the crank angle to the IC manager after the first. The second
 * and third commands are chosen from the "Topology Option" and "Chamber Decomposition" entries
 * parsed out of topotype. Each send is awaited before the next starts. When no geometry container
 * is found, every send is skipped, but UpdateICManagerCA still runs.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ICEngine.GUI;

namespace Melmedex.ICEngine.Commands
{
    [Command("ICEDecompGeom", Namespace = "ICEngine", Exposure = ExposureLevel.NotPublic)]
    public partial class ICEDecompGeom : ICommand
    {
        [Parameter]
        public DataContainerReference contRef;
        [Parameter]
        public double crankAngle;
        [Parameter]
        public string topotype;


        public void Execute(IFullContext context)
        {
            DataReference dr = null;
            DataContainerReference gr = null;
            // A null dr leaves gr null, so every DesignModeler send below is skipped.
            dr = Addin.GetSystemReferenceFromContainerReference(context, contRef);
            if (dr != null)
            {
                gr = Melmedex.ProjectSchematic.Queries.GetContainerForSystemComponentQuery.InvokeAndWait(dr, "Geometry") as DataContainerReference;
            }
            UtilityClass utility = new UtilityClass();
            Dictionary<string, string> values = new Dictionary<string, string>();
            // The separators passed are ';' between pairs and '=' within a pair; both keys read
            // below must be present, or the dictionary indexer throws.
            utility.createPropertyDictionaryFromString(topotype, ref values, ';', '=');
            string comand = "ag.m.ICKeyGridFunction(1)";
            //SendCommandToDesignModeler
            ArgumentDictionary arg = new ArgumentDictionary();
            arg.Add("GeometryContainer", gr);
            arg.Add("Command", comand);
            if (gr != null)
            {
                // Wait() blocks, so the commands reach DesignModeler strictly in order.
                context.InvokeAsync("DesignModeler.SendCommand", arg).Wait();
            }
            // This runs whether or not gr was found, between the first and second sends.
            Addin.UpdateICManagerCA(contRef, crankAngle, context);
            // Any value other than "Single" selects function 3.
            if(values["Topology Option"] == "Single")
            {
                comand = "ag.m.ICKeyGridFunction(4)";
            }
            else
            {
                comand = "ag.m.ICKeyGridFunction(3)";
            }
            // The same ArgumentDictionary is cleared and refilled for each send.
            arg.Clear();
            arg.Add("GeometryContainer", gr);
            arg.Add("Command", comand);
            if (gr != null)
            {
                context.InvokeAsync("DesignModeler.SendCommand", arg).Wait();
            }
            // Any value other than "Yes" or "Program Controlled" falls through to function 7.
            if(values["Chamber Decomposition"] == "Yes")
            {
                comand = "ag.m.ICKeyGridFunction(5)";
            }
            else if (values["Chamber Decomposition"] == "Program Controlled")
            {
                comand = "ag.m.ICKeyGridFunction(6)";
            }
            else
            {
                comand = "ag.m.ICKeyGridFunction(7)";
            }
            arg.Clear();
            arg.Add("GeometryContainer", gr);
            arg.Add("Command", comand);
            if (gr != null)
            {
                context.InvokeAsync("DesignModeler.SendCommand", arg).Wait();
            }
            // Function 2 is always the last command sent.
            comand = "ag.m.ICKeyGridFunction(2)";
            arg.Clear();
            arg.Add("GeometryContainer", gr);
            arg.Add("Command", comand);
            if (gr != null)
            {
                context.InvokeAsync("DesignModeler.SendCommand", arg).Wait();
            }
        }
    }
}
