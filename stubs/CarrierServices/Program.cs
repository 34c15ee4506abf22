// Stand-in carriers' and report server: serves on the prefix given on the command line until
// Enter is pressed or the process is ended.
using System;
using System.Threading;

namespace CarrierServices
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8088/";
            using (new CarrierServer(prefix))
            {
                Console.WriteLine("Carrier stand-in listening on " + prefix);
                if (Console.In.ReadLine() == null)
                    Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
