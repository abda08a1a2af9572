// Stand-in for the logging and aspect part of the Aquasoft.Core framework (not served by any
// package registry). The logging service hands on to log4net; the aspect attributes are plain
// markers, since the framework's weaver that turns them into code is not rebuilt here.
using System;
using log4net;
using log4net.Config;

namespace Aquasoft.Core.Aspects
{
    [Flags]
    public enum MethodBoundaryStage
    {
        None = 0,
        Entry = 1,
        Success = 2,
        Exception = 4,
        Exit = 8,
    }
}

namespace Aquasoft.Core.Logging.Attributes
{
    using Aquasoft.Core.Aspects;

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
    public class LogAttribute : Attribute
    {
        public MethodBoundaryStage LoggingStages { get; set; }
    }
}

namespace Aquasoft.Core.Assertion.Attributes
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
    public class AssertAttribute : Attribute
    {
    }
}

namespace Aquasoft.Core.Logging.ObjectLogFormatters
{
    public interface IObjectLogFormatter
    {
        string Log(object o);
    }
}

namespace Aquasoft.Core.Logging
{
    public abstract class LoggingService
    {
        public static LoggingService Service { get; set; }

        public abstract object CreateLogger(Type type);

        public abstract bool IsErrorEnabled(object logger);

        public abstract void Error(object logger, string message, Exception exception);
    }
}

namespace Aquasoft.Core.Logging.Log4Net
{
    public class Log4NetLoggingService : LoggingService
    {
        /// <summary>
        /// True configures log4net from the log4net section of the application's configuration.
        /// </summary>
        public Log4NetLoggingService(bool configure)
        {
            if (configure)
                XmlConfigurator.Configure();
        }

        public override object CreateLogger(Type type) => LogManager.GetLogger(type);

        public override bool IsErrorEnabled(object logger) => ((ILog)logger).IsErrorEnabled;

        public override void Error(object logger, string message, Exception exception) => ((ILog)logger).Error(message, exception);
    }
}
