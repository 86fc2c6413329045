/*
 * Stores per-level star results for levels grouped into fixed-size packs, plus the list of
 * unlocked packs and a seen-star counter. Each stars entry is a state code: -2 means locked, -1
 * means unlocked but not completed, and 0 or more is the star count earned. Index maps a 1-based
 * pack and level onto the flat array, and the unlock, query and set methods all go through it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using A;

public class ScoreDB : ScriptableObject, A.ISaveRecord
{
	public int[] stars;
	public List<long> unlockedPacks;
	public int seenStarCount;

	public ScoreDB()
    {
    }
	
	public static ScoreDB Create(int count)
	{
		ScoreDB db = ScriptableObject.CreateInstance<ScoreDB>();
        db.stars = A.IntArray.Create(count);
        
		for (int i = 0; i < db.stars.Length; i++)
		{
			// Only the first level of each pack starts unlocked: with 10 levels per pack, indices
			// 0, 10 and 20 get -1 and the rest get -2.
			db.stars[i] = (i % BuildParameters.instance.levelsPerPack != 0) ? -2 : -1;
		}
		
		db.unlockedPacks = new List<long>();
		db.seenStarCount = 0;
		return db;
	}
	
	public void Serialize(A.Serializer serializer)
	{
		serializer.BeginElement("stars");
		// Entries are passed by ref in array order, so the count handled is the current
		// stars.Length and the array must already be sized.
		for (int i = 0; i < stars.Length; ++i)
		{
			serializer.Serialize("count", ref stars[i]);
		}
		serializer.EndElement();
		serializer.SerializeLongs<List<long>>("unlockedPacks", ref unlockedPacks);
		serializer.Serialize("seenStarCount", ref seenStarCount);
	}
	
	public static int Index(int pack, int level)
	{
		// Pack 2, level 3 with 10 levels per pack gives 10 * 1 + 3 - 1 = 12.
		return BuildParameters.instance.levelsPerPack * (pack - 1) + level - 1;
	}
	
	public void UnlockIndex(int index)
	{
		// Raises -2 to -1 and leaves -1 or any earned star count unchanged.
		stars[index] = Mathf.Max(-1, stars[index]);
	}
	
	public void UnlockLevel(int pack, int level)
	{
		UnlockIndex(ScoreDB.Index(pack, level));
	}
	
	public void UnlockAll()
	{
		for (int i = 0; i < stars.Length; ++i)
		{
			UnlockIndex(i);
		}
	}
	
	public void UnlockPack(int pack)
	{
		// Adds without a duplicate check, so unlocking a pack twice stores it twice.
		unlockedPacks.Add(pack);
		UnlockLevel(pack, 1);
	}
	
	public bool IsPackUnlocked(int pack)
	{
		return unlockedPacks.Contains(pack);
	}
	
	public bool IsLevelCompleted(int pack, int level)
	{
		return stars[ScoreDB.Index(pack, level)] >= 0;
	}
	
	public int GetStars(int pack, int level)
	{
		int count = stars[ScoreDB.Index(pack, level)];
		// Only -1 becomes 0; a locked level's -2 is returned as is.
		return (count != -1)
                ? count
                : 0;
	}
	
	public void SetStars(int pack, int level, int count)
	{
		// Writes the value unchecked, so any number, including the -2 and -1 codes, can be stored.
		stars[ScoreDB.Index(pack, level)] = count;
	}
	
	public void SetSeenStarCount(int count)
	{
		seenStarCount = count;
	}
	
	public int GetSeenStarCount()
	{
		return seenStarCount;
	}
}
