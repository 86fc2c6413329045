/*
 * Lists every AudioClip that Resources.FindObjectsOfTypeAll returns, with the largest runtime
 * memory first. BuildString makes one SortHandle per clip, sorts them with Compare, caps the list
 * and formats one line per clip. Display shows up to 20 lines with the TxtColor markers in _label,
 * while GetWidestDisplayString returns up to 100 lines without them.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;

public class AudioClipMemoryDisplay : BaseDebugDisplay {
    private static System.Comparison<SortHandle> CompareHndl = (result1, result2) => AudioClipMemoryDisplay.Compare(result1, result2);
    private sealed class SortHandle {
        public string objName;
        public int instanceID;
        public uint sizeInBytes;
        public int channels;
        public int freq;
        public HideFlags hideFlags;

        public SortHandle(string n, int i, uint s, int c, int f, HideFlags h) {
            this.objName = n;
            this.instanceID = i;
            this.channels = c;
            this.sizeInBytes = s;
            this.freq = f;
            this.hideFlags = h;
        }
    }

    override protected void Display() {
        string str = BuildString(true, 20).ToString();
        _label.text = str;
    }

    override public string GetWidestDisplayString() {
        string str = BuildString(false).ToString();
        return str;
    }

    public static StringBuilder BuildString(bool TxtColor, int maxDisplayLines = 100) {
        List<SortHandle> SortHandles = new List<SortHandle>();

        foreach (UnityEngine.Object o in Resources.FindObjectsOfTypeAll(typeof(AudioClip))) {
            AudioClip aClip = o as AudioClip;
            uint objectSize = (uint)UnityEngine.Profiler.GetRuntimeMemorySize(o);
            SortHandles.Add(new SortHandle(o.name, o.GetInstanceID(), objectSize, aClip.channels, aClip.frequency, o.hideFlags));
        }

        SortHandles.Sort(CompareHndl);

        StringBuilder outString = new StringBuilder("\n\nAudioClip memory usage:");
        // The cap runs after sorting, so the largest clips are the ones kept. For example, 150
        // clips with the default limit of 100 keep the first 100 and drop the last 50.
        if (SortHandles.Count > maxDisplayLines) {
            SortHandles.RemoveRange(maxDisplayLines, SortHandles.Count - maxDisplayLines);
        }
        // When TxtColor is false both markers are empty strings, so each line carries no markup.
        string clrBox = (TxtColor) ? "[CCCCCC]" : string.Empty;
        string clrNameSpc = (TxtColor) ? "[FFFFFF]" : string.Empty;

        foreach (SortHandle sh in SortHandles) {
            // The instance ID prints in hex between the two markers, and hide flags are appended
            // only when they are not None.
            outString.AppendFormat("\n{0}  {6}{1:X}{7} {2} {3} ch, {4}Hz {5}",
                                   Extensions.ConvertBytesToHumanReadableString(sh.sizeInBytes),
                                   sh.instanceID,
                                   sh.objName,
                                   sh.channels,
                                   sh.freq,
                                   (sh.hideFlags == HideFlags.None) ? string.Empty : sh.hideFlags.ToString(),
                                   clrBox, clrNameSpc
                                   );
        }

        return outString;
    }

    /// <summary>
    /// Largest size comes first, and equal sizes order by name in reverse CompareTo order so ties
    /// list the same way each time.
    /// </summary>
    private static int Compare(SortHandle h1, SortHandle h2) {
        if (h1.sizeInBytes == h2.sizeInBytes) {
            return h2.objName.CompareTo(h1.objName);
        }
        return h2.sizeInBytes.CompareTo(h1.sizeInBytes);
    }
}
