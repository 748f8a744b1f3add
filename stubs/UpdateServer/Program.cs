// Starts the update server stand-in (UpdateServerStandIn.cs): dotnet run --project stubs/UpdateServer -- FOLDER [PORT]
using System;
using QuadeRex.Stubs;

string folder = args.Length > 0 ? args[0] : ".";
int port = args.Length > 1 ? int.Parse(args[1]) : 5080;
using (UpdateServerStandIn server = new UpdateServerStandIn(folder, port))
{
    Console.WriteLine("Serving firmware from " + folder + " at " + server.BaseUrl + "; set QUADEREX_UPDATE_SERVER=" + server.BaseUrl);
    Console.WriteLine("Press Enter to stop.");
    Console.ReadLine();
}
