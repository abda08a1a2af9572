/*
 * Prepares the desktop client at startup. Init loads saved options and sets the default culture
 * for new threads, using "cs" when no language is set. ConfigureLogging is static and separate
 * from Init: outside the Development environment it points the root log4net rolling-file appender
 * at a per-user local folder.
 */
using System;
using System.IO;
using Aquasoft.Core.Aspects;
using Aquasoft.Core.Logging.Attributes;
using Daltetec.ElRecept.Business.Signer.Properties;
using log4net;
using log4net.Appender;
using log4net.Repository.Hierarchy;
using Newtonsoft.Json;

namespace Daltetec.ElRecept.Business.Signer
{
    public class WpfClientInitializerBase
    {
        /// <summary>
        /// Filled by Init, so overrides should call the base Init before reading it.
        /// </summary>
        protected Options options;

        [Log(LoggingStages = MethodBoundaryStage.Entry | MethodBoundaryStage.Success | MethodBoundaryStage.Exception | MethodBoundaryStage.Exit)]
        public virtual void Init(string[] args)
        {
            options = Options.LoadOptions();

            var lang = options.Language;
            if (string.IsNullOrEmpty(lang))
                lang = "cs";
            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = new System.Globalization.CultureInfo(lang);
            System.Globalization.CultureInfo.DefaultThreadCurrentUICulture =
                new System.Globalization.CultureInfo(lang);
		}

        public static string ConfigureLogging()
        {
            // Returning null tells the caller that log files were left where the configuration
            // puts them.
            if (Settings.Default.Environment == "Development")
                return null;

            var logPath = GetLocalLogPath();
            var hierarchy = (Hierarchy)LogManager.GetRepository();
            foreach (IAppender appender in hierarchy.Root.Appenders)
            {
                var rollingFile = appender as RollingFileAppender;
                // Only the root appender named "rollingFile" is moved, and others are left as they
                // are.
                if (rollingFile == null || rollingFile.Name != "rollingFile")
                    continue;
                rollingFile.File = Path.Combine(logPath, "log.txt");
                // The new File path takes effect only after ActivateOptions.
                rollingFile.ActivateOptions();
            }
            // The folder path is returned even when no appender matched.
            return logPath;
        }

		public static string GetLocalLogPath()
		{
			var logPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), @"Sollaren s.r.o\E-recept Signer\Log");
			// CreateDirectory creates any missing parent folders and does nothing if the folder
			// already exists.
			Directory.CreateDirectory(logPath);
            return logPath;
		}
    }
}
