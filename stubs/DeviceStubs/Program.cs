// Starts a stand-in from the command line:
//   module IMAGE_FILE        the WiFi module on UDP 0.0.0.0:8899, firmware chunks appended to IMAGE_FILE
//   cloud ADDRESS PORT       the cloud server on TCP ADDRESS:PORT
using System;
using System.Threading;

namespace DeviceStubs
{
    static class Program
    {
        static void Main(string[] args)
        {
            if (args.Length == 2 && args[0] == "module")
                new ModuleStub(args[1]);
            else if (args.Length == 3 && args[0] == "cloud")
                new CloudStub(args[1], int.Parse(args[2]));
            else
            {
                Console.WriteLine("usage: DeviceStubs.exe module IMAGE_FILE | cloud ADDRESS PORT");
                return;
            }
            Console.WriteLine("listening: " + string.Join(" ", args));
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
