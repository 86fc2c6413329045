/*
 * Abstract base for code that reads or writes a save file: an ISaveRecord calls the same
 * name-keyed Serialize overloads in both directions, taking each value by ref so a reader can fill
 * it, and IsReading tells which way runs. BeginElement and EndElement bracket nested elements, and
 * ComputeHash digests the text.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using System.Security.Cryptography;
using System;

namespace A
{
    public abstract class Serializer
    {
        public static int SOFTLAUNCH_VERSION;
        public static int CURRENT_VERSION;
        
        public int serializingVersion;
        
        public abstract bool IsReading();
        public abstract void Close();
        
        public abstract bool Serialize(string name, ref string value);
        public abstract bool Serialize(string name, ref int value);
        public abstract bool Serialize(string name, ref long value);
        public abstract bool Serialize(string name, ref bool value);
        public abstract bool Serialize(string name, ref Vector3 value);
        public abstract bool Serialize(string name, ref Color value);
        
        public abstract bool SerializeStrings<T>(string name, ref T collection) where T : ICollection<string>;
        public abstract bool SerializeLongs<T>(string name, ref T collection) where T : ICollection<long>;
        public abstract bool SerializeList<T>(string name, ref List<T> list) where T : ISaveRecord, new();
        public abstract bool SerializeDictionary(string name, ref Dictionary<string, int> dictionary);
        
        public abstract bool Serialize<T>(string name, ref T value) where T : ISaveRecord, new();
        
        public abstract bool BeginElement(string name);
        public abstract void EndElement();
        
        protected void ReplaceSpaces(ref string name)
        {
            name = name.Replace(' ', '_');
        }
        
        protected string ComputeHash(string text)
		{
			StringBuilder builder = new StringBuilder(text.Length);
			// With no "<playerProfile>" tag, IndexOf gives -1 and Max turns it into 0, so the
			// whole text is hashed; otherwise the text before the tag is left out.
			int index = Mathf.Max(0, text.IndexOf("<playerProfile>", StringComparison.InvariantCultureIgnoreCase));
			while (index < text.Length)
			{
				char c = text[index];
				// Whitespace is dropped, so reformatting the text leaves the hash unchanged.
				if (!char.IsWhiteSpace(c)) builder.Append(c);
				index++;
			}
			
			var sha1 = new SHA1CryptoServiceProvider();
            var hash = sha1.ComputeHash(System.Text.Encoding.UTF8.GetBytes(builder.ToString()));
            // A 20-byte SHA-1 digest becomes 28 Base64 characters.
            return Convert.ToBase64String(hash);
		}
    }
}
