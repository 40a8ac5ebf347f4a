/*
 * Fills two consecutive rows of the 2D array m each time the player descends another 20 units of
 * depth. InitSoil first clears the shared per-call counters and advances depth. It then picks
 * chances and caps from depth and derives three scaled values from finishDepth and soilNum. It
 * fills rows line and line + 1 through InitOneLineSoilNormal outside challenge mode, or through
 * InitOneLineSoil in challenge mode with arguments taken from a depth table. Because the counters
 * and totalRare are fields cleared only at the start of InitSoil, every cap spans both rows, and
 * the second row sees what the first row used up.
 */
using UnityEngine;

public partial class DiamondCore : MonoBehaviour {
	/// <summary>
	/// Builds rows line and line + 1; beginC and endC bound the columns of every row except the
	/// first row of the shallowest step, and soilNum only feeds the sine term of tmp.
	/// </summary>
	private void InitSoil(bool fallSoilFlag, int line, int beginC, int endC, int soilNum) {
		// These counters are read and incremented by InitOneLineSoil, so clearing them here makes
		// each cap apply to one InitSoil call covering two rows, not to each row or to the whole
		// game.
		goldoreNum = 0;
		crystlcvNum = 0;
		fossilNum = 0;
		not1SoilNum = 0;
		sDimondNum = 0;
		soil4Num = 0;
		soil3Num = 0;
		soil2Num = 0;
		// Depth advances before anything reads it, so the depth <= 20 branches below are taken
		// only when depth was at most 0 on entry.
		depth += 20;

		int fire = 0;
		int thunder = 0;
		int superenergy = 0;
		int soil4 = 0;
		int soil3 = 0;
		int soil2 = 0;
		int totalRareNum = 0;

		// Coarse tier table with tiers 100 units wide. For example, depth 240 falls in the third
		// tier, giving fire 20, thunder 10, superenergy 5, soil4 1, soil3 1, soil2 2 and
		// totalRareNum 3. Everything above 500 shares the last tier.
		if (depth <= 100) {
			fire = 5;
			thunder = 0;
			superenergy = 0;
			soil4 = 0;
			soil3 = 0;
			soil2 = 1;
			totalRareNum = 1;
		}
		else if (depth <= 200) {
			fire = 10;
			thunder = 5;
			superenergy = 0;
			soil4 = 0;
			soil3 = 1;
			soil2 = 1;
			totalRareNum = 2;
		}
		else if (depth <= 300) {
			fire = 20;
			thunder = 10;
			superenergy = 5;
			soil4 = 1;
			soil3 = 1;
			soil2 = 2;
			totalRareNum = 3;
		}
		else if (depth <= 400) {
			fire = 35;
			thunder = 20;
			superenergy = 10;
			soil4 = 1;
			soil3 = 1;
			soil2 = 2;
			totalRareNum = 3;
		}
		else if (depth <= 500) {
			fire = 35;
			thunder = 35;
			superenergy = 20;
			soil4 = 1;
			soil3 = 2;
			soil2 = 3;
			totalRareNum = 4;
		}
		else {
			fire = 35;
			thunder = 35;
			superenergy = 35;
			soil4 = 2;
			soil3 = 3;
			soil2 = 4;
			totalRareNum = 5;
		}

		// Worked case: if finishDepth / 20 evaluates to 1 and soilNum is 0, Pow gives 1 and the
		// sine term gives 0, so tmp is 1 and the three values below become 1000, 333 and 500.
		double tmp = System.Math.Pow(finishDepth / 20, 0.2) + 8 * System.Math.Sin(soilNum * PAI / 180);
		// The casts truncate toward zero. A sine near -1 subtracts up to 8, so tmp and all three
		// values can be negative whenever the Pow term is below 8. In challenge mode these values
		// reach the fire, thunder and superenergy parameters, whose > 0 guards then disable those
		// powers.
		int goldoreS = (int)(tmp * 1000);
		int crystlcvS = (int)(tmp / 3 * 1000);
		int fossilS = (int)(tmp / 2 * 1000);

		// totalRare is shared by both rows of this call, just like the counters cleared at the
		// top.
		totalRare = 0;
		if (isChallengeMode == false) {
			// The stored difficulty number is shifted up by one, so a stored 0 is treated as level
			// 1.
			int tempLevel = tf.levelDiffcultyNum[level1, level2] + 1;
			int tempDepth = 10;
			// Level 1 gives 5 / 100 = 0.05, and each further level adds 0.015, so level 3 gives
			// 0.08.
			double temp = (5 + 1.5 * (tempLevel - 1)) / 100;
			// finishDepth scales the base value up by a factor derived from finishDepth / 20. When
			// finishDepth is 0 or less, the plain scaled value is used instead: level 1 gives 0.05
			// * 100000 = 5000.
			if (finishDepth > 0) {
				tempDepth = (int)((5 * (finishDepth / 20 - 1) / 100 + 1) * temp * 100000);
			} else {
				tempDepth = (int)(temp * 100000);
			}

			int addRareBase = 1;
			// Buckets of four levels after the first seven: levels 0 to 6 give 1, 7 to 10 give 2,
			// and so on up to 9 for 23 to 26. Any level outside 0 to 26, including negatives,
			// falls through to -1.
			if (tempLevel >= 0 && tempLevel <= 6) {
				addRareBase = 1;
			} else if (tempLevel >= 7 && tempLevel <= 10) {
				addRareBase = 2;
			} else if (tempLevel >= 11 && tempLevel <= 14) {
				addRareBase = 3;
			} else if (tempLevel >= 15 && tempLevel <= 18) {
				addRareBase = 5;
			} else if (tempLevel >= 19 && tempLevel <= 22) {
				addRareBase = 7;
			} else if (tempLevel >= 23 && tempLevel <= 26) {
				addRareBase = 9;
			} else {
				addRareBase = -1;
			}

			// On the shallowest step the first row is built over columns 1 to 7 regardless of
			// beginC and endC, while the second row uses the caller's range. Every deeper step
			// uses beginC and endC for both rows.
			if (depth <= 40) {
				if (depth <= 20) {
					InitOneLineSoilNormal(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, 1, 7, addRareBase, fossilS, crystlcvS, goldoreS, tempDepth);
					InitOneLineSoilNormal(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, addRareBase, fossilS, crystlcvS, goldoreS, tempDepth);
				}
				else {
					InitOneLineSoilNormal(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, addRareBase, fossilS, crystlcvS, goldoreS, tempDepth);
					InitOneLineSoilNormal(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, addRareBase, fossilS, crystlcvS, goldoreS, tempDepth);
				}
			}
			else {
				// Same pair of calls as the depth 21 to 40 branch, so the non-challenge rows
				// differ by depth only through the tier values and depth-derived arguments.
				InitOneLineSoilNormal(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, addRareBase, fossilS, crystlcvS, goldoreS, tempDepth);
				InitOneLineSoilNormal(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, addRareBase, fossilS, crystlcvS, goldoreS, tempDepth);
			}
		}
		else {
			// Finer table in 40-unit bands. Each band passes six numbers that bind, in order, to
			// soil4TotalNum, soil3TotalNum, soil2TotalNum, and the soil4, soil3 and soil2 chances.
			// Deeper bands raise them, from 0, 0, 3, 0, 0, 10 up to 4, 6, 8, 46, 55, 69.
			if (depth <= 40) {
				if (depth <= 20) {
					// Arguments bind by position. The tier's fire, thunder and superenergy values
					// fill goldorePro, crystlcvPro and fossilPro, while soil2, soil3 and soil4
					// fill goldoreT, crystlcvT and fossilT. fossilS, crystlcvS and goldoreS fill
					// the fire, thunder and superenergy parameters. At depth 20 this gives gold
					// chance 5 with cap 1 and zero crystal and fossil chances.
					InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, 1, 7, 0, 0, 3, 0, 0, 10, fossilS, crystlcvS, goldoreS);
					// Here the second row uses beginC and endC while the first row above is fixed
					// to columns 1 to 7, matching the non-challenge branch.
					InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 0, 0, 3, 0, 0, 10, fossilS, crystlcvS, goldoreS);
				}
				else {
					InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 0, 0, 3, 0, 0, 10, fossilS, crystlcvS, goldoreS);
					InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 0, 0, 3, 0, 0, 10, fossilS, crystlcvS, goldoreS);
				}
			}
			else if (depth <= 80) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 0, 0, 3, 0, 0, 12, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 0, 0, 3, 0, 0, 12, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 120) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 0, 0, 4, 0, 0, 12, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 0, 0, 4, 0, 0, 14, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 160) {
				// First band with a nonzero soil3 cap and chance, so from depth 121 onward
				// SOIL3DIAMOND cells can appear.
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 0, 1, 4, 0, 10, 16, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 0, 1, 4, 0, 10, 16, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 200) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 0, 1, 4, 0, 10, 18, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 0, 1, 4, 0, 10, 18, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 240) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 0, 1, 4, 0, 12, 20, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 0, 1, 4, 0, 12, 20, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 280) {
				// First band with a nonzero soil4 cap and chance, so SOIL5DIAMOND cells can appear
				// from depth 241.
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 1, 2, 4, 5, 12, 22, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 1, 2, 4, 5, 12, 22, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 320) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 1, 2, 4, 6, 15, 24, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 1, 2, 4, 6, 15, 24, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 360) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 1, 2, 5, 7, 15, 26, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 1, 2, 5, 7, 15, 26, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 400) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 1, 2, 5, 8, 17, 28, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 1, 2, 5, 8, 17, 28, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 440) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 1, 2, 5, 9, 17, 30, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 1, 2, 5, 9, 17, 30, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 480) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 2, 3, 5, 10, 19, 32, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 2, 3, 5, 10, 19, 32, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 520) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 2, 3, 5, 11, 20, 34, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 2, 3, 5, 11, 20, 34, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 560) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 2, 3, 5, 12, 21, 35, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 2, 3, 5, 12, 21, 35, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 600) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 2, 3, 5, 13, 22, 36, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 2, 3, 5, 13, 22, 36, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 640) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 2, 3, 5, 14, 23, 37, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 2, 3, 5, 14, 23, 37, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 680) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 2, 3, 5, 15, 24, 38, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 2, 3, 5, 15, 24, 38, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 720) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 2, 3, 6, 16, 25, 39, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 2, 3, 6, 16, 25, 39, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 760) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 2, 3, 6, 17, 26, 40, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 2, 3, 6, 17, 26, 40, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 800) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 2, 3, 6, 18, 27, 41, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 2, 3, 6, 18, 27, 41, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 840) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 2, 4, 6, 19, 28, 42, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 2, 4, 6, 19, 28, 42, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 880) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 2, 4, 6, 20, 29, 43, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 2, 4, 6, 20, 29, 43, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 920) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 2, 4, 6, 21, 30, 44, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 2, 4, 6, 21, 30, 44, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 960) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 3, 4, 6, 22, 31, 45, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 3, 4, 6, 22, 31, 45, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 1000) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 3, 4, 6, 23, 32, 46, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 3, 4, 6, 23, 32, 46, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 1040) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 3, 4, 6, 24, 33, 47, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 3, 4, 6, 24, 33, 47, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 1080) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 3, 4, 6, 25, 34, 48, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 3, 4, 6, 25, 34, 48, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 1120) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 3, 4, 6, 26, 35, 49, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 3, 4, 6, 26, 35, 49, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 1160) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 3, 4, 6, 27, 36, 50, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 3, 4, 6, 27, 36, 50, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 1200) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 3, 4, 6, 28, 37, 51, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 3, 4, 6, 28, 37, 51, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 1240) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 3, 4, 7, 29, 38, 52, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 3, 4, 7, 29, 38, 52, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 1280) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 3, 4, 7, 30, 39, 53, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 3, 4, 7, 30, 39, 53, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 1320) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 3, 5, 7, 31, 40, 54, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 3, 5, 7, 31, 40, 54, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 1360) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 3, 5, 7, 32, 41, 55, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 3, 5, 7, 32, 41, 55, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 1400) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 3, 5, 7, 33, 42, 56, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 3, 5, 7, 33, 42, 56, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 1440) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 3, 5, 7, 34, 43, 57, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 3, 5, 7, 34, 43, 57, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 1480) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 4, 5, 7, 35, 44, 58, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 4, 5, 7, 35, 44, 58, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 1520) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 4, 5, 7, 36, 45, 59, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 4, 5, 7, 36, 45, 59, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 1560) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 4, 5, 7, 37, 46, 60, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 4, 5, 7, 37, 46, 60, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 1600) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 4, 5, 7, 38, 47, 61, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 4, 5, 7, 38, 47, 61, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 1640) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 4, 5, 8, 39, 48, 62, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 4, 5, 8, 39, 48, 62, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 1680) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 4, 5, 8, 40, 49, 63, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 4, 5, 8, 40, 49, 63, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 1720) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 4, 5, 8, 41, 50, 64, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 4, 5, 8, 41, 50, 64, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 1760) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 4, 6, 8, 42, 51, 65, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 4, 6, 8, 42, 51, 65, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 1800) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 4, 6, 8, 43, 52, 66, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 4, 6, 8, 43, 52, 66, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 1840) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 4, 6, 8, 44, 53, 67, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 4, 6, 8, 44, 53, 67, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 1960) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 4, 6, 8, 45, 54, 68, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 4, 6, 8, 45, 54, 68, fossilS, crystlcvS, goldoreS);
			}
			else if (depth <= 2000) {
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line, beginC, endC, 4, 6, 8, 46, 55, 69, fossilS, crystlcvS, goldoreS);
				InitOneLineSoil(fire, thunder, superenergy, soil2, soil3, soil4, totalRareNum, fallSoilFlag, line + 1, beginC, endC, 4, 6, 8, 46, 55, 69, fossilS, crystlcvS, goldoreS);
			}
		}
	}

	// soil5DiamondNum, soil3DiamondNum, soil2DiamondNum, soil4, soil3, soil2, fire, thunder, superenergy
	private void InitOneLineSoil(
		int goldorePro, int crystlcvPro, int fossilPro, int goldoreT, int crystlcvT,
		int fossilT, int totalRareNum, bool fallSoilFlag, int line, int beginC, int endC,
		int soil4TotalNum, int soil3TotalNum, int soil2TotalNum, int soil4, int soil3, int soil2, int fire, int thunder, int superenergy) {
		// endC is exclusive, so beginC >= endC writes nothing, and a range of 1 to 7 covers six
		// columns. Each cell gets exactly one soil code, at most one power, and a barrier only
		// when it got no power.
		for (int c = beginC; c < endC; c++) {
			// generate sand(10:2晶钻 11:3晶钻 13:5晶钻 9:沙)
			bool canMakeSoil = true;
			// power
			bool canMakePower = true;
			// At most 13 cells per InitSoil call, across both rows, can take a richer soil code.
			// Once the count reaches 13, every remaining cell goes straight to the plain branch
			// below.
			if (not1SoilNum < 13) {
				// The checks run richest first, and clearing canMakeSoil stops later checks. A
				// cell therefore gets at most one code, and Pro is not called for lower kinds once
				// a higher one succeeds. A kind is skipped outright when its chance is 0 or its
				// per-call cap is already reached.
				if (canMakeSoil && soil4 > 0 && soil4Num < soil4TotalNum && Pro(soil4)) {
					m[line, c] = SOIL5DIAMOND;
					not1SoilNum++;
					soil4Num++;

					canMakeSoil = false;
				}
				if (canMakeSoil && soil3 > 0 && soil3Num < soil3TotalNum && Pro(soil3)) {
					m[line, c] = SOIL3DIAMOND;
					not1SoilNum++;
					soil3Num++;

					canMakeSoil = false;
				}
				// In this block only a SOIL2DIAMOND cell goes on to try for a power. SOIL5DIAMOND
				// and SOIL3DIAMOND cells get no power and no barrier, because canMakeSoil is
				// already false for the plain branch.
				if (canMakeSoil && soil2 > 0 && soil2Num < soil2TotalNum && Pro(soil2)) {
					m[line, c] = SOIL2DIAMOND;
					not1SoilNum++;
					soil2Num++;

					canMakeSoil = false;

					// 3个关卡一个晶钻能力
					if (sDimondNum < 3) {
						if (canMakePower && fire > 0 && ProBig(fire)) {
							// 火钻
							int diamondNum = 1;
							// Unity's integer Random.Range excludes its upper bound. Challenge
							// mode therefore draws 1 to NORMALDIAMONDNUM inclusive, while normal
							// mode draws 1 to NORMALDIAMONDNUM - 1.
							if (isChallengeMode) {
								diamondNum = Random.Range(1, NORMALDIAMONDNUM + 1);
							} else {
								diamondNum = Random.Range(1, NORMALDIAMONDNUM);
								// Outside challenge mode, a draw equal to the6ThDiamond is
								// replaced by the6ThDiamondTh, but only while the6ThDiamond is
								// still below the6ThDiamondTh. Every other draw is kept.
								if (the6ThDiamond < the6ThDiamondTh && diamondNum == the6ThDiamond) {
									diamondNum = the6ThDiamondTh;
								}
							}
							// The returned shape bits are ORed onto the soil code already stored
							// in the cell, together with the power flag, so the code set above
							// must stay in place.
							long t = SetSoilDiamondShape(diamondNum);
							m[line, c] = m[line, c] | WITHFIRE | t;
							sDimondNum++;

							canMakePower = false;
						}
						// canMakePower is false after a fire success, so thunder is tried only
						// when fire was skipped or failed. Each cell ends with at most one power.
						if (canMakePower && thunder > 0 && ProBig(thunder)) {
							// 雷钻
							int diamondNum = 1;
							if (isChallengeMode)
							{
								diamondNum = Random.Range(1, NORMALDIAMONDNUM + 1);
							}
							else
							{
								diamondNum = Random.Range(1, NORMALDIAMONDNUM);
								if (the6ThDiamond < the6ThDiamondTh && diamondNum == the6ThDiamond)
								{
									diamondNum = the6ThDiamondTh;
								}
							}
							long t = SetSoilDiamondShape(diamondNum);
							m[line, c] = m[line, c] | WITHTHUNDER | t;
							sDimondNum++;

							canMakePower = false;
						}
						// The ProBig draw runs before CanMakeSuperEnergyDiamond is asked about
						// this position, so a draw is spent even when the position is refused.
						// This power always uses shape 7 instead of a random one.
						if (canMakePower && superenergy > 0 && ProBig(superenergy) && CanMakeSuperEnergyDiamond(line, c)) {
							// 能量钻
							long t = SetSoilDiamondShape(7);
							m[line, c] = m[line, c] | WITHSUPERENERGY | t;
							sDimondNum++;

							canMakePower = false;
						}
					}
				}
			}
			// else沙
			if (canMakeSoil) {
				// Reached both when every richer code failed and when the 13-cell cap was hit. The
				// assignment replaces any earlier value in the cell before flags are ORed on.
				m[line, c] = SOIL1DIAMOND;
				// 3个关卡一个晶钻能力
				if (sDimondNum < 3) {
					// Same power selection as above, sharing the three-per-call cap, so powers can
					// land on plain cells as well as SOIL2DIAMOND cells.
					if (canMakePower && fire > 0 && ProBig(fire)) {
						// 火钻
						int diamondNum = 1;
						if (isChallengeMode) {
							diamondNum = Random.Range(1, NORMALDIAMONDNUM+1);
						} else {
							diamondNum = Random.Range(1, NORMALDIAMONDNUM);
							if (the6ThDiamond < the6ThDiamondTh && diamondNum == the6ThDiamond) {
								diamondNum = the6ThDiamondTh;
							}
						}

						long t = SetSoilDiamondShape(diamondNum);
						m[line, c] = m[line, c] | WITHFIRE | t;
						sDimondNum++;

						canMakePower = false;
					}
					if (canMakePower && thunder > 0 && ProBig(thunder)) {
						// 雷钻
						int diamondNum = 1;
						if (isChallengeMode)
						{
							diamondNum = Random.Range(1, NORMALDIAMONDNUM + 1);
						}
						else
						{
							diamondNum = Random.Range(1, NORMALDIAMONDNUM);
							if (the6ThDiamond < the6ThDiamondTh && diamondNum == the6ThDiamond)
							{
								diamondNum = the6ThDiamondTh;
							}
						}

						long t = SetSoilDiamondShape(diamondNum);
						m[line, c] = m[line, c] | WITHTHUNDER | t;
						sDimondNum++;

						canMakePower = false;
					}
					if (canMakePower && superenergy > 0 && ProBig(superenergy) && CanMakeSuperEnergyDiamond(line, c)) {
						// 能量钻
						long t = SetSoilDiamondShape(7);
						m[line, c] = m[line, c] | WITHSUPERENERGY | t;
						sDimondNum++;

						canMakePower = false;
					}
				}

				// else 化石 水晶团 金矿 
				if (canMakePower) {
					// A cell that took a power gets no barrier. Barriers are tried in the order
					// fossil, crystal, gold, and the first success stops the rest.
					bool canMakeBarrier = true;
					// Each barrier kind has its own cap, and all three also share totalRare
					// against totalRareNum. With totalRareNum 1, the first barrier placed in
					// either row blocks all later ones in this call.
					if (canMakeBarrier && fossilPro > 0 && fossilNum < fossilT && totalRare < totalRareNum && Pro(fossilPro)) {
						fossilNum++;
						totalRare++;
						m[line, c] |= WITHSOILFOSSIL;

						canMakeBarrier = false;
					}
					if (canMakeBarrier && crystlcvPro > 0 && crystlcvNum < crystlcvT && totalRare < totalRareNum && Pro(crystlcvPro)) {
						crystlcvNum++;
						totalRare++;
						m[line, c] |= WITHSOILCRYSTLCV;

						canMakeBarrier = false;
					}
					// With the challenge binding at depth 20, goldorePro 5 and goldoreT 1 make
					// gold the only barrier possible, and at most one appears across both rows.
					if (canMakeBarrier && goldorePro > 0 && goldoreNum < goldoreT && totalRare < totalRareNum && Pro(goldorePro)) {
						goldoreNum++;
						totalRare++;
						m[line, c] |= WITHSOILGOLDORE;

						canMakeBarrier = false;
					}
				}
			}
			// This flag is ORed onto every cell in the range, whatever code, power or barrier the
			// cell received.
			if (fallSoilFlag) {
				m[line, c] |= WITHNEWSOIL;
			}
		}
	}
}
