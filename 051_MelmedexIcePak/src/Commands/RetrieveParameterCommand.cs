/*
 * Reads or removes the values held by "ParameterAdapter" data objects in one container, with the
 * action chosen by the integer Task. Execute gets the adapters under a read lock and reads each
 * adapter's "ParameterName". Task 1 joins every named adapter's value into "{name} {value} "
 * pairs. Task 3 returns the value of the first adapter whose name equals Name. Task 2 deletes the
 * adapters matching Name, and Task 4 deletes every named adapter, removing any linked parameter
 * before removing the adapter under a write lock. The text built up is put in the Value output,
 * and InvokeAndWait builds the command and blocks until it finishes.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core;
using Melmedex.Core.Units;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Locale;
using Melmedex.ParameterManager.Queries;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.ParameterManager.Commands;

namespace Melmedex.IcePak.Commands
{
    [Command("RetrieveParameter")]
    public class RetrieveParameterCommand : ICommand
    {
        //Input Parameters
        [Parameter]
        public DataContainerReference Container;

        [Parameter]
        public string Name;

        [Parameter]
        public int Task;

        //Output Parameter
        [Parameter(IsReturnValue=true)]
        public Output<string> Value;
     
        /// <summary>The tasks: every named value (the connection point), delete one, one value, delete all.</summary>
        public enum Choice { ConnectionPoint = 1, Delete = 2, Value = 3, DeleteAll = 4 }

        /// <summary>
        /// Task defaults to DeleteAll, so a call that leaves out the task removes every named
        /// adapter in the container.
        /// </summary>
        public static string InvokeAndWait(IProtectedContext context, DataContainerReference Container, string Name, Choice Task = Choice.DeleteAll)
        {
            RetrieveParameterCommand command = new RetrieveParameterCommand { Container = Container, Name = Name, Task = (int)Task, Value = new Output<string>() };
            // Wait blocks until Execute has finished, so Value has been set when Get is called.
            context.InvokeAsync(command).Wait();
            return command.Value.Get();
        }

        /// <summary>Removes the named parameter (the type is not looked at).</summary>
        public static string InvokeAndWait(IProtectedContext context, DataContainerReference Container, string Name, Melmedex.Core.ProjectSchematic.Parameters.ParameterType type)
        {
            // The type argument is ignored and this overload always deletes the adapters named
            // Name.
            return InvokeAndWait(context, Container, Name, Choice.Delete);
        }

        public void Execute(IFullContext context)
        {
            // Collects the output text: pairs for Task 1 or a single value for Task 3, and it
            // stays empty for the delete tasks.
            string parval = "";
            ReadOnlyCollection<DataReference> list;
            // Each read takes its own short lock, so no lock is held while the delete path calls
            // other commands and takes the write lock.
            using (context.ContainerReadLock(Container))
            {
                list = context.Project.GetDataReferencesByType(Container, "ParameterAdapter");                
            }

            foreach(DataReference dr in list)
            {
                string drname = null;
                using (context.ContainerReadLock(Container))
                {
                    drname = (string)context.Project.GetProperty(dr, "ParameterName");
                }

                if (Task == 1)
                {
                    if(!string.IsNullOrEmpty(drname))
                    {
                        using (context.ContainerReadLock(Container))
                        {
                            Quantity q = context.Project.GetProperty(dr, "Value") as Quantity;

                            if (q != null)
                            {
                                // Example: adapters "h" with value 2.5 and "w" with no Quantity
                                // give "{h} {2.5} {w} {0} ", which is trimmed at the end to "{h}
                                // {2.5} {w} {0}".
                                parval += "{" + drname + "} {" + q.Value.ToString() + "} ";
                            }
                            else
                            {
                                // An adapter whose "Value" is not a Quantity is listed with 0.
                                parval += "{" + drname + "} {0} ";
                            }
                        }
                    }
                }
                else if (!string.IsNullOrEmpty(drname))
                {
                    if (Task == 4 || drname == Name)
                    {
                        // Takes the first entry, or null when the query result is empty, so the
                        // null check below handles an adapter without a parameter.
                        DataReference parameterReference = GetParametersForEntityPropertyQuery.InvokeAndWait(context, dr, "Value").FirstOrDefault();

                        // With a Task other than 1 to 4, the error is thrown only when an
                        // adapter's name equals Name, and otherwise the result is empty.
                        if (Task == 2 || Task == 4)
                        {
                            if (parameterReference != null)
                            {
                                // The parameter is detached from the adapter's "Value" property
                                // before the parameter itself is deleted.
                                DisassociateParameterCommand.InvokeAndWait(context, parameterReference, dr, "Value");
                                try
                                {
                                    DeleteParameterCommand.InvokeAndWait(context, parameterReference);
                                }
                                catch
                                {
                                    // Any failure is replaced by a user-facing message naming the
                                    // adapter, and the original exception is not passed on.
                                    throw new AddinUserException(Message.Format("Can't delete \"{0}\".", drname));
                                }
                            }

                            using (context.ContainerWriteLock(Container))
                            {
                                DynamicDataObject paddateObject = context.Project.Bind<DynamicDataObject>(dr);
                                // The adapter is removed through the container object stored under
                                // the IcePak addin key, which is cast to DataObjectContainer.
                                DataObjectContainer dataObjectContainer = (DataObjectContainer)context.Project.GetContainerObject(Container, Melmedex.IcePak.Core.Addin.IcepakContainerKey);
    
                                dataObjectContainer.DeleteDataObject(paddateObject);
                            }
                            // The loop goes on instead of stopping, so Task 2 deletes every
                            // adapter that has the name.
                            continue;
                        }
                        else if (Task == 3)
                        {
                            using (context.ContainerReadLock(Container))
                            {
                                Quantity q = context.Project.GetProperty(dr, "Value") as Quantity;
                                // The value is added without braces, and the break stops the loop
                                // at the first adapter with a matching name.
                                parval += q.Value.ToString();
                                break;
                            }
                        }
                        else
                            throw new AddinUserException(Message.Format("This parameter task is not defined."));
                    }
                }
            }

            // No match, or Task 1 with no named adapters, gives an empty string.
            if (!string.IsNullOrEmpty(parval))
            {
                Value.Set(parval.TrimEnd(' '));
            }
            else
            {
                Value.Set(string.Empty);
            }

        }


    }



  
}
