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
	
	public static ScoreDB F(int count)
	{
		ScoreDB obj = ScriptableObject.CreateInstance<ScoreDB>();
        obj.stars = A.IntArray.Create(count);
        
		for (int num = 0; num < obj.stars.Length; num++)
		{
			obj.stars[num] = (num % BuildParameters.instance.levelsPerPack != 0) ? -2 : -1;
		}
		
		obj.unlockedPacks = new List<long>();
		obj.seenStarCount = 0;
		return obj;
	}
	
	public void Serialize(A.Serializer serializer)
	{
		serializer.BeginElement("stars");
		for (int i = 0; i < stars.Length; ++i)
		{
			serializer.Serialize("count", ref stars[i]);
		}
		serializer.EndElement();
		serializer.SerializeLongs<List<long>>("unlockedPacks", ref unlockedPacks);
		serializer.Serialize("seenStarCount", ref seenStarCount);
	}
	
	public static int F(int pack, int level)
	{
		return BuildParameters.instance.levelsPerPack * (pack - 1) + level - 1;
	}
	
	public void axf(int index)
	{
		stars[index] = Mathf.Max(-1, stars[index]);
	}
	
	public void axh(int pack, int level)
	{
		axf(ScoreDB.F(pack, level));
	}
	
	public void G()
	{
		for (int i = 0; i < stars.Length; ++i)
		{
			axf(i);
		}
	}
	
	public void G(int pack)
	{
		unlockedPacks.Add((long)pack);
		axh(pack, 1);
	}
	
	public bool axg(int pack)
	{
		return unlockedPacks.Contains((long)pack);
	}
	
	public bool axi(int pack, int level)
	{
		return stars[ScoreDB.F(pack, level)] >= 0;
	}
	
	public int G(int pack, int level)
	{
		int count = stars[ScoreDB.F(pack, level)];
		return (count != -1)
                ? count
                : 0;
	}
	
	public void H(int pack, int level, int count)
	{
		stars[ScoreDB.F(pack, level)] = count;
	}
	
	public void I(int count)
	{
		seenStarCount = count;
	}
	
	public int H()
	{
		return seenStarCount;
	}
}
