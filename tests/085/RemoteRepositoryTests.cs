/*
 * Checks that the ACT repository of a second application domain, served over .NET remoting on
 * loopback TCP, shows its categories, actions and operators in this domain as remote definitions
 * that run in the peer. The test starts a RepositoryPeer in the peer domain, which registers the
 * Calc methods and serves its repository. It then serves this domain's repository, connects to the
 * peer, and has the peer push its definitions back under the name "Peer". Both sides must be
 * serving before PushTo, because the peer connects back to the local URI.
 */
using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using Melmedex.ACT.Language.Core;
using Xunit;

namespace Melmedex.Tests.P085
{
    /// <summary>
    /// Serves the repository of the application domain it lives in over tcp on 127.0.0.1, as the
    /// ACT core's remoting services do, and pushes that repository's definitions to a peer.
    /// </summary>
    public class RepositoryPeer : MarshalByRefObject
    {
        public static string Serve(string channelName)
        {
            IDictionary settings = new Hashtable { { "port", 0 }, { "name", channelName }, { "bindTo", "127.0.0.1" }, { "machineName", "127.0.0.1" } };
            // Full type filtering lets the server accept object references passed as arguments,
            // such as a local action instance handed to the peer's loop; the Low level would
            // refuse them.
            var serverProvider = new BinaryServerFormatterSinkProvider { TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Full };
            var channel = new TcpChannel(settings, new BinaryClientFormatterSinkProvider(), serverProvider);
            ChannelServices.RegisterChannel(channel, false);
            // The channel's first URI carries the port that was chosen. Passing it through Uri
            // yields a form ending in "/", so Connect can append the service name directly.
            var uri = new Uri(((ChannelDataStore)channel.ChannelData).ChannelUris[0]).ToString();
            Repository.GetOrCreate().CurrentUri = uri;
            // Singleton mode gives every client of this domain one shared RemoteRepository,
            // published under its type name.
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(RemoteRepository), typeof(RemoteRepository).Name, WellKnownObjectMode.Singleton);
            return uri;
        }

        public static RemoteRepository Connect(string uri)
        {
            // GetObject only builds a proxy; the peer is first contacted on the first call, not
            // here.
            var remote = (RemoteRepository)Activator.GetObject(typeof(RemoteRepository), uri + typeof(RemoteRepository).Name);
            Repository.GetOrCreate().RegsiterRemoteRepository(uri, remote);
            return remote;
        }

        /// <summary>
        /// Called through the proxy, so it runs in the peer domain and registers Calc in the peer's
        /// repository before serving it.
        /// </summary>
        public string Start()
        {
            Helpers.RegisterMethods("Calc", new Calculator());
            return Serve("P085Peer");
        }

        public void PushTo(string name, string uri)
        {
            // Runs in the peer: Connect returns a proxy to the local repository, and RegisterAll
            // hands it the peer's definitions under name, tagged with the peer's own URI.
            Repository.GetOrCreate().RegisterAll(name, Repository.GetOrCreate().CurrentUri, Connect(uri));
        }
    }

    /// <summary>
    /// Tests in this collection run one at a time, since the repository is shared per domain.
    /// </summary>
    [Collection("ACT repository")]
    public class RemoteRepositoryTests : IDisposable
    {
        private readonly AppDomain _peerDomain;

        public RemoteRepositoryTests()
        {
            // The peer domain uses this domain's base directory, so it can load the test and ACT
            // assemblies.
            _peerDomain = AppDomain.CreateDomain("Peer", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory });
        }

        public void Dispose()
        {
            AppDomain.Unload(_peerDomain);
        }

        [Fact]
        public void ActionsAndOperatorsOfAPeerRunInThePeer()
        {
            // RepositoryPeer derives from MarshalByRefObject, so this returns a proxy and its
            // methods execute in the peer domain.
            var peer = (RepositoryPeer)_peerDomain.CreateInstanceAndUnwrap(typeof(RepositoryPeer).Assembly.FullName, typeof(RepositoryPeer).FullName);
            var peerUri = peer.Start();
            var localUri = RepositoryPeer.Serve("P085Local");
            RepositoryPeer.Connect(peerUri);
            peer.PushTo("Peer", localUri);

            var repository = Repository.GetOrCreate();
            Assert.NotNull(repository.FindCategory("Peer.Statements"));
            Assert.IsType<RemoteActionDefinition>(repository.FindAction("Peer.Statements.Loop"));

            // "Peer.Calc.Domain" joins the push name "Peer" with the "Calc" name given to
            // RegisterMethods in the peer.
            var where = repository.CreateOperatorInstance("Peer.Calc.Domain");
            Assert.IsType<RemoteOperatorInstance>(where);
            Assert.Equal("Peer", where.GetValue());

            var add = repository.CreateOperatorInstance("Peer.Calc.Add");
            add.SetInputValue("a", 1.5);
            add.SetInputValue("b", 2.0);
            // Runs remotely: 1.5 + 2.0 = 3.5, and the set input value reads back unchanged.
            Assert.Equal(3.5, add.GetValue());
            Assert.Equal(1.5, add.GetInputValue("a"));

            // A loop of the peer fires a local action, which reads the loop's current item back.
            var calculator = new Calculator();
            Helpers.RegisterMethods("P085Remote", calculator);
            var loop = repository.CreateActionInstance("Peer.Statements.Loop");
            var receive = repository.CreateActionInstance("P085Remote.Receive");
            // Binds receive's "value" input to the loop's "IteratorValue" output before the loop
            // runs.
            receive.SetInputValue("value", new ActionInstanceArgument(loop) { OutputName = "IteratorValue" });
            loop.SetInputValue("Enumerable", new[] { "a", "b" });
            loop.AttachActionToEvent("Iterator", receive);

            // The loop runs in the peer and fires receive across the channel once for each of "a"
            // and "b".
            loop.Execute();

            Assert.Equal(new object[] { "a", "b" }, calculator.Received);
            // The attached action reads back as this domain's own instance, not a copy.
            Assert.Same(receive, Assert.Single(loop.GetActionsForEvent("Iterator")));

            // An input of the peer's operator bound to a local action's output reads back as that output.
            add.SetInputValue("b", new ActionInstanceArgument(receive) { OutputName = "Return" });
            var bound = Assert.IsType<ActionInstanceArgument>(add.GetInputExpression("b"));
            Assert.Same(receive, bound.ActionInstance);
            Assert.Equal("Return", bound.OutputName);
        }
    }
}
