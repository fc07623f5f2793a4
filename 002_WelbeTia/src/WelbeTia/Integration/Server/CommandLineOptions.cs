/*
 * Options read by the CommandLine parser; Port is 0 when -p or --Port is not given.
 */
using CommandLine;

namespace WelbeTia.Integration.Server
{
    public class CommandLineOptions
    {
        [Option('p', "Port", Default = 0, Required = false, HelpText = "Port on which server will listen to incoming requests")]
        public int Port { get; set; }
    }
}
