using Newtonsoft.Json;

namespace EvdaRo.SharpPlus.Serialization
{
    /// <summary>
    /// Provides a common interface for data serializers.
    /// </summary>
    public static class JSONSerializer
    {
        /// <summary>
        /// Serializes an object into a string.
        /// </summary>
        /// <param name="Src">Object to serialize.</param>
        /// <param name="Indented">Whether or not to indent sub-objects.</param>
        /// <returns></returns>
        public static string Serialize<DataClass>(DataClass Src, bool Indented = true)
        {
            // Indented is the default here, so callers wanting compact output, as Config does,
            // must pass false.
            return JsonConvert.SerializeObject(Src, Indented ? Formatting.Indented : Formatting.None);
        }
        /// <summary>
        /// Deserializes a string into an object.
        /// </summary>
        /// <typeparam name="DataClass">Object to deserialize.</typeparam>
        /// <param name="Src">String to deserialize.</param>
        /// <returns></returns>
        public static DataClass Deserialize<DataClass>(string Src)
        {
            // Newtonsoft returns default(DataClass) for empty or whitespace-only input rather than
            // throwing.
            return JsonConvert.DeserializeObject<DataClass>(Src);
        }
    }
}
