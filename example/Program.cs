using System;
using System.Text.Json;

namespace Pelriro.Host
{
    /// <summary>
    /// Usage: Pelriro.Host DATABASE_FILE [--user ID] [--company ID] [--cache on|off]. Reads one call a line on
    /// standard input, "contract method [JSON arguments]", and prints each result.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: Pelriro.Host DATABASE_FILE [--user ID] [--company ID] [--cache on|off]");
                return 2;
            }
            var settings = new HostSettings { DatabaseFile = args[0] };
            for (int i = 1; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--user") settings.UserId = int.Parse(args[i + 1]);
                if (args[i] == "--company") settings.CompanyId = int.Parse(args[i + 1]);
                if (args[i] == "--cache") settings.CmcCache = args[i + 1] == "on";
            }
            using (var host = new ApplicationHost(settings))
            {
                host.Sessions.Published += (topic, changes) => Console.WriteLine("published: " + topic + " " + JsonSerializer.Serialize(changes));
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    if (line.Trim().Length > 0) Console.WriteLine(host.Call(line));
                }
            }
            return 0;
        }
    }
}
