/*
 * Connects the plugin to a socket service, announces it once connected, and runs each received
 * command against the Silverlight visual tree. InitializeClientSocket wires the connect and
 * message handlers before calling Connect, so neither event is missed. For each command an
 * AASLExecutorEngine is built with the current root object, run on the dispatcher, and its Result
 * is sent back. A PING is answered with PING:WORKING while a command is running, using the shared
 * isWorking flag.
 */
using System;
using System.Net;
using System.Windows.Controls;
using System.Windows;

namespace Automation.SilverlightPlugin
{
    public static class InjectPlugin
    {
        /// <summary>
        /// This is the one client both handlers send through, and only InitializeClientSocket
        /// creates it.
        /// </summary>
        static ClientSocket socketClient;

        public static DependencyObject ObjectToPlay
        {
            get { return _objectToPlay; }
            set { _objectToPlay = value; }
        }

        static public FrameworkElement _rootElement = null;
        private static DependencyObject _objectToPlay = null;

        public static void InitializeClientSocket()
        {
            socketClient = new ClientSocket();
            socketClient.OnConnected += new ClientSocket.OnConnectedHandler(socketClient_OnConnected);
            socketClient.OnMessageReceived += new ClientSocket.OnMessageReceivedHandler(socketClient_OnMessageReceived);
            socketClient.Connect("127.0.0.1", 4530);
        }

        private static AASLExecutorEngine ExecuteEngine = null;
        /// <summary>
        /// The flag is volatile because the dispatcher thread writes it and PING handling reads it
        /// on the socket's receiving thread.
        /// </summary>
        private static volatile bool isWorking = false;

        private static void socketClient_OnMessageReceived(string Message)
        {
            // Messages starting with "ClientID" are ignored. Commands are handled on the UI thread,
            // because the visual tree can only be touched from the dispatcher. A PING is answered
            // here, on the receiving thread, since the dispatcher is busy with a running command.
            if (!Message.StartsWith("ClientID"))
            {
                try
                {
                    if (!string.IsNullOrEmpty(Message))
                    {
                        Action handle = new Action(()=>
                        {
                            if (!Message.StartsWith("PING"))
                            {
                                isWorking = true;
                                ExecuteEngine = new AASLExecutorEngine(Message);
                                // The root element is looked up again for each command, so each
                                // command sees the tree as it is at that moment.
                                ExecuteEngine.RootElement = new AASLCommon().GetRootObject() as FrameworkElement;

                                ExecuteEngine.ExecuteServerRequest();

                                while (!ExecuteEngine.IsSuccess)
                                {

                                }
                                isWorking = false;
                                // An empty or null Result sends no reply.
                                if (!string.IsNullOrEmpty(ExecuteEngine.Result))
                                    socketClient.Send(ExecuteEngine.Result);
                                ExecuteEngine = null;

                            }
                            else
                            {
                                // A PING that arrives while no command is running gets no reply.
                                if (isWorking)
                                    socketClient.Send("PING:WORKING");

                            }
                        });
                        if (Message.StartsWith("PING")) handle(); else Deployment.Current.Dispatcher.BeginInvoke(handle);
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteLine("InjectPlugin", "socketClient_OnMessageReceived", ex.Message);
                }
            }
        }
        static void socketClient_OnConnected()
        {
            // The first message after connecting registers this client with the service.
            socketClient.Send("Configuration:Service;SilverLight;");
        }

        static void wc_OpenReadCompleted(object sender, OpenReadCompletedEventArgs e)
        {
            // The downloaded stream is loaded as an assembly part only when the read finished
            // without an error and was not cancelled.
            if (e.Error == null && !e.Cancelled)
            {
                AssemblyPart assemblyPart = new AssemblyPart();
                assemblyPart.Load(e.Result);
            }
        }
    }
}
