using System;
using System.Text;
using System.Linq;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using P31.ThreadSafety;

static public class Extensions {
    public static long SecondsToTicks;
    private static System.Random rng = new System.Random();	

    public static List<T> Random<T>(IEnumerable<T> cont, int count) {
        List<T> output = new List<T>();
        List<T> available = new List<T>(cont);
        while(--count >= 0) {
            int randomIndex = UnityEngine.Random.Range(0, available.Count);
            output.Add(available[randomIndex]);
            available.RemoveAt(randomIndex);
        }
        return output;
    }
    
    public static void Shuffle<T>(this IList<T> list){  
        int n = list.Count;  
        while (n > 1) {  
            n--;  
            int k = rng.Next(n + 1);  
            T value = list[k];  
            list[k] = list[n];  
            list[n] = value;  
        }  
    }

    /// <summary>Returns a gameObjects transform, even if it's deactivated.</summary>
    /// <param name="t">The Transform to starts searching from. (Usually the transform of the gameObject script is attached to.</param>
    /// <param name="name">The name of the object we are searching for.</param>
    /// <returns>The transform of the searched for object.</returns>
    public static Transform FindDeepChild(Transform t, string name) {
        if (t.name == name) {
            return t;
        }

        for (int i = 0; i < t.childCount; i++) {
            Transform result = FindDeepChild(t.GetChild(i), name);
            if (result != null) {
                return result;
            }
        }
        return null;
    }

	/**
	 * Returns the length of the animation curve, from its first key to its last key.
	 * Returns 0 if no keys in the curve.
	 */
	public static float length(AnimationCurve curve) {
		if (curve.length > 0) {
			return -curve.keys[0].time + curve.keys[curve.length-1].time;
		}
		return 0;
	}

	/**
	 * Moves a point along the main camera's forward direction until it reaches the given plane height,
	 * plus an optional additional depth offset.
	 */
	public static Vector3 GetPositionOnPlane(Vector3 p, float planeY, float additionalDepthOffset = 0) {
		Vector3 camPlaneIntercept = Camera.main.transform.rotation * Vector3.forward;
		float mag = (planeY - p.y) / camPlaneIntercept.y;
		return p + (mag + additionalDepthOffset) * camPlaneIntercept;
	}

	/**
	 * Decimates (rounds) a value to nearest "interval".
	 */
	public static int Decimate(int interval, float val) {
        return Mathf.RoundToInt(val / interval) * interval;
	}

    public static int DecimateDown(int interval, float val) {
        return Mathf.FloorToInt(val / interval) * interval;
    }
	
	/**
	 * Returns the current UTC time in ticks.
	 */
	public static long DateTimeToCurrentSeconds() {
        return DateTime.UtcNow.ToUniversalTime().Ticks;
    }

    // Converts the current system time to a number of whole UTC days
    public static int DayOffsetFromSystemTimeInSeconds() {
        long ticksPerDay = 10000000L * 60L * 60L * 24L;
        long curTicks = DateTime.Now.ToUniversalTime().Ticks;
        return (int)(curTicks / ticksPerDay);
    }
	
    /**
     * Prints out a path to a specific transform.
     * 
     * @param transform
     * @return
     */
    public static string FindChildPath(Transform transform) {
    	StringBuilder path = new StringBuilder(50);
    	while (transform != null) {
    		path.Insert(0, transform.gameObject.name).Insert(0, "/");
    		transform = transform.parent;
	    }
	    return path.ToString();
    }

    /**
     * Converts size in bytes to human readable string
     * 
     * @thanks http://stackoverflow.com/questions/281640/how-do-i-get-a-human-readable-file-size-in-bytes-abbreviation-using-net
     * @param bytes
     * @return
     */
	public static string ConvertBytesToHumanReadableString(long bytes) {
		string neg = bytes < 0 ? "-" : "";
        long len = bytes < 0 ? -bytes : bytes;
        double num = len;

        string postfix;
        if (len >= 1152921504606846976L) {
            postfix = "EB";
            num = len >> 50;
        }
        else if (len >= 1125899906842624L) {
            postfix = "PB";
            num = len >> 40;
        }
        else if (len >= 1099511627776L) {
            postfix = "TB";
            num = len >> 30;
        }
        else if (len >= 1073741824L) {
            postfix = "GB";
            num = len >> 20;
        }
        else if (len >= 1048576L) {
            postfix = "MB";
            num = len >> 10;
        }
        else if (len >= 1024L) {
            postfix = "KB";
            num = len;
        }
        else
            return neg + len.ToString("0 B");

        num = num / 1024.0;

        return neg + num.ToString("0.## ") + postfix;
	}
	
	/**
	 * Creates four copies of a sprite behind it, offset up, down, left and right
	 * sprite - sprite to outline
	 * atlas - atlas for the copies
	 * depth - additional z offset for the copies
	 */
    public static void SpawnIceSpray(UISprite sprite, UIAtlas atlas, float depth = 0.0f) {
		// Locally cache commonly used variables from the parent
		GameObject parentObject    = sprite.cachedTransform.parent.gameObject;
		Vector3    parentPos       = sprite.cachedTransform.localPosition;
		parentPos.z               += depth;
		Vector3    parentLocalScale = sprite.cachedTransform.localScale;

		for (int i = 0; i < 4; i++) {
		    // Add an ice cube
		    UISprite iceCube        = NGUITools.AddWidget<UISprite>(parentObject);
		    iceCube.atlas           = atlas;
		    iceCube.spriteName      = sprite.spriteName;

		    // Copy over the scale
		    iceCube.cachedTransform.localScale = parentLocalScale;

		    // Set the depth
		    iceCube.depth = sprite.depth - 1;

			// Position it based on the parents position
			int offsetX = i == 0 ? 4 : 0 - (i == 1 ? 4 : 0);
			int offsetY = i == 2 ? 4 : 0 - (i == 3 ? 4 : 0);
			Vector3 localPos = Vector3.zero;
			localPos.x = offsetX;
			localPos.y = offsetY;
			iceCube.cachedTransform.localPosition = parentPos + localPos;
		}
    }
	
	// Create a particle system
    static public ParticleSystem SpawnParticleEffect(Transform parent, ParticleSystem burstPF, Vector3 pos) {
        ParticleSystem b = UnityEngine.Object.Instantiate(burstPF) as ParticleSystem;
        b.transform.parent = parent;
        b.transform.localPosition = pos;
        return b;
    }
	
	static private int pauseCalls = 0;
	static public void Pause() {
		++pauseCalls;
		Time.timeScale = 0f;
	}
	
	static public void Unpause() {
		--pauseCalls;
		if (pauseCalls <= 0) {
			Time.timeScale = 1f;
		}
		if (pauseCalls < 0) {
			Debug.LogError("Unpause() was called more often than Pause()");
		}
	}
}
