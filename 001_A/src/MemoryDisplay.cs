/*
 * Builds a text report of runtime memory for every object Resources.FindObjectsOfTypeAll returns,
 * grouped by concrete type, and shows it through the base class's timed label.
 * WriteObjectMemoryBytes tallies count, total, min and max bytes per type. It sorts the types by
 * total bytes and then by count, both descending, and trims the list before formatting one row per
 * type. Display keeps 20 rows. GetWidestDisplayString asks for up to 100 rows as a wide sample.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;

/**
 * A Debug Display that displays the size of all objects in Memory (not just ones in the scene).
 */
public class MemoryDisplay : BaseDebugDisplay {
    public static uint objectMemoryBudget = 0;

    protected override void Display() {
        uint totalBytes;
		_label.text = WriteObjectMemoryBytes(out totalBytes, 20).ToString();
	}

	public override string GetWidestDisplayString() {
		uint totalBytes;
		return WriteObjectMemoryBytes(out totalBytes, 100).ToString();
	}

    class MemoryObject {
        public Type objType;
        public uint count;
        public uint totalBytes;
        public uint minBytes;
        public uint maxBytes;
    }

    public static StringBuilder WriteObjectMemoryBytes(out uint totalBytes, int numToShow = 100) {
		totalBytes = 0;
		Dictionary<Type, MemoryObject> objectTypes = new Dictionary<Type, MemoryObject>();
		foreach (UnityEngine.Object o in Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Object))) {
            Type objType = o.GetType();
            uint objBytes = (uint)Profiler.GetRuntimeMemorySize(o);
            totalBytes += objBytes;
			// The first object of a type seeds min and max with its own size, so later objects
			// compare against a real value rather than zero.
			if (!objectTypes.ContainsKey(objType)) {
				objectTypes[objType] = new MemoryObject();
				objectTypes[objType].objType = objType;
				objectTypes[objType].minBytes = objBytes;
				objectTypes[objType].maxBytes = objBytes;
			}
			else{
				if (objBytes < objectTypes[objType].minBytes) {
					objectTypes[objType].minBytes = objBytes;
				}
				if (objBytes > objectTypes[objType].maxBytes) {
					objectTypes[objType].maxBytes = objBytes;
				}
			}
			objectTypes[objType].count += 1;
			objectTypes[objType].totalBytes += objBytes;
		}

		var memoryobjectlist = new List<MemoryObject>(objectTypes.Values);
		// Ties in total bytes put the higher count first, so two types at 4 KB with 10 and 3
		// objects list the 10 first.
		memoryobjectlist.Sort(delegate(MemoryObject lhs, MemoryObject rhs) { 
			if (lhs.totalBytes == rhs.totalBytes) {
				return rhs.count.CompareTo(lhs.count);
			}
			else {
				return rhs.totalBytes.CompareTo(lhs.totalBytes);
			}
		});
		
		StringBuilder stringOut = new StringBuilder("\n\nAsset memory usage:");

		// With numToShow of 20 and 35 types, the last 15 are dropped, but totalBytes still counts
		// them.
		if (memoryobjectlist.Count > numToShow) {
			memoryobjectlist.RemoveRange(numToShow, memoryobjectlist.Count - numToShow);
		}

		foreach (MemoryObject r in memoryobjectlist) {
			stringOut.AppendFormat("\n{0}  {1} x{2} ({3} - {4}, avg {5})",
				Extensions.ConvertBytesToHumanReadableString(r.totalBytes),
				r.objType.FullName,
				r.count,
				Extensions.ConvertBytesToHumanReadableString(r.minBytes),
				Extensions.ConvertBytesToHumanReadableString(r.maxBytes),
				Extensions.ConvertBytesToHumanReadableString(r.totalBytes/r.count));
		}
		return stringOut;
	}
}
