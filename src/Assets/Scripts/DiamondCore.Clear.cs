/*
 * Runs clearing, refilling and board setup for a board held in the 2D long array m, where m & 0xff
 * is a cell's shape and higher bits are flags; shapes below 9 act as diamonds and 9 or more as
 * soil. FireClear and ThunderClear call each other when a hit diamond carries WITHFIRE or
 * WITHTHUNDER, and pass hit cells to ClearSoilAndDiamond, which empties a diamond or wears soil
 * down through SymbolFallSoil. Shape 0 means empty: GetFall puts new values in mFall, and
 * Rearrange shifts each column down and fills its top from mFall.
 */
using UnityEngine;

public partial class DiamondCore : MonoBehaviour {
	/// <summary>
	/// Lowers the dust level in this cell's GETDUSTSHAPE bits by value. A level of zero does
	/// nothing. A result at or below zero strips the dust bits and sets WITHDUSTFALL. Results 1 to
	/// 3 overwrite the whole cell with a fixed value, and larger results leave it unchanged.
	/// Example: level 3 hit by value 1 gives 2, so the cell becomes 34.
	/// </summary>
	private void ClearDust(int value, int line, int column){
		long get=bossArray[line,column] & GETDUSTSHAPE;
		if(get>0){
			int effect=(int)get-value;
			if(effect<=0){
			bossArray[line,column]=(bossArray[line,column] & CLEARDUSTSHAPE) | WITHDUSTFALL;
			// ToFileTime counts 100-nanosecond ticks, so this stamps when this cell's dust fell.
			bossDustTime[line,column]=System.DateTime.Now.ToFileTime();
			}
			else if(effect==1){
				bossArray[line,column]=33;
				
			}
			else if(effect==2){
				bossArray[line,column]=34;
			}
			else if(effect==3){
				bossArray[line,column]=3;
			}
		}
	}
	/// <summary>
	/// Maps damage values 1 to 4 onto challenge ids 11 to 14 and adds the result to soilAddMark;
	/// any other value adds nothing.
	/// </summary>
	private void CountSoilMark(int value){
		if(value==1){
			soilAddMark+=CountChallenge(11,0,0);
		}
		else if(value==2){
			soilAddMark+=CountChallenge(12,0,0);
		}
		else if(value==3){
			soilAddMark+=CountChallenge(13,0,0);	
		}
		else if(value==4){
			soilAddMark+=CountChallenge(14,0,0);	
		}
	}
	/// <summary>
	/// Settles flying coin, power and monster state first. A mystery cell then goes to
	/// SymbolMystery, while any other cell loses its shape unless it is a MYSTERYDIAMONDCENTER. In
	/// normal mode the hit spreads to the four orthogonal neighbours, and ClearSoil skips any that
	/// are not soil. In boss mode only this cell's dust is hit; in monster mode nothing further
	/// happens.
	/// </summary>
	private void NormalClearSoil(int value, int line, int column){
		LatentDiamondFly(line,column);
		MonsterDiamondFly(line,column);
		if ((m [line, column] & WITHMYSTERYDIAMOND) == WITHMYSTERYDIAMOND) {
			SymbolMystery(line,column);
		} 
		else{
			if((m [line, column] & 0xff)==the6ThDiamond){
				the6thDiamondNum--;
			}

			if((m [line, column] & MYSTERYDIAMONDCENTER)!=MYSTERYDIAMONDCENTER){
				// Masking with CLEARSHAPE keeps the flag bits but sets the shape to 0, which
				// GetFall and Rearrange read as empty.
				m [line, column] = (m [line, column] & CLEARSHAPE) | 0;
			}
		
		}
		if(!isBossMode && !isMonsterMode){
			if(line-1>=0){
				ClearSoil(value,line-1,column);
			}
			if(line+1<LINENUM){
				ClearSoil(value,line+1,column);
			}
			if(column-1>=0){
				ClearSoil(value,line,column-1);
			}
			if(column+1<COLUMNNUM){
				ClearSoil(value,line,column+1);		
			}
			
		}
		else if(isBossMode){
			ClearDust(value,line,column);
		}

	}

	/// <summary>
	/// Spreads and hits dust like NormalClearSoil, but the centre keeps its shape unless it is a
	/// mystery diamond, and the6thDiamondNum is left alone.
	/// </summary>
	private void SpecialDiamondClearSoil(int value,int line, int column)
	{
		LatentDiamondFly(line,column);
		MonsterDiamondFly(line,column);
		if ((m [line, column] & WITHMYSTERYDIAMOND) == WITHMYSTERYDIAMOND) {
			SymbolMystery(line,column);
		} 
		if(!isBossMode && !isMonsterMode){
			if(line-1>=0){
				ClearSoil(value,line-1,column);
			}
			if(line+1<LINENUM){
				ClearSoil(value,line+1,column);
			}
			if(column-1>=0){
				ClearSoil(value,line,column-1);
			}
			if(column+1<COLUMNNUM){
				ClearSoil(value,line,column+1);		
			}
			
		}
		else if(isBossMode){
			ClearDust(value,line,column);
		}
	}
	/// <summary>
	/// Only shapes of 9 or more are soil, so diamonds next to a match are untouched.
	/// </summary>
	private void ClearSoil(int value,int line, int column)
	{
		if((m[line,column] & 0xff) < 9){
			return;
		}
		SymbolFallSoil(line,column,value);
	}
	/// <summary>
	/// The WITHFLY test makes repeat calls on a cell count once. Because the first block sets
	/// WITHFLY, a cell with both coin and power flags lowers only showCoinNum.
	/// </summary>
	private void LatentDiamondFly(int line,int column)
	{
		if ((m [line, column] & WITHCOINDIAMOND) == WITHCOINDIAMOND && (m [line, column] & WITHFLY) != WITHFLY) {

			m [line, column] = (m [line, column] & CLEARWITHFLY) | WITHFLY;

				showCoinNum--;

		} 
		if ((m [line, column] & WITHPOWERDIAMOND) == WITHPOWERDIAMOND && (m [line, column] & WITHFLY) != WITHFLY) {
			m [line, column] = (m [line, column] & CLEARWITHFLY) | WITHFLY;
				showPowerNum--;
		} 
	}

	/// <summary>
	/// Counts a monster that is not yet flying as killed and adds one unit of game time. It scores
	/// 800 for WITHMONSTEREATPOWER, otherwise 500. A MONSTERBOSSDIAMOND also sets gameState to 3
	/// and empties the cell. Setting WITHFLY last stops a second hit from counting again.
	/// </summary>
	private void MonsterDiamondFly(int line, int column)
	{
		if ((m [line, column] & WITHMONSTER) == WITHMONSTER && (m [line, column] & WITHFLY) != WITHFLY) {
			killMonsterNum++;
			gameTime=gameTime+1;
			currentTotalKillMonster++;
			if((m [line, column] & 0xff)==MONSTERBOSSDIAMOND){
				gameState=3;
				m [line, column] = (m [line, column] & CLEARSHAPE) | 0;
			}
			if ((m [line, column] & WITHMONSTEREATPOWER) == WITHMONSTEREATPOWER) {
				showEatPowerMonsterNum--;
				monsterAddMark+=800;
			}
			else{
				monsterAddMark+=500;
			}
			m [line, column] = (m [line, column] & CLEARWITHFLY) | WITHFLY;
		}

	}

	/// <summary>
	/// Fire, thunder and super energy hit cells through here. Shapes below 9 are emptied like a
	/// matched diamond, with dust hit in boss mode. Soil is worn down by value.
	/// </summary>
	private void ClearSoilAndDiamond(int value,int line, int column)
	{
	
		LatentDiamondFly(line,column);
		MonsterDiamondFly(line,column);

		if((m[line,column] & 0xff) < 9){
			if ((m [line, column] & WITHMYSTERYDIAMOND) == WITHMYSTERYDIAMOND) {
				SymbolMystery(line,column);
			} 
			else{
				if((m [line, column] & 0xff)==the6ThDiamond){
					the6thDiamondNum--;
				}

				m [line, column] = (m [line, column] & CLEARSHAPE) | 0;
			}



			if(isBossMode){
				ClearDust(value,line,column);
			}
		}
		else{
			SymbolFallSoil(line,column,value);
		}
	}

	private void SymbolFallSoil(int line,int column,int value)
	{
		// effect is the shape left after the hit: below 9 the soil breaks, otherwise it drops to a
		// lower soil constant.
		long effect=((m[line,column] & 0xff) - value);
		// Records the soil's look before the hit by clearing bit 3 and clamping into 1..4: 9→1,
		// 10→2, 11→3, 12→4, 13→5→4, 14→6→1.
		mSoilFormer [line, column] = m [line, column] & 0xf7 ;
		if (mSoilFormer [line, column] == 5) {
			mSoilFormer [line, column] = 4;
		}
		if(mSoilFormer [line, column] >4 || mSoilFormer [line, column] <1){
			mSoilFormer [line, column]=1;
		}
		// Score is added on every hit, whether or not the soil breaks.
		CountSoilMark (value);

		if(effect < 9 ){
			// Broken soil with an embedded diamond shifts it down into the shape bits. Fossil,
			// crystal and gold ore keep their place and are flagged to fly. Plain soil leaves an
			// empty cell. Every broken cell then gets WITHFALLSOIL and lowers soilNum.
			if((m[line,column] & GETWITHSOILDIAMONDSHAPE)>0){
				isHasSoilDiamondShow=true;
				long  showDiamondNum=(m[line,column] & GETWITHSOILDIAMONDSHAPE)>>WITHSOILDIAMONMOVE;
				m[line,column]= (m[line,column] & CLEARWITHSOILDIAMONDSHAPE & CLEARSHAPE)|showDiamondNum;
				if((m[line,column]&WITHSUPERENERGY)==WITHSUPERENERGY){
					showSuperEnergyDiamondNum++;		
				}

			}

			else if((m [line, column] & WITHSOILFOSSIL) == WITHSOILFOSSIL){
				m [line, column] |= WITHFLY;
			}
			else if((m [line, column] & WITHSOILCRYSTLCV) == WITHSOILCRYSTLCV){
				m [line, column] |= WITHFLY;
			}
			else if((m [line, column] & WITHSOILGOLDORE) == WITHSOILGOLDORE){
			m [line, column] |= WITHFLY;
			}
			else{
				m [line, column] = (m [line, column] & CLEARSHAPE) | 0;
			}
			m [line, column] = (m [line, column] & CLEARWITHFALLSOIL) | WITHFALLSOIL;
			soilNum--;
			if(line >= 6 && digGuide < 0){
				isHiddenAd=true;
			}
		}
		else
		{
			long showSoil=effect;
			// effect minus 9 picks the case. Example: shape 12 hit by value 1 gives effect 11,
			// case 2, so the cell becomes SOIL3DIAMOND with WITHFALLSOIL. Cases 3 and 4 do not set
			// WITHFALLSOIL, and an effect above SOIL5DIAMOND leaves the cell unchanged.
			if(showSoil >=9 && showSoil<=SOIL5DIAMOND){
				switch((int)(showSoil-9)){
				case 0:
					m [line, column] = ((m [line, column] & CLEARSHAPE) & CLEARWITHFALLSOIL) | SOIL1DIAMOND | WITHFALLSOIL;
					break;
				case 1:
					m [line, column] = ((m [line, column] & CLEARSHAPE) & CLEARWITHFALLSOIL) | SOIL2DIAMOND | WITHFALLSOIL;
					break;
				case 2:
					m [line, column] = ((m [line, column] & CLEARSHAPE) & CLEARWITHFALLSOIL) | SOIL3DIAMOND | WITHFALLSOIL;
					break;
				case 3:
					m [line, column] = (m [line, column] & CLEARSHAPE) | SOIL4DIAMOND;
					break;
				case 4:
					m [line, column] = (m [line, column] & CLEARSHAPE) | SOIL5DIAMOND;
					break;
					
				}
			}
		}


	}

	/// <summary>
	/// Hits each cell above shape 7 in the column, then in the row. The crossing cell is visited by
	/// both loops and is hit again if still above 7.
	/// </summary>
	private void ClearSoilSuperEnergy(int line,int column){
		for( int i=0;i<LINENUM;i++){
			if((m[i,column] & 0xff)>7){
				ClearSoilAndDiamond(SUPERENERGYVALUE,i,column);
			}
		}
		for( int i=0;i<COLUMNNUM;i++){
			if((m[line,i] & 0xff)>7){
				ClearSoilAndDiamond(SUPERENERGYVALUE,line,i);
			}
		}
	}
	/// <summary>
	/// Blows up the 3x3 square around the cell. The centre is stamped with the current
	/// interlinkOrder, which then rises so each chained blast gets the next number.
	/// </summary>
	private void FireClear(int line,int column){
		rewardsArray [0] ++;
		if(isChallengeMode){
			int num=CountChallenge(15,9,0);
			m[line,column] |=WITHSHOWCHALLENGEMARK;
			challengeMarkArray[line,column]=num;
		}
		long showInterlinkOrder=interlinkOrder<<INTERLINKORDERMOVE;
		m [line, column] = (m [line, column] & CLEARFIRECENTER & CLEARINTERLINKORDER) | FIRECENTER|showInterlinkOrder;
		interlinkOrder++;
		// The centre lies in its own square, so with WITHFIRE still set the check below would call
		// FireClear on it again without end.
		m [line, column] &=CLEARWITHFIRE;
		long diamondShape = m [line, column] & 0xff;
		#region 消除3X3
		// All nine cells are counted up front, even those off the board edge; chained blasts below
		// subtract overlap.
		oneTimeClearDiamondNum += 9;
		for( int i=(line-1);i<(line+2);i++){
			for( int j=(column-1);j<(column+2);j++){
				if(i>=0 && i<LINENUM && j>=0 && j<COLUMNNUM){
					long judge=m[i,j] & 0xff;
					// Shape 7 and SUPERENERGYCENTER cells are not cleared. They take the centre's
					// colour as super energy instead: through SymbolSuperEnergy if superEnergyType
					// is false for that colour, otherwise as WILLSUPERENERGY plus one more counted
					// cell.
					if(judge != 7 && (m[i,j] & SUPERENERGYCENTER)!=SUPERENERGYCENTER){

						// Opens the mystery cell if mysteryType is false for the centre's colour;
						// otherwise it becomes a MYSTERYDIAMONDMENBER of that colour.
						if((m[i,j] & WITHMYSTERYDIAMOND)==WITHMYSTERYDIAMOND){
							if(diamondShape-1>=0 && diamondShape-1<=NORMALDIAMONDNUM && !mysteryType[diamondShape-1]){
								SymbolMystery(i,j);
							}
							else{
								m [i,j]=(m [i, j] &CLEARMYSTERYDIAMONDMENBER & CLEARSHAPE)|MYSTERYDIAMONDMENBER|diamondShape;
							}
						}
						else{
							m[i, j] |= WILLFIRE;
							
							// Pending super energy and three-match marks are dropped so only the
							// fire mark stays.
							if((m[i,j] & WILLSUPERENERGY)==WILLSUPERENERGY){
								m[i,j] &= CLEARWILLSUPERENERGY;
							}

							if((m[i,j] & WITH3NORMALCLEAR)==WITH3NORMALCLEAR){
								m[i,j] &= CLEARWITH3NORMALCLEAR;
							}
							// A chained fire recounts nine cells, so the shared cells come off
							// first: squares one diagonal step apart share 4 cells, one straight
							// step apart share 6. The cell is still cleared afterwards by
							// ClearSoilAndDiamond.
							if ((m [i, j] & WITHFIRE) == WITHFIRE && judge<7) { 
								if((i==line-1 && j==column-1) || (i==line-1 && j==column+1) || (i==line+1 && j==column-1) || (i==line+1 && j==column+1)){
									oneTimeClearDiamondNum-=4;
								}
								else{
									oneTimeClearDiamondNum-=6;
								}
								FireClear (i, j);
							} 
							else if ((m [i, j] & WITHTHUNDER) == WITHTHUNDER && judge<7) { 
								// A thunder's row and column cross this 3x3 square in 3 + 3 − 1 =
								// 5 cells.
								oneTimeClearDiamondNum-=5;
								ThunderClear (i, j);
							} 

						
							
							ClearSoilAndDiamond(FIREVALUE,i,j);
						}
					
					}
					else{
						if(diamondShape-1>=0 && diamondShape-1<=NORMALDIAMONDNUM && !superEnergyType[diamondShape-1]){
							SymbolSuperEnergy(diamondShape,i,j);
							rewardsArray[2]++;
						}
						
						else{
							m[i,j]=(m[i,j] & CLEARWITHSUPERENERGY &CLEARSHAPE) | WILLSUPERENERGY | diamondShape;
							rewardsArray[2]++;
							oneTimeClearDiamondNum++;
						}
					
					}
				}
			}	
		}	
		#endregion	

	}


	/// <summary>
	/// Clears the cell's whole column, then its whole row, counting 15 cells up front. WITHTHUNDER
	/// is removed first so the scan cannot re-enter ThunderClear on the centre. The centre lies in
	/// both lines, so both loops visit it.
	/// </summary>
	private void ThunderClear(int line,int column)
	{
		rewardsArray [1] ++;
		if(isChallengeMode){
			int num=CountChallenge(16,15,0);
			m[line,column] |=WITHSHOWCHALLENGEMARK;
			challengeMarkArray[line,column]=num;
		}
		oneTimeClearDiamondNum += 15;
		// << binds tighter than |, so the order number is shifted into place before being OR-ed
		// in.
		m[line,column]= (m[line,column] & CLEARTHUNDERCENTER & CLEARINTERLINKORDER )| THUNDERCENTER | interlinkOrder<<INTERLINKORDERMOVE;
		interlinkOrder++;
		m [line, column] &=CLEARWITHTHUNDER;
		long diamondShape = m [line, column] & 0xff;
		#region 消除一行一列
		for(int i=0;i<LINENUM;i++){		
		long judge=m[i,column] & 0xff;
			if( judge != 7 && (m[i,column] & SUPERENERGYCENTER)!=SUPERENERGYCENTER){
				if((m[i,column] & WITHMYSTERYDIAMOND)==WITHMYSTERYDIAMOND){
					if(diamondShape-1>=0 && diamondShape-1<=NORMALDIAMONDNUM && !mysteryType[diamondShape-1]){
						SymbolMystery(i,column);
					}
					else{
						m [i,column]=(m [i, column] &CLEARMYSTERYDIAMONDMENBER & CLEARSHAPE)|MYSTERYDIAMONDMENBER|diamondShape;
					}
				}
				else{
					m[i, column] |= WILLTHUNDER;
					
					if((m[i,column] & WILLSUPERENERGY)==WILLSUPERENERGY){
						m[i,column] &= CLEARWILLSUPERENERGY;
					}					

					if((m[i,column] & WITH3NORMALCLEAR)==WITH3NORMALCLEAR){
						m[i,column] &= CLEARWITH3NORMALCLEAR;
					}	
					
					
					// Chained blasts subtract 3 for fire and 9 for thunder before recursing;
					// mystery and super energy handling match FireClear.
					if ((m [i, column] & WITHFIRE) == WITHFIRE && judge<7) { 
						oneTimeClearDiamondNum-=3;
						FireClear (i, column);
					} 
					else if ((m [i, column] & WITHTHUNDER) == WITHTHUNDER &&  judge<7) { 
						oneTimeClearDiamondNum-=9;
						ThunderClear (i, column);
					} 


					ClearSoilAndDiamond(THUNDERVALUE, i, column);
				}			
			}
			else{
				if(diamondShape-1>=0 && diamondShape-1<=NORMALDIAMONDNUM && !superEnergyType[diamondShape-1]){
					SymbolSuperEnergy(diamondShape,i,column);
					rewardsArray[2]+=1;
				}
				else{
					m[i,column]=(m[i,column] & CLEARWITHSUPERENERGY &CLEARSHAPE) | WILLSUPERENERGY | diamondShape;
					rewardsArray[2]+=1;
					oneTimeClearDiamondNum++;
				}
			}
		}

		// Applies the column loop's handling along the centre's row.
		for(int j=0;j<COLUMNNUM;j++){
		long judge=m[line,j] & 0xff;
			if( judge != 7 && (m[line,j] & SUPERENERGYCENTER)!=SUPERENERGYCENTER){				
				if((m[line,j] & WITHMYSTERYDIAMOND)==WITHMYSTERYDIAMOND){
					if(diamondShape-1>=0 && diamondShape-1<=NORMALDIAMONDNUM && !mysteryType[diamondShape-1]){
						SymbolMystery(line,j);
					}
					else{
						m [line,j]=(m [line, j] &CLEARMYSTERYDIAMONDMENBER & CLEARSHAPE)|MYSTERYDIAMONDMENBER|diamondShape;
					}
				}
				else{
					m[line, j] |= WILLTHUNDER;
					
					if((m[line,j] & WILLSUPERENERGY)==WILLSUPERENERGY){
						m[line,j] &= CLEARWILLSUPERENERGY;
					}
					if((m[line,j] & WITH3NORMALCLEAR)==WITH3NORMALCLEAR){
						m[line,j] &= CLEARWITH3NORMALCLEAR;
					}
					
					if ((m [line, j] & WITHFIRE) == WITHFIRE && judge<7) { 
						oneTimeClearDiamondNum-=3;
						FireClear (line, j);
					} 
					else if ((m [line, j] & WITHTHUNDER) == WITHTHUNDER && judge<7) { 
						oneTimeClearDiamondNum-=9;
						ThunderClear (line, j);
					} 
					ClearSoilAndDiamond(THUNDERVALUE, line, j);
				}
			}
			else{
				if(diamondShape-1>=0 && diamondShape-1<=NORMALDIAMONDNUM && !superEnergyType[diamondShape-1]){
					SymbolSuperEnergy(diamondShape,line,j);
					rewardsArray[2]+=1;
				}
				else{
					m[line,j]=(m[line,j] & CLEARWITHSUPERENERGY & CLEARSHAPE)|WILLSUPERENERGY | diamondShape;
					rewardsArray[2]+=1;
					oneTimeClearDiamondNum++;
				}
			}
		}


		#endregion


	}

	public void SetFinishDepth(int num)
	{
		finishDepth = num;
	}

	/// <summary>
	/// Caps how many super energy diamonds GetFall may drop in total.
	/// </summary>
	public void SetShowTotalNum(int num)
	{
		showSuperEnergyDiamondTotalNum = num;
	}
	public void SetAddSuperEnergyPro(int num)
	{
		addSuperEnergyPro = num;
	}

	/// <summary>
	/// Writes one new value per empty cell of each column into mFall from row 7 upward; Rearrange
	/// copies the bottom rows of mFall into the column's top gap.
	/// </summary>
	void GetFall()
	{
		for (int j=7; j>=0; j--) 
		{
			for (int i=7; i>=0; i--) 
			{
				mFall[i,j]=0;
			}
		}
		int superEnergy=0;
		if(!isMonsterMode && !isBossMode){
			// Example: finishDepth 24 and soilNum 0 give (4 + 0 − 2) × 0.5 × 1000 = 1000. Monster
			// and boss modes keep 0.
			superEnergy=(int)((System.Math.Pow(finishDepth+40,(1.0/3.0))+System.Math.Sin(soilNum*PAI/180d/2d)*7-2)*0.5*1000);
		}
		int showOneTimeFallSuperEnergyNum = 0;
		int showOneTimeFallCoinNum = 0;
		int showOneTimeFallPowerNum = 0;
		int showOneTimeFallMysteryNum = 0;
		for (int j=7; j>=0; j--) 
		{
			int emptyNum = 0;
			long normalShape=1;
			for (int i=7; i>=0; i--) 
			{
			// Scanning from row 7 to row 0 leaves normalShape as the topmost non-empty shape, or 1
			// for an empty column.
			if(((m[i,j]) & 0xff) == 0)
			{
				emptyNum++;
			}
			else{
				normalShape=(m[i,j]) & 0xff;
			}
			}
			comboClearDiamondNum += emptyNum;
			for (int i=0; i<emptyNum; i++)
			{
				// In dig guide step 5 with three or more gaps, the first value is 5 (4 if
				// normalShape is 5) and the next two copy normalShape.
				if(digGuide == 5 && emptyNum>= 3){
					if(i==0){
						if(normalShape!=5){
							mFall[7-i,j] = 5;
						}
						else{
							mFall[7-i,j] = 4;
						}
					}
					else if(i==1 || i==2){

							mFall[7-i,j] =normalShape;
				
					}
					else{
						mFall[7-i,j] = Random.Range(1,6);
					}
				}

				else if(!isMonsterMode && !isBossMode && !isCan5Fall) 
				{
					
					// In normal mode the first value made while isCan5Fall is false is a 5; the
					// flag then closes this branch.
					mFall[7-i,j] = 5;
					isCan5Fall=true;
				}

				else if(showOneTimeFallSuperEnergyNum < oneTimeFallSuperEnergyNum && showSuperEnergyDiamondNum < showSuperEnergyDiamondTotalNum  && ProBig( superEnergy)) 
					{
						// Super energy drops only while the per-fall and total limits allow it and
						// ProBig accepts superEnergy.
						showSuperEnergyDiamondNum ++;
						mFall[7-i,j] = 0x407L;						
						showOneTimeFallSuperEnergyNum ++;
					}
					else
					{
					// Int Random.Range excludes its maximum, hence num + 1; in normal mode num
					// stays 5 until isCan6Fall is set.
					int num=NORMALDIAMONDNUM;
					if(!isMonsterMode && !isBossMode && !isCan6Fall){
						num=5;
					}
					mFall[7-i,j] = Random.Range(1,num+1);
					// Rerolls while both board cells in the next two rows hold the new value.
					while(((7-i+1)<LINENUM)&&((7-i+2)<LINENUM) && ((m[7-i+1,j] == mFall[7-i,j]) && (m[7-i+2,j] == mFall[7-i,j])))
					{
						mFall[7-i,j] = Random.Range(1,num+1);
					}
					// A fresh 1, 2 or 6 may become a coin, power or mystery diamond. That needs
					// Pro(5), a positive value setting and room under both caps.
					if(coinValue>0 && (mFall[7-i,j] & 0xff) == 1 && showCoinNum < showCoinTotalNum && showOneTimeFallCoinNum < oneTimeFallCoinNum && Pro (5))
					{
						mFall[7-i,j] = 0x20000001;
						showOneTimeFallCoinNum++;
						showCoinNum++;
					}
					if(powerDiamondValue>0 && (mFall[7-i,j] & 0xff) == 2 && showPowerNum < showPowerTotalNum && showOneTimeFallPowerNum < oneTimeFallPowerNum && Pro (5))
					{
						// Dividing file time ticks by 10,000,000 gives seconds, so power drops
						// wait over 20 seconds apart and mystery drops over 10.
						if((System.DateTime.Now.ToFileTime()-fallPowerDiamondTime)/10000000>20){
							mFall[7-i,j] = 0x10000000000002;
							showOneTimeFallPowerNum++;
							fallPowerDiamondTime=System.DateTime.Now.ToFileTime();
							showPowerNum++;
						}
					}
					if(mysterDiamondValue>0 && (mFall[7-i,j] & 0xff) == 6 && showMysteryNum < showMysteryTotalNum && showOneTimeFallMysteryNum < oneTimeFallMysteryNum && Pro (5))
					{
						if((System.DateTime.Now.ToFileTime()-fallMysteryDiamondTime)/10000000>10){
							mFall[7-i,j] = 0x20000000000006;
							showOneTimeFallMysteryNum++;
							fallMysteryDiamondTime=System.DateTime.Now.ToFileTime();
							showMysteryNum++;
						}
					}

					}
								
			}
		}
	}

	/// <summary>
	/// Raises finishDepth by 40, then sets gameState to 1 on boss paths or rebuilds the board. On
	/// the monster path each remaining monster is first counted as killed with one time unit, plus
	/// 32.
	/// </summary>
	void GetFallFromArray()
	{
		addTimeStatus = 2;
		finishDepth = finishDepth + 40;
		if (firstMonsterBoss||isBossMode) {
						gameState = 1;
						
				} 
		else if(!isMonsterMode){
			InitArray ();
		}
		else{
				for( int i=0; i<LINENUM;i++){
					for( int j=0; j<COLUMNNUM; j++){
						if((m[i,j] & WITHMONSTER)==WITHMONSTER){
							killMonsterNum++;
							gameTime++;
						}
					}
				}
				gameTime=gameTime+32;
			InitMonsterArray();
			m [7, Random.Range (0, COLUMNNUM)] |= WITHMONSTER;
			newMonsterNum++;
			
		}
		if (isChallengeMode) {
			// Uses the raised depth: finishDepth 40 becomes 80, giving CountChallenge(20, 600, 0).
			int num =CountChallenge(20,(finishDepth-20)*10,0);
				m[4,4] |=WITHSHOWCHALLENGEMARK;
				challengeMarkArray[4,4]=num;
			}

		if (!firstMonsterBoss && !isBossMode) {
						// Rebuilds the board until CheckNeedShuffle returns true.
						while (!CheckNeedShuffle()) {
			
								if(!isMonsterMode){
						
									InitArray ();
								}
								else{
									InitMonsterArray();
									m [7, Random.Range (0, COLUMNNUM)] |= WITHMONSTER;
								}
						}
				}
       	for (int j=7; j>=0; j--) 
		{
			for (int i=7; i>=0; i--) 
			{
					if(!firstMonsterBoss && !isBossMode)
					mFall[i,j] = m[i,j];
					else
					mFall[i,j] = 0;
			}
		}

		
	}

	/// <summary>
	/// Each flying coin met among empty cells pays coinValue. Example: rows 0 to 7 holding
	/// a,b,0,c,0,0,d,e end as three mFall values, then a,b,c,d,e.
	/// </summary>
	void Rearrange()
	{

		for (int j=7; j>=0; j--) 
		{
			for (int i=7; i>=0; i--) 
			{
				if((m[i,j] & 0xff) == 0)
				{	
					if( (m[i,j] & WITHCOINDIAMOND) == WITHCOINDIAMOND && (m[i,j] & WITHFLY) == WITHFLY){
						totalCoinMark+=coinValue;
						addCoin+=coinValue;
					}
					int newArrangeUpMoveNum = i-1;
					for( ;newArrangeUpMoveNum >=0 && (m[newArrangeUpMoveNum,j] & 0xff) == 0;newArrangeUpMoveNum--){
						if( (m[newArrangeUpMoveNum,j] & WITHCOINDIAMOND) == WITHCOINDIAMOND && (m[newArrangeUpMoveNum,j] & WITHFLY) == WITHFLY){
							totalCoinMark+=coinValue;	
							addCoin+=coinValue;
						}
					}
					// arrangeUpMoveNum is the gap size; it grows for each later empty cell, and
					// its final value is how many top rows need new values.
					int arrangeUpMoveNum=(i-newArrangeUpMoveNum);

						while(i>=arrangeUpMoveNum)
						{
							if((m[i-arrangeUpMoveNum,j] & 0xff) != 0)
							{
								m[i,j] = m[i-arrangeUpMoveNum,j];
								i--;
							}
							else
							{
								newArrangeUpMoveNum=i-arrangeUpMoveNum;
								for( ;newArrangeUpMoveNum>=0 && (m[newArrangeUpMoveNum,j] & 0xff) == 0;newArrangeUpMoveNum--)
								{
									if( (m[newArrangeUpMoveNum,j] & WITHCOINDIAMOND) == WITHCOINDIAMOND && (m[newArrangeUpMoveNum,j] & WITHFLY) == WITHFLY){
										totalCoinMark+=coinValue;
										addCoin+=coinValue;
									}
									arrangeUpMoveNum++;
								}
							}
						}
						for( int returnArrange=0;returnArrange<arrangeUpMoveNum;returnArrange++)
						{
							m[returnArrange,j] = mFall[LINENUM-arrangeUpMoveNum+returnArrange,j];
						}
						// The while loop already moved every row above the first gap, so the
						// column is done.
						break;
				}
			}
		}
	}

	/// <summary>
	/// Shapes run 1 to 4 before isCan5Fall, 1 to 6 once isCan6Fall is set, else 1 to
	/// NORMALDIAMONDNUM.
	/// </summary>
	void InitArray()
	{

		int num=NORMALDIAMONDNUM;
		if(!isCan5Fall){
			num=4;
		}
		if(isCan6Fall){
			num=6;
		}
		for( int i=0; i<4; i++)
		{
			for( int j=0; j<COLUMNNUM; j++)
			{
				m[i,j] = Random.Range(1,num+1);
				// Rerolls any value that makes three in a line with the two cells above or the two
				// to the left.
				while(( i>=2 && m[i,j] == m[i-1,j] && m[i,j] == m[i-2,j]) | ( j>=2 && m[i,j] == m[i,j-1] && m[i,j] == m[i,j-2]) )
					{
					m[i,j] = Random.Range(1,num+1);
					}
			}
		}
		
		m[4,0] =Random.Range(1,num+1);
		while( m[4,0] == m[3,0] && m[4,0] == m[2,0]){
			m[4,0] = Random.Range(1,num+1);
		}
		m[4,7] = Random.Range(1,num+1);
		while( m[4,7] == m[3,7] && m[4,7] == m[2,7]){
			m[4,7] = Random.Range(1,num+1);		
		}
		// i takes 4 and 6, so soil is laid on those two rows.
		for( int i=4;i<7;i+=2){
			InitSoil(false,i,0,COLUMNNUM,16);
		}
		if(!isChallengeMode && finishDepth>=successDepth){
				gameTime=gameTime+60;
				gameState=1;

		}
	}

	/// <summary>
	/// Fills every cell at 0 or below with random shapes avoiding three in a line. Each cell gets
	/// dust level 3, 2 or 1 from dustPro3 and dustPro2. One random dustLineNum × dustColumnNum
	/// rectangle is marked WITHRELIC.
	/// </summary>
	void InitBossArray()
	{	
		if(isGuideing){
			m[0,4]=1;
			m[1,4]=3;
			m[1,3]=1;
			m[1,5]=1;
			lineArrow1=0;
			lineArrow2=1;
			columnArrow1=4;
			columnArrow2=4;
		}
		for( int i=0; i<LINENUM;i++){
			for( int j=0;j<COLUMNNUM;j++){
				if(m[i,j] <=0){
					m[i,j] = Random.Range(1,NORMALDIAMONDNUM+1);
					while(( i>=2 && m[i,j] == m[i-1,j] && m[i,j] == m[i-2,j]) | ( j>=2 && m[i,j] == m[i,j-1] && m[i,j] == m[i,j-2]) ){
						m[i,j] = Random.Range(1,NORMALDIAMONDNUM+1);
					}
				}
				if(Pro(dustPro3)){
					bossArray[i,j]|=3;
				}
				else if(Pro(dustPro2)){
					bossArray[i,j]|=2;
				}
				else{
					bossArray[i,j]|=1;
				}
			}
		}
			if(isGuideing){
				// Starting at row 2 or lower keeps the guide's preset rows 0 and 1 outside the
				// rectangle; + 1 lets it reach the last row.
				beginDustL=Random.Range(2,LINENUM-dustLineNum+1);
			}
			else{
				beginDustL=Random.Range(0,LINENUM-dustLineNum+1);
			}

			beginDustC=Random.Range(0,COLUMNNUM-dustColumnNum+1);

			for( int i=beginDustL;i<(beginDustL+dustLineNum);i++){
				for( int j=beginDustC;j<(beginDustC+dustColumnNum);j++){
					bossArray[i,j]|=WITHRELIC;
				}
			}
	}


	void InitMonsterArray()
	{
		for( int i=0; i<LINENUM;i++){
			for( int j=0;j<COLUMNNUM;j++){
				m[i,j] = Random.Range(1,NORMALDIAMONDNUM+1);
					while(( i>=2 && m[i,j] == m[i-1,j] && m[i,j] == m[i-2,j]) | ( j>=2 && m[i,j] == m[i,j-1] && m[i,j] == m[i,j-2]) ){
						m[i,j] = Random.Range(1,NORMALDIAMONDNUM+1);
					}
			}
		}
	}

	/// <summary>
	/// Copies the guide array row by row, so it must hold LINENUM × COLUMNNUM values.
	/// </summary>
	void InitMonsterGuideArray( )
	{

		int[] array = 	tf.GetMonsterGuideInitArray ();
		int index = 0;
		for( int i=0; i<LINENUM;i++){
			for( int j=0;j<COLUMNNUM;j++){
				m[i,j] = array[index++];

			}
		}
		lineArrow1=4;
		columnArrow1=3;
		lineArrow2=5;
		columnArrow2=3;

	}

	void ClearArray(){
		for( int i=0; i<LINENUM;i++){
			for( int j=0;j<COLUMNNUM;j++){
				m[i,j]=0;
			}
		}
	}

	void InitDigGuideArray(int guide)
	{
		// At step 0 the guide array fills four rows, then m[4,0] and m[4,7], so it needs 4 ×
		// COLUMNNUM + 2 values.
		if(digGuide==0)
		{
			ClearArray();
			lineArrow1=2;
			columnArrow1=3;
			lineArrow2=3;
			columnArrow2=3;
			int[] array = tf.GetDigGuideInitArray ();
			int index = 0;
			for( int i=0; i<4; i++)
			{
				for( int j=0; j<COLUMNNUM; j++)
				{
					m[i,j] = array[index++];
				}
			}
			
			m[4,0] =array[index++];
		
			m[4,7] =array[index++];
		}

		for( int i=4;i<7;i+=2){
			InitSoil(false,i,0,COLUMNNUM,16);
		}
	}

	/// <summary>
	/// Returns true on the first horizontal, then vertical, run of three equal shapes below 7;
	/// while bossGuide is 0, runs touching WITHRELIC are skipped.
	/// </summary>
	bool check()
	{
			 for (int i=0; i<LINENUM; i++)
			 {
				for(int j=0;j<COLUMNNUM;j++)
				{	
					if((j+2<COLUMNNUM) && ((m[i,j] & 0xff)==(m[i,j+1] & 0xff)) && (((m[i,j] & 0xff)==(m[i,j+2]& 0xff)))&&((m[i,j] & 0xff)<7))
					{
					
						if(bossGuide==0){
							if((bossArray[i,j] & WITHRELIC)!=WITHRELIC && (bossArray[i,j+1] & WITHRELIC)!=WITHRELIC && (bossArray[i,j+2] & WITHRELIC)!=WITHRELIC){
								return true;
							}
						}
						else{
							return true;
						}
					}
				}
			}
	
			for (int j=0; j<COLUMNNUM; j++)
			{
				for(int i=0;i<LINENUM;i++)
				{	
					if((i+2<LINENUM) && ((m[i,j] & 0xff)==(m[i+1,j] & 0xff)) && (((m[i,j] & 0xff)==(m[i+2,j] & 0xff)))&&((m[i,j] & 0xff)<7))
					{	
						if(bossGuide==0){
							if((bossArray[i,j] & WITHRELIC)!=WITHRELIC && (bossArray[i+1,j] & WITHRELIC)!=WITHRELIC && (bossArray[i+2,j] & WITHRELIC)!=WITHRELIC){
								return true;
							}
						}
						else{
							return true;
						}

						
					}
				}
			}
		
			return false;
	}

	void ClearHint()
	{
		lineHint = -1;
		columnHint = -1;	
		for (int i=0; i<LINENUM; i++)
		{	
			for(int j=0;j<COLUMNNUM;j++)
			{
				m[i,j]&=CLEARWITHHINT;

			}
		}
	}


	/// <summary>
	/// At dig guide step 2, while hasClickSetHint is false, the guide moves to step 4.
	/// hintSingleMove drops only when the hint lands on a new cell, so repeating the same hint
	/// costs nothing.
	/// </summary>
	public void ClickSetHint()
	{
		isPerfect=false;
		finishClickHint=true;
		if(digGuide==2 && !hasClickSetHint){
			SetDigGuide(4);
			SetHint();
			hasClickGuide=true;
		}
		else{
			SetHint();
		}
		if(lineHint!=lastLineHint || columnHint!=lastColumnHint){
			lastLineHint=lineHint;
			lastColumnHint=columnHint;
			hintSingleMove --;
		}
	}
}
