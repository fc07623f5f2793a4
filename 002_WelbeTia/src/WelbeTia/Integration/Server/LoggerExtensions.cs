/*
 * Sends log messages to an ILogger and, when a console dialog is bound, to that dialog as well.
 * ParsedLog picks the level from a prefix in the message, then hands off to Log. Log writes to the
 * logger first. For the console copy it turns named placeholders into numbered ones so that
 * string.Format can fill them. BindConsoleDialog sets the shared static console that every call
 * uses.
 */
using Microsoft.Extensions.Logging;
using System.Text.RegularExpressions;
using System.Linq;

namespace WelbeTia.Integration.Server
{
    public static class LoggerExtensions
    {
        /// <summary>
        /// Shared by all loggers. While it is null, messages go only to the ILogger.
        /// </summary>
        private static FormConsole _Console = null;

        public static void BindConsoleDialog(FormConsole console)
        {
            _Console = console;
        }

        public static void ParsedLog(this ILogger logger, string message, RSComponent component, params object[] args)
        {    
            // The prefix check is case-sensitive, and the prefix stays in the text. For example,
            // "Warning: disk" is logged as Warning, while "warning: disk" is logged as
            // Information.
            LogLevel logLevel = message.StartsWith("Debug:") ? LogLevel.Debug : 
                                (message.StartsWith("Warning:") ? LogLevel.Warning : 
                                (message.StartsWith("Error:") ? LogLevel.Error : LogLevel.Information));

            Log(logger, logLevel, message, component, args);
        }

        public static void Log(this ILogger logger, LogLevel level, string message, RSComponent component, params object[] args)
        {
            // An empty message is dropped everywhere. A level other than these four reaches only
            // the console.
            if (message != "")
            {
                switch (level)
                {
                    case LogLevel.Debug:
                        logger.LogDebug(message, args);
                        break;

                    case LogLevel.Information:
                        logger.LogInformation(message, args);
                        break;

                    case LogLevel.Warning:
                        logger.LogWarning(message, args);
                        break;

                    case LogLevel.Error:
                        logger.LogError(message, args);
                        break;
                }
                
                // Console Dialog for debug purposes
                if (_Console != null && _Console.GetType().GetMethod("ReceiveStandardOutput") != null)
                {                    
                    // Matches braces that hold only letters, including "{}". For example, "{Port}
                    // on {Name}" becomes "{0} on {Name}" and then "{0} on {1}". A repeated name
                    // gets the same index, because Replace rewrites every occurrence at once.
                    string pattern = @"{([A-Za-z]*)}";
                    var index = 0;
                    var match = Regex.Match(message, pattern, RegexOptions.IgnoreCase);
                    while (match.Success)
                    {
                        message = message.Replace(match.Value, "{" + index.ToString() + "}");
                        match = Regex.Match(message, pattern, RegexOptions.None);
                        index++;
                    }
                    var messageParameterized = (args.Count() > 0) ? string.Format(message, args) : message;

                    _Console.ReceiveStandardOutput(level, messageParameterized, component);
                }
            }
        }
    }
}
