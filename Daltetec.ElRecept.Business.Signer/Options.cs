using System;
using System.IO;
using Newtonsoft.Json;

namespace Daltetec.ElRecept.Business.Signer
{
    /// <summary>
    /// The user's options, kept as JSON beside the log folder.
    /// </summary>
    public class Options
    {
        public string Language { get; set; }

        private static string OptionsPath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), @"Sollaren s.r.o\E-recept Signer\options.json");

        /// <summary>
        /// The saved options, or empty options when none were saved yet.
        /// </summary>
        public static Options LoadOptions()
        {
            if (!File.Exists(OptionsPath))
                return new Options();
            return JsonConvert.DeserializeObject<Options>(File.ReadAllText(OptionsPath));
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(OptionsPath));
            File.WriteAllText(OptionsPath, JsonConvert.SerializeObject(this));
        }
    }
}
