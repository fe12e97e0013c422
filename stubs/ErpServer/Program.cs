// Stand-in for the ERP server the app syncs with: the console start of the server stand-in.
// Usage: dotnet run --project stubs/ErpServer -- [--port N] [--data path]
using System;
using System.IO;
using System.Threading;

namespace ErpServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 8089;
            string dataFile = Path.Combine(AppContext.BaseDirectory, "data.json");

            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port" && i + 1 < args.Length)
                    port = int.Parse(args[++i]);
                else if (args[i] == "--data" && i + 1 < args.Length)
                    dataFile = args[++i];
                else
                {
                    Console.Error.WriteLine("usage: ErpServer [--port N] [--data path]");
                    return 2;
                }
            }

            using (var host = new ErpServerHost(port, dataFile))
            {
                host.Start();
                Console.WriteLine($"ERP server stand-in listening on http://127.0.0.1:{port}/messages (data: {dataFile})");

                var stop = new ManualResetEventSlim(false);
                Console.CancelKeyPress += (s, e) =>
                {
                    e.Cancel = true;
                    stop.Set();
                };
                stop.Wait();
            }
            return 0;
        }
    }
}
