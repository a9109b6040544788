using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

namespace ML
{
    [Obfuscation(ApplyToMembers = true, Exclude = true)]
    public static class SerializationHelper
    {
        /// <summary>
        /// Serializes an instance of object passed in into a XML files
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="fileName"></param>
        public static void Serialize(object obj, String fileName)
        {
            // The false argument overwrites any existing file. A bare name lands next to the
            // executable.
            using (StreamWriter rtr = new StreamWriter(GetFolderWithPath(fileName), false))
            {
                Serialize(obj, rtr);
            }
        }

        /// <summary>
        /// Serializes the object passed in into the string buffer sent in
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="sb"></param>
        public static void Serialize(object obj, ref StringBuilder sb)
        {
            // Appends to the caller's builder; existing content is kept ahead of the new XML.
            using (StringWriter rtr = new StringWriter(sb))
            {
                Serialize(obj, rtr);
            }
        }

        /// <summary>
        /// Serializes the object passed in to the text writer 
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="rtr"></param>
        public static void Serialize(object obj, TextWriter rtr)
        {
            // Uses the runtime type, so a derived object writes its own members, but it must have
            // a public parameterless constructor.
            XmlSerializer s = new XmlSerializer(obj.GetType());
            s.Serialize(rtr, obj);
        }

        /// <summary>
        /// Derializes the object assumed to be in the string builder.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sb"></param>
        /// <returns></returns>
        public static T DeSerialize<T>(StringBuilder sb) where T : new()
        {
            using (StringReader rdr = new StringReader(sb.ToString()))
            {
                return DeSerialize<T>(rdr);
            }
        }

        /// <summary>
        /// Derializes the object from the XML file sent in
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static T DeSerialize<T>(String fileName) where T : new()
        {
            // Path resolution matches Serialize, so the same bare name finds the saved file.
            fileName = GetFolderWithPath(fileName);

            if (File.Exists(fileName))
            {
                using (StreamReader rdr = new StreamReader(fileName))
                {
                    return DeSerialize<T>(rdr);
                }
            }
            else
            {
                // A missing file gives default settings, not an exception; a malformed file still
                // throws from the serializer.
                return new T();
            }
        }

        /// <summary>
        /// Derializes the object using the Text reader sent in 
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="rdr"></param>
        /// <returns></returns>
        public static T DeSerialize<T>(TextReader rdr) where T : new()
        {
            XmlSerializer s = new XmlSerializer(typeof(T));
            return (T)s.Deserialize(rdr);
        }

        public static String GetFolderWithPath(String fileName)
        {
            string fileNameOnly = Path.GetFileName(fileName);

            // Any name with a directory part, relative or absolute, is used as given; only a bare
            // file name is resolved against the entry assembly folder.
            if (fileNameOnly != fileName)
                // Absolute path specified so use that 
                return fileName;

            // Prepend the .exe folder path
            return Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), fileNameOnly);
        }
    }
}
