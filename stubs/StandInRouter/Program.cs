// Starts the stand-in TR-064 router (StandInRouter.cs) on 127.0.0.1 until Enter is pressed.
// Usage: mono StandInRouter.exe [ssdp-port [router-password]]   (defaults: 1900, "geheim")
namespace StandInRouter
{
    using System;

    public static class Program
    {
        public static void Main(string[] args)
        {
            int ssdpPort = args.Length > 0 ? int.Parse(args[0]) : 1900;
            string password = args.Length > 1 ? args[1] : "geheim";
            using (StandInRouter router = new StandInRouter(password))
            {
                router.Start(ssdpPort);
                Console.WriteLine("Stand-in router: SSDP 127.0.0.1:{0}, description {1}, HTTPS port {2}. Enter ends it.",
                    router.SsdpPort, router.Location, router.HttpsPort);
                Console.ReadLine();
            }
        }
    }
}
