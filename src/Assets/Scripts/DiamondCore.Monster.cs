/*
 * Spawns monsters on the shared board m and moves the ones already there. Each cell is a long
 * whose low 8 bits hold a cell type and whose higher bits are flags, set and cleared with the
 * WITH... and CLEAR... masks. MakeNewMonster picks one spawn cell, or two when isCrazy is set and
 * eatPower is false. It makes each cell a boss, an eat-power monster or a plain monster. Unless
 * eatPower is set, it then marks existing monsters through SymbolOneUpMonster. UpMonster applies
 * the same marking to every monster and ClearUpMonster wipes the marks; the other helpers end a
 * combo, log the board as hex and pack shrink-center coordinates into bit fields.
 */
using UnityEngine;
using System;

public partial class DiamondCore : MonoBehaviour
{
    /// <summary>
    /// With eatPower true, at most one cell is chosen and existing monsters are not marked. When no
    /// earlier rule claims that cell, it becomes an eat-power monster. Once firstMonsterBoss is set
    /// nothing spawns, but the marking pass at the end still runs when eatPower is false.
    /// </summary>
    private void MakeNewMonster(bool eatPower)
    {
        // lineGuidePos holds the first spawn's column during the scan. -1 means not chosen yet; 8
        // means already copied into monsterCanMakePositionLineCnt and columnGuidePos, so later
        // rows leave it alone.
        int lineGuidePos = -1;
        int columnGuidePos = -1;

        // Row of the first spawn; it stays -1 when no cell was found, and every placement step
        // below checks it before writing to m.
        int monsterCanMakePositionLineCnt = -1; //怪物可产生的行数
        // Row and column of the optional second spawn, both -1 when there is none.
        int isHave3Row = -1;
        int isHave3Column = -1;

        // A spawn happens only when monsterSpace is a multiple of makeMonsterSpace, when isCrazy
        // is set, or during guide steps 0 to 3.
        if (!firstMonsterBoss)
        {
            //非首次boss
            if (monsterSpace % makeMonsterSpace == 0 || isCrazy || (monsterGuide >= 0 && monsterGuide <= 3))
            {

                // Candidate columns of the row being scanned. erowOne takes occupied cells without
                // a monster and without fire or thunder whose type is below 7. erowTwo takes cells
                // without a monster that carry fire or thunder.
                int[] erowOne = new int[8];
                int[] erowTwo = new int[8];
                int erowOneCnt = 0;
                int erowTwoCnt = 0;

                int canmakedPosition = -1; //保存可生成地点位置
                // remainSpace tracks the second spawn: 8 means none wanted or already recorded, -1
                // means still wanted, and 0 to 7 is a chosen column not yet recorded.
                int remainSpace = 8;//剩余可生成格子


                if (isChallengeMode)
                {
                    //怪物调得快 并且 最后一回合才改变	
                    int substractionMakeMonsterRate = newMonsterNum - 100;
                    // In challenge mode, crazy spawning is on for the first 30 of every 80 spawns
                    // after the hundredth. At newMonsterNum 185 the rate is 85 and num is 1, and
                    // 85 < 110 sets crazy; at 215 the rate is 115, not below 110, so it clears.
                    // Below 100 isCrazy keeps its value.
                    if (substractionMakeMonsterRate >= 0)
                    {
                        int num = substractionMakeMonsterRate / 80;
                        if (substractionMakeMonsterRate < num * 80 + 30)
                        {
                            isCrazy = true;
                        }
                        else
                        {
                            isCrazy = false;
                        }

                    }
                }
                else
                {
                    // This branch only sets isCrazy, never clears it. It fires once the spawn
                    // count reaches crazyAttackMonsterNum, and a value of 0 disables it.
                    if (crazyAttackMonsterNum > 0 && newMonsterNum >= crazyAttackMonsterNum)
                    {
                        isCrazy = true;
                        // The first time this happens on level 3-0, guide step 10 starts, isAccept
                        // is cleared and the guide start time is taken as a file time.
                        if (firstMonsterGuideCrazy && level1 == 3 && level2 == 0)
                        {
                            firstMonsterGuideCrazy = false;
                            isGuideing = true;
                            SetMonsterGuide(10);
                            isAccept = false;
                            beginGuideTime = System.DateTime.Now.ToFileTime();
                        }
                    }
                }

                // A crazy turn asks for a second spawn by setting remainSpace to -1; an eatPower
                // call keeps it at 8, so it never gets a second cell.
                if (isCrazy && !eatPower)
                {
                    remainSpace = -1;
                }

                //boss教学
                bool isSpecial = false;
                // Guide steps 0 and 3 use fixed cells on row 7 (columns 3 and 1) and skip the scan
                // whatever those cells hold; no second cell is chosen then.
                if (isGuideing)
                {
                    if (monsterGuide == 0)
                    {
                        isSpecial = true;
                        monsterCanMakePositionLineCnt = 7;
                        columnGuidePos = 3;
                    }
                    else if (monsterGuide == 3)
                    {
                        isSpecial = true;
                        monsterCanMakePositionLineCnt = 7;
                        columnGuidePos = 1;
                    }
                }
                // Rows are scanned from 7 down to 0, so the first spawn lands in the
                // highest-numbered row with a candidate. A second spawn can come from that same
                // row or from a lower-numbered one.
                for (int countLine = 7; countLine >= 0 && !isSpecial; countLine--)
                {
                    erowOneCnt = 0;
                    erowTwoCnt = 0;
                    for (int countColumn = 0; countColumn <= 7; countColumn++)
                    {
                        // CheckEmptyPosition also counts shrinking, pending super-energy,
                        // mystery-center and clearing cells as empty, so the scan passes over
                        // them.
                        if (!CheckEmptyPosition(countLine, countColumn))
                        {
                            if ((m[countLine, countColumn] & WITHMONSTER) != WITHMONSTER)
                            {
                                if ((m[countLine, countColumn] & WITHFIRE) == WITHFIRE || (m[countLine, countColumn] & WITHTHUNDER) == WITHTHUNDER)
                                {
                                    erowTwo[erowTwoCnt++] = countColumn;
                                }
                                else if ((m[countLine, countColumn] & 255L) < 7)
                                {
                                    // Types 7 and above without fire or thunder land in neither
                                    // list, so the scan never puts a monster on them.
                                    erowOne[erowOneCnt++] = countColumn;
                                }
                            }
                        }
                    }


                    if (erowOneCnt + erowTwoCnt > 0)
                    {
                        // With three or fewer candidates both lists act as one, erowOne entries
                        // first, and a random index into that combined list is drawn.
                        if (erowOneCnt + erowTwoCnt <= 3)
                        {
                            canmakedPosition = UnityEngine.Random.Range(0, erowOneCnt + erowTwoCnt);
                            if (lineGuidePos == -1)
                            {
                                if (canmakedPosition < erowOneCnt)
                                {
                                    lineGuidePos = erowOne[canmakedPosition];
                                }
                                else
                                {
                                    lineGuidePos = erowTwo[canmakedPosition - erowOneCnt];
                                }
                                // The second spawn takes another index: 0 becomes 1, 1 becomes 2
                                // when there are three, and anything else becomes 0. With three
                                // candidates and a first pick of 2, the second cell is index 0.
                                if (erowOneCnt + erowTwoCnt > 1)
                                {
                                    if (remainSpace == -1)
                                    {
                                        if (canmakedPosition == 0)
                                        {
                                            canmakedPosition = 1;
                                        }
                                        else if (canmakedPosition == 1 && erowOneCnt + erowTwoCnt > 2)
                                        {
                                            canmakedPosition = 2;
                                        }
                                        else
                                        {
                                            canmakedPosition = 0;
                                        }

                                        if (canmakedPosition < erowOneCnt)
                                        {
                                            remainSpace = erowOne[canmakedPosition];
                                        }
                                        else
                                        {
                                            remainSpace = erowTwo[canmakedPosition - erowOneCnt];
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // The first spawn came from an earlier row, so the same random
                                // pick can serve the second spawn without landing on the same
                                // cell.
                                if (remainSpace == -1)
                                {
                                    if (canmakedPosition < erowOneCnt)
                                    {
                                        remainSpace = erowOne[canmakedPosition];
                                    }
                                    else
                                    {
                                        remainSpace = erowTwo[canmakedPosition - erowOneCnt];
                                    }
                                }
                            }//end if (lineGuidePos == -1) ... else ...
                        }

                        // With more than three candidates the first spawn prefers erowOne. In the
                        // three-or-fewer case lineGuidePos is already set and the guards on total
                        // > 1 hold remainSpace, so this block and the next change nothing then.
                        if (erowOneCnt > 0)
                        {
                            if (lineGuidePos == -1)
                            {
                                lineGuidePos = erowOne[UnityEngine.Random.Range(0, erowOneCnt)];

                                if (erowOneCnt > 1)
                                {
                                    if (remainSpace == -1)
                                    {
                                        remainSpace = erowOne[UnityEngine.Random.Range(0, erowOneCnt)];

                                        // Redraws until the column differs from the first. The
                                        // entries are distinct columns and there are at least two,
                                        // so a different one exists.
                                        while (remainSpace == lineGuidePos)
                                        {
                                            remainSpace = erowOne[UnityEngine.Random.Range(0, erowOneCnt)];
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Reached when the first spawn came from an earlier row, so any
                                // erowOne column can take the second spawn.
                                if (remainSpace == -1 && erowOneCnt + erowTwoCnt > 1)
                                {
                                    remainSpace = erowOne[UnityEngine.Random.Range(0, erowOneCnt)];
                                }
                            }
                        }

                        // When erowOne is empty, erowTwo supplies both cells by the same rules.
                        if (erowTwoCnt > 0)
                        {
                            if (lineGuidePos == -1)
                            {
                                lineGuidePos = erowTwo[UnityEngine.Random.Range(0, erowTwoCnt)];
                                if (erowTwoCnt > 1)
                                {
                                    if (remainSpace == -1)
                                    {
                                        remainSpace = erowTwo[UnityEngine.Random.Range(0, erowTwoCnt)];
                                        while (remainSpace == lineGuidePos)
                                        {
                                            remainSpace = erowTwo[UnityEngine.Random.Range(0, erowTwoCnt)];
                                        }

                                    }
                                }
                            }
                            else
                            {
                                // Reached when the first spawn came from an earlier row or from
                                // the single erowOne entry above. erowTwo columns never match an
                                // erowOne column, so no redraw is needed.
                                if (remainSpace == -1 && erowOneCnt + erowTwoCnt > 1)
                                {
                                    remainSpace = erowTwo[UnityEngine.Random.Range(0, erowTwoCnt)];
                                }
                            }
                        }

                        // Copies the chosen cells out and sets the trackers to 8, which marks them
                        // done so later rows cannot overwrite them.
                        if (lineGuidePos >= 0 && lineGuidePos < 8)
                        {
                            monsterCanMakePositionLineCnt = countLine;
                            columnGuidePos = lineGuidePos;
                            lineGuidePos = 8;
                        }

                        if (remainSpace >= 0 && remainSpace < 8)
                        {
                            isHave3Row = countLine;
                            isHave3Column = remainSpace;
                            remainSpace = 8;
                        }

                    }
                    

                    // Both trackers are 8 only once every wanted spawn is recorded, and that ends
                    // the scan. A crazy turn whose second cell is still -1 keeps searching
                    // lower-numbered rows.
                    if (lineGuidePos > 0 && remainSpace > 0)
                    {
                        countLine = -1;
                        break;
                    }

                }//end for (int countLine = 7; countLine >= 0 && !isSpecial; countLine--)

                if (monsterCanMakePositionLineCnt >= 0)
                {
                    // Counts the first spawn now; the second is counted at the end, so the
                    // second-cell boss tests compare against totalKillMonsterNum - 1 to catch the
                    // spawn that reaches the total.
                    newMonsterNum++;
                    // Reaching totalKillMonsterNum outside challenge mode turns the first cell
                    // into the boss and drops any second spawn. Only bits outside the cleared flag
                    // and shape masks survive.
                    if (!isChallengeMode && !firstMonsterBoss && newMonsterNum >= totalKillMonsterNum)
                    {
                        firstMonsterBoss = true;
                        isHave3Row = -1;
                        isHave3Column = -1;
                        //boss
                        m[monsterCanMakePositionLineCnt, columnGuidePos] = (m[monsterCanMakePositionLineCnt, columnGuidePos] & CLEARWITHPOWERDIAMOND & CLEARWITHTHUNDER & CLEARWITHFIRE & CLEARWITHMONSTER & CLEARSHAPE) | WITHMONSTER | MONSTERBOSSDIAMOND;

                    }
                    else
                    {
                        // Eat-power monsters fall due once per eatPowerMonsterSpace kills, with
                        // addEatPowerMonsterNum as the next multiple to reach. With a space of 5
                        // and addEatPowerMonsterNum 2 this fires at 10 kills, then waits for 15. A
                        // space of 0 turns the branch off.
                        if (eatPowerMonsterSpace > 0 && killMonsterNum / eatPowerMonsterSpace >= addEatPowerMonsterNum)
                        {
                            addEatPowerMonsterNum++;
                            //正常吃梦
                            if (showEatPowerMonsterNum < 3)
                            {

                                // The first eat-power monster on level 2-0 starts guide step 8
                                // with its arrow on this cell.
                                if (level1 == 2 && level2 == 0 && firstMonsterGuidePowerMonster)
                                {
                                    isGuideing = true;
                                    SetMonsterGuide(8);
                                    isAccept = false;
                                    lineArrow1 = monsterCanMakePositionLineCnt;
                                    columnArrow1 = columnGuidePos;
                                    beginGuideTime = System.DateTime.Now.ToFileTime();
                                    firstMonsterGuidePowerMonster = false;
                                }
                                showEatPowerMonsterNum++;
                                m[monsterCanMakePositionLineCnt, columnGuidePos] = (m[monsterCanMakePositionLineCnt, columnGuidePos] & CLEARWITHPOWERDIAMOND & CLEARWITHTHUNDER & CLEARWITHFIRE & CLEARWITHMONSTER & CLEARWITHMONSTEREATPOWER) | WITHMONSTER | WITHMONSTEREATPOWER;
                            }
                            else
                            {
                                // With three eat-power monsters already shown, a plain monster
                                // goes here and willAddEatPowerMonsterNum records one more owed.
                                willAddEatPowerMonsterNum++;
                                m[monsterCanMakePositionLineCnt, columnGuidePos] = (m[monsterCanMakePositionLineCnt, columnGuidePos] & CLEARWITHPOWERDIAMOND & CLEARWITHTHUNDER & CLEARWITHFIRE & CLEARWITHMONSTER) | WITHMONSTER;
                            }

                            // The second cell follows this order: boss if it would be the
                            // totalKillMonsterNum-th spawn, else eat-power while fewer than three
                            // are shown, else a plain monster with one more owed.
                            if (isHave3Row >= 0)
                            {

                                //当大于杀掉怪物数时(homingminimum+1)，并且不是boss时，产生boss
                                if (!isChallengeMode && !firstMonsterBoss && newMonsterNum >= totalKillMonsterNum - 1)
                                {
                                    firstMonsterBoss = true;
                                    //boss
                                    m[isHave3Row, isHave3Column] = (m[isHave3Row, isHave3Column] & CLEARWITHPOWERDIAMOND & CLEARWITHTHUNDER & CLEARWITHFIRE & CLEARWITHMONSTER & CLEARSHAPE) | WITHMONSTER | MONSTERBOSSDIAMOND;
                                }
                                else if (showEatPowerMonsterNum < 3)
                                {
                                    //正常吃梦
                                    showEatPowerMonsterNum++;
                                    m[isHave3Row, isHave3Column] = (m[isHave3Row, isHave3Column] & CLEARWITHPOWERDIAMOND & CLEARWITHTHUNDER & CLEARWITHFIRE & CLEARWITHMONSTER & CLEARWITHMONSTEREATPOWER) | WITHMONSTER | WITHMONSTEREATPOWER;
                                }
                                else
                                {
                                    willAddEatPowerMonsterNum++;
                                    m[isHave3Row, isHave3Column] = (m[isHave3Row, isHave3Column] & CLEARWITHPOWERDIAMOND & CLEARWITHTHUNDER & CLEARWITHFIRE & CLEARWITHMONSTER) | WITHMONSTER;
                                }
                            }//end if (isHave3Row >= 0)

                        }
                        else if (willAddEatPowerMonsterNum > 0 && showEatPowerMonsterNum < 3)
                        {
                            // Pays back an owed eat-power monster while the cap of three has room.
                            // The second cell can take another one under the same cap.
                            m[monsterCanMakePositionLineCnt, columnGuidePos] = (m[monsterCanMakePositionLineCnt, columnGuidePos] & CLEARWITHPOWERDIAMOND & CLEARWITHTHUNDER & CLEARWITHFIRE & CLEARWITHMONSTER & CLEARWITHMONSTEREATPOWER) | WITHMONSTER | WITHMONSTEREATPOWER;
                            willAddEatPowerMonsterNum--;
                            showEatPowerMonsterNum++;
                            if (isHave3Row >= 0)
                            {
                                //当大于杀掉怪物数时(homingminimum+1)，并且不是boss时，产生boss
                                if (!isChallengeMode && !firstMonsterBoss && newMonsterNum >= totalKillMonsterNum - 1)
                                {
                                    firstMonsterBoss = true;
                                    //boss
                                    m[isHave3Row, isHave3Column] = (m[isHave3Row, isHave3Column] & CLEARWITHPOWERDIAMOND & CLEARWITHTHUNDER & CLEARWITHFIRE & CLEARWITHMONSTER & CLEARSHAPE) | WITHMONSTER | MONSTERBOSSDIAMOND;
                                }
                                else if (willAddEatPowerMonsterNum >= 0 && showEatPowerMonsterNum < 3)
                                {
                                    //正常吃梦
                                    m[isHave3Row, isHave3Column] = (m[isHave3Row, isHave3Column] & CLEARWITHPOWERDIAMOND & CLEARWITHTHUNDER & CLEARWITHFIRE & CLEARWITHMONSTER & CLEARWITHMONSTEREATPOWER) | WITHMONSTER | WITHMONSTEREATPOWER;
                                    willAddEatPowerMonsterNum--;
                                    showEatPowerMonsterNum++;
                                }
                                else
                                {
                                    m[isHave3Row, isHave3Column] = (m[isHave3Row, isHave3Column] & CLEARWITHPOWERDIAMOND & CLEARWITHTHUNDER & CLEARWITHFIRE & CLEARWITHMONSTER) | WITHMONSTER;
                                }
                            }
                        }
                        else if (eatPower)
                        {
                            // An eatPower call places an eat-power monster without checking the
                            // cap of three, so showEatPowerMonsterNum can pass 3 here.
                            showEatPowerMonsterNum++;
                            isHave3Row = -1;
                            isHave3Column = -1;

                            m[monsterCanMakePositionLineCnt, columnGuidePos] = (m[monsterCanMakePositionLineCnt, columnGuidePos] & CLEARWITHPOWERDIAMOND & CLEARWITHTHUNDER & CLEARWITHFIRE & CLEARWITHMONSTER & CLEARWITHMONSTEREATPOWER) | WITHMONSTER | WITHMONSTEREATPOWER;
                        }
                        else
                        {
                            m[monsterCanMakePositionLineCnt, columnGuidePos] = (m[monsterCanMakePositionLineCnt, columnGuidePos] & CLEARWITHPOWERDIAMOND & CLEARWITHTHUNDER & CLEARWITHFIRE & CLEARWITHMONSTER) | WITHMONSTER;
                            if (!isChallengeMode && !firstMonsterBoss && newMonsterNum >= totalKillMonsterNum)
                            {
                                firstMonsterBoss = true;
                                //boss
                                m[isHave3Row, isHave3Column] = (m[isHave3Row, isHave3Column] & CLEARWITHPOWERDIAMOND & CLEARWITHTHUNDER & CLEARWITHFIRE & CLEARWITHMONSTER & CLEARSHAPE) | WITHMONSTER | MONSTERBOSSDIAMOND;
                            }
                            else
                            {
                                // The second cell becomes the boss when it is the
                                // totalKillMonsterNum-th spawn, otherwise a plain monster.
                                if (isHave3Row >= 0)
                                {
                                    //当大于杀掉怪物数时(homingminimum+1)，并且不是boss时，产生boss
                                    if (!isChallengeMode && !firstMonsterBoss && newMonsterNum >= totalKillMonsterNum - 1)
                                    {
                                        firstMonsterBoss = true;
                                        //boss
                                        m[isHave3Row, isHave3Column] = (m[isHave3Row, isHave3Column] & CLEARWITHPOWERDIAMOND & CLEARWITHTHUNDER & CLEARWITHFIRE & CLEARWITHMONSTER & CLEARSHAPE) | WITHMONSTER | MONSTERBOSSDIAMOND;
                                    }
                                    else
                                    {
                                        m[isHave3Row, isHave3Column] = (m[isHave3Row, isHave3Column] & CLEARWITHPOWERDIAMOND & CLEARWITHTHUNDER & CLEARWITHFIRE & CLEARWITHMONSTER) | WITHMONSTER;
                                    }
                                }
                            }
                        } //end if... else if... else if... else
                    }//end if (eatPowerMonsterSpace > 0 && killMonsterNum / eatPowerMonsterSpace >= addEatPowerMonsterNum) ... else ...

                    //boss后指示
                    if (firstMonsterBoss && isGuideing && level1 == 1)
                    {
                        // After the boss appears in a level-1 guide, gameTime below 100 picks step
                        // 11 and adds one to the saved AddTime count; otherwise step 6 starts with
                        // a new start time. Either way the arrow points at the first cell.
                        if (gameTime < 100)
                        {
                            SetMonsterGuide(11);
                            PlayerPrefs.SetInt("AddTime", PlayerPrefs.GetInt("AddTime") + 1);
                        }
                        else
                        {
                            SetMonsterGuide(6);
                            beginGuideTime = System.DateTime.Now.ToFileTime();
                        }
                        lineArrow1 = monsterCanMakePositionLineCnt;
                        columnArrow1 = columnGuidePos;
                        isAccept = false;
                    }

                    // A spawn on a coin cell gets WITHFLY and lowers showCoinNum. A spawn on a
                    // mystery cell goes through SymbolMystery. The second cell gets the same
                    // handling below.
                    if (monsterCanMakePositionLineCnt >= 0 && (m[monsterCanMakePositionLineCnt, columnGuidePos] & WITHCOINDIAMOND) == WITHCOINDIAMOND)
                    {
                        m[monsterCanMakePositionLineCnt, columnGuidePos] = (m[monsterCanMakePositionLineCnt, columnGuidePos] & CLEARWITHFLY) | WITHFLY;
                        showCoinNum--;
                    }

                    if (monsterCanMakePositionLineCnt >= 0 && (m[monsterCanMakePositionLineCnt, columnGuidePos] & WITHMYSTERYDIAMOND) == WITHMYSTERYDIAMOND)
                    {
                        SymbolMystery(monsterCanMakePositionLineCnt, columnGuidePos);
                    }
                    if (isHave3Row >= 0)
                    {
                        // Counts the second spawn, completing the count that the total - 1 tests
                        // above relied on.
                        newMonsterNum++;
                        if ((m[isHave3Row, isHave3Column] & WITHCOINDIAMOND) == WITHCOINDIAMOND)
                        {
                            m[isHave3Row, isHave3Column] = (m[isHave3Row, isHave3Column] & CLEARWITHFLY) | WITHFLY;
                            showCoinNum--;
                        }
                        if ((m[isHave3Row, isHave3Column] & WITHMYSTERYDIAMOND) == WITHMYSTERYDIAMOND)
                        {
                            SymbolMystery(isHave3Row, isHave3Column);
                        }
                    }//end if (isHave3Row >= 0)
                }//end if (monsterCanMakePositionLineCnt >= 0)
            }
        }
        // Marks existing monsters to move. The cells filled in this call are skipped, so fresh
        // monsters do not move on the turn they appear.
        if (!eatPower)
        {
            for (int countLine = 0; countLine < LINENUM; countLine++)
            {
                for (int countColumn = 0; countColumn < COLUMNNUM; countColumn++)
                {
                    if (countLine != monsterCanMakePositionLineCnt || countColumn != columnGuidePos)
                    {
                        if (countLine != isHave3Row || countColumn != isHave3Column)
                        {
                            if ((m[countLine, countColumn] & WITHMONSTER) == WITHMONSTER)
                            {
                                if (countLine >= 1)
                                {
                                    // When the cell at line - 1 has type 7, SymbolSuperEnergy is
                                    // called with this monster's type byte and that cell's
                                    // position instead of marking the monster.
                                    if ((m[countLine - 1, countColumn] & 255L) == 7)
                                    {
                                        SymbolSuperEnergy((m[countLine, countColumn] & 255L), countLine - 1, countColumn);

                                    }
                                    else if ((m[countLine - 1, countColumn] & 255L) != 0
                                        && (m[countLine - 1, countColumn] & WILLSUPERENERGY) != WILLSUPERENERGY
                                        && (m[countLine - 1, countColumn] & MYSTERYDIAMONDMENBER) != MYSTERYDIAMONDMENBER
                                        && (m[countLine - 1, countColumn] & WITHMONSTERUP) != WITHMONSTERUP
                                        && (m[countLine, countColumn] & SHRINKCENTER) != SHRINKCENTER
                                        && (m[countLine, countColumn] & 255L) != 0
                                        && (m[countLine, countColumn] & WITH3NORMALCLEAR) != WITH3NORMALCLEAR)
                                    {

                                        // Marked only when the cell at line - 1 is not empty, not
                                        // pending super energy, not a mystery member and not
                                        // already marked. This cell must also not be a shrink
                                        // center, empty or being cleared. Lines run upward from 0,
                                        // so a monster marked at line - 1 blocks the one beneath
                                        // it.
                                        SymbolOneUpMonster(countLine, countColumn);

                                    }
                                }
                                else
                                {
                                    if ((m[countLine, countColumn] & SHRINKCENTER) != SHRINKCENTER && (m[countLine, countColumn] & 255L) != 0
                                        && !EmptyColumn(countColumn))
                                    {
                                        SymbolOneUpMonster(countLine, countColumn);
                                    }
                                }
                            }
                        }
                    }//END if (countLine != monsterCanMakePositionLineCnt || countColumn != columnGuidePos) ...

                }//end for (int countColumn = 0; countColumn < COLUMNNUM; countColumn++)
            }//end for (int countLine = 0; countLine < LINENUM; countLine++)
        }//end if (!eatPower)
    }
    /// <summary>
    /// Returns true as soon as one cell in the column counts as empty under CheckEmptyPosition; it
    /// returns false only when none does.
    /// </summary>
    private bool EmptyColumn(int column)
    {
        for (int countLine = 0; countLine < LINENUM; countLine++)
        {
            if (CheckEmptyPosition(countLine, column))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A cell counts as empty when its type byte is 0 or it carries a shrink-member, pending
    /// super-energy, mystery-center or three-clear flag.
    /// </summary>
    private bool CheckEmptyPosition(int line, int column)
    {
        if ((m[line, column] & 255L) == 0 || (m[line, column] & SHRINKMENBER) == SHRINKMENBER ||
            (m[line, column] & WILLSUPERENERGY) == WILLSUPERENERGY || (m[line, column] & MYSTERYDIAMONDCENTER) == MYSTERYDIAMONDCENTER ||
            ((m[line, column] & WITH3NORMALCLEAR) == WITH3NORMALCLEAR))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Sets WITHMONSTERUP on the cell. An eat-power monster also shows expression 12, takes 5 from
    /// gameTime and adds 5 to eatPowTotalNum. gameTime 3 drops to -2 and is clamped to 0, while
    /// eatPowTotalNum still gains the full 5.
    /// </summary>
    private void SymbolOneUpMonster(int line, int column)
    {
        m[line, column] = (m[line, column] & CLEARWITHMONSTERUP) | WITHMONSTERUP;
        if ((m[line, column] & WITHMONSTEREATPOWER) == WITHMONSTEREATPOWER)
        {
            SetExpressionAndWordArray(12);
            gameTime = gameTime - 5;
            eatPowTotalNum = eatPowTotalNum + 5;
            if (gameTime < 0)
            {
                gameTime = 0;
            }
            isEatPower = true;

        }
    }

    private void UpMonster()
    {
        for (int countLine = 0; countLine < LINENUM; countLine++)
        {
            for (int countColumn = 0; countColumn < COLUMNNUM; countColumn++)
            {
                if ((m[countLine, countColumn] & WITHMONSTER) == WITHMONSTER)
                {
                    if (countLine >= 1)
                    {
                        if ((m[countLine - 1, countColumn] & 255L) == 7)
                        {
                            SymbolSuperEnergy((m[countLine, countColumn] & 255L), countLine - 1, countColumn);
                        }
                        else if ((m[countLine - 1, countColumn] & 255L) != 0
                            && (m[countLine - 1, countColumn] & WILLSUPERENERGY) != WILLSUPERENERGY
                             && (m[countLine - 1, countColumn] & MYSTERYDIAMONDMENBER) != MYSTERYDIAMONDMENBER
                                && (m[countLine - 1, countColumn] & WITHMONSTERUP) != WITHMONSTERUP
                                     && (m[countLine, countColumn] & SHRINKCENTER) != SHRINKCENTER
                                         && (m[countLine, countColumn] & 255L) != 0)
                        {
                            SymbolOneUpMonster(countLine, countColumn);
                        }
                    }
                    else
                    {
                        if ((m[countLine, countColumn] & SHRINKCENTER) != SHRINKCENTER && (m[countLine, countColumn] & 255L) != 0
                            && isMonsterTimeMove != 1)
                        {
                            SymbolOneUpMonster(countLine, countColumn);
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Removes WITHMONSTERUP from every cell and leaves all other bits as they are, so the next
    /// marking pass starts unblocked.
    /// </summary>
    private void ClearUpMonster()
    {
        for (int countLine = 0; countLine < LINENUM; countLine++)
        {
            for (int countColumn = 0; countColumn < COLUMNNUM; countColumn++)
            {
                if ((m[countLine, countColumn] & WITHMONSTERUP) == WITHMONSTERUP)
                {
                    m[countLine, countColumn] = (m[countLine, countColumn] & CLEARWITHMONSTERUP);
                }
            }

        }
    }

    /// <summary>
    /// Ends a combo. A positive value from tf.GetComboExpression is shown as an expression, and the
    /// best combo and kill counts rise if beaten. The hit total is copied to
    /// showCurrentTotalComboHits before the counters are zeroed, so that copy must stay ahead of
    /// the resets.
    /// </summary>
    private void SetIsBeginAcceptForComboFalse()
    {
        isBeginAcceptForCombo = false;
        int retVal = tf.GetComboExpression(currentTotalComboHits);

        if (retVal > 0)
        {
            SetExpressionAndWordArray(retVal);
        }

        if (currentTotalComboHits > bigComboHits)
        {
            bigComboHits = currentTotalComboHits;
        }
        if (currentTotalKillMonster > bigKillMonsterNum)
        {
            bigKillMonsterNum = currentTotalKillMonster;
        }
        showCurrentTotalComboHits = currentTotalComboHits;
        currentTotalComboHits = 0;
        comboClearDiamondNum = 0;//清除连环计算钻石数量
        currentTotalKillMonster = 0;
    }

    /// <summary>
    /// Logs the board one row per line as hexadecimal cell values. Each value is prefixed with a
    /// comma, so every row starts with one.
    /// </summary>
    private void OutArray()
    {
        for (int i = 0; i < LINENUM; i++)
        {
            string temp = string.Empty;
            for (int j = 0; j < COLUMNNUM; j++)
            {
                temp += "," + m[i, j].ToString("x");
            }
            print(temp);
        }
    }

    /// <summary>
    /// Shifts a line index into the shrink-center line field. Casting to long first matters because
    /// C# uses only the low 5 bits of an int shift count, so shifts of 32 or more would wrap.
    /// </summary>
    private long ShrinkCenterLine(int lineCheck)//收缩行
    {
        return (long)lineCheck << SHRINKCENTERLINEMOVE;
    }

    /// <summary>
    /// Packs the column the same way into its own field, at SHRINKCENTERCOLUMNMOVE.
    /// </summary>
    private long ShrinkCenterColumn(int columnCheck)//收缩列
    {
        return (long)columnCheck << SHRINKCENTERCOLUMNMOVE;
    }
}
