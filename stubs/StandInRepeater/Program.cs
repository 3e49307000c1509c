// Starts the stand-in repeater (StandInRepeater.cs) on 127.0.0.1 until Enter is pressed.
// Usage: mono StandInRepeater.exe [port [serial [version [model [restart-seconds]]]]]
//        (defaults: 8780, "W100SN0001", "1.0.0", "Speedport W 100", 30)
namespace StandInRepeater
{
    using System;

    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8780;
            string serial = args.Length > 1 ? args[1] : "W100SN0001";
            string version = args.Length > 2 ? args[2] : "1.0.0";
            string model = args.Length > 3 ? args[3] : "Speedport W 100";
            using (StandInRepeater repeater = new StandInRepeater(model, serial, version))
            {
                if (args.Length > 4)
                    repeater.RestartDelay = TimeSpan.FromSeconds(int.Parse(args[4]));
                repeater.Start(port);
                Console.WriteLine("Stand-in repeater {0} (serial {1}, firmware {2}) at {3}. Enter ends it.",
                    model, serial, version, repeater.Address);
                Console.ReadLine();
            }
        }
    }
}
