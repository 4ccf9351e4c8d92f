using System;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Text;

namespace Automation.SilverlightPlugin
{
    public class ClientSocket
    {
        #region Socket Delegates
        public delegate void OnMessageReceivedHandler(string Message);
        public event OnMessageReceivedHandler OnMessageReceived;
        public delegate void OnConnectedHandler();
        public event OnConnectedHandler OnConnected;
        #endregion
        
        #region Variables
        Socket _socket;
        DnsEndPoint _endPoint;
        private string ClientName;
        #endregion
       
        #region Public methods
        public void Connect(string IPAddress, int PortNo)
        {
            //'endPoint' : is the target back-end service
            //'socket' : is the communication channel to send/receive data
            Random random = new Random();
            // The name carries a random number from 0 to 998, so two clients can get the same
            // name.
            ClientName = "Client " + random.Next(0, 999);

            _endPoint = new DnsEndPoint(IPAddress, PortNo);
            // Only IPv4 TCP is used.
            _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

            SocketAsyncEventArgs connectArgs = new SocketAsyncEventArgs();
            connectArgs.UserToken = _socket;
            connectArgs.RemoteEndPoint = _endPoint;
            connectArgs.Completed += new EventHandler<SocketAsyncEventArgs>(OnSocketConnectCompleted);

            // A connect that completes at once raises no Completed event, so it is handled here.
            if (!_socket.ConnectAsync(connectArgs)) OnSocketConnectCompleted(_socket, connectArgs);
        }

        private void OnSocketConnectCompleted(object sender, SocketAsyncEventArgs e)
        {
            // Create a buffer which will hold incoming data.
            byte[] dataBuffer = new byte[20000];
            // One 20000-byte buffer is reused for every receive, so each message handed on is at
            // most that long.
            e.SetBuffer(dataBuffer, 0, dataBuffer.Length);


            // As soon as a connection is established, modify event handler 
            // to handle asynchronous receive events
            e.Completed -= new EventHandler<SocketAsyncEventArgs>(OnSocketConnectCompleted);
            // The same event args are switched from the connect handler to the receive handler, so
            // the connect handler must be detached first or it would run on every receive.
            e.Completed += new EventHandler<SocketAsyncEventArgs>(OnSocketReceive);

            Socket s = (Socket)e.UserToken;

            string conArgs = string.Empty;
            if (!_socket.Connected)
            {
                conArgs = "Connection to the server failed, reload page and try again. \n";
            }
            else
            {
                conArgs = "Connected to ChatServer.";
                // OnConnected is raised only when the socket really connected; the status text is
                // not sent anywhere.
                if (OnConnected != null) OnConnected();

                // Start waiting for data to come back from service, once registered. A receive
                // that completes at once raises no Completed event, so it is handled here.
                if (!s.ReceiveAsync(e)) OnSocketReceive(s, e);
            }            
        }

        private void OnSocketReceive(object sender, SocketAsyncEventArgs e)
        {
            // Each pass handles one completed receive; the loop goes on while the next receive also
            // completes at once. A connection that the service closed ends it.
            do
            {
                if (e.SocketError != SocketError.Success || e.BytesTransferred == 0)
                    return;
                try
                {
                    // Each receive is decoded on its own, so a message split over two receives arrives
                    // as two strings, and a multi-byte character cut at the split is garbled.
                    string Message = Encoding.UTF8.GetString(e.Buffer, e.Offset, e.BytesTransferred);
                    if (OnMessageReceived != null) OnMessageReceived(Message);
                }
                catch (Exception)
                { }

                // Listen for next packet. It is always posted, even after a decoding error in the
                // handler.
            }
            while (!((Socket)e.UserToken).ReceiveAsync(e));
        }
       
        public void Send(string Message)
        {
            // Messages are dropped silently while the socket is not connected.
            if (_socket.Connected)
            {
                try
                {
                    // Allocate a byte buffer that will hold the XML data 
                    // that has to be sent to the server 
                    List<ArraySegment<byte>> arrData = new List<ArraySegment<byte>>();

                    if(!string.IsNullOrEmpty(Message))
                    Message = Regex.Replace(Message, @"\p{C}+", string.Empty);
                    
                    arrData.Add(new ArraySegment<byte>((Encoding.UTF8.GetBytes(Message))));
                    // Each send gets its own event args, made like the connect's, so a send made
                    // while an earlier one is still pending does not find them in use.
                    SocketAsyncEventArgs sendEventArgs = new SocketAsyncEventArgs();
                    sendEventArgs.RemoteEndPoint = _endPoint;
                    sendEventArgs.BufferList = arrData;

                    // Post a send request to the socket. 
                    _socket.SendAsync(sendEventArgs);
                }
                catch (Exception exe)
                {
                    // An error is reported once as "ERROR:..." and a failing error message is not
                    // sent again, which stops endless recursion.
                    if (Message == null || !Message.StartsWith("ERROR:"))
                        Send("ERROR:" + exe.Message);
                }
            }
        }
        #endregion
    }
}
