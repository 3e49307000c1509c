// Starts the stand-in services (StandInServices.cs) on 127.0.0.1 until Enter is pressed.
// Usage: mono StandInServices.exe [port [user [password]]]
//        (defaults: 8736, "kunde@example.invalid", "geheim"; the program's settings point at port 8736)
namespace StandInServices
{
    using System;

    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8736;
            using (StandInServices services = new StandInServices())
            {
                if (args.Length > 1) services.User = args[1];
                if (args.Length > 2) services.Password = args[2];
                services.Start(port);
                Console.WriteLine("Stand-in services at {0} (account {1}). Enter ends it.", services.BaseUrl, services.User);
                Console.ReadLine();
            }
        }
    }
}
