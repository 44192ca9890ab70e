// Starts the stand-in for the agency's geographic search API; see ItemsServer.cs.
using System;
using System.Threading;

namespace GovDataApi
{
    public static class Program
    {
        /// <summary>
        /// Takes the listen prefix as its argument, by default http://127.0.0.1:5000/.
        /// </summary>
        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:5000/";
            using (new ItemsServer(prefix))
            {
                Console.WriteLine("Answering GET " + prefix + "api/Items until stopped with Ctrl+C.");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
