using System.Collections.Generic;
using UnityEngine;
using System.Text;

public partial class AnimClipMemoryDisplay {
    // Lists the animation clips in memory, largest first, in the form of AudioClipMemoryDisplay.BuildString.
    public static StringBuilder BuildString(bool TxtColor, int maxDisplayLines = 100) {
        List<SortHandle> SortHandles = new List<SortHandle>();

        foreach (UnityEngine.Object o in Resources.FindObjectsOfTypeAll(typeof(AnimationClip))) {
            uint objectSize = (uint)UnityEngine.Profiler.GetRuntimeMemorySize(o);
            SortHandles.Add(new SortHandle(o.name, o.GetInstanceID(), objectSize, o.hideFlags));
        }

        SortHandles.Sort(CompareHndl);

        StringBuilder outString = new StringBuilder("\n\nAnimationClip memory usage:");
        if (SortHandles.Count > maxDisplayLines) {
            SortHandles.RemoveRange(maxDisplayLines, SortHandles.Count - maxDisplayLines);
        }
        string clrBox = (TxtColor) ? "[CCCCCC]" : string.Empty;
        string clrNameSpc = (TxtColor) ? "[FFFFFF]" : string.Empty;

        foreach (SortHandle sh in SortHandles) {
            outString.AppendFormat("\n{0}  {4}{1:X}{5} {2} {3}",
                                   Extensions.ConvertBytesToHumanReadableString(sh.sizeInBytes),
                                   sh.instanceID,
                                   sh.objName,
                                   (sh.hideFlags == HideFlags.None) ? string.Empty : sh.hideFlags.ToString(),
                                   clrBox, clrNameSpc
                                   );
        }

        return outString;
    }
}
