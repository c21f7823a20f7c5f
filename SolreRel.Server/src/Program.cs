/*
 * Hosts SolreRelService on one Windows-authenticated TCP endpoint at port 9000, serving calls
 * until a line is read from the console, then closes the host.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using SolreRel.Service;

namespace SolreRel.Server
{
    class Program
    {
        static void Main(string[] args)
        {
            ServiceHost myServiceHost = new ServiceHost(typeof(SolreRelService));
            NetTcpBinding tcpBinding = new NetTcpBinding();
            tcpBinding.Security.Transport.ClientCredentialType = TcpClientCredentialType.Windows;
            myServiceHost.AddServiceEndpoint(typeof(IAPlanService), tcpBinding, "net.tcp://localhost:9000/srv");
            myServiceHost.Open();
            // Blocks the main thread so the open host keeps serving; pressing Enter lets Main
            // reach Close.
            Console.ReadLine();

            myServiceHost.Close();
        }
    }
}
