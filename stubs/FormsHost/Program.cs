// Stand-in for the phone: starts the app and feeds it the lines of standard input until it closes.
using System;

namespace FormsHost
{
    public static class Program
    {
        public static void Main()
        {
            var host = PhoneHost.Start(Console.Out);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                try
                {
                    host.Execute(line);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex.Message);
                }
            }
        }
    }
}
