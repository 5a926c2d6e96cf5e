/*
 * Wraps one shared System.Random for chance rolls, scaled floats and ranged ints, and picks a
 * weighted index with UnityEngine.Random.
 */
using System;
using System.Collections.Generic;

public class RandomUtil
{
    public static System.Random random = new System.Random();

    /// <summary>
    /// 抽签方法
    /// </summary>
    /// <param name="range">范围： 比如100,1000</param>
    /// <param name="num">1%或者0.1%那么num就是2</param>
    public static bool GetRandomResult(int range, int num)
    {
        // True when a roll in [0, range) falls below num; with range 100 and num 2, only rolls 0
        // and 1 succeed.
        return num > random.Next(0, range);
    }

    public static float GetRandomFloat(float range, float addParam)
    {
        // Result lies in [addParam, addParam + range).
        return (float)(random.NextDouble() * range + addParam);
    }

    public static int GetRandomInt(int minValue, int maxValue)
    {
        // maxValue is exclusive, so (0, 3) yields 0, 1 or 2.
        return random.Next(minValue, maxValue);
    } 

    /// <summary>
    /// 本方法传入的参数以0~1表示概率。
    /// </summary>
    public static bool GetRandomResult(float chance)
    {
        int num = random.Next(0, 100);

        // Chance 0.25 becomes 25, so rolls 0 to 24 succeed; a chance of 1 or more always succeeds.
        if (num < chance * 100)
        {
            return true;
        }

        return false;
    }

	/// <summary>
	/// 根据权重列表返回相应的"随机"下标。
	/// </summary>
	/// <returns>The by weight.</returns>
	/// <param name="weightList">Weight.</param>
	public static int RandomByWeight(List<int> weightList)
	{
		int result = -1;
		int count = weightList.Count;

		// Returns -1 for an empty list or a total weight of zero or less.
		if (count == 0)
		{
			return result;
		}

		int weightSum = 0;

		foreach (var w in weightList)
		{
			weightSum += w;
		}

		if (weightSum <= 0)
		{
			return result;
		}

		// Picks the first index whose running sum exceeds n; with weights {1,3}, n=0 gives 0 and n
		// from 1 to 3 gives 1.
		int n = UnityEngine.Random.Range(0, weightSum);
		int m = -1;
		
		int sum = 0;
		
		for (int i = 0; i < count; i++)
		{
			sum += weightList[i];
			
			if (sum > n)
			{
				m = i;
				break;
			}
		}
		
		return m;
	}
}
