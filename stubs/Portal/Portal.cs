// Stand-in for the vehicle portal's AppAPI (not reachable from here): a plain HTTP listener on
// loopback that answers GET /api/AppAPI?UserID=&AssetID=&TrackCommand= from the user and vehicle
// records in portal.json, with ReturnCode 1 and the asked value, or ReturnCode 0 and a
// ReturnMessage for an unknown user, vehicle or command.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Portal
{
    public class PortalUser
    {
        public string UserID { get; set; }
        public string Username { get; set; }
        public List<PortalAsset> Assets { get; set; } = new List<PortalAsset>();
    }

    public class PortalAsset
    {
        public string AssetID { get; set; }
        public string VanSerialNumber { get; set; }
        public bool AlertStatus { get; set; }
    }

    public class PortalServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        public List<PortalUser> Users { get; }
        public string Address { get; }

        /// <summary>Starts the portal on a free loopback port with the records of the given file.</summary>
        public PortalServer(string dataFile = null)
        {
            dataFile = dataFile ?? Path.Combine(AppContext.BaseDirectory, "portal.json");
            Users = JsonConvert.DeserializeObject<List<PortalUser>>(File.ReadAllText(dataFile));
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            int port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            Address = "http://127.0.0.1:" + port;
            listener.Prefixes.Add(Address + "/");
            listener.Start();
            Task.Run(Serve);
        }

        async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                var query = context.Request.QueryString;
                var reply = context.Request.Url.AbsolutePath == "/api/AppAPI"
                    ? Answer(query["UserID"], query["AssetID"], query["TrackCommand"])
                    : null;
                context.Response.StatusCode = reply == null ? 404 : 200;
                var body = Encoding.UTF8.GetBytes(reply == null ? "" : JsonConvert.SerializeObject(reply));
                context.Response.ContentType = "application/json";
                await context.Response.OutputStream.WriteAsync(body, 0, body.Length);
                context.Response.Close();
            }
        }

        public Dictionary<string, object> Answer(string userID, string assetID, string command)
        {
            var reply = new Dictionary<string, object> { ["UserID"] = userID, ["TrackCommand"] = command, ["ReturnCode"] = 0 };
            var user = Users.FirstOrDefault(u => u.UserID == userID);
            var asset = user?.Assets.FirstOrDefault(a => a.AssetID == assetID);
            if (user == null) reply["ReturnMessage"] = "Unknown user";
            else if (command == "getuser") { reply["Username"] = user.Username; reply["ReturnCode"] = 1; }
            else if (command != "getserialnumber" && command != "getalertstatus") reply["ReturnMessage"] = "Unknown command";
            else if (asset == null) reply["ReturnMessage"] = "Unknown vehicle";
            else
            {
                reply["VanSerialNumber"] = asset.VanSerialNumber;
                reply["AlertStatus"] = asset.AlertStatus;
                reply["ReturnCode"] = 1;
            }
            return reply;
        }

        public void Dispose() => listener.Close();
    }
}
