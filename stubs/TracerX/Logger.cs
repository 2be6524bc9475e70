/*
 * Stand-in for the TracerX logging library, which no registry here serves: only the member that
 * src/ calls, Logger.GetLogger(name), which hands back a named logger.
 */
namespace TracerX
{
    public class Logger
    {
        public string Name { get; private set; }

        public static Logger GetLogger(string name)
        {
            return new Logger { Name = name };
        }
    }
}
