/*
 * Implements the board logic of a match game on the grid m, where each cell is a packed long:
 * GETSHAPE masks out the shape and the other masks test or clear flag bits. The hint and shuffle
 * checks try each adjacent swap, call check() on the swapped grid, then swap back. The clear
 * passes walk the grid row by row, resolve pending flags, add coins and call NormalClearSoil,
 * ClearSoilAndDiamond and SecondClear, and each returns whether anything changed. Tools run in two
 * steps: a public entry point gated by isAccept sets flags (needShuffleTool, WITHZOOM,
 * WITHMAGICALIAMOND), and a later effect method acts on them. GetGameTime drives the countdown or
 * the monster-mode timer from DateTime file-time ticks.
 */
using UnityEngine;
using System;

public partial class DiamondCore : MonoBehaviour {
		/// <summary>
		/// Finds the first adjacent swap that check() reports as clearing, marks its anchor cell
		/// with WITHHINT and stores it in lineHint/columnHint. When no swap works and no guide is
		/// running, a shape-7 cell that has any in-bounds neighbour of shape 7 or less is hinted
		/// instead. Returns false when the guide state blocks hints or nothing qualifies.
		/// </summary>
		public bool SetHint () {
				// While a guide runs, digGuide is checked first and the other guides are not
				// consulted. The dig guide allows hints only at steps 2, 4 and 7, and only after
				// finishClickHint is set. The monster guide allows steps 4 to 6, and any boss
				// guide step blocks hints.
				if (isGuideing) {
						if (digGuide >= 0) {
								if (digGuide != 4 && digGuide != 7 && digGuide != 2) {
										return false;
								}
								if (!finishClickHint) {
										return false;
								}
								// Resetting finishClickHint uses up the permission, so the next
								// call during the dig guide returns false until the flag is set
								// again.
								finishClickHint = false;
						}
						else if (monsterGuide >= 0) {
								if (monsterGuide < 4 || monsterGuide >= 7) {
										return false;
								}
						}
						else if (bossGuide >= 0) {
								return false;
						}
				}
				SetExpressionAndWordArray (4);
				// Removes the previous hint bit before searching. The bounds test is needed
				// because -1 means no hint is stored.
				if (lineHint >= 0 && lineHint < LINENUM && columnHint >= 0 && columnHint < COLUMNNUM) {
						m [lineHint, columnHint] &= CLEARWITHHINT;
				}
				ClearHint ();
				lineHint = -1;
				columnHint = -1;
				// Scans from the bottom row and rightmost column backwards, and the first working
				// swap wins, so lower rows are preferred.
				for (int i = LINENUM - 1; i >= 0; i--) {
						for (int j = COLUMNNUM - 1; j >= 0; j--) {
								if (j < COLUMNNUM - 1) {
										// Only two cells whose shapes are both below 7 are tried.
										// The pair is swapped, check() judges the grid in place,
										// and the second swap restores it so the board is
										// unchanged whatever the result.
										if ((m [i, j] & GETSHAPE) < 7 && (m [i, j + 1] & GETSHAPE) < 7) {
												long tempValue = m [i, j];
												m [i, j] = m [i, j + 1];
												m [i, j + 1] = tempValue;
												bool canClear = check ();
												tempValue = m [i, j];
												m [i, j] = m [i, j + 1];
												m [i, j + 1] = tempValue;
												if (canClear) {
														lineHint = i;
														columnHint = j;
														// The anchor is always the left cell of a horizontal
														// pair or the upper cell of a vertical pair. The
														// partner is at j+1 or i+1, which the guide arrow
														// below uses.
														m [i, j] |= WITHHINT;
														if (digGuide == 4 && lineHint >= 0 && lineHint < LINENUM && columnHint >= 0 && columnHint < COLUMNNUM) {
																lineArrow1 = i;
																columnArrow1 = j;
																lineArrow2 = i;
																columnArrow2 = j + 1;
																showGuideArrow = true;
														}
														return true;
												}
										}
								}
								if (i < LINENUM - 1) {
										if ((m [i, j] & GETSHAPE) < 7 && (m [i + 1, j] & GETSHAPE) < 7) {
												long tempValue = m [i, j];
												m [i, j] = m [i + 1, j];
												m [i + 1, j] = tempValue;
												bool canClear = check ();
												tempValue = m [i, j];
												m [i, j] = m [i + 1, j];
												m [i + 1, j] = tempValue;
												if (canClear) {
														lineHint = i;
														columnHint = j;
														m [i, j] |= WITHHINT;
														if (digGuide == 4 && lineHint >= 0 && lineHint < LINENUM && columnHint >= 0 && columnHint < COLUMNNUM) {
																lineArrow1 = i;
																columnArrow1 = j;
																lineArrow2 = i + 1;
																columnArrow2 = j;
																showGuideArrow = true;
														}
														return true;
												}
										}
								}
						}
				}
				// Fallback used only outside guides. The <= 7 test lets a neighbour that is itself
				// shape 7 count.
				if (!isGuideing) {
						for (int i = LINENUM - 1; i >= 0; i--) {
								for (int j = COLUMNNUM - 1; j >= 0; j--) {
										if ((m [i, j] & GETSHAPE) == 7) {
												bool getOrder = false;
												if (i - 1 >= 0 && (m [i - 1, j] & GETSHAPE) <= 7) {
														getOrder = true;
												}
												if (i + 1 < LINENUM && (m [i + 1, j] & GETSHAPE) <= 7) {
														getOrder = true;
												}
												if (j - 1 >= 0 && (m [i, j - 1] & GETSHAPE) <= 7) {
														getOrder = true;
												}
												if (j + 1 < COLUMNNUM && (m [i, j + 1] & GETSHAPE) <= 7) {
														getOrder = true;
												}
												if (getOrder) {
														lineHint = i;
														columnHint = j;
														m [i, j] |= WITHHINT;
														return true;
												}
										}
								}
						}
				}
				// On false, lineHint and columnHint stay -1 from the reset above.
				return false;
		}

		/// <summary>
		/// Returns true as soon as a move exists: any shape-7 cell, or any horizontal or vertical
		/// swap of two sub-7 shapes that makes check() succeed. The scan runs from the top-left
		/// because only existence matters here. Each trial swap is undone before the next test.
		/// </summary>
		private bool CheckNeedShuffle () {
				for (int i = 0; i < LINENUM; i++) {
						for (int j = 0; j < COLUMNNUM; j++) {
								if ((m [i, j] & GETSHAPE) == 7) {
										return true;
								}
								if (j < COLUMNNUM - 1) {
										if ((m [i, j] & GETSHAPE) < 7 && (m [i, j + 1] & GETSHAPE) < 7) {
												long tempValue = m [i, j];
												m [i, j] = m [i, j + 1];
												m [i, j + 1] = tempValue;
												bool canClear = check ();
												tempValue = m [i, j];
												m [i, j] = m [i, j + 1];
												m [i, j + 1] = tempValue;
												if (canClear) {
														return true;
												}
										}
								}
								if (i < LINENUM - 1) {
										if ((m [i, j] & GETSHAPE) < 7 && (m [i + 1, j] & GETSHAPE) < 7) {
												long tempValue = m [i, j];
												m [i, j] = m [i + 1, j];
												m [i + 1, j] = tempValue;
												bool canClear = check ();
												tempValue = m [i, j];
												m [i, j] = m [i + 1, j];
												m [i + 1, j] = tempValue;
												if (canClear) {
														return true;
												}
										}
								}
						}
				}
				return false;
		}

		/// <summary>
		/// Resolves a super-energy explosion. Every SUPERENERGYCENTER cell is zeroed, counted and
		/// cleared. Every WILLSUPERENERGY cell loses that bit, is cleared and cascades through
		/// SecondClear. The counter starts at 0 here, and rewardsArray[3] keeps the largest
		/// per-explosion count.
		/// </summary>
		private void ClearSuperEnergy () {
				isSuperEnergySecondClear = true;
				oneTimeClearDiamondNum = 0;
				for (int i = 0; i < LINENUM; i++) {
						for (int j = 0; j < COLUMNNUM; j++) {
								// interlinkOrder is reset for every cell before any clear call, so
								// each cleared cell starts its chain from zero.
								interlinkOrder = 0;
								if ((m [i, j] & SUPERENERGYCENTER) == SUPERENERGYCENTER) {
										oneTimeClearDiamondNum += 1;
										showSuperEnergyDiamondNum -= 1;
										// The cell is zeroed before the clear call, so the
										// WILLSUPERENERGY test below fails for the same cell in
										// this iteration.
										m [i, j] = 0;
										// Normal mode uses NormalClearSoil. Boss and monster modes
										// use ClearSoilAndDiamond.
										if (!isBossMode && !isMonsterMode) {
												NormalClearSoil (SUPERENERGYVALUE, i, j);
										}
										else {
												ClearSoilAndDiamond (SUPERENERGYVALUE, i, j);
										}
								}
								if ((m [i, j] & WILLSUPERENERGY) == WILLSUPERENERGY) {
										m [i, j] &= CLEARWILLSUPERENERGY;
										// ClearSoilAndDiamond runs in every mode for pending
										// cells, and NormalClearSoil also runs in normal mode.
										ClearSoilAndDiamond (WILLSUPERENERGYVALUE, i, j);
										if (!isBossMode && !isMonsterMode) {
												NormalClearSoil (WILLSUPERENERGYVALUE, i, j);
										}
										SecondClear (i, j);
								}
						}
				}
				// Keeps the maximum. For example, 5 centers cleared with rewardsArray[3] at 3
				// stores 5, while 2 centers would leave it at 3.
				if (oneTimeClearDiamondNum > rewardsArray [3]) {
						rewardsArray [3] = oneTimeClearDiamondNum;
				}
				oneTimeClearDiamondNum = 0;
		}

		/// <summary>
		/// One pass that settles several pending effects per cell and returns true if any cell was
		/// cleared. These are shrink centers and members, WITH3NORMALCLEAR cells, and super-energy
		/// centers and pending cells.
		/// </summary>
		private bool ClearShrinkAndRare () {
				bool getResult = false;
				for (int i = 0; i < LINENUM; i++) {
						for (int j = 0; j < COLUMNNUM; j++) {
								if ((m [i, j] & SHRINKCENTER) == SHRINKCENTER) {
										m [i, j] &= CLEARSHRINKCENTER;
										// A coin is paid only when the cell carries both the coin
										// and the fly bits. Both are removed so the coin cannot be
										// paid twice.
										if ((m [i, j] & WITHCOINDIAMOND) == WITHCOINDIAMOND && (m [i, j] & WITHFLY) == WITHFLY) {
												m [i, j] &= CLEARWITHCOINDIAMOND & CLEARWITHFLY;
												totalCoinMark += coinValue;
												addCoin += coinValue;
										}
										// A shrink center keeps its shape but loses power,
										// mystery, fly and monster bits.
										m [i, j] &= CLEARWITHPOWERDIAMOND & CLEARWITHMYSTERYDIAMOND & CLEARWITHFLY & CLEARWITHMONSTER & CLEARWITHMONSTEREATPOWER;
										getResult = true;
								}
								if ((m [i, j] & SHRINKMENBER) == SHRINKMENBER) {
										interlinkOrder = 0;
										// A member loses its membership and the center line/column
										// bits before being cleared and cascading.
										m [i, j] &= CLEARSHRINKMENBER & CLEARSHRINKCENTERLINE & CLEARSHRINKCENTERCOLUMN;
										NormalClearSoil (NORMALVALUE, i, j);
										SecondClear (i, j);
										getResult = true;
								}
								if ((m [i, j] & WITH3NORMALCLEAR) == WITH3NORMALCLEAR) {
										m [i, j] &= CLEARWITH3NORMALCLEAR;
										NormalClearSoil (NORMALVALUE, i, j);
										getResult = true;
								}
								// Runs for every cell: pending fire and thunder markers and the
								// challenge-mark display bit are dropped each pass.
								m [i, j] &= CLEARWILLFIRE & CLEARFIRECENTER & CLEARWILLTHUNDER & CLEARTHUNDERCENTER & CLEARWITHSHOWCHALLENGEMARK;
								// A fire or super-energy cell that is still flying loses fly, coin
								// and power bits.
								if (((m [i, j] & WITHFIRE) == WITHFIRE && (m [i, j] & WITHFLY) == WITHFLY) || ((m [i, j] & WITHSUPERENERGY) == WITHSUPERENERGY && (m [i, j] & WITHFLY) == WITHFLY)) {
										m [i, j] &= CLEARWITHFLY & CLEARWITHCOINDIAMOND & CLEARWITHPOWERDIAMOND;
								}
								// Same handling as ClearSuperEnergy, but the rewardsArray[3]
								// maximum is not updated here.
								if ((m [i, j] & SUPERENERGYCENTER) == SUPERENERGYCENTER) {
										oneTimeClearDiamondNum += 1;
										m [i, j] = 0;
										showSuperEnergyDiamondNum -= 1;
										if (!isBossMode && !isMonsterMode) {
												NormalClearSoil (SUPERENERGYVALUE, i, j);
										}
										else {
												ClearSoilAndDiamond (SUPERENERGYVALUE, i, j);
										}
										getResult = true;
								}
								if ((m [i, j] & WILLSUPERENERGY) == WILLSUPERENERGY) {
										interlinkOrder = 0;
										m [i, j] &= CLEARWILLSUPERENERGY;
										ClearSoilAndDiamond (WILLSUPERENERGYVALUE, i, j);
										if (!isBossMode && !isMonsterMode) {
												NormalClearSoil (WILLSUPERENERGYVALUE, i, j);
										}
										SecondClear (i, j);
										getResult = true;
								}
						}
				}
				return getResult;
		}

		/// <summary>
		/// Counts cells that are both monster and flying and awards 300·n(n−1)/2 on top of any
		/// existing monsterAddMark. The result is shown at the first such cell in row-major order.
		/// Example: 3 cells give 300·6/2 = 900, and 1 cell gives 0 added.
		/// </summary>
		private void CountMonsterTotalMark () {
				int tempLine = -1;
				int tempColumn = -1;
				int monsterNum = 0;
				for (int i = 0; i < LINENUM; i++) {
						for (int j = 0; j < COLUMNNUM; j++) {
								if ((m [i, j] & WITHMONSTER) == WITHMONSTER && (m [i, j] & WITHFLY) == WITHFLY) {
										if (tempLine == -1) {
												tempLine = i;
												tempColumn = j;
										}
										monsterNum += 1;
								}
						}
				}
				if (tempLine != -1) {
						monsterAddMark += 300 * (monsterNum * (monsterNum - 1)) / 2;
						// The mark is attached only when the total is positive, so a lone monster
						// shows nothing unless monsterAddMark already held points.
						if (monsterAddMark > 0) {
								m [tempLine, tempColumn] |= WITHSHOWCHALLENGEMARK;
								challengeMarkArray [tempLine, tempColumn] = monsterAddMark;
						}
						// The total is reset only after at least one flying monster was found.
						// Otherwise any value is left in place.
						monsterAddMark = 0;
				}
		}

		/// <summary>
		/// Moves each monster flagged WITHMONSTERUP one row up by swapping it with the cell above.
		/// Because rows are scanned downwards, the moved monster lands in a row already passed and
		/// moves once per call. Returns true when a monster already in row 0 must move up outside
		/// the guide exception.
		/// </summary>
		private bool RearrangeMonster () {
				bool getResult = false;
				for (int i = 0; i < LINENUM; i++) {
						for (int j = 0; j < COLUMNNUM; j++) {
								if ((m [i, j] & WITHMONSTERUP) == WITHMONSTERUP) {
										if (i == 0) {
												// During the guide, before the first failure,
												// reaching the top counts as a kill. It adds one
												// second, updates the eat-power monster count,
												// removes the monster, and requests the guide again
												// with input blocked.
												if (isGuideing && !monsterGuideFirstFail) {
														killMonsterNum += 1;
														gameTime += 1;
														if ((m [i, j] & WITHMONSTEREATPOWER) == WITHMONSTEREATPOWER) {
																showEatPowerMonsterNum -= 1;
														}
														m [i, j] = 0;
														isShowGuideAgain = true;
														isAccept = false;
												}
												else {
														getResult = true;
												}
										}
										else {
												long tempValue = m [i, j];
												m [i, j] = m [i - 1, j];
												m [i - 1, j] = tempValue;
										}
								}
								// After any swap, this tests the cell now at (i, j), which is the
								// one that came down. A monster cell pays a flying coin, then
								// drops power and fly bits.
								if ((m [i, j] & WITHMONSTER) == WITHMONSTER) {
										if (((m [i, j] & WITHCOINDIAMOND) == WITHCOINDIAMOND) && (m [i, j] & WITHFLY) == WITHFLY) {
												m [i, j] &= CLEARWITHCOINDIAMOND & CLEARWITHFLY;
												totalCoinMark += coinValue;
												addCoin += coinValue;
										}
										m [i, j] &= CLEARWITHPOWERDIAMOND & CLEARWITHFLY;
								}
						}
				}
				// Setting monsterGuideFirstFail blocks the guide branch above on later calls while
				// it stays set. Time pauses so the guide can be reshown.
				if (isShowGuideAgain) {
						monsterGuideFirstFail = true;
						isTimePause = true;
				}
				return getResult;
		}

		/// <summary>
		/// Clears WITHMONSTERUP from every cell, then settles mystery diamonds. A center that is
		/// also a shrink center becomes shape 7 if it carries super energy, otherwise shape 6. A
		/// plain center is removed, adding a second in monster mode. Members drop coin, power, fly
		/// and member bits; those already shape 6 are cleared and cascade, and the rest are turned
		/// into shape 6.
		/// </summary>
		private bool ClearMysteryDiamond () {
				bool getResult = false;
				for (int i = 0; i < LINENUM; i++) {
						for (int j = 0; j < COLUMNNUM; j++) {
								m [i, j] &= CLEARWITHMONSTERUP;
								if ((m [i, j] & MYSTERYDIAMONDCENTER) == MYSTERYDIAMONDCENTER) {
										m [i, j] &= CLEARMYSTERYDIAMONDCENTER;
										if ((m [i, j] & SHRINKCENTER) == SHRINKCENTER) {
												if ((m [i, j] & WITHSUPERENERGY) == WITHSUPERENERGY) {
														m [i, j] = (m [i, j] & CLEARSHAPE) | 7;
												}
												else {
														m [i, j] = (m [i, j] & CLEARSHAPE) | 6;
												}
										}
										else {
												m [i, j] = 0;
												if (isMonsterMode) {
														gameTime++;
												}
												getResult = true;
										}
								}
								if ((m [i, j] & MYSTERYDIAMONDMENBER) == MYSTERYDIAMONDMENBER) {
										m [i, j] &= CLEARWITHCOINDIAMOND & CLEARWITHPOWERDIAMOND & CLEARWITHFLY & CLEARMYSTERYDIAMONDMENBER;
										// The shape is read after the bits are stripped. A member
										// that was shape 3, for example, becomes shape 6 and stays
										// on the board.
										if ((m [i, j] & GETSHAPE) == 6) {
												NormalClearSoil (NORMALVALUE, i, j);
												SecondClear (i, j);
												getResult = true;
										}
										else {
												m [i, j] = (m [i, j] & CLEARSHAPE) | 6;
										}
								}
						}
				}
				return getResult;
		}

		/// <summary>
		/// Bonus for falling soil: only WITHFALLSOIL cells of shape 0 are counted, but the mark is
		/// shown at the first WITHFALLSOIL cell of any shape. It adds 10·n(n−1)/2, so 4 soil cells
		/// give 60.
		/// </summary>
		private void CountMarkWithFallSoil () {
				int tempLine = -1;
				int tempColumn = -1;
				int soilNum = 0;
				for (int i = 0; i < LINENUM; i++) {
						for (int j = 0; j < COLUMNNUM; j++) {
								if ((m [i, j] & WITHFALLSOIL) == WITHFALLSOIL) {
										if ((m [i, j] & GETSHAPE) == 0) {
												soilNum++;
										}
										if (tempLine == -1) {
												tempLine = i;
												tempColumn = j;
										}
								}
						}
				}
				if (tempLine != -1) {
						soilAddMark += 10 * (soilNum * (soilNum - 1)) / 2;
						if (soilAddMark > 0) {
								m [tempLine, tempColumn] &= CLEARWITHSHOWCHALLENGEMARK;
								m [tempLine, tempColumn] |= WITHSHOWCHALLENGEMARK;
								challengeMarkArray [tempLine, tempColumn] = soilAddMark;
						}
						soilAddMark = 0;
				}
		}

		/// <summary>
		/// Drops the fall-soil bit everywhere, settles mystery diamonds as in ClearMysteryDiamond,
		/// then collects flying treasures. A fossil, crystal or gold ore pays its value, empties
		/// the cell and adds a second in monster mode. Crystals count in rewardsArray[6] and gold
		/// ore in rewardsArray[5].
		/// </summary>
		private bool ClearWithFallSoil () {
				bool getResult = false;
				for (int i = 0; i < LINENUM; i++) {
						for (int j = 0; j < COLUMNNUM; j++) {
								if ((m [i, j] & WITHFALLSOIL) == WITHFALLSOIL) {
										m [i, j] &= CLEARWITHFALLSOIL;
								}
								if ((m [i, j] & MYSTERYDIAMONDCENTER) == MYSTERYDIAMONDCENTER) {
										m [i, j] &= CLEARMYSTERYDIAMONDCENTER;
										if ((m [i, j] & SHRINKCENTER) == SHRINKCENTER) {
												if ((m [i, j] & WITHSUPERENERGY) == WITHSUPERENERGY) {
														m [i, j] = (m [i, j] & CLEARSHAPE) | 7;
												}
												else {
														m [i, j] = (m [i, j] & CLEARSHAPE) | 6;
												}
										}
										else {
												m [i, j] = 0;
												if (isMonsterMode) {
														gameTime++;
												}
												getResult = true;
										}
								}
								if ((m [i, j] & MYSTERYDIAMONDMENBER) == MYSTERYDIAMONDMENBER) {
										m [i, j] &= CLEARWITHCOINDIAMOND & CLEARWITHPOWERDIAMOND & CLEARWITHFLY & CLEARMYSTERYDIAMONDMENBER;
										if ((m [i, j] & GETSHAPE) == 6) {
												NormalClearSoil (NORMALVALUE, i, j);
												SecondClear (i, j);
												getResult = true;
										}
										else {
												m [i, j] = (m [i, j] & CLEARSHAPE) | 6;
										}
								}
								// The treasure tests come after the mystery step, so a cell zeroed
								// there is skipped. The else-if chain pays at most one treasure
								// per cell.
								if ((m [i, j] & WITHSOILFOSSIL) == WITHSOILFOSSIL && (m [i, j] & WITHFLY) == WITHFLY) {
										totalCoinMark += fossilValue;
										addCoin += fossilValue;
										m [i, j] = 0;
										if (isMonsterMode) {
												gameTime++;
										}
										getResult = true;
								}
								else if ((m [i, j] & WITHSOILCRYSTLCV) == WITHSOILCRYSTLCV && (m [i, j] & WITHFLY) == WITHFLY) {
										rewardsArray [6]++;
										totalCoinMark += crystlcveValue;
										addCoin += crystlcveValue;
										m [i, j] = 0;
										if (isMonsterMode) {
												gameTime++;
										}
										getResult = true;
								}
								else if ((m [i, j] & WITHSOILGOLDORE) == WITHSOILGOLDORE && (m [i, j] & WITHFLY) == WITHFLY) {
										rewardsArray [5]++;
										totalCoinMark += goldoreValue;
										addCoin += goldoreValue;
										m [i, j] = 0;
										if (isMonsterMode) {
												gameTime++;
										}
										getResult = true;
								}
						}
				}
				return getResult;
		}

		/// <summary>
		/// Boss-mode variant: clears the dust-fall bit in bossArray and settles mystery diamonds
		/// like the other passes, but never adds game time.
		/// </summary>
		private bool ClearWithDustFall () {
				bool getResult = false;
				for (int i = 0; i < LINENUM; i++) {
						for (int j = 0; j < COLUMNNUM; j++) {
								bossArray [i, j] &= CLEARWITHDUSTFALL;
								if ((m [i, j] & MYSTERYDIAMONDCENTER) == MYSTERYDIAMONDCENTER) {
										m [i, j] &= CLEARMYSTERYDIAMONDCENTER;
										if ((m [i, j] & SHRINKCENTER) == SHRINKCENTER) {
												if ((m [i, j] & WITHSUPERENERGY) == WITHSUPERENERGY) {
														m [i, j] = (m [i, j] & CLEARSHAPE) | 7;
												}
												else {
														m [i, j] = (m [i, j] & CLEARSHAPE) | 6;
												}
										}
										else {
												m [i, j] = 0;
												getResult = true;
										}
								}
								if ((m [i, j] & MYSTERYDIAMONDMENBER) == MYSTERYDIAMONDMENBER) {
										m [i, j] &= CLEARWITHCOINDIAMOND & CLEARWITHPOWERDIAMOND & CLEARWITHFLY & CLEARMYSTERYDIAMONDMENBER;
										if ((m [i, j] & GETSHAPE) == 6) {
												NormalClearSoil (NORMALVALUE, i, j);
												SecondClear (i, j);
												getResult = true;
										}
										else {
												m [i, j] = (m [i, j] & CLEARSHAPE) | 6;
										}
								}
						}
				}
				return getResult;
		}

		/// <summary>
		/// Makes (line, column) a super-energy center of shape type. It marks superEnergyType[type
		/// − 1] and flags every cell of that shape with no pending effect (GETWILLEFFECT zero) as
		/// WILLSUPERENERGY for ClearSuperEnergy or ClearShrinkAndRare to resolve. In challenge mode
		/// the score counts the flagged cells plus the center. For example, 6 flagged cells call
		/// CountChallenge(17, 7, 0).
		/// </summary>
		private void SymbolSuperEnergy (long type, int line, int column) {
				isHasSuperEnergyExplode = true;
				m [line, column] = (m [line, column] & CLEARSHAPE & CLEARSUPERENERGYCENTER & CLEARWITHSUPERENERGY) | SUPERENERGYCENTER | type;
				int tempNumber = 0;
				// The bounds test skips type 0, which would index −1.
				if (type - 1 >= 0 && type - 1 < NORMALDIAMONDNUM + 1) {
						superEnergyType [type - 1] = true;
				}
				for (int i = 0; i < LINENUM; i++) {
						for (int j = 0; j < COLUMNNUM; j++) {
								if ((m [i, j] & GETSHAPE) == type && (m [i, j] & GETWILLEFFECT) == 0) {
										m [i, j] |= WILLSUPERENERGY;
										tempNumber++;
								}
						}
				}
				if (isChallengeMode) {
						int tempMark = CountChallenge (17, tempNumber + 1, 0);
						m [line, column] |= WITHSHOWCHALLENGEMARK;
						challengeMarkArray [line, column] = tempMark;
				}
				// Adds only the flagged cells. ClearSuperEnergy resets this counter at its start.
				oneTimeClearDiamondNum += tempNumber;
		}

		/// <summary>
		/// Empties every cell of m. In boss mode only the dust-shape bits of bossArray are removed,
		/// and its other bits stay.
		/// </summary>
		private void ClearAllArray () {
				for (int i = 0; i < LINENUM; i++) {
						for (int j = 0; j < COLUMNNUM; j++) {
								m [i, j] = 0;
								if (isBossMode) {
										bossArray [i, j] &= CLEARDUSTSHAPE;
								}
						}
				}
		}

		/// <summary>
		/// Cancels any pending rotation, then shuffles the full values of cells with shape below 9
		/// that hold no monster, flags included. Other cells keep their place. The values are
		/// collected in row-major order, shuffled with Fisher–Yates, and written back to the same
		/// positions in the same order. The 64-slot buffer must hold every eligible cell.
		/// </summary>
		public void ShuffleToolEffect () {
				if (lineRotate >= 0 && lineRotate < LINENUM && columnRotate >= 0 && columnRotate < COLUMNNUM) {
						rotateLineAndColumn = -1;
						lineRotate = -1;
						columnRotate = -1;
				}
				long[] arrayTemp = new long[64];
				int addNum = 0;
				for (int i = 0; i < LINENUM; i++) {
						for (int j = 0; j < COLUMNNUM; j++) {
								if ((m [i, j] & GETSHAPE) < 9 && (m [i, j] & WITHMONSTER) != WITHMONSTER) {
										arrayTemp [addNum] = m [i, j];
										addNum++;
								}
						}
				}
				for (int i = addNum - 1; i >= 0; i--) {
						// The int Range excludes its maximum, so this picks 0..i inclusive, as
						// Fisher–Yates needs.
						int tempRandom = UnityEngine.Random.Range (0, i + 1);
						long tempValue = arrayTemp [i];
						arrayTemp [i] = arrayTemp [tempRandom];
						arrayTemp [tempRandom] = tempValue;
				}
				addNum = 0;
				for (int i = 0; i < LINENUM; i++) {
						for (int j = 0; j < COLUMNNUM; j++) {
								if ((m [i, j] & GETSHAPE) < 9 && (m [i, j] & WITHMONSTER) != WITHMONSTER) {
										m [i, j] = arrayTemp [addNum];
										addNum++;
								}
						}
				}
		}

		/// <summary>
		/// Only requests a shuffle: needShuffleTool is acted on later, and one shuffle move is
		/// used. When the dig guide is waiting at step 2 for a shuffle click, it advances to step
		/// 5.
		/// </summary>
		public void ShuffleTool () {
				if (isAccept) {
						needShuffleTool = true;
						shuffleSingleMove -= 1;
						if (digGuide == 2 && !hasClickShuffle) {
								SetDigGuide (5);
								hasClickGuide = true;
						}
				}
		}

		public bool GetShuffle () {
				return needShuffle;
		}

		/// <summary>
		/// Updates and returns the game time in seconds, but only while the game is running, begun
		/// and not paused. finishTime is in DateTime file-time ticks of 100 ns, so 10,000,000 ticks
		/// make a second. For example, 20 s left gives finishTime = now + 200,000,000.
		/// </summary>
		public int GetGameTime () {
				if (gameState == 0 && !isGamePause && isGameBegin) {
						// Pending time purchases: status 1 adds 31 s and status 2 adds 91 s, both
						// also resuming input and time. Status 3 adds the stored powerAddTime,
						// then resets it.
						if (addTimeStatusFinish == 1) {
								gameTime += 31;
								finishTime = DateTime.Now.ToFileTime () + 10000000L * gameTime;
								addTimeStatusFinish = 0;
								isAccept = true;
								isTimePause = false;
						}
						else if (addTimeStatusFinish == 2) {
								gameTime += 91;
								finishTime = DateTime.Now.ToFileTime () + 10000000L * gameTime;
								addTimeStatusFinish = 0;
								isAccept = true;
								isTimePause = false;
						}
						else if (addTimeStatusFinish == 3) {
								gameTime += powerAddTime;
								powerAddTime = 0;
								finishTime = DateTime.Now.ToFileTime () + 10000000L * gameTime;
								addTimeStatusFinish = 0;
						}
						// Monster mode counts up instead of down. offsetTime is the whole seconds
						// since the previous call. A gap over 5 s, or any gap while paused, shifts
						// both last-clear timestamps forward so idle time does not count, and a
						// gap over 5 s also asks for the pause screen.
						if (isMonsterMode) {
								int offsetTime = (int)((DateTime.Now.ToFileTime () / 10000000L) - lastGetGameTime);
								if (offsetTime > 5) {
										lastCorrectClearTime += offsetTime;
										lastCorrectClearTimeForEatPower += offsetTime;
										isShowPause = true;
								}
								if (isTimePause) {
										lastCorrectClearTime += offsetTime;
										lastCorrectClearTimeForEatPower += offsetTime;
								}
								lastGetGameTime = DateTime.Now.ToFileTime () / 10000000L;
								// Time is capped at 100. The block below runs once, while
								// fallGroundTime is still −1, and records when the cap was
								// reached.
								if (gameTime >= 100) {
										gameTime = 100;
										if (fallGroundTime == -1) {
												SetExpressionAndWordArray (11);
												fallGroundTime = DateTime.Now.ToFileTime ();
												if (isGuideing && level1 == 1 && level2 == 0) {
														SetMonsterGuide (5);
												}
												if (firstMonsterBoss) {
														beginGuideTime = DateTime.Now.ToFileTime ();
												}
										}
								}
						}
						else {
								// While paused, finishTime slides forward so the remaining seconds
								// stay fixed.
								if (isTimePause) {
										finishTime = 10000000L * gameTime + DateTime.Now.ToFileTime ();
								}
								else {
										int timeLeft = (int)((finishTime - DateTime.Now.ToFileTime ()) / 10000000L);
										// A drop of under 5 s is accepted. For example, gameTime
										// 40 and timeLeft 38 give 38. A jump of 10 s (timeLeft 30)
										// keeps 40, restarts finishTime from now and shows the
										// pause screen.
										if (gameTime - timeLeft < 5) {
												gameTime = timeLeft;
												if (timeLeft < 0) {
														gameTime = 0;
												}
										}
										else {
												finishTime = 10000000L * gameTime + DateTime.Now.ToFileTime ();
												isShowPause = true;
										}
										// At exactly 30 and 5 seconds left, boss mode and normal
										// mode each queue their own warning; monster mode queues
										// none.
										if (gameTime == 30) {
												if (isBossMode) {
														SetExpressionAndWordArray (15);
												}
												else if (!isMonsterMode) {
														SetExpressionAndWordArray (8);
												}
										}
										else if (gameTime == 5) {
												if (isBossMode) {
														SetExpressionAndWordArray (16);
												}
												else if (!isMonsterMode) {
														SetExpressionAndWordArray (9);
												}
										}
								}
						}
				}
				return (int)gameTime;
		}

		/// <summary>
		/// Reports a pending pause request once, then clears it, so later calls return false until
		/// it is set again.
		/// </summary>
		public bool GetIsShowPause () {
				if (isShowPause) {
						isShowPause = false;
						return true;
				}
				else {
						return isShowPause;
				}
		}

		public int GetDepth () {
				return finishDepth;
		}

		/// <summary>
		/// Turns every magical-diamond mark into an explode mark. MagicalEffect then acts on the
		/// explode marks.
		/// </summary>
		private void SymbolMagicalEffect () {
				for (int i = 0; i < LINENUM; i++) {
						for (int j = 0; j < COLUMNNUM; j++) {
								if ((m [i, j] & WITHMAGICALIAMOND) == WITHMAGICALIAMOND) {
										m [i, j] &= CLEARWITHMAGICALIAMOND & CLEARWITHEXPLODE;
										m [i, j] |= WITHEXPLODE;
								}
						}
				}
		}

		/// <summary>
		/// Fires each exploding cell by its power: fire and thunder call their clears. Super energy
		/// takes its type from the first neighbour, checked above, below, left then right, whose
		/// shape is not 9, and falls back to its own shape. For example, with a shape-9 cell above
		/// and shape 4 below, type 4 is used.
		/// </summary>
		private void MagicalEffect () {
				for (int i = 0; i < LINENUM; i++) {
						for (int j = 0; j < COLUMNNUM; j++) {
								if ((m [i, j] & WITHEXPLODE) == WITHEXPLODE) {
										m [i, j] &= CLEARWITHEXPLODE;
										if ((m [i, j] & WITHFIRE) == WITHFIRE) {
												FireClear (i, j);
										}
										else if ((m [i, j] & WITHTHUNDER) == WITHTHUNDER) {
												ThunderClear (i, j);
										}
										else if ((m [i, j] & WITHSUPERENERGY) == WITHSUPERENERGY) {
												int tempLine = i;
												int tempColumn = j;
												if (i > 0 && ((m [i - 1, j] & GETSHAPE) < 9 || (m [i - 1, j] & GETSHAPE) > 9)) {
														tempLine = i - 1;
												}
												else if (i < LINENUM - 1 && ((m [i + 1, j] & GETSHAPE) < 9 || (m [i + 1, j] & GETSHAPE) > 9)) {
														tempLine = i + 1;
												}
												else if (j > 0 && ((m [i, j - 1] & GETSHAPE) < 9 || (m [i, j - 1] & GETSHAPE) > 9)) {
														tempColumn = j - 1;
												}
												else if (j < COLUMNNUM - 1 && ((m [i, j + 1] & GETSHAPE) < 9 || (m [i, j + 1] & GETSHAPE) > 9)) {
														tempColumn = j + 1;
												}
												SymbolSuperEnergy (m [tempLine, tempColumn] & GETSHAPE, i, j);
										}
								}
						}
				}
		}

		/// <summary>
		/// Needs input allowed and at least two plain cells. It draws random cells until one has no
		/// power, no monster and a shape below 7, then replaces the whole value with a fire or
		/// thunder diamond of random normal shape or a fixed packed value, each with a one-in-three
		/// chance. isUseMagicalTool signals the later effect.
		/// </summary>
		public bool MagicalTool () {
				if (isAccept && CheckMagicalTool ()) {
						isAccept = false;
						useToolNumArray [2] += 1;
						if (lineHint >= 0 && lineHint < LINENUM && columnHint >= 0 && columnHint < COLUMNNUM) {
								m [lineHint, columnHint] &= CLEARWITHHINT;
						}
						ClearHint ();
						useToolNum += 1;
						SetExpressionAndWordArray (17);
						int tempRandomLine = UnityEngine.Random.Range (0, LINENUM);
						int tempRandomCoulmn = UnityEngine.Random.Range (0, COLUMNNUM);
						while ((m [tempRandomLine, tempRandomCoulmn] & WITHFIRE) == WITHFIRE || (m [tempRandomLine, tempRandomCoulmn] & WITHTHUNDER) == WITHTHUNDER || (m [tempRandomLine, tempRandomCoulmn] & WITHSUPERENERGY) == WITHSUPERENERGY || (m [tempRandomLine, tempRandomCoulmn] & WITHSUPERSTAR) == WITHSUPERSTAR || (m [tempRandomLine, tempRandomCoulmn] & GETSHAPE) >= 7 || (m [tempRandomLine, tempRandomCoulmn] & WITHMONSTER) == WITHMONSTER) {
								tempRandomLine = UnityEngine.Random.Range (0, LINENUM);
								tempRandomCoulmn = UnityEngine.Random.Range (0, COLUMNNUM);
						}
						int getPowerType = UnityEngine.Random.Range (0, 3);
						if (getPowerType == 0) {
								m [tempRandomLine, tempRandomCoulmn] = UnityEngine.Random.Range (1, NORMALDIAMONDNUM + 1) | WITHFIRE | WITHMAGICALIAMOND;
						}
						else if (getPowerType == 1) {
								m [tempRandomLine, tempRandomCoulmn] = UnityEngine.Random.Range (1, NORMALDIAMONDNUM + 1) | WITHTHUNDER | WITHMAGICALIAMOND;
						}
						else if (getPowerType == 2) {
								m [tempRandomLine, tempRandomCoulmn] = 1073742855L;
						}
						isUseMagicalTool = true;
						rewardsArray [9] += 1;
						return true;
				}
				return false;
		}

		/// <summary>
		/// Counts cells with no fire, thunder, super-energy or superstar bit and a shape below 7,
		/// and returns true at the second one found.
		/// </summary>
		public bool CheckMagicalTool () {
				int num = 0;
				for (int i = 0; i < LINENUM; i++) {
						for (int j = 0; j < COLUMNNUM; j++) {
								if ((m [i, j] & WITHFIRE) != WITHFIRE && (m [i, j] & WITHTHUNDER) != WITHTHUNDER && (m [i, j] & WITHSUPERENERGY) != WITHSUPERENERGY && (m [i, j] & WITHSUPERSTAR) != WITHSUPERSTAR && (m [i, j] & GETSHAPE) < 7) {
										num++;
										if (num >= 2) {
												return true;
										}
								}
						}
				}
				return false;
		}

		/// <summary>
		/// Tags every power cell of shape below 9 with WITHZOOM for DetonatorToolEffect. If none
		/// exists, input is re-enabled and the use is not counted.
		/// </summary>
		public bool DetonatorTool () {
				bool changePower = false;
				if (isAccept) {
						isAccept = false;
						ClearHint ();
						for (int i = 0; i < LINENUM; i++) {
								for (int j = 0; j < COLUMNNUM; j++) {
										if ((m [i, j] & GETSHAPE) < 9) {
												if ((m [i, j] & WITHSUPERSTAR) == WITHSUPERSTAR) {
														m [i, j] |= WITHZOOM;
														changePower = true;
												}
												else if ((m [i, j] & WITHSUPERENERGY) == WITHSUPERENERGY) {
														m [i, j] |= WITHZOOM;
														changePower = true;
												}
												else if ((m [i, j] & WITHTHUNDER) == WITHTHUNDER) {
														m [i, j] |= WITHZOOM;
														changePower = true;
												}
												else if ((m [i, j] & WITHFIRE) == WITHFIRE) {
														m [i, j] |= WITHZOOM;
														changePower = true;
												}
										}
								}
						}
						if (changePower) {
								isUseDetonatorTool = true;
								useToolNumArray [4] += 1;
								useToolNum += 1;
								SetExpressionAndWordArray (17);
						}
						else {
								isAccept = true;
						}
				}
				return changePower;
		}

		/// <summary>
		/// The least common shape is computed once before the loop, so every detonated super-energy
		/// cell in this pass uses the same type. If that type is not active yet, the cell becomes a
		/// new center. Otherwise it is only flagged WILLSUPERENERGY with that shape.
		/// </summary>
		private void DetonatorToolEffect () {
				int tempLeastType = GetLeastType ();
				for (int i = 0; i < LINENUM; i++) {
						for (int j = 0; j < COLUMNNUM; j++) {
								if ((m [i, j] & WITHZOOM) == WITHZOOM) {
										if ((m [i, j] & WITHSUPERENERGY) == WITHSUPERENERGY) {
												m [i, j] &= CLEARWITHZOOM;
												if (tempLeastType - 1 >= 0 && tempLeastType - 1 < NORMALDIAMONDNUM + 1 && superEnergyType [tempLeastType - 1] == false) {
														SymbolSuperEnergy (tempLeastType, i, j);
														rewardsArray [2] += 1;
												}
												else {
														m [i, j] = (m [i, j] & CLEARWITHSUPERENERGY & CLEARSHAPE) | WILLSUPERENERGY | tempLeastType;
														rewardsArray [2] += 1;
												}
										}
										else if ((m [i, j] & WITHTHUNDER) == WITHTHUNDER) {
												m [i, j] &= CLEARWITHZOOM;
												ThunderClear (i, j);
										}
										else if ((m [i, j] & WITHFIRE) == WITHFIRE) {
												m [i, j] &= CLEARWITHZOOM;
												FireClear (i, j);
										}
								}
								// Runs for every coin-diamond cell, zoomed or not.
								if ((m [i, j] & WITHCOINDIAMOND) == WITHCOINDIAMOND) {
										NormalClearSoil (NORMALVALUE, i, j);
								}
						}
				}
		}

		/// <summary>
		/// Returns the 1-based normal shape with the smallest non-zero count, and ties keep the
		/// lowest shape. For example, counts [0,5,3,3] start at index 1, switch to index 2 because
		/// 3 &lt; 5, and return shape 3. With no normal shapes the initial index 1 stays, so 2 is
		/// returned.
		/// </summary>
		private int GetLeastType () {
				int[] typeNum = new int[NORMALDIAMONDNUM];
				for (int i = 0; i < LINENUM; i++) {
						for (int j = 0; j < COLUMNNUM; j++) {
								long tempValue = (m [i, j] & GETSHAPE);
								if (tempValue > 0 && tempValue <= NORMALDIAMONDNUM) {
										typeNum [tempValue - 1] += 1;
								}
						}
				}
				int leastIndex = 1;
				for (int i = 0; i < NORMALDIAMONDNUM; i++) {
						if (typeNum [i] != 0) {
								leastIndex = i;
								break;
						}
				}
				for (int i = 0; i < NORMALDIAMONDNUM; i++) {
						if (typeNum [i] < typeNum [leastIndex] && typeNum [i] != 0) {
								leastIndex = i;
						}
				}
				return leastIndex + 1;
		}
}
