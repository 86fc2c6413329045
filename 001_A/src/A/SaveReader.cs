/*
 * Loads a save file written as XML into memory and checks its hash attribute against ComputeHash
 * of the file text. It then answers the Serializer calls by walking down and back up the element
 * tree. Every read goes through BeginElement, which moves currentNode to a named child, and
 * EndElement, which moves it back to the parent, so each successful BeginElement must be paired
 * with one EndElement. Repeated reads of one name under a parent reach successive siblings through
 * per-element visit counts, which is how the collection readers loop until a read fails. Missing
 * or malformed values are logged and replaced by defaults rather than thrown.
 */
using System.Collections.Generic;
using System;
using System.IO;
using System.Text;
using System.Globalization;
using System.Xml;
using System.Security.Cryptography;
using UnityEngine;

namespace A
{
    public sealed class SaveReader : Serializer
    {
        /// <summary>
        /// Parsed save file; set to null by Close, after which no read can be made.
        /// </summary>
        private XmlDocument document;
        /// <summary>
        /// Element whose children the next BeginElement looks up; starts at the root and moves one
        /// level per BeginElement or EndElement.
        /// </summary>
        private XmlNode currentNode;
        /// <summary>
        /// Keyed by the first child element with a given name under a parent, counting how many
        /// times that name has been begun there; the count picks which same-named sibling comes
        /// next. Entries are never removed, so each sibling is handed out once per reader.
        /// </summary>
        private Dictionary<XmlElement, int> visitCounts = new Dictionary<XmlElement, int>();
        
        /// <summary>
        /// The whole file is read as UTF-8 text before parsing so the same string can be both
        /// hashed and loaded. A missing or non-integer version attribute gives serializingVersion
        /// 0. The hash attribute is taken off the root before reading starts and must equal
        /// ComputeHash of the full text, or an InvalidOperationException ends the load.
        /// </summary>
        public SaveReader(string path)
        {
            string text;
            using (StreamReader reader = new StreamReader(path, Encoding.UTF8))
            {
                text = reader.ReadToEnd();
            }
            string expectedHash = ComputeHash(text);
            document = new XmlDocument();
            // With no resolver, external entities and DTD references in the file are not fetched
            // while loading.
            document.XmlResolver = null;
            document.LoadXml(text);
            XmlAttribute versionAttribute = document.DocumentElement.Attributes["version"];
            if (versionAttribute == null || !int.TryParse(versionAttribute.Value, out serializingVersion))
            {
                serializingVersion = 0;
            }
            XmlAttribute hashAttribute = document.DocumentElement.Attributes.Remove(document.DocumentElement.Attributes["hash"]);
            if (hashAttribute.Value != expectedHash) throw new InvalidOperationException();
            currentNode = document.DocumentElement;
        }
        
        public sealed override bool IsReading()
        {
            return true;
        }
        
        public sealed override void Close()
        {
            document = null;
            currentNode = null;
        }
                
        /// <summary>
        /// If the element or its intVal attribute is missing, value is left as passed in; text that
        /// doesn't parse sets it to 0. Either way the result is false, which also ends the
        /// collection loops.
        /// </summary>
        public sealed override bool Serialize(string name, ref int value)
        {
            string text = string.Empty;
            if (!ReadAttribute(name, ref text, "intVal")) return false;
            if (!int.TryParse(text, out value))
            {
                Debug.LogWarning(string.Format("Value of element {0} is not an int; defaulting to 0", name));
                value = 0;
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Same handling as the int reader, using the longVal attribute.
        /// </summary>
        public sealed override bool Serialize(string name, ref long value)
        {
            string text = string.Empty;
            if (!ReadAttribute(name, ref text, "longVal")) return false;
            if (!long.TryParse(text, out value))
            {
                Debug.LogWarning(string.Format("Value of element {0} is not a long int; defaulting to 0", name));
                value = 0L;
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Same handling as the int reader, using boolVal; text such as True or false parses,
        /// anything else gives false.
        /// </summary>
        public sealed override bool Serialize(string name, ref bool value)
        {
            string text = string.Empty;
            if (!ReadAttribute(name, ref text, "boolVal")) return false;
            if (!bool.TryParse(text, out value))
            {
                Debug.LogWarning(string.Format("Value of element {0} is not a bool; defaulting to false", name));
                value = false;
                return false;
            }
            return true;
        }
        
        public sealed override bool Serialize(string name, ref string value)
        {
            return ReadAttribute(name, ref value, "strVal");
        }
        
        /// <summary>
        /// Shared by the scalar readers: enters the named child, copies the raw text of one
        /// attribute and leaves again. On a missing element it returns false without moving. On a
        /// missing attribute it still calls EndElement, so currentNode is back at the parent in
        /// every case, but that sibling has been counted as visited.
        /// </summary>
        protected bool ReadAttribute(string name, ref string value, string attributeName)
        {
            if (!BeginElement(name)) 
            {
                value = string.Empty;
                return false;
            }
            if (currentNode.Attributes[attributeName] == null)
            {
                Debug.LogWarning(string.Format("Element {1} (under {0}) has no {2} attribute; assuming empty string", currentNode.Name, name, attributeName));
                value = string.Empty;
                EndElement();
                return false;
            }
            value = currentNode.Attributes[attributeName].Value;
            EndElement();
            return true;
        }
        
        /// <summary>
        /// Only a missing element or a missing x, y or z attribute returns false. Components that
        /// fail invariant-culture parsing give a zero vector and still return true.
        /// </summary>
        public sealed override bool Serialize(string name, ref Vector3 value)
        {
            Vector3 result = default(Vector3);
            if (!BeginElement(name)) 
            {
                value = Vector3.zero;
                return false;
            }
            if (currentNode.Attributes["x"] == null || currentNode.Attributes["y"] == null || currentNode.Attributes["z"] == null)
            {
                Debug.LogWarning(string.Format("Element {1} (under {0}) has no x/y/z attribute; assuming zero vector", currentNode.Name, name));
                value = Vector3.zero;
                EndElement();
                return false;
            }
            // Invariant culture reads a '.' decimal separator the same under any system locale,
            // matching what SaveWriter produces.
            CultureInfo culture = CultureInfo.InvariantCulture;
            if (!float.TryParse(currentNode.Attributes["x"].Value, NumberStyles.Float, culture, out result.x) || 
                !float.TryParse(currentNode.Attributes["y"].Value, NumberStyles.Float, culture, out result.y) ||
                !float.TryParse(currentNode.Attributes["z"].Value, NumberStyles.Float, culture, out result.z))
            {
                Debug.LogWarning(string.Format("Value of element {1} (under {0}) has x/y/z component(s) that don't convert to numbers", currentNode.Name, name));
                result = Vector3.zero;
            }
            value = result;
            EndElement();
            return true;
        }
        
        /// <summary>
        /// Same pattern as the Vector3 reader with four channels, but the fallback is white, both
        /// for a missing element and for unparsable channels.
        /// </summary>
        public sealed override bool Serialize(string name, ref Color value)
        {
            Color result = default(Color);
            if (!BeginElement(name))
            {
                value = Color.white;
                return false;
            }
            if (currentNode.Attributes["r"] == null || currentNode.Attributes["g"] == null || currentNode.Attributes["b"] == null || currentNode.Attributes["a"] == null)
            {
                Debug.LogWarning(string.Format("Element {1} (under {0}) is missing an r/g/b/a attribute; assuming white", currentNode.Name, name));
                value = Color.white;
                EndElement();
                return false;
            }
            CultureInfo culture = CultureInfo.InvariantCulture;
            if (!float.TryParse(currentNode.Attributes["r"].Value, NumberStyles.Float, culture, out result.r) ||
                !float.TryParse(currentNode.Attributes["g"].Value, NumberStyles.Float, culture, out result.g) ||
                !float.TryParse(currentNode.Attributes["b"].Value, NumberStyles.Float, culture, out result.b) ||
                !float.TryParse(currentNode.Attributes["a"].Value, NumberStyles.Float, culture, out result.a))
            {
                Debug.LogWarning(string.Format("Value of element {1} (under {0}) has r/g/b/a component(s) that don't convert to numbers", currentNode.Name, name));
                result = Color.white;
            }
            value = result;
            EndElement();
            return true;
        }
        
        /// <summary>
        /// The collection is cleared first, so when the element is missing it comes back empty with
        /// false. Each Serialize("entry") call advances the visit count for entry, selecting
        /// entry[1], entry[2] and so on; with three entries the fourth lookup finds no entry[4] and
        /// ends the loop. An entry lacking strVal also ends it.
        /// </summary>
        public sealed override bool SerializeStrings<T>(string name, ref T collection)
        {
            collection.Clear();
            if (BeginElement(name)) 
            {
                string entry = string.Empty;
				while (Serialize("entry", ref entry))
				{
					collection.Add(entry);
				}
                EndElement();
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Same loop as SerializeStrings; an entry whose longVal doesn't parse ends the loop, so it
        /// and every later entry are left out.
        /// </summary>
        public sealed override bool SerializeLongs<T>(string name, ref T collection)
        {
            collection.Clear();
            if (BeginElement(name)) 
            {
                long entry = 0L;
				while (Serialize("entry", ref entry))
				{
					collection.Add(entry);
				}
                EndElement();
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Entry is reset to default after each Add because Serialize&lt;T&gt; creates a new T only
        /// when given null. Without the reset, each entry would be read into the object just added.
        /// </summary>
        public sealed override bool SerializeList<T>(string name, ref List<T> list)
        {
            list.Clear();
            if (BeginElement(name)) 
            {
                T entry = default(T);
				while (Serialize<T>("entry", ref entry))
				{
					list.Add(entry);
					entry = default(T);
				}
                EndElement();
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Keys and values are read alternately as key[n] and val[n], each name keeping its own
        /// visit count, so the nth key pairs with the nth val. The loop stops at the first missing
        /// key or val; a repeated key makes Dictionary.Add throw.
        /// </summary>
        public sealed override bool SerializeDictionary(string name, ref Dictionary<string, int> dictionary)
        {
            dictionary.Clear();
            if (BeginElement(name))
            {
                string key = string.Empty;
                int val = 0;
                while (Serialize("key", ref key) && Serialize("val", ref val))
                {
                    dictionary.Add(key, val);
                }
                EndElement();
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// An element carrying an isNull attribute, whatever its value, yields default(T).
        /// Otherwise the object reads its own members through this reader while currentNode points
        /// at its element. An existing instance is filled in place, and a new T is made only when
        /// value is null.
        /// </summary>
        public sealed override bool Serialize<T>(string name, ref T value)
        {
            if (BeginElement(name))
            {
                XmlAttribute nullAttribute = currentNode.Attributes["isNull"];
                if (nullAttribute == null)
                {
                   if (value == null) value = new T();
                   value.Serialize(this);
                }
                else value = default(T);
                EndElement();
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// currentNode[name] finds the first child with that name and serves only as the dictionary
        /// key; the XPath name[n] with the updated count then selects the nth such sibling.
        /// Example: with two entry children, the first call gives entry[1], the second entry[2],
        /// and the third returns false with currentNode unchanged. Names pass through ReplaceSpaces
        /// first, as in the writer.
        /// </summary>
        public sealed override bool BeginElement(string name)
        {
            this.ReplaceSpaces(ref name);
            XmlElement element = currentNode[name];
			if (element == null)
			{
				return false;
			}
			if (visitCounts.ContainsKey(element))
			{
				visitCounts[element] = visitCounts[element] + 1;
			}
			else
			{
				visitCounts.Add(element, 1);
			}
			XmlNode node = currentNode.SelectSingleNode(string.Format("{0}[{1}]", name, visitCounts[element]));
			if (node == null)
			{
				return false;
			}
			currentNode = node;
			return true;
        }
        
        /// <summary>
        /// Returns to the parent; calling it without a matching successful BeginElement moves above
        /// the element being read.
        /// </summary>
        public sealed override void EndElement()
        {
            currentNode = currentNode.ParentNode;
        }
    }
}
