/*
 * Builds a save file as indented UTF-8 XML in a memory buffer, one element per serialized value,
 * and writes it to disk only on Close, after adding a hash attribute to the root. Each Serialize
 * call opens an element named after the value, stores the data in attributes whose names
 * SaveReader looks for, and closes it, so the nesting of calls becomes the nesting of elements.
 * The constructor opens the root element and Close closes it, so Close must come after every other
 * call.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

namespace A
{
    public sealed partial class SaveWriter : Serializer
    {
        /// <summary>
        /// Writes into stream; it is closed in Close, after which nothing more can be written.
        /// </summary>
        private XmlWriter writer;
        private MemoryStream stream;
        /// <summary>
        /// Destination file, written only by Close.
        /// </summary>
        private string path;
        
        /// <summary>
        /// Writes the XML declaration and opens the root element with version 14 as its first
        /// attribute; the root stays open until Close. The 32 KiB figure is only the stream's
        /// initial capacity.
        /// </summary>
        public SaveWriter(string path)
        {
            this.path = path;
            serializingVersion = 14;
            
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.Encoding = Encoding.UTF8;
            settings.NewLineChars = "\n";
            
            stream = new MemoryStream(32 * 1024);
            writer = XmlWriter.Create(stream, settings);
            writer.WriteStartDocument();
            BeginElement("LITDsavefile");
            writer.WriteStartAttribute("version");
            writer.WriteValue(serializingVersion);
            writer.WriteEndAttribute();
        }
        
        public override bool IsReading()
        {
            return false;
        }
        
        /// <summary>
        /// Closing the writer flushes its buffered output into the stream, which must happen before
        /// the bytes are read back. The buffer is hashed as a UTF-8 string and then reparsed, so
        /// the hash can be added to the root as an attribute before saving; the root's start tag
        /// has already been written by then.
        /// </summary>
        public override void Close()
        {
            EndElement(); // LITDsavefile
            writer.WriteEndDocument();
            writer.Close();
            
            stream.Seek(0L, SeekOrigin.Begin);
            byte[] buffer = ByteArray.Create((int)stream.Length);
            stream.Read(buffer, 0, buffer.Length);
            string hash = ComputeHash(Encoding.UTF8.GetString(buffer));
            
            XmlDocument document = new XmlDocument();
            stream.Seek(0L, SeekOrigin.Begin);
            document.Load(stream);
            
            XmlAttribute hashAttribute = document.CreateAttribute("hash");
            hashAttribute.Value = hash;
            document.DocumentElement.Attributes.SetNamedItem(hashAttribute);
            
            document.Save(path);
        }
        
        /// <summary>
        /// A value is stored as an attribute of an element named after it; for example, an int 5
        /// named score becomes a score element with intVal="5".
        /// </summary>
        public override bool Serialize(string name, ref int value)
        {
            BeginElement(name);
            writer.WriteAttributeString("intVal", value.ToString());
            EndElement();
            return true;
        }
        
        public override bool Serialize(string name, ref long value)
        {
            BeginElement(name);
            writer.WriteAttributeString("longVal", value.ToString());
            EndElement();
            return true;
        }
        
        public override bool Serialize(string name, ref string value)
        {
            BeginElement(name);
            writer.WriteAttributeString("strVal", value);
            EndElement();
            return true;
        }
        
        /// <summary>
        /// bool.TrueString and bool.FalseString are forms that bool.TryParse accepts when reading.
        /// </summary>
        public override bool Serialize(string name, ref bool value)
        {
            BeginElement(name);
            writer.WriteAttributeString("boolVal", value ? bool.TrueString : bool.FalseString);
            EndElement();
            return true;
        }
        
        /// <summary>
        /// The round-trip R format with invariant culture gives text that float.TryParse in
        /// SaveReader turns back into the same float, with '.' as the separator under any locale.
        /// </summary>
        public override bool Serialize(string name, ref Vector3 value)
        {
            BeginElement(name);
            var culture = System.Globalization.CultureInfo.InvariantCulture;
            writer.WriteAttributeString("x", value.x.ToString("R", culture));
            writer.WriteAttributeString("y", value.y.ToString("R", culture));
            writer.WriteAttributeString("z", value.z.ToString("R", culture));
            EndElement();
            return true;
        }
        
        public override bool Serialize(string name, ref Color value)
        {
            BeginElement(name);
            var culture = System.Globalization.CultureInfo.InvariantCulture;
            writer.WriteAttributeString("r", value.r.ToString("R", culture));
            writer.WriteAttributeString("g", value.g.ToString("R", culture));
            writer.WriteAttributeString("b", value.b.ToString("R", culture));
            writer.WriteAttributeString("a", value.a.ToString("R", culture));
            EndElement();
            return true;
        }
        
        /// <summary>
        /// Each item becomes a child entry element in enumeration order. An empty collection leaves
        /// an empty element, which reads back as an empty collection.
        /// </summary>
        public override bool SerializeStrings<T>(string name, ref T collection)
        {
            BeginElement(name);
            foreach (string item in collection)
            {
                var entry = item;
                Serialize("entry", ref entry);
            }
            EndElement();
            return true;
        }
        
        public override bool SerializeLongs<T>(string name, ref T collection)
        {
            BeginElement(name);
            foreach (long item in collection)
            {
                var entry = item;
                Serialize("entry", ref entry);
            }
            EndElement();
            return true;
        }
        
        public override bool SerializeList<T>(string name, ref List<T> list)
        {
            BeginElement(name);
            for (int i = 0; i < list.Count; i++)
            {
                var entry = list[i];
                Serialize<T>("entry", ref entry);
            }
            EndElement();
            return true;
        }
        
        /// <summary>
        /// Writes key and val siblings alternately, so the nth key and the nth val form a pair on
        /// reading.
        /// </summary>
        public override bool SerializeDictionary(string name, ref Dictionary<string, int> dictionary)
        {
            BeginElement(name);
            foreach (var pair in dictionary)
            {
                string key = pair.Key;
                int val = pair.Value;
                Serialize("key", ref key);
                Serialize("val", ref val);
            }
            EndElement();
            return true;
        }
        
        /// <summary>
        /// A null value becomes an element with an empty isNull attribute; otherwise the object
        /// writes its own members as children of this element.
        /// </summary>
        public override bool Serialize<T>(string name, ref T value)
        {
            BeginElement(name);
            if (value == null)
            {
                writer.WriteAttributeString("isNull", string.Empty);
            }
            else
            {
                value.Serialize(this);
            }
            EndElement();
            return true;
        }
        
        /// <summary>
        /// Always returns true. Names pass through ReplaceSpaces, as in SaveReader, so both sides
        /// agree on element names.
        /// </summary>
        public override bool BeginElement(string name)
        {
            ReplaceSpaces(ref name);
            writer.WriteStartElement(name);
            return true;
        }
        
        public override void EndElement()
        {
            writer.WriteEndElement();
        }
    }
}
