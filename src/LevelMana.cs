/*
 * Precomputes a mana value per level into a 105-entry table. The first five entries are fixed, and
 * each later one is the previous value plus 12% of the one before it, rounded up.
 */
using System;

public class LevelMana
{

    const decimal MAX_INCREMENT = (decimal)0.12;
    static int[] LevelManaCache = new int[105];

    static LevelMana()
    {
        Array.Clear(LevelManaCache, 0, LevelManaCache.Length);

        LevelManaCache[0] = 1;
        LevelManaCache[1] = 5;
        LevelManaCache[2] = 6;
        LevelManaCache[3] = 8;
        LevelManaCache[4] = 10;

        for (int i = 5; i < LevelManaCache.Length; i++)
        {
            // For example, entry 5 = ceil(10 + 8 × 0.12) = 11, and entry 6 = ceil(11 + 10 × 0.12)
            // = 13.
            LevelManaCache[i] = GetNext(LevelManaCache[i - 2], LevelManaCache[i - 1]);
        }
    }

    /// <summary>
    /// Negative levels return 0, and levels past the table return its last entry.
    /// </summary>
    public static int GetNum(long n)
    {
        if (n < 0) return 0;

        if (n < LevelManaCache.Length)
        {
            if (LevelManaCache[n] == 0)
            {
                LevelManaCache[n] = GetNext(GetNum(n - 2), GetNum(n - 1));
            }
            return LevelManaCache[n];
        }

        return LevelManaCache[LevelManaCache.Length - 1];
    }

    static int GetNext(int a, int b)
    {
        return (int)Math.Ceiling(b + a * MAX_INCREMENT);
    }
}
