using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.ServiceModel;
using System.Threading;
using SolreRel.Service;
using Xunit;

// The tests share one database and one server port.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SolreRel.Tests
{
    /// <summary>
    /// Resets the Schedule database to a small known data set and starts the server as its
    /// README start command does.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        public const string Url = "net.tcp://localhost:9000/srv";
        private readonly Process server;

        public ServerFixture()
        {
            Db.Reset();
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SolreRel.Server.exe");
            bool mono = Type.GetType("Mono.Runtime") != null;
            server = Process.Start(new ProcessStartInfo(mono ? "mono" : exe, mono ? "\"" + exe + "\"" : "")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory
            });
            for (int i = 0; i < 100; i++)
            {
                try { using (new System.Net.Sockets.TcpClient("localhost", 9000)) return; }
                catch (System.Net.Sockets.SocketException) { Thread.Sleep(200); }
            }
            throw new InvalidOperationException("server did not start");
        }

        public void Dispose()
        {
            server.StandardInput.WriteLine();
            if (!server.WaitForExit(10000)) server.Kill();
        }
    }

    /// <summary>
    /// A connected planner as 003's MainViewModel joins it: a duplex channel whose callbacks
    /// are queued here for the test to wait on.
    /// </summary>
    [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public class Planner : IAPlanCallback, IDisposable
    {
        public readonly string User;
        public readonly IAPlanService Proxy;
        private DuplexChannelFactory<IAPlanService> factory;
        private readonly List<Tuple<string, object[]>> calls = new List<Tuple<string, object[]>>();

        public Planner(string user)
        {
            User = user;
            NetTcpBinding binding = new NetTcpBinding() { MaxReceivedMessageSize = 2147483640, MaxBufferSize = 1235465536 };
            // Mono's CreateChannel leaves a completed TransactionScope on its thread, and the
            // instance context would post callbacks to the test runner's synchronization context;
            // a thread of its own, which has none, keeps both away from the tests.
            IAPlanService proxy = null;
            Thread t = new Thread(() =>
            {
                factory = new DuplexChannelFactory<IAPlanService>(new InstanceContext(this), binding, new EndpointAddress(ServerFixture.Url));
                proxy = factory.CreateChannel();
            });
            t.Start();
            t.Join();
            Proxy = proxy;
        }

        /// <summary>Subscribes the user and waits until the server has answered with its undo state.</summary>
        public Planner Subscribe()
        {
            Proxy.Subscribe(User);
            Next("UndoRedoAvailable");
            Clear();
            return this;
        }

        /// <summary>Waits for the first callback of the given name not yet taken and returns its arguments.</summary>
        public object[] Next(string callback)
        {
            lock (calls)
            {
                while (true)
                {
                    int i = calls.FindIndex(c => c.Item1 == callback);
                    if (i >= 0)
                    {
                        object[] args = calls[i].Item2;
                        calls.RemoveAt(i);
                        return args;
                    }
                    if (!Monitor.Wait(calls, 30000)) throw new TimeoutException(callback + " did not arrive");
                }
            }
        }

        public bool Has(string callback)
        {
            lock (calls) return calls.Exists(c => c.Item1 == callback);
        }

        /// <summary>Drops the callbacks received so far.</summary>
        public void Clear()
        {
            lock (calls) calls.Clear();
        }

        /// <summary>Runs inside each callback, before it returns to the service.</summary>
        public Action<string> Received;

        private void Add(string name, params object[] args)
        {
            lock (calls)
            {
                calls.Add(Tuple.Create(name, args));
                Monitor.PulseAll(calls);
            }
            if (Received != null) Received(name);
        }

        public void OnUserUpdated(string usr, string name, int inactiveMin) { Add("OnUserUpdated", usr, name, inactiveMin); }
        public void OnUserRemoved(string usr) { Add("OnUserRemoved", usr); }
        public void OnGetCustomerFinished(System.Collections.ObjectModel.ObservableCollection<CustIBaseView> cust) { Add("OnGetCustomerFinished", cust); }
        public void OnGetAssignmentsFinished(System.Collections.ObjectModel.ObservableCollection<AssignmentIBaseView> assignments) { Add("OnGetAssignmentsFinished", assignments); }
        public void OnGetEmployeesFinished(System.Collections.ObjectModel.ObservableCollection<Employee> employees, Regiogroup[] regiogroups) { Add("OnGetEmployeesFinished", employees, regiogroups); }
        public void OnAssignmentUpdate(AssignmentDistr a) { Add("OnAssignmentUpdate", a); }
        public void OnCreateAssignmentCallback(AssignmentIBaseView a, bool panToAssignment) { Add("OnCreateAssignmentCallback", a, panToAssignment); }
        public void OnOpenFailureUpdate(System.Collections.ObjectModel.ObservableCollection<CustIBaseView> failures) { Add("OnOpenFailureUpdate", failures); }
        public void OnHeatmapUpdate(SolreRel.ViewModel.HeatMapViewModel[] hm) { Add("OnHeatmapUpdate", new object[] { hm }); }
        public void OnRouteplanFinished() { Add("OnRouteplanFinished"); }
        public void OnMessageUpdate(Message[] msg) { Add("OnMessageUpdate", new object[] { msg }); }
        public void OnUndoRedo(AssignmentUndoRedo a) { Add("OnUndoRedo", a); }
        public void UndoRedoAvailable(bool undo, bool redo) { Add("UndoRedoAvailable", undo, redo); }
        public string GetUserId() { return User; }

        public void Dispose()
        {
            try { Proxy.Unsubscribe(User); factory.Close(); }
            catch (CommunicationException) { factory.Abort(); }
        }
    }
}
