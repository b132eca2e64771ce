/*
 * Converts a SerialObject to and from bytes with BinaryFormatter, in memory or through a file. The
 * file methods only wrap the byte methods, so a saved file and a byte array share one format, and
 * the file methods throw whatever File.ReadAllBytes or File.WriteAllBytes throws.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace InitiativeTrackerCommon
{
    public static class Serials
    {
        public static void Serialize(string file, SerialObject so)
        {
            File.WriteAllBytes(file, SerializeBytes(so));
        }

        /// <summary>
        /// Throws when the file is missing or unreadable; callers rely on that to start empty.
        /// </summary>
        public static SerialObject Deserialize(string file)
        {
            return DeserializeBytes(File.ReadAllBytes(file));
        }

        public static SerialObject DeserializeBytes(byte[] bytes)
        {
            using (var stream = new MemoryStream(bytes))
            {
                // Bytes that are not a binary-formatted graph make Deserialize throw, and a graph
                // of another type fails at the cast.
                return (SerialObject) new BinaryFormatter().Deserialize(stream);
            }
        }

        public static byte[] SerializeBytes(SerialObject so)
        {
            using (var stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, so);
                return stream.ToArray();
            }
        }
    }
}
