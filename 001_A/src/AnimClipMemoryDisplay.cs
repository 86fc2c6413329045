/*
 * UpdateDisplay writes BuildString(true, 20) into average_text and GetInfo returns
 * BuildString(false, 100). SortHandle holds one object's name, ID, flags, size and referencing
 * objects, and Compare orders those records.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class AnimClipMemoryDisplay : BaseDebugDisplay {
    private static System.Comparison<SortHandle> CompareHndl = (result1, result2) => AnimClipMemoryDisplay.Compare(result1, result2);

    private sealed class SortHandle {
        public string objName;
        public int instanceID;
        public HideFlags hideFlags;
        public uint sizeInBytes;
        public HashSet<GameObject> referencedBy;

        public SortHandle(string n, int i, uint s, HideFlags f) {
            this.objName = n;
            this.instanceID = i;
            this.sizeInBytes = s;
            this.hideFlags = f;
            this.referencedBy = new HashSet<GameObject>();
        }
    }

    override protected void UpdateDisplay() {
        string str = BuildString(true, 20).ToString();
        average_text.text = str;
    }

    override public string GetInfo() {
        string str = BuildString(false, 100).ToString();
        return str;
    }

    /// <summary>
    /// Sorts descending by sizeInBytes, so 4096 comes before 1024. Equal sizes fall back to names
    /// in reverse CompareTo order, so ties keep the same order on every call.
    /// </summary>
    private static int Compare(SortHandle h1, SortHandle h2) {
        if (h1.sizeInBytes == h2.sizeInBytes) {
            return h2.objName.CompareTo(h1.objName);
        }
        return h2.sizeInBytes.CompareTo(h1.sizeInBytes);
    }
}
