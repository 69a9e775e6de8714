// Example of the ACT language library: the jobs its callers run, in order.
using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using Melmedex.ACT.Language.Core;

namespace Melmedex.Examples.ACTLanguage
{
    /// <summary>
    /// Methods exposed to workflows, as the ACT application exposes its own.
    /// </summary>
    public class Tools
    {
        /// <summary>
        /// Once RegisterMethods files these methods under "Tools", they can be created as
        /// "Tools.Print" and "Tools.Square".
        /// </summary>
        [ActionDefinition("Print", Description = "Prints a value.")]
        public void Print(object value)
        {
            // The application domain's name is printed first, so the output shows whether Print
            // ran in the main domain or in "Peer".
            Console.WriteLine("  [" + AppDomain.CurrentDomain.FriendlyName + "] " + value);
        }

        [OperatorDefinition("Square", typeof(double), Description = "Square of a value.")]
        public double Square(double x)
        {
            return x * x;
        }
    }

    /// <summary>
    /// Another repository, in its own application domain, served over tcp on 127.0.0.1.
    /// </summary>
    public class Peer : MarshalByRefObject
    {
        /// <summary>
        /// Port 0 lets the system pick a free port, and the channel is bound to 127.0.0.1.
        /// TypeFilterLevel.Full widens what the server formatter accepts beyond the default Low
        /// level.
        /// </summary>
        public static string Serve()
        {
            IDictionary settings = new Hashtable { { "port", 0 }, { "name", "ACTServices" }, { "bindTo", "127.0.0.1" }, { "machineName", "127.0.0.1" } };
            var server = new BinaryServerFormatterSinkProvider { TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Full };
            var channel = new TcpChannel(settings, new BinaryClientFormatterSinkProvider(), server);
            ChannelServices.RegisterChannel(channel, false);
            // The real URI is read back from the channel's data, since the port is only known once
            // the channel exists. It becomes the repository's CurrentUri, and Connect builds the
            // RemoteRepository address by appending the type name to it.
            var uri = new Uri(((ChannelDataStore)channel.ChannelData).ChannelUris[0]).ToString();
            Repository.GetOrCreate().CurrentUri = uri;
            // RemoteRepository is published as a Singleton under its type name, so every client of
            // this channel reaches one shared instance.
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(RemoteRepository), typeof(RemoteRepository).Name, WellKnownObjectMode.Singleton);
            return uri;
        }

        public static RemoteRepository Connect(string uri)
        {
            // Activator.GetObject returns a proxy to the published RemoteRepository at that
            // address, and the proxy is registered with this domain's repository under the uri.
            var remote = (RemoteRepository)Activator.GetObject(typeof(RemoteRepository), uri + typeof(RemoteRepository).Name);
            Repository.GetOrCreate().RegsiterRemoteRepository(uri, remote);
            return remote;
        }

        /// <summary>
        /// Start runs in whichever domain owns this Peer object, so the Tools registration and the
        /// channel belong to that domain's repository.
        /// </summary>
        public string Start()
        {
            Helpers.RegisterMethods("Tools", new Tools());
            return Serve();
        }

        /// <summary>
        /// PushTo connects back to the given uri and passes the name, its own CurrentUri and the
        /// proxy to RegisterAll. Main later creates elements named "Peer.Tools.…".
        /// </summary>
        public void PushTo(string name, string uri)
        {
            Repository.GetOrCreate().RegisterAll(name, Repository.GetOrCreate().CurrentUri, Connect(uri));
        }
    }

    public static class Program
    {
        public static int Main()
        {
            var repository = Repository.GetOrCreate();
            // These are the main domain's own Tools, separate from the ones the peer registers in
            // its domain.
            Helpers.RegisterMethods("Tools", new Tools());

            Console.WriteLine("Language elements:");
            foreach (var category in repository.GetCategories())
            {
                foreach (var action in repository.GetActionDefinitionsByCategory(category.Identifier))
                    Console.WriteLine("  action   " + category.Identifier + "." + action.Name);
                foreach (var op in repository.GetOperatorDefinitionsByCategory(category.Identifier))
                    Console.WriteLine("  operator " + category.Identifier + "." + op.Name);
            }

            Console.WriteLine("Loop over 1..4, print the squares of the items above 2:");
            var loop = repository.CreateActionInstance("Statements.Loop");
            // The argument stands for the loop's IteratorValue output; the filter, the square and
            // later the record all read it.
            var item = new ActionInstanceArgument(loop) { OutputName = "IteratorValue" };
            var above2 = repository.CreateOperatorInstance("Generic.Func1");
            // The items are boxed doubles, so the cast to double holds. 1.0 and 2.0 fail the test
            // while 3.0 and 4.0 pass, so Print shows 9 and 16.
            above2.SetInputValue("Function", new Func<object, object>(x => (double)x > 2));
            above2.SetInputValue("Arg1", item);
            var condition = repository.CreateActionInstance("Statements.Condition");
            condition.SetInputValue("Condition", above2);
            var square = repository.CreateOperatorInstance("Tools.Square");
            square.SetInputValue("x", item);
            var print = repository.CreateActionInstance("Tools.Print");
            print.SetInputValue("value", square);
            loop.SetInputValue("Enumerable", new[] { 1.0, 2.0, 3.0, 4.0 });
            // Each iteration raises the loop's Iterator event, which runs the Condition; its Then
            // event runs Print, whose value pulls Square.
            loop.AttachActionToEvent("Iterator", condition);
            condition.AttachActionToEvent("Then", print);
            loop.Execute();

            Console.WriteLine("Records:");
            var dataBase = repository.CreateDataBase("Results");
            var set = repository.CreateActionInstance("Generic.SetRecord");
            set.SetInputValue("DataBase", dataBase);
            set.SetInputValue("Key", "last");
            // The record is bound to the iterator argument, and Execute runs after the loop has
            // finished.
            set.SetInputValue("Record", item);
            set.Execute();
            var get = repository.CreateOperatorInstance("Generic.GetRecord");
            get.SetInputValue("DataBase", dataBase);
            get.SetInputValue("Key", "last");
            Console.WriteLine("  last = " + get.GetValue());

            Console.WriteLine("Remote repository:");
            // The new domain shares this base directory so it can load this assembly. Because Peer
            // is a MarshalByRefObject, CreateInstanceAndUnwrap returns a proxy, and its methods
            // run in the "Peer" domain.
            var domain = AppDomain.CreateDomain("Peer", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory });
            var peer = (Peer)domain.CreateInstanceAndUnwrap(typeof(Peer).Assembly.FullName, typeof(Peer).FullName);
            // The peer serves first, then the main domain serves, connects to the peer, and has
            // the peer connect back and push its elements under "Peer". Each domain registers its
            // own channel on its own free port.
            var peerUri = peer.Start();
            var localUri = Peer.Serve();
            Peer.Connect(peerUri);
            peer.PushTo("Peer", localUri);
            var remoteSquare = repository.CreateOperatorInstance("Peer.Tools.Square");
            remoteSquare.SetInputValue("x", 5.0);
            var remotePrint = repository.CreateActionInstance("Peer.Tools.Print");
            // The remote Square of 5.0 gives 25, which is passed as a plain value to the remote
            // Print.
            remotePrint.SetInputValue("value", remoteSquare.GetValue());
            remotePrint.Execute();
            AppDomain.Unload(domain);
            return 0;
        }
    }
}
