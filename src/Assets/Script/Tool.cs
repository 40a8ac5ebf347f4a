/*
 * Holds fixed game tables and lookup helpers for levels, bosses, monsters and rewards. The
 * constructor fills the per-instance arrays, so each new Tool gets its own copy; the static fields
 * are shared and untouched by it. Most helpers are switches over their argument with a default for
 * unmatched values. GetExpression draws from Unity's Random, and GetExpressionWord reads
 * StringTable.
 */
using UnityEngine;

/// <summary>
/// Tool.
/// </summary>
public class Tool
{
    /// <summary>
    /// Seven rows of five values, filled column by column in InitBossArray.
    /// </summary>
    public int[,] bossArray = new int[7, 5];
    /// <summary>
    /// Seven entries: the first three are 1, 2 and 3, and the rest are 0.
    /// </summary>
    public int[] level6thDiamondLimitNum = new int[7];
    /// <summary>
    /// Seven rows of nine columns holding 1 or 2. The loop in InitLevelDepthArray fills columns 0
    /// to 6 and column 8 is set explicitly. Column 7 is never written, so it stays 0.
    /// </summary>
    public int[,] levelMode = new int[7, 9];
    /// <summary>
    /// 32 entries made of groups of three (x, x+20, x), with x rising by 20 from 40 to 220,
    /// followed by 240 and 300.
    /// </summary>
    public int[] digData = new int[32];
    /// <summary>
    /// 19 rows of four values. Column 0 rises from 15 to 250, and columns 1 and 2 hold -1 in the
    /// early rows. Column 3 is 2 for rows 0 to 3 and 1 afterwards.
    /// </summary>
    public int[,] monsterData = new int[19, 4];
    /// <summary>
    /// Same shape as levelMode. Each cell holds a running number counted separately within its
    /// mode; see InitLevelDepthArray.
    /// </summary>
    public int[,] levelDiffcultyNum = new int[7, 9];

    /// <summary>
    /// The three initializers write disjoint arrays, so their order does not matter.
    /// </summary>
    public Tool()
    {
        InitLevelDepthArray();
        InitBossArray();
        InitLevel6thDiamondLimitNum();
    }

    /// <summary>
    /// These statics are shared by every Tool and every caller, and constructing a Tool does not
    /// reset them.
    /// </summary>
    public static int initGameTime = 0;
    public static bool isMonsterMode = false;
    public static int[] State = new int[2];

    void InitLevel6thDiamondLimitNum()
    {
        level6thDiamondLimitNum[0] = 1;
        level6thDiamondLimitNum[1] = 2;
        level6thDiamondLimitNum[2] = 3;
        level6thDiamondLimitNum[3] = 0;
        level6thDiamondLimitNum[4] = 0;
        level6thDiamondLimitNum[5] = 0;
        level6thDiamondLimitNum[6] = 0;
    }

    /// <summary>
    /// Values are written one column at a time for rows 0 to 6. Column 1 is 100 in every row,
    /// column 3 rises from 3 to 9, and column 4 falls from 20 to 12.
    /// </summary>
    void InitBossArray()
    {
        bossArray[0, 0] = 33;
        bossArray[1, 0] = 43;
        bossArray[2, 0] = 33;
        bossArray[3, 0] = 34;
        bossArray[4, 0] = 33;
        bossArray[5, 0] = 33;
        bossArray[6, 0] = 62;

        bossArray[0, 1] = 100;
        bossArray[1, 1] = 100;
        bossArray[2, 1] = 100;
        bossArray[3, 1] = 100;
        bossArray[4, 1] = 100;
        bossArray[5, 1] = 100;
        bossArray[6, 1] = 100;

        bossArray[0, 2] = 0;
        bossArray[1, 2] = 0;
        bossArray[2, 2] = 1;
        bossArray[3, 2] = 2;
        bossArray[4, 2] = 2;
        bossArray[5, 2] = 3;
        bossArray[6, 2] = 3;

        bossArray[0, 3] = 3;
        bossArray[1, 3] = 4;
        bossArray[2, 3] = 5;
        bossArray[3, 3] = 6;
        bossArray[4, 3] = 7;
        bossArray[5, 3] = 8;
        bossArray[6, 3] = 9;

        bossArray[0, 4] = 20;
        bossArray[1, 4] = 18;
        bossArray[2, 4] = 16;
        bossArray[3, 4] = 14;
        bossArray[4, 4] = 14;
        bossArray[5, 4] = 12;
        bossArray[6, 4] = 12;
    }

    /// <summary>
    /// Fills the level grids, digData and monsterData. Two counters number the cells of each mode
    /// separately, in row-major order across all seven rows.
    /// </summary>
    void InitLevelDepthArray()
    {
        int basicNum = 0;
        int secondNum = 0;
        for (int i = 0; i < 7; ++i)
        {
            for (int j = 0; j < 7; ++j)
            {
                // Rows 1 to 3 put mode 2 in columns 0, 3 and 5; rows 4 to 6 put it in columns 1, 3
                // and 5; row 0 has none. Trace: row 0 takes basic numbers 0 to 6. Row 1 takes
                // second numbers 0 to 2 at columns 0, 3 and 5, and basic numbers 7 to 10 at
                // columns 1, 2, 4 and 6.
                if (i >= 1 && i <= 3)
                {
                    if (j == 0 || j == 3 || j == 5)
                    {
                        levelMode[i, j] = 2;
                        levelDiffcultyNum[i, j] = secondNum;
                        ++secondNum;
                        // continue skips the mode-1 assignment below, so each cell gets exactly
                        // one mode and only one counter advances.
                        continue;
                    }
                }
                else if (i >= 4 && i <= 6)
                {
                    if (j == 1 || j == 3 || j == 5)
                    {
                        levelMode[i, j] = 2;
                        levelDiffcultyNum[i, j] = secondNum;
                        ++secondNum;
                        continue;
                    }
                }

                levelMode[i, j] = 1;
                levelDiffcultyNum[i, j] = basicNum;
                ++basicNum;
            }
        }

        // After the loop basicNum is 31 and secondNum is 18. Column 8 alternates modes by row, and
        // its numbers are set directly. Rows 6 and 5 use 31 and 18, one past the last number each
        // counter handed out. Basic numbers thus span 0 to 31 and second numbers 0 to 18, the same
        // counts as digData's 32 entries and monsterData's 19 rows.
        levelMode[0, 8] = 1;
        levelMode[1, 8] = 2;
        levelMode[2, 8] = 1;
        levelMode[3, 8] = 2;
        levelMode[4, 8] = 1;
        levelMode[5, 8] = 2;
        levelMode[6, 8] = 1;

        levelDiffcultyNum[0, 8] = 11;
        levelDiffcultyNum[1, 8] = 6;
        levelDiffcultyNum[2, 8] = 21;
        levelDiffcultyNum[3, 8] = 13;
        levelDiffcultyNum[4, 8] = 28;
        levelDiffcultyNum[5, 8] = 18;
        levelDiffcultyNum[6, 8] = 31;

        digData[0] = 40;
        digData[1] = 60;
        digData[2] = 40;
        digData[3] = 60;
        digData[4] = 80;
        digData[5] = 60;
        digData[6] = 80;
        digData[7] = 100;
        digData[8] = 80;
        digData[9] = 100;
        digData[10] = 120;
        digData[11] = 100;
        digData[12] = 120;
        digData[13] = 140;
        digData[14] = 120;

        digData[15] = 140;
        digData[16] = 160;
        digData[17] = 140;
        digData[18] = 160;
        digData[19] = 180;
        digData[20] = 160;
        digData[21] = 180;
        digData[22] = 200;
        digData[23] = 180;
        digData[24] = 200;
        digData[25] = 220;
        digData[26] = 200;
        digData[27] = 220;
        digData[28] = 240;
        digData[29] = 220;
        digData[30] = 240;
        digData[31] = 300;

        monsterData[0, 0] = 15; monsterData[0, 1] = -1; monsterData[0, 2] = -1;
        monsterData[1, 0] = 20; monsterData[1, 1] = -1; monsterData[1, 2] = -1;
        monsterData[2, 0] = 30; monsterData[2, 1] = -1; monsterData[2, 2] = -1;
        monsterData[3, 0] = 40; monsterData[3, 1] = -1; monsterData[3, 2] = 9;
        monsterData[4, 0] = 50; monsterData[4, 1] = -1; monsterData[4, 2] = 9;
        monsterData[5, 0] = 60; monsterData[5, 1] = -1; monsterData[5, 2] = 9;
        monsterData[6, 0] = 70; monsterData[6, 1] = 56; monsterData[6, 2] = 8;
        monsterData[7, 0] = 80; monsterData[7, 1] = 64; monsterData[7, 2] = 8;
        monsterData[8, 0] = 90; monsterData[8, 1] = 72; monsterData[8, 2] = 7;
        monsterData[9, 0] = 100; monsterData[9, 1] = 75; monsterData[9, 2] = 7;
        monsterData[10, 0] = 110; monsterData[10, 1] = 83; monsterData[10, 2] = 7;
        monsterData[11, 0] = 120; monsterData[11, 1] = 90; monsterData[11, 2] = 6;
        monsterData[12, 0] = 130; monsterData[12, 1] = 91; monsterData[12, 2] = 6;
        monsterData[13, 0] = 140; monsterData[13, 1] = 98; monsterData[13, 2] = 6;
        monsterData[14, 0] = 150; monsterData[14, 1] = 105; monsterData[14, 2] = 5;
        monsterData[15, 0] = 160; monsterData[15, 1] = 104; monsterData[15, 2] = 5;
        monsterData[16, 0] = 170; monsterData[16, 1] = 111; monsterData[16, 2] = 4;
        monsterData[17, 0] = 180; monsterData[17, 1] = 117; monsterData[17, 2] = 4;
        monsterData[18, 0] = 250; monsterData[18, 1] = 150; monsterData[18, 2] = 3;

        for (int i = 0; i < monsterData.GetLength(0); i++)
        {
            if (i < 4)
            {
                monsterData[i, 3] = 2;
            }
            else
            {
                monsterData[i, 3] = 1;
            }
        }
    }

    /// <summary>
    /// Thresholds are checked from the top: 25 or more gives 22, 20 to 24 gives 21, 15 to 19 gives
    /// 20, 10 to 14 gives 19, and 5 to 9 gives 18. Anything lower, negatives included, gives 0. For
    /// example, l = 17 gives 20. Results 18 to 22 are among the codes GetExpressionWord maps to
    /// text.
    /// </summary>
    public int GetComboExpression(int l)
    {
        int expression = 0;
        if (l >= 25)
            expression = 22;
        else if (l >= 20)
            expression = 21;
        else if (l >= 15)
            expression = 20;
        else if (l >= 10)
            expression = 19;
        else if (l >= 5)
            expression = 18;
        else
            expression = 0;
        return expression;
    }

    /// <summary>
    /// Unity's integer Random.Range excludes its upper bound. Range(1, 3) therefore picks 1 or 2
    /// with even odds, and Range(1, 4) picks 1, 2 or 3. Cases 1, 4, 5, 6 and 13 are random and the
    /// rest are fixed. Cases 18 to 22 give 2, and any unlisted value gives 1.
    /// </summary>
    public int GetExpression(int l)
    {
        int expression = 1;
        switch (l)
        {
            case 1:
                if (Random.Range(1, 3) == 1)
                {
                    expression = 1;
                }
                else
                {
                    expression = 3;
                }
                break;

            case 2:
                expression = 2;
                break;

            case 3:
                expression = 4;
                break;

            case 4:
                int suiji = Random.Range(1, 4);
                if (suiji == 1)
                {
                    expression = 3;
                }
                else if (suiji == 2)
                {
                    expression = 5;
                }
                else
                {
                    expression = 6;
                }
                break;

            case 5:
                if (Random.Range(1, 3) == 1)
                {
                    expression = 2;
                }
                else
                {
                    expression = 7;
                }
                break;

            case 6:
                if (Random.Range(1, 3) == 1)
                {
                    expression = 8;
                }
                else
                {
                    expression = 7;
                }
                break;

            case 7:
                expression = 2;
                break;

            case 8:
                expression = 5;
                break;

            case 9:
                expression = 6;
                break;

            case 10:
                expression = 7;
                break;

            case 11:
                expression = 7;
                break;

            case 12:
                expression = 4;
                break;

            case 13:
                if (Random.Range(1, 3) == 1)
                {
                    expression = 3;
                }
                else
                {
                    expression = 7;
                }
                break;

            case 14:
                expression = 7;
                break;

            case 15:
                expression = 5;
                break;

            case 16:
                expression = 6;
                break;

            case 17:
                expression = 7;
                break;
            case 18:
                expression = 2;
                break;
            case 19:
                expression = 2;
                break;
            case 20:
                expression = 2;
                break;
            case 21:
                expression = 2;
                break;
            case 22:
                expression = 2;
                break;
            default:
                expression = 1;
                break;
        }
        return expression;
    }

    /// <summary>
    /// Replaces every occurrence of XX with the decimal form of l; for example, ("Level XX", 12)
    /// gives "Level 12". A null s throws NullReferenceException.
    /// </summary>
    public string ReplaceWord(string s, int l)
    {
        return s.Replace("XX", l.ToString());

    }

    /// <summary>
    /// Returns a new seven-entry array for l from 1 to 7 or -1; any other l yields all zeros. Entry
    /// 0 is 5 or 6, and entries 1 to 6 grow with l; for example, l = 4 gives {6,2,3,2,0,1,1}.
    /// </summary>
    public int[] GetDifference(int l)
    {
        int[] returnArray = new int[7];
        switch (l)
        {
            case 1:
                returnArray[0] = 5;
                returnArray[1] = 1;
                returnArray[2] = 1;
                returnArray[3] = 0;
                returnArray[4] = 0;
                returnArray[5] = 0;
                returnArray[6] = 0;
                break;

            case 2:
                returnArray[0] = 5;
                returnArray[1] = 1;
                returnArray[2] = 2;
                returnArray[3] = 1;
                returnArray[4] = 0;
                returnArray[5] = 0;
                returnArray[6] = 0;
                break;

            case 3:
                returnArray[0] = 6;
                returnArray[1] = 2;
                returnArray[2] = 2;
                returnArray[3] = 2;
                returnArray[4] = 0;
                returnArray[5] = 1;
                returnArray[6] = 0;
                break;

            case 4:
                returnArray[0] = 6;
                returnArray[1] = 2;
                returnArray[2] = 3;
                returnArray[3] = 2;
                returnArray[4] = 0;
                returnArray[5] = 1;
                returnArray[6] = 1;
                break;


            case 5:
                returnArray[0] = 6;
                returnArray[1] = 3;
                returnArray[2] = 3;
                returnArray[3] = 3;
                returnArray[4] = 1;
                returnArray[5] = 2;
                returnArray[6] = 1;
                break;

            case 6:
                returnArray[0] = 6;
                returnArray[1] = 3;
                returnArray[2] = 3;
                returnArray[3] = 3;
                returnArray[4] = 2;
                returnArray[5] = 2;
                returnArray[6] = 2;

                break;


            case 7:
                returnArray[0] = 6;
                returnArray[1] = 3;
                returnArray[2] = 3;
                returnArray[3] = 3;
                returnArray[4] = 3;
                returnArray[5] = 3;
                returnArray[6] = 3;

                break;

            case -1:
                returnArray[0] = 6;
                returnArray[1] = 1;
                returnArray[2] = 1;
                returnArray[3] = 1;
                returnArray[4] = 1;
                returnArray[5] = 1;
                returnArray[6] = 1;

                break;
        }
        return returnArray;
    }

    /// <summary>
    /// Only 0 to 3 are matched; any other l falls through and returns the initial 0.
    /// </summary>
    public int GetCoinValue(int l)
    {
        int coin = 0;
        switch (l)
        {
            case 0:
                coin = 0;
                break;
            case 1:
                coin = 100;
                break;
            case 2:
                coin = 200;
                break;
            case 3:
                coin = 300;
                break;
        }
        return coin;
    }

    public int GetPowerDiamondValue(int l)
    {
        int seconds = 0;
        switch (l)
        {
            case 0:
                seconds = 0;
                break;
            case 1:
                seconds = 5;
                break;
            case 2:
                seconds = 10;
                break;
            case 3:
                seconds = 15;
                break;
        }
        return seconds;
    }

    /// <summary>
    /// GetGoldoreValue, GetCrystlcveValue and GetFossilValue share one shape. Level 0 gives 0, then
    /// a base plus 50 per step (100/150/200, 200/250/300, 300/350/400), and anything outside 0 to 3
    /// gives 0.
    /// </summary>
    public int GetGoldoreValue(int l)
    {
        int coin = 0;
        switch (l)
        {
            case 0:
                coin = 0;
                break;
            case 1:
                coin = 100;
                break;
            case 2:
                coin = 150;
                break;
            case 3:
                coin = 200;
                break;
        }
        return coin;
    }

    public int GetCrystlcveValue(int l)
    {
        int coin = 0;
        switch (l)
        {
            case 0:
                coin = 0;
                break;
            case 1:
                coin = 200;
                break;
            case 2:
                coin = 250;
                break;
            case 3:
                coin = 300;
                break;
        }
        return coin;
    }

    public int GetFossilValue(int l)
    {
        int coin = 0;
        switch (l)
        {
            case 0:
                coin = 0;
                break;
            case 1:
                coin = 300;
                break;
            case 2:
                coin = 350;
                break;
            case 3:
                coin = 400;
                break;
        }
        return coin;
    }

    /// <summary>
    /// Unlike the value methods above, the default here is 1000, not 0, so an unmatched l such as 7
    /// or -1 returns the same as 0.
    /// </summary>
    public int GetMysteryMode(int l)
    {
        int coin = 1000;
        switch (l)
        {
            case 0:
                coin = 1000;
                break;
            case 1:
                coin = 1500;
                break;
            case 2:
                coin = 2000;
                break;
            case 3:
                coin = 2500;
                break;
            case 4:
                coin = 3000;
                break;
            case 5:
                coin = 4000;
                break;
            case 6:
                coin = 5000;
                break;
        }
        return coin;
    }

    /// <summary>
    /// e selects a column of StringTable.ExpressionAndWordArray (4, 10, 15, 16 and 18 to 22 map to
    /// columns 0 to 8), and l selects its row. Any other e returns an empty string without reading
    /// the table. For a matched e, an l outside the table's rows throws IndexOutOfRangeException.
    /// </summary>
    public string GetExpressionWord(int e, int l)
    {
        string s = string.Empty;
        switch (e)
        {
            case 4:
                s = StringTable.ExpressionAndWordArray[l, 0];
                break;

            case 10:
                s = StringTable.ExpressionAndWordArray[l, 1];
                break;

            case 15:
                s = StringTable.ExpressionAndWordArray[l, 2];
                break;

            case 16:
                s = StringTable.ExpressionAndWordArray[l, 3];
                break;

            case 18:
                s = StringTable.ExpressionAndWordArray[l, 4];
                break;

            case 19:
                s = StringTable.ExpressionAndWordArray[l, 5];
                break;

            case 20:
                s = StringTable.ExpressionAndWordArray[l, 6];
                break;

            case 21:
                s = StringTable.ExpressionAndWordArray[l, 7];
                break;

            case 22:
                s = StringTable.ExpressionAndWordArray[l, 8];
                break;

            default:
                s = string.Empty;
                break;
        }

        return s;
    }

    //获取初始化挖掘引导数值
    public int[] GetDigGuideInitArray()
    {
        // The initializer builds a new 34-entry array of values 1 to 5 on each call, so callers
        // may change it without affecting later calls.
        int[] arr = { 2, 5, 2, 4, 4, 3, 1, 1, 5, 3, 1, 2, 1, 2, 4, 3, 1, 5, 2, 1, 4, 3, 4, 3, 5, 4, 1, 3, 1, 2, 2, 4, 5, 3 };
        return arr;
    }

    //获取消灭引导数值
    public int[] GetMonsterGuideInitArray()
    {
        // Builds a new 64-entry array of values 1 to 5 on each call, as above.
        int[] arr = { 4, 2, 4, 1, 2, 4, 1, 4, 2, 3, 3, 1, 5, 2, 5, 3, 1, 2, 5, 4, 2, 4, 3, 1, 2, 5, 4, 3, 4, 3, 5, 5, 2, 1, 5, 2, 3, 1, 4, 3, 1, 3, 5, 1, 2, 2, 5, 4, 4, 3, 2, 3, 5, 5, 1, 3, 1, 4, 1, 3, 1, 3, 3, 4 };
        return arr;
    }
}
