using System.IO;
using System.Text;
using System.Xml;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

namespace A
{
    public sealed partial class VH : UH
    {
        private XmlWriter writer;
        private MemoryStream stream;
        private string path;
        
        public VH(string path)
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
            L("LITDsavefile");
            writer.WriteStartAttribute("version");
            writer.WriteValue(serializingVersion);
            writer.WriteEndAttribute();
        }
        
        public override bool E()
        {
            return false;
        }
        
        public override void F()
        {
            M(); // LITDsavefile
            writer.WriteEndDocument();
            writer.Close();
            
            stream.Seek(0L, SeekOrigin.Begin);
            byte[] buffer = OO.E((int)stream.Length);
            stream.Read(buffer, 0, buffer.Length);
            string hash = O(Encoding.UTF8.GetString(buffer));
            
            XmlDocument document = new XmlDocument();
            stream.Seek(0L, SeekOrigin.Begin);
            document.Load(stream);
            
            XmlAttribute hashAttribute = document.CreateAttribute("hash");
            hashAttribute.Value = hash;
            document.DocumentElement.Attributes.SetNamedItem(hashAttribute);
            
            document.Save(path);
        }
        
        public override bool G(string name, ref int value)
        {
            L(name);
            writer.WriteAttributeString("intVal", value.ToString());
            M();
            return true;
        }
        
        public override bool G(string name, ref long value)
        {
            L(name);
            writer.WriteAttributeString("longVal", value.ToString());
            M();
            return true;
        }
        
        public override bool G(string name, ref string value)
        {
            L(name);
            writer.WriteAttributeString("strVal", value);
            M();
            return true;
        }
        
        public override bool G(string name, ref bool value)
        {
            L(name);
            writer.WriteAttributeString("boolVal", value ? bool.TrueString : bool.FalseString);
            M();
            return true;
        }
        
        public override bool G(string name, ref Vector3 value)
        {
            L(name);
            var culture = System.Globalization.CultureInfo.InvariantCulture;
            writer.WriteAttributeString("x", value.x.ToString("R", culture));
            writer.WriteAttributeString("y", value.y.ToString("R", culture));
            writer.WriteAttributeString("z", value.z.ToString("R", culture));
            M();
            return true;
        }
        
        public override bool G(string name, ref Color value)
        {
            L(name);
            var culture = System.Globalization.CultureInfo.InvariantCulture;
            writer.WriteAttributeString("r", value.r.ToString("R", culture));
            writer.WriteAttributeString("g", value.g.ToString("R", culture));
            writer.WriteAttributeString("b", value.b.ToString("R", culture));
            writer.WriteAttributeString("a", value.a.ToString("R", culture));
            M();
            return true;
        }
        
        public override bool H<T>(string name, ref T collection)
        {
            L(name);
            foreach (string item in collection)
            {
                var entry = item;
                G("entry", ref entry);
            }
            M();
            return true;
        }
        
        public override bool I<T>(string name, ref T collection)
        {
            L(name);
            foreach (long item in collection)
            {
                var entry = item;
                G("entry", ref entry);
            }
            M();
            return true;
        }
        
        public override bool J<T>(string name, ref List<T> list)
        {
            L(name);
            for (int i = 0; i < list.Count; i++)
            {
                var entry = list[i];
                G<T>("entry", ref entry);
            }
            M();
            return true;
        }
        
        public override bool K(string name, ref Dictionary<string, int> dictionary)
        {
            L(name);
            foreach (var pair in dictionary)
            {
                string key = pair.Key;
                int val = pair.Value;
                G("key", ref key);
                G("val", ref val);
            }
            M();
            return true;
        }
        
        public override bool G<T>(string name, ref T value)
        {
            L(name);
            if (value == null)
            {
                writer.WriteAttributeString("isNull", string.Empty);
            }
            else
            {
                value.E(this);
            }
            M();
            return true;
        }
        
        public override bool L(string name)
        {
            O(ref name);
            writer.WriteStartElement(name);
            return true;
        }
        
        public override void M()
        {
            writer.WriteEndElement();
        }
    }
}
