using System;
using System.IO;
using EvdaRo.SharpPlus.FileSystem;

namespace EvdaRo.SharpPlus.Serialization
{
    /// <summary>
    /// Handles saving an loading of generic configurations/settings.
    /// </summary>
    public static class Config
    {
        /// <summary>
        /// Loads a file into a class and returns it.
        /// </summary>
        /// <typeparam name="DataClass">The class containing data to load</typeparam>
        /// <param name="FileName">File to load from.</param>
        public static DataClass Load<DataClass>(string FileName)
        {
            // A missing file is first written with a default instance so the read below always
            // finds one. The first load returns defaults, and DataClass needs a public
            // parameterless constructor.
            if (!File.Exists(FileName))
                Save(Activator.CreateInstance<DataClass>(), FileName);
            return JSONSerializer.Deserialize<DataClass>(File.ReadAllText(FileName));
        }
        /// <summary>
        /// Saves a class into a file.
        /// </summary>
        /// <typeparam name="DataClass">The class containing data to save</typeparam>
        /// <param name="Src">Object to save.</param>
        /// <param name="FileName">File to save to.</param>
        public static void Save<DataClass>(this DataClass Src, string FileName)
        {
            // Config files are written unindented, unlike the serializer's indented default.
            File.WriteAllText(FileName, JSONSerializer.Serialize(Src, false));
        }
    }
}
