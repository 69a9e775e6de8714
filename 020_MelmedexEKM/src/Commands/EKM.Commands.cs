namespace Melmedex.EKM.Commands
{
    using Melmedex.Core.Commands;
    using System.CodeDom.Compiler;
	using System.Collections;
	using System.Collections.Generic;
	
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CloseAllConnectionsInvoker
    {
        public static string Name = "CloseAllConnections";


        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            var invoker = new CloseAllConnectionsInvoker();
            return ((IQueryContext)context).InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context)
        {
            var invoker = new CloseAllConnectionsInvoker();
            ((IQueryContext)context).InvokeAsync(Name, invoker._args).Wait();
        }

        /// <summary>
        /// Creates an instance of the CloseAllConnectionsInvoker which can then be used to build up the command and invoke it.
        /// </summary>
        public static CloseAllConnectionsInvoker Create()
        {
            return new CloseAllConnectionsInvoker();
        }
    }
}

namespace Melmedex.EKM.Commands
{
    using Melmedex.Core.Commands;
    using System.CodeDom.Compiler;
	using System.Collections;
	using System.Collections.Generic;
	
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class LockInvoker
    {
        public static string Name = "Lock";


        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string RepositoryPath)
        {
            var invoker = new LockInvoker();
            invoker.SetRepositoryPath(RepositoryPath);

            return ((IQueryContext)context).InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, string RepositoryPath)
        {
            var invoker = new LockInvoker();
            invoker.SetRepositoryPath(RepositoryPath);
            
            ((IQueryContext)context).InvokeAsync(Name, invoker._args).Wait();
        }

        /// <summary>
        /// Creates an instance of the LockInvoker which can then be used to build up the command and invoke it.
        /// </summary>
        public static LockInvoker Create()
        {
            return new LockInvoker();
        }

        /// <summary>
        /// Set the value of the RepositoryPath argument of the command. 
        /// </summary>
        /// <param name="RepositoryPath">File path in repository.</param>
        public LockInvoker SetRepositoryPath(string RepositoryPath)
        {
            _args["RepositoryPath"] = RepositoryPath;
            return (LockInvoker)this;
        }

        /// <summary>
        /// Invokes the command.
        /// </summary>
        public void InvokeAndWait(IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Invokes the command and returns a command token which can be used to check if the command has been completed.
        /// </summary>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return ((IQueryContext)context).InvokeAsync(Name, _args);
        }
    }
}

namespace Melmedex.EKM.Commands
{
    using Melmedex.Core.Commands;
    using System.CodeDom.Compiler;
	using System.Collections;
	using System.Collections.Generic;
	
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UnlockInvoker
    {
        public static string Name = "Unlock";


        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string RepositoryPath)
        {
            var invoker = new UnlockInvoker();
            invoker.SetRepositoryPath(RepositoryPath);

            return ((IQueryContext)context).InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, string RepositoryPath)
        {
            var invoker = new UnlockInvoker();
            invoker.SetRepositoryPath(RepositoryPath);
            
            ((IQueryContext)context).InvokeAsync(Name, invoker._args).Wait();
        }

        /// <summary>
        /// Creates an instance of the UnlockInvoker which can then be used to build up the command and invoke it.
        /// </summary>
        public static UnlockInvoker Create()
        {
            return new UnlockInvoker();
        }

        /// <summary>
        /// Set the value of the RepositoryPath argument of the command. 
        /// </summary>
        /// <param name="RepositoryPath">File path in repository.</param>
        public UnlockInvoker SetRepositoryPath(string RepositoryPath)
        {
            _args["RepositoryPath"] = RepositoryPath;
            return (UnlockInvoker)this;
        }

        /// <summary>
        /// Invokes the command.
        /// </summary>
        public void InvokeAndWait(IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Invokes the command and returns a command token which can be used to check if the command has been completed.
        /// </summary>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return ((IQueryContext)context).InvokeAsync(Name, _args);
        }
    }
}

namespace Melmedex.EKM.Commands
{
    using Melmedex.Core.Commands;
    using System.CodeDom.Compiler;
	using System.Collections;
	using System.Collections.Generic;
	
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class AddToVersionControlInvoker
    {
        public static string Name = "AddToVersionControl";


        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string RepositoryPath, bool CheckOut)
        {
            var invoker = new AddToVersionControlInvoker();
            invoker.SetRepositoryPath(RepositoryPath);
            invoker.SetCheckOut(CheckOut);

            return ((IQueryContext)context).InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, string RepositoryPath, bool CheckOut)
        {
            var invoker = new AddToVersionControlInvoker();
            invoker.SetRepositoryPath(RepositoryPath);
            invoker.SetCheckOut(CheckOut);
            
            ((IQueryContext)context).InvokeAsync(Name, invoker._args).Wait();
        }

        /// <summary>
        /// Creates an instance of the AddToVersionControlInvoker which can then be used to build up the command and invoke it.
        /// </summary>
        public static AddToVersionControlInvoker Create()
        {
            return new AddToVersionControlInvoker();
        }

        /// <summary>
        /// Set the value of the RepositoryPath argument of the command. 
        /// </summary>
        /// <param name="RepositoryPath">File path in repository.</param>
        public AddToVersionControlInvoker SetRepositoryPath(string RepositoryPath)
        {
            _args["RepositoryPath"] = RepositoryPath;
            return (AddToVersionControlInvoker)this;
        }

        /// <summary>
        /// Set the value of the CheckOut argument of the command. Whether or not to check out this file.
        /// </summary>
        /// <param name="CheckOut">Whether or not to check out this file.</param>
        public AddToVersionControlInvoker SetCheckOut(bool CheckOut)
        {
            _args["CheckOut"] = CheckOut;
            return (AddToVersionControlInvoker)this;
        }

        /// <summary>
        /// Invokes the command.
        /// </summary>
        public void InvokeAndWait(IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Invokes the command and returns a command token which can be used to check if the command has been completed.
        /// </summary>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return ((IQueryContext)context).InvokeAsync(Name, _args);
        }
    }
}

namespace Melmedex.EKM.Commands
{
    using Melmedex.Core.Commands;
    using System.CodeDom.Compiler;
	using System.Collections;
	using System.Collections.Generic;
	
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RemoveFromVersionControlInvoker
    {
        public static string Name = "RemoveFromVersionControl";


        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string RepositoryPath)
        {
            var invoker = new RemoveFromVersionControlInvoker();
            invoker.SetRepositoryPath(RepositoryPath);

            return ((IQueryContext)context).InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, string RepositoryPath)
        {
            var invoker = new RemoveFromVersionControlInvoker();
            invoker.SetRepositoryPath(RepositoryPath);
            
            ((IQueryContext)context).InvokeAsync(Name, invoker._args).Wait();
        }

        /// <summary>
        /// Creates an instance of the RemoveFromVersionControlInvoker which can then be used to build up the command and invoke it.
        /// </summary>
        public static RemoveFromVersionControlInvoker Create()
        {
            return new RemoveFromVersionControlInvoker();
        }

        /// <summary>
        /// Set the value of the RepositoryPath argument of the command. 
        /// </summary>
        /// <param name="RepositoryPath">File path in repository.</param>
        public RemoveFromVersionControlInvoker SetRepositoryPath(string RepositoryPath)
        {
            _args["RepositoryPath"] = RepositoryPath;
            return (RemoveFromVersionControlInvoker)this;
        }

        /// <summary>
        /// Invokes the command.
        /// </summary>
        public void InvokeAndWait(IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Invokes the command and returns a command token which can be used to check if the command has been completed.
        /// </summary>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return ((IQueryContext)context).InvokeAsync(Name, _args);
        }
    }
}

namespace Melmedex.EKM.Commands
{
    using Melmedex.Core.Commands;
    using System.CodeDom.Compiler;
	using System.Collections;
	using System.Collections.Generic;
	
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CheckInInvoker
    {
        public static string Name = "CheckIn";


        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string RepositoryPath, string Comments, bool CheckOut)
        {
            var invoker = new CheckInInvoker();
            invoker.SetRepositoryPath(RepositoryPath);
            invoker.SetComments(Comments);
            invoker.SetCheckOut(CheckOut);

            return ((IQueryContext)context).InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, string RepositoryPath, string Comments, bool CheckOut)
        {
            var invoker = new CheckInInvoker();
            invoker.SetRepositoryPath(RepositoryPath);
            invoker.SetComments(Comments);
            invoker.SetCheckOut(CheckOut);
            
            ((IQueryContext)context).InvokeAsync(Name, invoker._args).Wait();
        }

        /// <summary>
        /// Creates an instance of the CheckInInvoker which can then be used to build up the command and invoke it.
        /// </summary>
        public static CheckInInvoker Create()
        {
            return new CheckInInvoker();
        }

        /// <summary>
        /// Set the value of the RepositoryPath argument of the command. 
        /// </summary>
        /// <param name="RepositoryPath">File path in repository.</param>
        public CheckInInvoker SetRepositoryPath(string RepositoryPath)
        {
            _args["RepositoryPath"] = RepositoryPath;
            return (CheckInInvoker)this;
        }

        /// <summary>
        /// Set the value of the Comments argument of the command. Comments about the file.
        /// </summary>
        /// <param name="Comments">Comments about the file.</param>
        public CheckInInvoker SetComments(string Comments)
        {
            _args["Comments"] = Comments;
            return (CheckInInvoker)this;
        }

        /// <summary>
        /// Set the value of the CheckOut argument of the command. Whether to check out this file.
        /// </summary>
        /// <param name="CheckOut">Whether to check out this file.</param>
        public CheckInInvoker SetCheckOut(bool CheckOut)
        {
            _args["CheckOut"] = CheckOut;
            return (CheckInInvoker)this;
        }

        /// <summary>
        /// Invokes the command.
        /// </summary>
        public void InvokeAndWait(IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Invokes the command and returns a command token which can be used to check if the command has been completed.
        /// </summary>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return ((IQueryContext)context).InvokeAsync(Name, _args);
        }
    }
}

namespace Melmedex.EKM.Commands
{
    using Melmedex.Core.Commands;
    using System.CodeDom.Compiler;
	using System.Collections;
	using System.Collections.Generic;
	
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CheckOutInvoker
    {
        public static string Name = "CheckOut";


        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string RepositoryPath)
        {
            var invoker = new CheckOutInvoker();
            invoker.SetRepositoryPath(RepositoryPath);

            return ((IQueryContext)context).InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, string RepositoryPath)
        {
            var invoker = new CheckOutInvoker();
            invoker.SetRepositoryPath(RepositoryPath);
            
            ((IQueryContext)context).InvokeAsync(Name, invoker._args).Wait();
        }

        /// <summary>
        /// Creates an instance of the CheckOutInvoker which can then be used to build up the command and invoke it.
        /// </summary>
        public static CheckOutInvoker Create()
        {
            return new CheckOutInvoker();
        }

        /// <summary>
        /// Set the value of the RepositoryPath argument of the command. 
        /// </summary>
        /// <param name="RepositoryPath">File path in repository.</param>
        public CheckOutInvoker SetRepositoryPath(string RepositoryPath)
        {
            _args["RepositoryPath"] = RepositoryPath;
            return (CheckOutInvoker)this;
        }

        /// <summary>
        /// Invokes the command.
        /// </summary>
        public void InvokeAndWait(IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Invokes the command and returns a command token which can be used to check if the command has been completed.
        /// </summary>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return ((IQueryContext)context).InvokeAsync(Name, _args);
        }
    }
}

namespace Melmedex.EKM.Commands
{
    using Melmedex.Core.Commands;
    using System.CodeDom.Compiler;
	using System.Collections;
	using System.Collections.Generic;
	
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UndoCheckOutInvoker
    {
        public static string Name = "UndoCheckOut";


        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string RepositoryPath)
        {
            var invoker = new UndoCheckOutInvoker();
            invoker.SetRepositoryPath(RepositoryPath);

            return ((IQueryContext)context).InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, string RepositoryPath)
        {
            var invoker = new UndoCheckOutInvoker();
            invoker.SetRepositoryPath(RepositoryPath);
            
            ((IQueryContext)context).InvokeAsync(Name, invoker._args).Wait();
        }

        /// <summary>
        /// Creates an instance of the UndoCheckOutInvoker which can then be used to build up the command and invoke it.
        /// </summary>
        public static UndoCheckOutInvoker Create()
        {
            return new UndoCheckOutInvoker();
        }

        /// <summary>
        /// Set the value of the RepositoryPath argument of the command. 
        /// </summary>
        /// <param name="RepositoryPath">File path in repository.</param>
        public UndoCheckOutInvoker SetRepositoryPath(string RepositoryPath)
        {
            _args["RepositoryPath"] = RepositoryPath;
            return (UndoCheckOutInvoker)this;
        }

        /// <summary>
        /// Invokes the command.
        /// </summary>
        public void InvokeAndWait(IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Invokes the command and returns a command token which can be used to check if the command has been completed.
        /// </summary>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return ((IQueryContext)context).InvokeAsync(Name, _args);
        }
    }
}

namespace Melmedex.EKM.Commands
{
    using Melmedex.Core.Commands;
    using System.CodeDom.Compiler;
	using System.Collections;
	using System.Collections.Generic;
	
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetConnectionNamesInvoker
    {
        public static string Name = "GetConnectionNames";


        private ArgumentDictionary _args = new ArgumentDictionary();

        public static Output<IEnumerable<string>> InvokeAsync(IQueryContext context)
        {
            var invoker = new GetConnectionNamesInvoker();

            Output<IEnumerable<string>> returnValue = new Output<IEnumerable<string>>();
            invoker.SetReturnValue(returnValue);
            context.InvokeAsync(Name, invoker._args);

            return returnValue;
        }

        public static IEnumerable<string> InvokeAndWait(IQueryContext context)
        {
            var invoker = new GetConnectionNamesInvoker();

            Output<IEnumerable<string>> returnValue = new Output<IEnumerable<string>>();
            invoker.SetReturnValue(returnValue);
            context.InvokeAsync(Name, invoker._args).Wait();
            return returnValue.Get();
        }

        /// <summary>
        /// Creates an instance of the GetConnectionNamesInvoker which can then be used to build up the command and invoke it.
        /// </summary>
        public static GetConnectionNamesInvoker Create()
        {
            return new GetConnectionNamesInvoker();
        }

        /// <summary>
        /// Set the return argument from this command. This must be set to an <see cref="Melmedex.Core.Commands.Output"/> of the type specified in the command definition.
        /// </summary>
        /// <param name="ReturnValue">An instance of the output returned from this command.</param>
        public GetConnectionNamesInvoker SetReturnValue(object ReturnValue)
        {
            _args["ReturnValue"] = ReturnValue;
            return (GetConnectionNamesInvoker)this;
        }
    }
}

namespace Melmedex.EKM.Commands
{
    using Melmedex.Core.Commands;
    using System.CodeDom.Compiler;
	using System.Collections;
	using System.Collections.Generic;
	
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class IsConnectionOpenInvoker
    {
        public static string Name = "IsConnectionOpen";


        private ArgumentDictionary _args = new ArgumentDictionary();

        public static Output<bool> InvokeAsync(IQueryContext context, string Name)
        {
            var invoker = new IsConnectionOpenInvoker();
            invoker.SetName(Name);

            Output<bool> returnValue = new Output<bool>();
            invoker.SetReturnValue(returnValue);
            context.InvokeAsync(IsConnectionOpenInvoker.Name, invoker._args);

            return returnValue;
        }

        public static bool InvokeAndWait(IQueryContext context, string Name)
        {
            var invoker = new IsConnectionOpenInvoker();
            invoker.SetName(Name);

            Output<bool> returnValue = new Output<bool>();
            invoker.SetReturnValue(returnValue);
            context.InvokeAsync(IsConnectionOpenInvoker.Name, invoker._args).Wait();
            return returnValue.Get();
        }

        /// <summary>
        /// Creates an instance of the IsConnectionOpenInvoker which can then be used to build up the command and invoke it.
        /// </summary>
        public static IsConnectionOpenInvoker Create()
        {
            return new IsConnectionOpenInvoker();
        }

        /// <summary>
        /// Set the value of the Name argument of the command. Name of the connection.
        /// </summary>
        /// <param name="Name">Name of the connection.</param>
        public IsConnectionOpenInvoker SetName(string Name)
        {
            _args["Name"] = Name;
            return (IsConnectionOpenInvoker)this;
        }

        /// <summary>
        /// Set the return argument from this command. This must be set to an <see cref="Melmedex.Core.Commands.Output"/> of the type specified in the command definition.
        /// </summary>
        /// <param name="ReturnValue">An instance of the output returned from this command.</param>
        public IsConnectionOpenInvoker SetReturnValue(Output<bool> ReturnValue)
        {
            _args["ReturnValue"] = ReturnValue;
            return (IsConnectionOpenInvoker)this;
        }

        /// <summary>
        /// Invokes the command.
        /// </summary>
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Invokes the command and returns a command token which can be used to check if the command has been completed.
        /// </summary>
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}

namespace Melmedex.EKM.Commands
{
    using Melmedex.Core.Commands;
    using System.CodeDom.Compiler;
	using System.Collections;
	using System.Collections.Generic;
	
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RemoveFromRepositoryInvoker
    {
        public static string Name = "RemoveFromRepository";


        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string RepositoryPath)
        {
            var invoker = new RemoveFromRepositoryInvoker();
            invoker.SetRepositoryPath(RepositoryPath);

            return ((IQueryContext)context).InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, string RepositoryPath)
        {
            var invoker = new RemoveFromRepositoryInvoker();
            invoker.SetRepositoryPath(RepositoryPath);
            
            ((IQueryContext)context).InvokeAsync(Name, invoker._args).Wait();
        }

        /// <summary>
        /// Creates an instance of the RemoveFromRepositoryInvoker which can then be used to build up the command and invoke it.
        /// </summary>
        public static RemoveFromRepositoryInvoker Create()
        {
            return new RemoveFromRepositoryInvoker();
        }

        /// <summary>
        /// Set the value of the RepositoryPath argument of the command. 
        /// </summary>
        /// <param name="RepositoryPath">File path in repository.</param>
        public RemoveFromRepositoryInvoker SetRepositoryPath(string RepositoryPath)
        {
            _args["RepositoryPath"] = RepositoryPath;
            return (RemoveFromRepositoryInvoker)this;
        }

        /// <summary>
        /// Invokes the command.
        /// </summary>
        public void InvokeAndWait(IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Invokes the command and returns a command token which can be used to check if the command has been completed.
        /// </summary>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return ((IQueryContext)context).InvokeAsync(Name, _args);
        }
    }
}

namespace Melmedex.EKM.Commands
{
    using Melmedex.Core.Commands;
    using System.CodeDom.Compiler;
	using System.Collections;
	using System.Collections.Generic;
	
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class IsVersionControlledInvoker
    {
        public static string Name = "IsVersionControlled";


        private ArgumentDictionary _args = new ArgumentDictionary();

        public static Output<bool> InvokeAsync(IQueryContext context, string RepositoryPath)
        {
            var invoker = new IsVersionControlledInvoker();
            invoker.SetRepositoryPath(RepositoryPath);

            Output<bool> returnValue = new Output<bool>();
            invoker.SetReturnValue(returnValue);
            context.InvokeAsync(Name, invoker._args);

            return returnValue;
        }

        public static bool InvokeAndWait(IQueryContext context, string RepositoryPath)
        {
            var invoker = new IsVersionControlledInvoker();
            invoker.SetRepositoryPath(RepositoryPath);

            Output<bool> returnValue = new Output<bool>();
            invoker.SetReturnValue(returnValue);
            context.InvokeAsync(Name, invoker._args).Wait();
            return returnValue.Get();
        }

        /// <summary>
        /// Creates an instance of the IsVersionControlledInvoker which can then be used to build up the command and invoke it.
        /// </summary>
        public static IsVersionControlledInvoker Create()
        {
            return new IsVersionControlledInvoker();
        }

        /// <summary>
        /// Set the value of the RepositoryPath argument of the command. 
        /// </summary>
        /// <param name="RepositoryPath">File path in repository.</param>
        public IsVersionControlledInvoker SetRepositoryPath(string RepositoryPath)
        {
            _args["RepositoryPath"] = RepositoryPath;
            return (IsVersionControlledInvoker)this;
        }

        /// <summary>
        /// Set the return argument from this command. This must be set to an <see cref="Melmedex.Core.Commands.Output"/> of the type specified in the command definition.
        /// </summary>
        /// <param name="ReturnValue">An instance of the output returned from this command.</param>
        public IsVersionControlledInvoker SetReturnValue(Output<bool> ReturnValue)
        {
            _args["ReturnValue"] = ReturnValue;
            return (IsVersionControlledInvoker)this;
        }

        /// <summary>
        /// Invokes the command.
        /// </summary>
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Invokes the command and returns a command token which can be used to check if the command has been completed.
        /// </summary>
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}

namespace Melmedex.EKM.Commands
{
    using Melmedex.Core.Commands;
    using System.CodeDom.Compiler;
	using System.Collections;
	using System.Collections.Generic;
	
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class IsLockedInvoker
    {
        public static string Name = "IsLocked";


        private ArgumentDictionary _args = new ArgumentDictionary();

        public static Output<bool> InvokeAsync(IQueryContext context, string RepositoryPath, string Username)
        {
            var invoker = new IsLockedInvoker();
            invoker.SetRepositoryPath(RepositoryPath);
            invoker.SetUsername(Username);

            Output<bool> returnValue = new Output<bool>();
            invoker.SetReturnValue(returnValue);
            context.InvokeAsync(Name, invoker._args);

            return returnValue;
        }

        public static bool InvokeAndWait(IQueryContext context, string RepositoryPath, string Username)
        {
            var invoker = new IsLockedInvoker();
            invoker.SetRepositoryPath(RepositoryPath);
            invoker.SetUsername(Username);

            Output<bool> returnValue = new Output<bool>();
            invoker.SetReturnValue(returnValue);
            context.InvokeAsync(Name, invoker._args).Wait();
            return returnValue.Get();
        }

        /// <summary>
        /// Creates an instance of the IsLockedInvoker which can then be used to build up the command and invoke it.
        /// </summary>
        public static IsLockedInvoker Create()
        {
            return new IsLockedInvoker();
        }

        /// <summary>
        /// Set the value of the RepositoryPath argument of the command. 
        /// </summary>
        /// <param name="RepositoryPath">File path in repository.</param>
        public IsLockedInvoker SetRepositoryPath(string RepositoryPath)
        {
            _args["RepositoryPath"] = RepositoryPath;
            return (IsLockedInvoker)this;
        }

        /// <summary>
        /// Set the value of the Username argument of the command. Username of file owner.
        /// </summary>
        /// <param name="Username">Username of file owner.</param>
        public IsLockedInvoker SetUsername(string Username)
        {
            _args["Username"] = Username;
            return (IsLockedInvoker)this;
        }

        /// <summary>
        /// Set the return argument from this command. This must be set to an <see cref="Melmedex.Core.Commands.Output"/> of the type specified in the command definition.
        /// </summary>
        /// <param name="ReturnValue">An instance of the output returned from this command.</param>
        public IsLockedInvoker SetReturnValue(Output<bool> ReturnValue)
        {
            _args["ReturnValue"] = ReturnValue;
            return (IsLockedInvoker)this;
        }

        /// <summary>
        /// Invokes the command.
        /// </summary>
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Invokes the command and returns a command token which can be used to check if the command has been completed.
        /// </summary>
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}

namespace Melmedex.EKM.Commands
{
    using Melmedex.Core.Commands;
    using System.CodeDom.Compiler;
	using System.Collections;
	using System.Collections.Generic;
	
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetAlertsInvoker
    {
        public static string Name = "SetAlerts";


        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string RepositoryPath, bool ModifyAlert, bool DownloadAlert, 
			bool VersionControlAlert, bool LifeCycleAlert)
        {
            var invoker = new SetAlertsInvoker();
            invoker.SetRepositoryPath(RepositoryPath);
            invoker.SetModifyAlert(ModifyAlert);
            invoker.SetDownloadAlert(DownloadAlert);
            invoker.SetVersionControlAlert(VersionControlAlert);
            invoker.SetLifeCycleAlert(LifeCycleAlert);

            return ((IQueryContext)context).InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, string RepositoryPath, bool ModifyAlert, bool DownloadAlert, bool VersionControlAlert, 
			bool LifeCycleAlert)
        {
            var invoker = new SetAlertsInvoker();
            invoker.SetRepositoryPath(RepositoryPath);
            invoker.SetModifyAlert(ModifyAlert);
            invoker.SetDownloadAlert(DownloadAlert);
            invoker.SetVersionControlAlert(VersionControlAlert);
            invoker.SetLifeCycleAlert(LifeCycleAlert);
            
            ((IQueryContext)context).InvokeAsync(Name, invoker._args).Wait();
        }

        /// <summary>
        /// Creates an instance of the SetAlertsInvoker which can then be used to build up the command and invoke it.
        /// </summary>
        public static SetAlertsInvoker Create()
        {
            return new SetAlertsInvoker();
        }

        /// <summary>
        /// Set the value of the RepositoryPath argument of the command. 
        /// </summary>
        /// <param name="RepositoryPath">File path in repository.</param>
        public SetAlertsInvoker SetRepositoryPath(string RepositoryPath)
        {
            _args["RepositoryPath"] = RepositoryPath;
            return (SetAlertsInvoker)this;
        }

        /// <summary>
        /// Set the value of the ModifyAlert argument of the command. Whether or not to alert when modified.
        /// </summary>
        /// <param name="ModifyAlert">Whether or not to alert when modified.</param>
        public SetAlertsInvoker SetModifyAlert(bool ModifyAlert)
        {
            _args["ModifyAlert"] = ModifyAlert;
            return (SetAlertsInvoker)this;
        }

        /// <summary>
        /// Set the value of the DownloadAlert argument of the command. Whether or not to alert when downloaded.
        /// </summary>
        /// <param name="DownloadAlert">Whether or not to alert when downloaded.</param>
        public SetAlertsInvoker SetDownloadAlert(bool DownloadAlert)
        {
            _args["DownloadAlert"] = DownloadAlert;
            return (SetAlertsInvoker)this;
        }

        /// <summary>
        /// Set the value of the VersionControlAlert argument of the command. Whether or not to alert when checked in.
        /// </summary>
        /// <param name="VersionControlAlert">Whether or not to alert when checked in.</param>
        public SetAlertsInvoker SetVersionControlAlert(bool VersionControlAlert)
        {
            _args["VersionControlAlert"] = VersionControlAlert;
            return (SetAlertsInvoker)this;
        }

        /// <summary>
        /// Set the value of the LifeCycleAlert argument of the command. Whether or not to alert when lifecycle state changes.
        /// </summary>
        /// <param name="LifeCycleAlert">Whether or not to alert when lifecycle state changes.</param>
        public SetAlertsInvoker SetLifeCycleAlert(bool LifeCycleAlert)
        {
            _args["LifeCycleAlert"] = LifeCycleAlert;
            return (SetAlertsInvoker)this;
        }

        /// <summary>
        /// Invokes the command.
        /// </summary>
        public void InvokeAndWait(IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Invokes the command and returns a command token which can be used to check if the command has been completed.
        /// </summary>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return ((IQueryContext)context).InvokeAsync(Name, _args);
        }
    }
}

namespace Melmedex.EKM.Commands
{
    using Melmedex.Core.Commands;
    using System.CodeDom.Compiler;
	using System.Collections;
	using System.Collections.Generic;
	
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetEmailInvoker
    {
        public static string Name = "SetEmail";


        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string Email)
        {
            var invoker = new SetEmailInvoker();
            invoker.SetEmail(Email);

            return ((IQueryContext)context).InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, string Email)
        {
            var invoker = new SetEmailInvoker();
            invoker.SetEmail(Email);
            
            ((IQueryContext)context).InvokeAsync(Name, invoker._args).Wait();
        }

        /// <summary>
        /// Creates an instance of the SetEmailInvoker which can then be used to build up the command and invoke it.
        /// </summary>
        public static SetEmailInvoker Create()
        {
            return new SetEmailInvoker();
        }

        /// <summary>
        /// Set the value of the Email argument of the command. New email address.
        /// </summary>
        /// <param name="Email">New email address.</param>
        public SetEmailInvoker SetEmail(string Email)
        {
            _args["Email"] = Email;
            return (SetEmailInvoker)this;
        }

        /// <summary>
        /// Invokes the command.
        /// </summary>
        public void InvokeAndWait(IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Invokes the command and returns a command token which can be used to check if the command has been completed.
        /// </summary>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return ((IQueryContext)context).InvokeAsync(Name, _args);
        }
    }
}

namespace Melmedex.EKM.Commands
{
    using Melmedex.Core.Commands;
    using System.CodeDom.Compiler;
	using System.Collections;
	using System.Collections.Generic;
	
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class IsCacheTransferInProgressInvoker
    {
        public static string Name = "IsCacheTransferInProgress";


        private ArgumentDictionary _args = new ArgumentDictionary();

        public static Output<bool> InvokeAsync(IQueryContext context)
        {
            var invoker = new IsCacheTransferInProgressInvoker();

            Output<bool> returnValue = new Output<bool>();
            invoker.SetReturnValue(returnValue);
            context.InvokeAsync(Name, invoker._args);

            return returnValue;
        }

        public static bool InvokeAndWait(IQueryContext context)
        {
            var invoker = new IsCacheTransferInProgressInvoker();

            Output<bool> returnValue = new Output<bool>();
            invoker.SetReturnValue(returnValue);
            context.InvokeAsync(Name, invoker._args).Wait();
            return returnValue.Get();
        }

        /// <summary>
        /// Creates an instance of the IsCacheTransferInProgressInvoker which can then be used to build up the command and invoke it.
        /// </summary>
        public static IsCacheTransferInProgressInvoker Create()
        {
            return new IsCacheTransferInProgressInvoker();
        }

        /// <summary>
        /// Set the return argument from this command. This must be set to an <see cref="Melmedex.Core.Commands.Output"/> of the type specified in the command definition.
        /// </summary>
        /// <param name="ReturnValue">An instance of the output returned from this command.</param>
        public IsCacheTransferInProgressInvoker SetReturnValue(Output<bool> ReturnValue)
        {
            _args["ReturnValue"] = ReturnValue;
            return (IsCacheTransferInProgressInvoker)this;
        }
    }
}
