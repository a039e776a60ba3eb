// The program's start: the phone with the app on it, driven from standard input.
// Commands, one a line (the screen is printed again after each):
//   tap N | type N TEXT | toggle N | back | web URL | link URI | answer ok|cancel|BUTTON |
//   menu | screen | wait | quit
using System;
using Xamarin.Essentials;

namespace DeviceStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Phone.EchoToConsole = true;
            Phone phone;
            try
            {
                phone = Phone.Start(FileSystem.AppDataDirectory);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("ERROR: the app did not start: " + e);
                return 1;
            }

            using (phone)
            {
                Console.Out.Write(phone.Screen());
                string line;
                while ((line = Console.In.ReadLine()) != null)
                {
                    string command = line.Trim();
                    if (command == "quit" || command == "exit")
                    {
                        break;
                    }

                    Console.Out.WriteLine("> " + command);
                    try
                    {
                        Console.Out.Write(phone.Do(command));
                    }
                    catch (Exception e)
                    {
                        Console.Error.WriteLine("ERROR: " + e);
                    }

                    Console.Out.Flush();
                }
            }

            return 0;
        }
    }
}
