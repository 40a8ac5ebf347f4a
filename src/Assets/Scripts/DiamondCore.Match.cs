/*
 * Finds groups of three or more cells whose low bytes match on the grid m, picks the shape each
 * group forms, and marks it for clearing. TotalCheckAndClear scans rows first. Each horizontal
 * triple is tested against a fixed list of longer runs and L, T and cross shapes. A match clears
 * its extra cells through SecondClear, passes a shape code to shrink, spawns special diamonds with
 * MakeNewDiamond and, in challenge mode, stores a score in challengeMarkArray. A column pass then
 * handles vertical triples, skipping cells that already carry SHRINKMENBER or SHRINKCENTER flags.
 * Each group also updates the shared counters currentComboHits, oneTimeClearDiamondNum, gameTime
 * and rewardsArray[3].
 */
using UnityEngine;

public partial class DiamondCore : MonoBehaviour 
{
	/// <summary>
	/// Cells are longs: the low byte is compared for matches and is later passed to MakeNewDiamond
	/// as the colour, while higher bits are flags tested and set with masks. Row matches are
	/// processed before column matches, and the column pass reads flags the row pass may have set.
	/// </summary>
	private void TotalCheckAndClear()
	{
		// Resets the per-colour flags for indices 0 through NORMALDIAMONDNUM inclusive, so both
		// arrays need NORMALDIAMONDNUM + 1 entries.
		for (int i = 0; i < NORMALDIAMONDNUM + 1; i++)
		{
			superEnergyType[i] = false;
			mysteryType[i] = false;
		}

		// Row pass: each cell is tried as the left end of a horizontal triple. After a match, the
		// branch advances j past the cells it used, and the loop's own increment then adds one
		// more column.
		for (int i = 0; i < LINENUM; i++)
		{
			for (int j = 0; j < COLUMNNUM; j++)
			{
				// A triple counts only when all three low bytes are equal and lie in 1..6, so 0
				// and values of 7 or more never start a match. The j + 2 < COLUMNNUM test keeps
				// the lookahead in bounds.
				if (((j + 2) < COLUMNNUM) && ((m[i, j] & 0xFF) == (m[i, j + 1] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i, j + 2] & 0xFF)) && (m[i, j] & 0xFF) != 0 && (m[i, j] & 0xFF) < 7)
				{
					// Every group raises currentComboHits, which the challenge scoring reads, so
					// the second and later groups in one call earn the combo bonus.
					currentComboHits++;
					oneTimeClearDiamondNum = 0;
					long diamondColor = m[i, j] & 0xFF;

					// Reset at the start of each group; SecondClear resets it again before each
					// fire or thunder effect.
					interlinkOrder = 0;

					// Branches run from the largest shape down, so a pattern that fits several
					// shapes is handled by the first one listed. Six or more equal cells in a row
					// make a super star.
					if (((j + 5) < COLUMNNUM) && ((m[i, j] & 0xFF) == (m[i, j + 3] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i, j + 4] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i, j + 5] & 0xFF))) 
					{
						// Clears the starting triple; its bool result seeds the local flag that
						// the extra cells below can also set.
						bool superEnergySecondClear = LineCheckAndClearSecondClear(i, j);
						int index;
						// Extends the run from column j + 6 until the low byte changes or the row
						// ends. index finishes one past the last matching column, so index - j is
						// the run length, at least 6.
						for (index = (j + 6); index < COLUMNNUM; index++)
						{
							if ((m[i, j] & 0xFF) != (m[i, index] & 0xFF))
							{
								break;
							}
						}
						// Columns j to j + 2 were handled by the call above, so only the rest of
						// the run is cleared here.
						for (int x = j + 3; x < index; x++)
						{
							if (SecondClear(i, x))
							{
								superEnergySecondClear = true;
							}
						}
						// Unlike shrink, this takes the run length rather than a shape code.
						SuperLineStarShrink(index - j, i, j);
						// The star goes on the middle cell. For example, a run of 7 from j = 1
						// gives index = 8 and clearI = 1 + 7 / 2 = 4. For even lengths it takes
						// the right-hand middle: 6 cells from j = 0 give column 3.
						int clearI = j + (index - j) / 2;
						// Bits are masked off with CLEARWITHSUPERSTAR before WITHSUPERSTAR is set,
						// so the flag lands on a cleaned value.
						m[i, clearI] = m[i, clearI] & CLEARWITHSUPERSTAR;
						m[i, clearI] = m[i, clearI] | WITHSUPERSTAR;

						SpecialDiamondClearSoil(NORMALVALUE, i, clearI);
						isHasSuperStar = true;

						// The challenge code depends on run length: 6 uses code 6, 7 uses code 8,
						// and longer runs use code 10. From the second group on, a combo amount
						// from code 19 is added, with the base code as its third argument.
						if (((index - j) == 6 && isChallengeMode))
						{
							int challengeMark = CountChallenge(6, 0, 0);

							if (currentComboHits >= 2)
								challengeMark += CountChallenge(19, 0, 6);

							// WITHSHOWCHALLENGEMARK flags the cell, and challengeMarkArray holds
							// its score at the same position.
							m[i, clearI] |= WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i, clearI] = challengeMark;
						}
						else if (((index - j) == 7 && isChallengeMode))
						{
							int challengeMark = CountChallenge(8, 0, 0);

							if (currentComboHits >= 2)
								challengeMark += CountChallenge(19, 0, 8);

							m[i, clearI] |= WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i, clearI] = challengeMark;
						}
						else if (isChallengeMode)
						{
							int challengeMark = CountChallenge(10, 0, 0);
							if (currentComboHits >= 2)
								challengeMark += CountChallenge(19, 0, 10);

							m[i, clearI] |= WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i, clearI] = challengeMark;
						}
						
						// Counts stars made by both passes.
						makeSuperStarNum++;
						// The scan resumes after the run; with the loop increment, the next start
						// column is index + 1.
						j = index;
					}
					else if (((j + 4) < COLUMNNUM) && ((i - 2) >= 0) && ((m[i, j] & 0xFF) == (m[i, j + 3] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i, j + 4] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i - 1, j + 2] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i - 2, j + 2] & 0xFF)))
					{
						LineCheckAndClearSecondClear(i, j);
						SecondClear(i, j + 3);
						SecondClear(i, j + 4);
						SecondClear(i - 1, j + 2);
						SecondClear(i - 2, j + 2);

						// Each branch passes shrink its own shape code together with the triple's
						// starting cell.
						shrink(17, i, j);
						MakeNewDiamond(2, diamondColor, NORMALVALUE, i, j + 2);
						MakeNewDiamond(3, diamondColor, NORMALVALUE, i, j + 1);

						if (isChallengeMode)
						{
							int challengeMark = CountChallenge(7, 0, 0);
							if (currentComboHits >= 2)
								challengeMark += CountChallenge(19, 0, 7);

							m[i, j + 2] |= WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i, j + 2] = challengeMark;
						}
						j = j + 5;
					}
					else if (((j + 4) < COLUMNNUM) && ((i + 2) < LINENUM) && ((m[i, j] & 0xFF) == (m[i, j + 3] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i, j + 4] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i + 1, j + 2] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i + 2, j + 2] & 0xFF))) 
					{
						LineCheckAndClearSecondClear(i, j);
						SecondClear(i, j + 3);
						SecondClear(i, j + 4);
						SecondClear(i + 1, j + 2);
						SecondClear(i + 2, j + 2);

						shrink(18, i, j);
						MakeNewDiamond(2, diamondColor, NORMALVALUE, i, j + 2);
						MakeNewDiamond(3, diamondColor, NORMALVALUE, i, j + 3);

						if (isChallengeMode)
						{
							int challengeMark = CountChallenge(7, 0, 0);
							if (currentComboHits >= 2)
								challengeMark += CountChallenge(19, 0, 7);

							m[i, j + 2] |= WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i, j + 2] = challengeMark;
						}
						j = j + 5;
					}
					else if (((j + 4) < COLUMNNUM) && ((m[i, j] & 0xFF) == (m[i, j + 3] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i, j + 4] & 0xFF)))
					{
						LineCheckAndClearSecondClear(i, j);
						SecondClear(i, j + 3);
						SecondClear(i, j + 4);

						shrink(1, i, j);
						MakeNewDiamond(3, diamondColor, NORMALVALUE, i, j + 2);

						if (isChallengeMode)
						{
							int challengeMark = CountChallenge(4, 0, 0);
							if (currentComboHits >= 2)
								challengeMark += CountChallenge(19, 0, 4);

							m[i, j + 2] |= WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i, j + 2] = challengeMark;
						}
						j = j + 5;
					}
					else if ( ((i + 2) < LINENUM) && ((j + 3) < COLUMNNUM) && ((m[i, j] & 0xFF) == (m[i, j + 3] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i + 1, j + 1] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i + 2, j + 1] & 0xFF)) )
					{
						LineCheckAndClearSecondClear(i, j);
						SecondClear(i, j + 3);
						SecondClear(i + 1, j + 1);
						SecondClear(i + 2, j + 1);

						shrink(21, i, j);
						MakeNewDiamond(2, diamondColor, NORMALVALUE, i, j + 1);
						MakeNewDiamond(1, diamondColor, NORMALVALUE, i + 1, j + 1);

						if (isChallengeMode)
						{
							int challengeMark = CountChallenge(5, 0, 0);
							if (currentComboHits >= 2)
								challengeMark += CountChallenge(19, 0, 5);

							m[i, j + 1] |= WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i, j + 1] = challengeMark;
						}
						j = j + 4;
					}
					else if (((i - 2) >= 0) && ((j + 3) < COLUMNNUM) && ((m[i, j] & 0xFF) == (m[i, j + 3] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i - 1, j + 1] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i - 2, j + 1] & 0xFF)))
					{
						LineCheckAndClearSecondClear(i, j);
						SecondClear(i, j + 3);
						SecondClear(i - 1, j + 1);
						SecondClear(i - 2, j + 1);

						shrink(22, i, j);
						MakeNewDiamond(2, diamondColor, NORMALVALUE, i, j + 1);
						MakeNewDiamond(1, diamondColor, NORMALVALUE, (i - 1), j + 1);

						if (isChallengeMode)
						{
							int challengeMark = CountChallenge(5, 0, 0);
							if (currentComboHits >= 2)
								challengeMark += CountChallenge(19, 0, 5);

							m[i, j + 1] |= WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i, j + 1] = challengeMark;
						}
						j = j + 4;
					}
					else if (((i + 2) < LINENUM) && ((j + 3) < COLUMNNUM) && ((m[i, j] & 0xFF) == (m[i, j + 3] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i + 1, j + 2] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i + 2, j + 2] & 0xFF)))
					{
						LineCheckAndClearSecondClear(i, j);
						SecondClear(i, j + 3);
						SecondClear(i + 1, j + 2);
						SecondClear(i + 2, j + 2);

						shrink(23, i, j);
						MakeNewDiamond(2, diamondColor, NORMALVALUE, i, j + 2);
						MakeNewDiamond(1, diamondColor, NORMALVALUE, i + 1, j + 2);

						if (isChallengeMode)
						{
							int challengeMark = CountChallenge(5, 0, 0);
							if (currentComboHits >= 2)
								challengeMark += CountChallenge(19, 0, 5);

							m[i, j + 2] |= WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i, j + 2] = challengeMark;
						}
						j = j + 4;
					}
					else if (((i - 2) >= 0) && ((j + 3) < COLUMNNUM) && ((m[i, j] & 0xFF) == (m[i, j + 3] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i - 1, j + 2] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i - 2, j + 2] & 0xFF)))
					{
						LineCheckAndClearSecondClear(i, j);
						SecondClear(i, j + 3);
						SecondClear(i - 1, j + 2);
						SecondClear(i - 2, j + 2);

						shrink(24, i, j);
						MakeNewDiamond(2, diamondColor, NORMALVALUE, i, j + 2);
						MakeNewDiamond(1, diamondColor, NORMALVALUE, i - 1, j + 2);

						if (isChallengeMode)
						{
							int challengeMark = CountChallenge(5, 0, 0);
							if (currentComboHits >= 2)
								challengeMark += CountChallenge(19, 0, 5);

							m[i, j + 2] |= WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i, j + 2] = challengeMark;
						}
						j = j + 4;
					}
					else if (((j + 3) < COLUMNNUM) && ((m[i, j] & 0xFF) == (m[i, j + 3] & 0xFF)))
					{
						LineCheckAndClearSecondClear(i, j);
						SecondClear(i, j + 3);

						shrink(2, i, j);

						// Here the score is computed outside the challenge-mode test, but it is
						// stored only in challenge mode.
						int challengeMark = CountChallenge(2, 0, 0);
						if (currentComboHits >= 2)
							challengeMark += CountChallenge(19, 0, 2);

						// The kind 1 diamond goes on column j + 1 when that equals column1,
						// otherwise on j + 2; the challenge mark follows it.
						if ((j + 1) == column1)
						{
							MakeNewDiamond(1, diamondColor, NORMALVALUE, i, j + 1);

							if (isChallengeMode)
							{
								m[i, j + 1] |= WITHSHOWCHALLENGEMARK;
								challengeMarkArray[i, j + 1] = challengeMark;
							}
						}
						else
						{
							MakeNewDiamond(1, diamondColor, NORMALVALUE, i, j + 2);

							if (isChallengeMode)
							{
								m[i, j + 2] |= WITHSHOWCHALLENGEMARK;
								challengeMarkArray[i, j + 2] = challengeMark;
							}
						}
						j = j + 4;
					}
					else if (((i + 2) < LINENUM) && ((i - 2) >= 0) && ((m[i, j] & 0xFF) == (m[i - 2, j] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i - 1, j] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i + 1, j] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i + 2, j] & 0xFF)))
					{
						LineCheckAndClearSecondClear(i, j);
						SecondClear(i - 2, j);
						SecondClear(i - 1, j);
						SecondClear(i + 1, j);
						SecondClear(i + 2, j);

						shrink(20, i, j);
						MakeNewDiamond(2, diamondColor, NORMALVALUE, i, j);
						MakeNewDiamond(3, diamondColor, NORMALVALUE, i + 1, j);

						if (isChallengeMode)
						{
							int challengeMark = CountChallenge(7, 0, 0);
							if (currentComboHits >= 2)
								challengeMark += CountChallenge(19, 0, 7);

							m[i, j] |= WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i, j] = challengeMark;
						}
						j = j + 3;
					}
					else if (((i + 2) < LINENUM) && ((i - 1) >= 0) && ((m[i, j] & 0xFF) == (m[i - 1, j] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i + 1, j] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i + 2, j] & 0xFF))) 
					{
						LineCheckAndClearSecondClear(i, j);
						SecondClear(i - 1, j);
						SecondClear(i + 1, j);
						SecondClear(i + 2, j);

						shrink(25, i, j);
						MakeNewDiamond(2, diamondColor, NORMALVALUE, i, j);
						MakeNewDiamond(1, diamondColor, NORMALVALUE, i, j + 1);

						if (isChallengeMode)
						{
							int challengeMark = CountChallenge(5, 0, 0);
							if (currentComboHits >= 2)
								challengeMark += CountChallenge(19, 0, 5);

							m[i, j] |= WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i, j] = challengeMark;
						}
						j = j + 3;
					}
					else if (((i + 2) < LINENUM) && ((m[i, j] & 0xFF) == (m[i + 1, j] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i + 2, j] & 0xFF)))
					{
						LineCheckAndClearSecondClear(i, j);
						SecondClear(i + 1, j);
						SecondClear(i + 2, j);

						shrink(3, i, j);
						MakeNewDiamond(2, diamondColor, NORMALVALUE, i, j);

						if (isChallengeMode)
						{
							int challengeMark = CountChallenge(3, 0, 0);
							if (currentComboHits >= 2)
								challengeMark += CountChallenge(19, 0, 3);

							m[i, j] |= WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i, j] = challengeMark;
						}
						j = j + 3;
					}
					else if (((i - 2) >= 0) && ((i + 1) < LINENUM) && ((m[i, j] & 0xFF) == (m[i - 1, j] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i - 2, j] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i + 1, j] & 0xFF))) 
					{
						LineCheckAndClearSecondClear(i, j);
						SecondClear(i - 1, j);
						SecondClear(i - 2, j);
						SecondClear(i + 1, j);

						shrink(26, i, j);
						MakeNewDiamond(2, diamondColor, NORMALVALUE, i, j);
						MakeNewDiamond(1, diamondColor, NORMALVALUE, i, j + 1);

						if (isChallengeMode)
						{
							int challengeMark = CountChallenge(5, 0, 0);
							if (currentComboHits >= 2)
								challengeMark += CountChallenge(19, 0, 5);

							m[i, j] |= WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i, j] = challengeMark;
						}
						j = j + 3;
					}
					else if (((i - 2) >= 0) && ((m[i, j] & 0xFF) == (m[i - 1, j] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i - 2, j] & 0xFF)))
					{
						LineCheckAndClearSecondClear(i, j);
						SecondClear(i - 1, j);
						SecondClear(i - 2, j);
						
						shrink(4, i, j);
						MakeNewDiamond(2, diamondColor, NORMALVALUE, i, j);

						if (isChallengeMode)
						{
							int challengeMark = CountChallenge(3, 0, 0);
							if (currentComboHits >= 2)
								challengeMark += CountChallenge(19, 0, 3);

							m[i, j] |= WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i, j] = challengeMark;
						}
						j = j + 3;
					}
					else if (((i - 1) >= 0) && ((i + 1) < LINENUM) && ((m[i, j] & 0xFF) == (m[i - 1, j] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i + 1, j] & 0xFF)))
					{
						LineCheckAndClearSecondClear(i, j);
						SecondClear(i - 1, j);
						SecondClear(i + 1, j);

						shrink(12, i, j);
						MakeNewDiamond(2, diamondColor, NORMALVALUE, i, j);

						if (isChallengeMode)
						{
							int challengeMark = CountChallenge(3, 0, 0);
							if (currentComboHits >= 2)
								challengeMark += CountChallenge(19, 0, 3);

							m[i, j] |= WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i, j] = challengeMark;
						}
						j = j + 3;
					}
					else if (((i + 2) < LINENUM) && ((j + 1) < COLUMNNUM) && ((m[i, j] & 0xFF) == (m[i + 1, j + 1] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i + 2, j + 1] & 0xFF)))
					{
						LineCheckAndClearSecondClear(i, j);
						SecondClear(i + 1, j + 1);
						SecondClear(i + 2, j + 1);

						shrink(5, i, j);
						MakeNewDiamond(2, diamondColor, NORMALVALUE, i, j + 1);

						if (isChallengeMode)
						{
							int challengeMark = CountChallenge(3, 0, 0);
							if (currentComboHits >= 2)
								challengeMark += CountChallenge(19, 0, 3);

							m[i, j + 1] |= WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i, j + 1] = challengeMark;
						}
						j = j + 3;
					}
					else if (((j + 1) < COLUMNNUM) && ((i - 2) >= 0) && ((m[i, j] & 0xFF) == (m[i - 1, j + 1] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i - 2, j + 1] & 0xFF)))
					{
						LineCheckAndClearSecondClear(i, j);
						SecondClear(i - 1, j + 1);
						SecondClear(i - 2, j + 1);

						shrink(6, i, j);
						MakeNewDiamond(2, diamondColor, NORMALVALUE, i, j + 1);

						if (isChallengeMode)
						{
							int challengeMark = CountChallenge(3, 0, 0);
							if (currentComboHits >= 2)
								challengeMark += CountChallenge(19, 0, 3);

							m[i, j + 1] |= WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i, j + 1] = challengeMark;
						}
						j = j + 3;
					}
					else if (((i + 2) < LINENUM) && ((i - 2) >= 0) && ((m[i, j] & 0xFF) == (m[i - 2, j + 2] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i - 1, j + 2] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i + 1, j + 2] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i + 2, j + 2] & 0xFF))) 
					{
						LineCheckAndClearSecondClear(i, j);
						SecondClear(i - 2, j + 2);
						SecondClear(i - 1, j + 2);
						SecondClear(i + 1, j + 2);
						SecondClear(i + 2, j + 2);

						shrink(19, i, j);
						MakeNewDiamond(2, diamondColor, NORMALVALUE, i, j + 2);
						MakeNewDiamond(3, diamondColor, NORMALVALUE, i - 1, j + 2);

						if (isChallengeMode)
						{
							int challengeMark = CountChallenge(7, 0, 0);
							if (currentComboHits >= 2)
								challengeMark += CountChallenge(19, 0, 7);

							m[i, j + 2] |= WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i, j + 2] = challengeMark;
						}
						j = j + 3;
					}
					else if (((i + 2) < LINENUM) && ((i - 1) >= 0) && ((m[i, j] & 0xFF) == (m[i - 1, j + 2] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i + 1, j + 2] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i + 2, j + 2] & 0xFF))) 
					{
						LineCheckAndClearSecondClear(i, j);
						SecondClear(i - 1, j + 2);
						SecondClear(i + 1, j + 2);
						SecondClear(i + 2, j + 2);

						shrink(27, i, j);
						MakeNewDiamond(2, diamondColor, NORMALVALUE, i, j + 2);
						MakeNewDiamond(1, diamondColor, NORMALVALUE, i, j + 1);

						if (isChallengeMode)
						{
							int challengeMark = CountChallenge(5, 0, 0);
							if (currentComboHits >= 2)
								challengeMark += CountChallenge(19, 0, 5);

							m[i, j + 2] |= WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i, j + 2] = challengeMark;
						}
						j = j + 3;
					}
					else if (((i + 2) < LINENUM) && ((j + 2) < COLUMNNUM) && ((m[i, j] & 0xFF) == (m[i + 1, j + 2] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i + 2, j + 2] & 0xFF))) 
					{
						LineCheckAndClearSecondClear(i, j);
						SecondClear(i + 1, j + 2);
						SecondClear(i + 2, j + 2);

						shrink(7, i, j);
						MakeNewDiamond(2, diamondColor, NORMALVALUE, i, j + 2);

						if (isChallengeMode)
						{
							int challengeMark = CountChallenge(3, 0, 0);
							if (currentComboHits >= 2)
								challengeMark += CountChallenge(19, 0, 3);

							m[i, j + 2] |= WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i, j + 2] = challengeMark;
						}
						j = j + 3;
					}
					else if (((j + 2) < COLUMNNUM) && ((i - 2) >= 0) && ((i + 1) < LINENUM) && ((m[i, j] & 0xFF) == (m[i - 1, j + 2] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i - 2, j + 2] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i + 1, j + 2] & 0xFF))) 
					{
						LineCheckAndClearSecondClear(i, j);
						SecondClear(i + 1, j + 2);
						SecondClear(i - 1, j + 2);
						SecondClear(i - 2, j + 2);

						shrink(28, i, j);
						MakeNewDiamond(2, diamondColor, NORMALVALUE, i, j + 2);
						MakeNewDiamond(1, diamondColor, NORMALVALUE, i, j + 1);

						if (isChallengeMode)
						{
							int challengeMark = CountChallenge(5, 0, 0);
							if (currentComboHits >= 2)
								challengeMark += CountChallenge(19, 0, 5);

							m[i, j + 2] |= WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i, j + 2] = challengeMark;
						}
						j = j + 3;
					}
					else if (((j + 2) < COLUMNNUM) && ((i - 2) >= 0) && ((m[i, j] & 0xFF) == (m[i - 1, j + 2] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i - 2, j + 2] & 0xFF)))
					{
						LineCheckAndClearSecondClear(i, j);
						SecondClear(i - 1, j + 2);
						SecondClear(i - 2, j + 2);

						shrink(8, i, j);
						MakeNewDiamond(2, diamondColor, NORMALVALUE, i, j + 2);

						if (isChallengeMode)
						{
							int challengeMark = CountChallenge(3, 0, 0);
							if (currentComboHits >= 2)
								challengeMark += CountChallenge(19, 0, 3);

							m[i, j + 2] |= WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i, j + 2] = challengeMark;
						}
						j = j + 3;
					}
					else if (((j + 2) < COLUMNNUM) && ((i - 1) >= 0) && ((i + 1) < LINENUM) && ((m[i, j] & 0xFF) == (m[i - 1, j + 2] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i + 1, j + 2] & 0xFF)))
					{
						LineCheckAndClearSecondClear(i, j);
						SecondClear(i - 1, j + 2);
						SecondClear(i + 1, j + 2);

						shrink(13, i, j);
						MakeNewDiamond(2, diamondColor, NORMALVALUE, i, j + 2);

						if (isChallengeMode)
						{
							int challengeMark = CountChallenge(3, 0, 0);
							if (currentComboHits >= 2)
								challengeMark += CountChallenge(19, 0, 3);

							m[i, j + 2] |= WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i, j + 2] = challengeMark;
						}
						j = j + 3;
					}
					else
					{
						// No larger shape matched, so only the plain triple is cleared.
						LineCheckAndClearSecondClear(i, j);

						// WITH3NORMALCLEAR is added only to cells whose GETWILLEFFECT bits are all
						// zero.
						if ((m[i, j] & GETWILLEFFECT) == 0)
							m[i, j] |= WITH3NORMALCLEAR;
						if ((m[i, j + 1] & GETWILLEFFECT) == 0)
							m[i, j + 1] |= WITH3NORMALCLEAR;
						if ((m[i, j + 2] & GETWILLEFFECT) == 0)
							m[i, j + 2] |= WITH3NORMALCLEAR;

						if (isChallengeMode)
						{
							int challengeMark = CountChallenge(1, 0, 0);
							if (currentComboHits >= 2)
								challengeMark += CountChallenge(19, 0, 1);

							// For a plain triple the challenge mark sits on the middle cell.
							m[i, j + 1] |= WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i, j + 1] = challengeMark;
						}
						j = j + 3;
					}
					// In monster mode each group adds time: 1 when fewer than 5 cells were
					// counted, otherwise half the count rounded down. For example, 7 cells add 3.
					if (isMonsterMode)
					{
						if (oneTimeClearDiamondNum < 5)
						{
							gameTime++;
						}
						else
						{
							gameTime += (oneTimeClearDiamondNum / 2);
						}
					}

					// rewardsArray[3] keeps the largest single-group count seen, and the counter
					// is then cleared for the next group.
					if (oneTimeClearDiamondNum > rewardsArray[3])
						rewardsArray[3] = oneTimeClearDiamondNum;
					oneTimeClearDiamondNum = 0;
				}
			}
		}

		// Column pass, run after the row pass, scanning each column from row 0 downward with the
		// same triple test.
		for (int j = 0; j < COLUMNNUM; j++)
		{
			for (int i = 0; i < LINENUM; i++)
			{
				// Besides the colour test, none of the three cells may carry the full SHRINKMENBER
				// or SHRINKCENTER bit pattern. This keeps cells already flagged that way from
				// being matched again vertically.
				if (((i + 2) < LINENUM) && ((m[i, j] & 0xFF) == (m[i + 1, j] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i + 2, j] & 0xFF)) && (m[i, j] & 0xFF) != 0 && (m[i, j] & 0xFF) < 7 && (m[i, j] & SHRINKMENBER) != SHRINKMENBER && (m[i + 1, j] & SHRINKMENBER) != SHRINKMENBER && (m[i + 2, j] & SHRINKMENBER) != SHRINKMENBER && (m[i, j] & SHRINKCENTER) != SHRINKCENTER && (m[i + 1, j] & SHRINKCENTER) != SHRINKCENTER && (m[i + 2, j] & SHRINKCENTER) != SHRINKCENTER)
				{
					currentComboHits++;
					oneTimeClearDiamondNum = 0;
					long diamondColor = m[i, j] & 0xFF;

					// Six or more equal cells in a column make a super star, mirroring the row
					// case.
					if (((i + 5) < LINENUM) && ((m[i, j] & 0xFF) == (m[i + 3, j] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i + 4, j] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i + 5, j] & 0xFF)))
					{
						bool superEnergySecondClear = ColumnCheckAndClearSecondClear(i, j);
						int index;
						// index stops one past the last matching row, so index - i is the run
						// length.
						for (index = (i + 6); index < LINENUM; index++)
						{
							if ((m[i, j] & 0xFF) != (m[index, j] & 0xFF))
							{
								break;
							}
						}
						for (int x = i + 3; x < index; x++)
						{
							if (SecondClear(x, j))
							{
								superEnergySecondClear = true;
							}
						}
						SuperColumnStarShrink(index - i, i, j);
						// Middle row of the run. For example, rows 2 to 7 (length 6) give clearI =
						// 2 + 6 / 2 = 5.
						int clearI = i + (index - i) / 2;
						m[clearI, j] = m[clearI, j] & CLEARWITHSUPERSTAR;
						m[clearI, j] = m[clearI, j] | WITHSUPERSTAR;

						SpecialDiamondClearSoil(NORMALVALUE, clearI, j);

						if (((index - i) == 6 && isChallengeMode))
						{
							int challengeMark = CountChallenge(6, 0, 0);
							if (currentComboHits >= 2)
								challengeMark += CountChallenge(19, 0, 6);

							m[clearI, j] |= WITHSHOWCHALLENGEMARK;
							challengeMarkArray[clearI, j] = challengeMark;
						}
						else if (((index - i) == 7 && isChallengeMode))
						{
							int challengeMark = CountChallenge(8, 0, 0);
							if (currentComboHits >= 2)
								challengeMark += CountChallenge(19, 0, 8);

							m[clearI, j] |= WITHSHOWCHALLENGEMARK;
							challengeMarkArray[clearI, j] = challengeMark;
						}
						else if (isChallengeMode)
						{
							int challengeMark = CountChallenge(10, 0, 0);
							if (currentComboHits >= 2)
								challengeMark += CountChallenge(19, 0, 10);

							m[clearI, j] |= WITHSHOWCHALLENGEMARK;
							challengeMarkArray[clearI, j] = challengeMark;
						}
						
						isHasSuperStar = true;
						makeSuperStarNum++;
						i = index;
					}
					else if (((i + 4) < LINENUM) && ((m[i, j] & 0xFF) == (m[i + 3, j] & 0xFF)) && ((m[i, j] & 0xFF) == (m[i + 4, j] & 0xFF)))
					{
						ColumnCheckAndClearSecondClear(i, j);
						SecondClear(i + 3, j);
						SecondClear(i + 4, j);

						shrink(10, i, j);
						MakeNewDiamond(3, diamondColor, NORMALVALUE, i + 2, j);

						if (isChallengeMode)
						{
							int challengeMark = CountChallenge(4, 0, 0);
							if (currentComboHits >= 2)
								challengeMark += CountChallenge(19, 0, 4);

							m[i + 2, j] |= WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i + 2, j] = challengeMark;
						}
						i = i + 5;
					}
					else if (((i + 3) < LINENUM) && ((m[i, j] & 0xFF) == (m[i + 3, j] & 0xFF)))
					{
						ColumnCheckAndClearSecondClear(i, j);
						SecondClear(i + 3, j);

						shrink(11, i, j);

						if ((i + 1) == line1)
						{
							MakeNewDiamond(1, diamondColor, NORMALVALUE, i + 1, j);
							if (isChallengeMode)
							{
								int challengeMark = CountChallenge(2, 0, 0);
								m[i + 1, j] |= WITHSHOWCHALLENGEMARK;
								challengeMarkArray[i + 1, j] = challengeMark;
							}
						}
						else
						{
							MakeNewDiamond(1, diamondColor, NORMALVALUE, i + 2, j);

							if (isChallengeMode)
							{
								int challengeMark = CountChallenge(2, 0, 0);
								m[i + 2, j] |= WITHSHOWCHALLENGEMARK;
								challengeMarkArray[i + 2, j] = challengeMark;
							}
						}
						i = i + 4;
					}
					else
					{
						// Plain vertical triple, flagged the same way as the row case, with the
						// mark on the middle row.
						bool superEnergySecondClear = ColumnCheckAndClearSecondClear(i, j);

						if ((m[i, j] & GETWILLEFFECT) == 0)
							m[i, j] |= WITH3NORMALCLEAR;
						if ((m[i + 1, j] & GETWILLEFFECT) == 0)
							m[i + 1, j] |= WITH3NORMALCLEAR;
						if ((m[i + 2, j] & GETWILLEFFECT) == 0)
							m[i + 2, j] |= WITH3NORMALCLEAR;

						if (isChallengeMode)
						{
							int challengeMark = CountChallenge(1, 0, 0);
							m[i + 1, j] |= WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i + 1, j] = challengeMark;
						}
						i = i + 3;
					}
					// Same monster-mode time rule as the row pass.
					if (isMonsterMode)
					{
						if (oneTimeClearDiamondNum < 5)
						{
							gameTime++;
						}
						else
						{
							gameTime += (oneTimeClearDiamondNum / 2);
						}
					}
					if (oneTimeClearDiamondNum > rewardsArray[3])
						rewardsArray[3] = oneTimeClearDiamondNum;
					oneTimeClearDiamondNum = 0;
				}
			}
		}
	}

	/// <summary>
	/// Clears one extra cell of a match. It adds the cell to oneTimeClearDiamondNum and fires its
	/// fire or thunder effect, returning whether one ran.
	/// </summary>
	private bool SecondClear(int line, int column)
	{
		bool superEnergySecondClear = false;
		// While isSuperEnergySecondClear is set, cells are not counted toward the per-group total.
		if (!isSuperEnergySecondClear)
		{
			oneTimeClearDiamondNum++;
		}

		interlinkOrder = 0;

		// Fire is checked before thunder, so a cell with both flags runs only FireClear. The ==
		// test requires every bit of the mask.
		if ((m[line, column] & WITHFIRE) == WITHFIRE)
		{
			FireClear(line, column);
			superEnergySecondClear = true;
		}
		else if ((m[line, column] & WITHTHUNDER) == WITHTHUNDER)
		{
			ThunderClear(line, column);
			superEnergySecondClear = true;
		}
		// True means the cell carried fire or thunder; the super-star loops OR this into their
		// local flag.
		return superEnergySecondClear;
	}
}
