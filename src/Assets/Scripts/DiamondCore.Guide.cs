/*
 * Builds and edits a board stored in m[line, column], where the low byte of each long is a gem
 * type and the higher bits are flags that are OR-ed in and masked out. InitOneLineSoilNormal fills
 * one row with soil, soil-borne special gems and rare items, using the ProBig and Pro rolls,
 * SetSoilDiamondShape and CanMakeSuperEnergyDiamond. The counters it checks are class fields, so
 * its caps carry over from one call to the next. Tool actions (jump, single clear, mystery gem,
 * ground fall, added time) change m and the usage counters. The guide methods step digGuide and
 * monsterGuide and set the lineArrow/columnArrow pairs used for hints.
 */
using UnityEngine;
using System;

public partial class DiamondCore : MonoBehaviour {	
	/// <summary>
	/// Fills columns beginC to endC-1 of row line, one cell at a time. Each cell tries the soil
	/// tiers first, then special-gem rolls, then rare items.
	/// </summary>
	private void InitOneLineSoilNormal(int goldorePro,int crystlcvPro,int fossilPro,int goldoreT,int crystlcvT,int fossilT,int totalRareNum,bool fallSoilFlag,int line ,int beginC,int endC,
	                                   int soil4TotalNum,int fire,int thunder,int superenergy,int soilPro) 
	{
		for(int i = beginC ; i < endC ; i ++ ){
			bool isSoil = true ;
			bool isDiamond = true;
			
			// The soil tiers are tried only while not1SoilNum stays under 13. Once that field
			// counter reaches 13, every later cell falls through to the 9L path below.
			if(not1SoilNum < 13){
				if(isSoil)
				{
					// A soil4TotalNum of -1 lifts the SOIL5DIAMOND cap; any other value limits it
					// through soil4Num.
					if(soil4Num < soil4TotalNum || soil4TotalNum == -1){ //
						// Each tier makes its own ProBig(soilPro) roll. The first one that
						// succeeds clears isSoil, which blocks the lower tiers for this cell.
						if(ProBig( soilPro )){
							m[line, i] = SOIL5DIAMOND;
							not1SoilNum ++;
							soil4Num++;
							isSoil = false;
						}
					}
				}
				if(isSoil){
					if(ProBig( soilPro )){
						m[line, i] = SOIL3DIAMOND;
						not1SoilNum ++;
						isSoil = false;
					}
				} 	
				if(isSoil){
					if(ProBig( soilPro )){
						m[line,  i] = SOIL2DIAMOND;
						not1SoilNum ++;
						isSoil = false;


						// Fire, thunder and super-energy gems are only added to SOIL2DIAMOND
						// cells, and only while sDimondNum is below 3, a limit shared with the 9L
						// path.
						if(sDimondNum < 3)
						{
							if(isDiamond && fire > 0 && ProBig( fire ))
							{
							int ind = 1 ;
							// Random.Range with ints excludes its upper bound. With
							// NORMALDIAMONDNUM = N, challenge mode picks 1..N and other modes pick
							// 1..N-1. In other modes, a pick equal to the6ThDiamond is replaced by
							// the6ThDiamondTh when the6ThDiamond is the smaller of the two.
							if(isChallengeMode){
								ind = UnityEngine.Random.Range(1 , NORMALDIAMONDNUM + 1);
							}else{

								ind = UnityEngine.Random.Range(1 , NORMALDIAMONDNUM);
								if(the6ThDiamond < the6ThDiamondTh && ind == the6ThDiamond){
									ind = the6ThDiamondTh ;
								}
							}
								long num= SetSoilDiamondShape(ind) ;
								m[line,  i] = m[line,  i] | WITHFIRE | num;
								sDimondNum++;
								isDiamond = false;
							}
							if(isDiamond && thunder > 0 && ProBig( thunder) ){
								int ind = 1 ;
								if(isChallengeMode){
									ind = UnityEngine.Random.Range(1 , NORMALDIAMONDNUM + 1);
								}else{
									ind = UnityEngine.Random.Range(1 , NORMALDIAMONDNUM);
									if(the6ThDiamond < the6ThDiamondTh && ind == the6ThDiamond){
										ind = the6ThDiamondTh ;
									}
								}
								long num= SetSoilDiamondShape(ind) ;
								m[line, i] = m[line, i] | WITHTHUNDER | num ;
								sDimondNum++;
								isDiamond = false;
							}
							// The super-energy gem always uses shape 7. It is placed only when no
							// orthogonal neighbour already carries WITHSUPERENERGY.
							if(isDiamond && superenergy > 0  && ProBig(superenergy) && CanMakeSuperEnergyDiamond(line ,i)){
								long num= SetSoilDiamondShape(7) ;
								m[line, i] = m[line, i] | WITHSUPERENERGY | num ;
								sDimondNum ++;
								isDiamond = false;
							}
						}

					}
				}
				
			}
			// Overwrites the cell with 9L, dropping anything set earlier. It then makes the same
			// special-gem rolls as the SOIL2DIAMOND branch, under the same sDimondNum cap.
			if(isSoil){
				m[line, i] = 9L ;
				
				if(sDimondNum < 3)
				{
					if(isDiamond && fire > 0 && ProBig( fire ))
					{
						int ind = 1 ;
						if(isChallengeMode){
							ind = UnityEngine.Random.Range(1 , NORMALDIAMONDNUM+1);
						}else{
							ind = UnityEngine.Random.Range(1 , NORMALDIAMONDNUM);
							
							if(the6ThDiamond < the6ThDiamondTh && ind == the6ThDiamond){
								ind = the6ThDiamondTh ;
							}
						}
						long num= SetSoilDiamondShape(ind) ;
						m[line,  i] = m[line,  i] | WITHFIRE | num;
						sDimondNum ++;
						isDiamond = false;
					}
					if(isDiamond && thunder > 0  &&  ProBig( thunder)){
						int ind = 1 ;
						if(isChallengeMode){
							ind = UnityEngine.Random.Range(1 , NORMALDIAMONDNUM+1);
						}else{
							ind = UnityEngine.Random.Range(1 , NORMALDIAMONDNUM);
							if(the6ThDiamond < the6ThDiamondTh && ind == the6ThDiamond){
								ind = the6ThDiamondTh ;
							}
						}
						long num= SetSoilDiamondShape(ind) ;
						m[line,  i] = m[line,  i] | WITHTHUNDER | num;
						sDimondNum ++;
						isDiamond = false;
					}
					
					if(isDiamond && superenergy > 0  && ProBig(superenergy) && CanMakeSuperEnergyDiamond(line ,i)){
	
						long num= SetSoilDiamondShape(7) ;
						m[line,  i] = m[line,  i] | WITHSUPERENERGY | num;
						sDimondNum ++;
						isDiamond = false;
					}
					
				}
				
				
				// Rare items are rolled only on cells that got no special gem. They use the
				// percent scale of Pro, not ProBig.
				if(isDiamond)
				{
					bool isRer = true;
					// The order is fossil, then crystal, then gold ore, with at most one per cell.
					// Each kind has its own cap and all of them share the totalRareNum cap.
					if(isRer && fossilPro > 0 && fossilNum < fossilT && totalRare < totalRareNum && Pro(fossilPro)){
						fossilNum ++;
						totalRare ++;
						m[line, i] |= WITHSOILFOSSIL ;
						isRer = false;
					}
					if(isRer && crystlcvPro > 0 && crystlcvNum < crystlcvT && totalRare < totalRareNum && Pro(crystlcvPro)){
						crystlcvNum ++;
						totalRare ++;
						m[line, i] |= WITHSOILCRYSTLCV ;
						isRer = false;
					}
					if(isRer && goldorePro > 0 && goldoreNum < goldoreT && totalRare < totalRareNum && Pro(goldorePro)){
						
						goldoreNum ++;
						totalRare ++;
						m[line,  i] |= WITHSOILGOLDORE;
						isRer = false;
					}
				}

			}

			// Applies to every cell in the range, whichever branch filled it.
			if(fallSoilFlag){
				m[line,  i] |= WITHNEWSOIL ;
				
			}

		}
		
	}
	/// <summary>
	/// Returns false when the cell above, below, left or right has the WITHSUPERENERGY bit set. The
	/// fixed bounds of 0 and 7 assume an 8x8 board.
	/// </summary>
	private bool CanMakeSuperEnergyDiamond(int line , int column){
		if(line >0 && (m[line -1 ,column] & WITHSUPERENERGY) == WITHSUPERENERGY){
			return false ;
		}
		if(line <7 && (m[line + 1,column] & WITHSUPERENERGY) == WITHSUPERENERGY){
			return false ;
		}
		if(column > 0 && (m[line ,column -1] & WITHSUPERENERGY) == WITHSUPERENERGY){
			return false ;
		}
		if(column < 7 &&  (m[line ,column + 1] & WITHSUPERENERGY) == WITHSUPERENERGY){
			return false ;
		}
		return true ;
	}
	private bool Pro(int v ){
		// Range(1, 101) yields 1..100 and success needs roll < v. So Pro(30) succeeds on rolls
		// 1..29, 29 times in 100, and any v of 1 or less never succeeds.
		if(UnityEngine.Random.Range(1, 101) < v ){
			return true ;
		}
		return false ;
	}
	private bool ProBig(int v ){
		// Same rule on a 1..100000 scale: ProBig(5000) succeeds on rolls 1..4999.
		if(UnityEngine.Random.Range(1, 100001) < v ){
			return true ;
		}
		return false ;
	}
	/**
	 *道具跳步操作，消除中间移动结果
	 */
	public bool SetJumpChangeSingleMove(){
		
		// Does nothing and returns false unless isAccept is set. On success it pauses the timer
		// and adds to usage slot 3 and reward slot 8.
		if(isAccept)
		{
			isJumpChangeSingleMoveFirst = true ;
			
			useToolNumArray[3]++;
			rewardsArray[8]++;
			isTimePause = true;
			useToolNum++;
			SetExpressionAndWordArray(17);
			return true ;
		}
		return false ;
	}
	/**
	 * 消除某一个钻石，并且下落
	 */
	public void SetClearDiamondSingleMove (){
		
		// Spends one clearSingleMove charge and pauses the timer. In dig-guide steps 2 or 7 it
		// moves to guide step 6 the first time. Otherwise, if the clear tool was already
		// introduced, it computes a hint arrow with ClearDiamondGuide.
		if(isAccept)
		{
			isClearDiamondSingleMove = true ;
			clearSingleMove--;
			isTimePause = true;
			if(digGuide == 2 || digGuide == 7)
			{
				if(!hasClickClearDiamond)
				{
					SetDigGuide(6);
					hasClickGuide = true ;
				}
			}else{
				
				if(hasClickClearDiamond)
				{
					ClearDiamondGuide();
					showGuideFinger = true ;
				}
			}
			
		}
	}
	/**
	 * 使用道具消除单个钻石
	 * @param l
	 * @param c
	 */
	private void ClearDiamondSingleMove(int l , int c){
		// A monster cell keeps only the bits allowed by CLEARWITHCLEARSINGLEMOVE. A coin gem
		// becomes a flying coin, and any other cell is emptied.
		if( (m[l, c] &  WITHMONSTER) == WITHMONSTER){
			isRevertMusic = true;
			m[l,c] = m[l,c] & CLEARWITHCLEARSINGLEMOVE ;
		}else {
			if((m[l,c] & WITHCOINDIAMOND) == WITHCOINDIAMOND){
				m[l,c] = WITHFLY | WITHCOINDIAMOND;
			}else {
				m[l, c] = 0 ;
			}
			
			if(isMonsterMode){
				gameTime ++ ;//增加一些时间
			}
		}
	}
	private long SetSoilDiamondShape(int  type)
	{
		// Moves the shape index into the soil-gem bit field, so the result can be OR-ed onto a
		// cell without touching its low byte.
		return (long)type << WITHSOILDIAMONMOVE ;
	}
	
	
	/**
	 * 产生神秘钻石效果
	 * @param line
	 * @param column
	 */
	private void  SymbolMystery(int line , int column){
		// Uses up one mystery charge. With mysterDiamondValue 3 it also targets the rarest type.
		// Each chosen type is marked in mysteryType, so GetBigNumDiamond and GetSmallNumDiamond
		// skip it on later calls.
		showMysteryNum --;
		isHasMysteryExplode = true;
		if(mysterDiamondValue == 3) {
			smallMysterDiamondMenberType = GetSmallNumDiamond();
			// Writes to mysteryType only when the index is within 0..NORMALDIAMONDNUM.
			if (smallMysterDiamondMenberType - 1 >= 0 && smallMysterDiamondMenberType - 1 < NORMALDIAMONDNUM + 1) {
				mysteryType[smallMysterDiamondMenberType - 1] = true ;
			}
		}
		int[] typeAndNum = GetBigNumDiamond();
		bigMysterDiamondMenberType = typeAndNum[0] ;
		int bigNum = typeAndNum[1];
		if (bigMysterDiamondMenberType - 1 >= 0 && bigMysterDiamondMenberType - 1 < NORMALDIAMONDNUM + 1) {
			mysteryType[bigMysterDiamondMenberType - 1] = true ;
		}
		bool isBreak = true ;
		int ess = 0 ;
		// Scans row by row from the top-left. isBreak ends both loops early.
		for (int i = 0; i < LINENUM && isBreak; i++)
		{
			for (int j = 0; j < COLUMNNUM && isBreak; j++)
			{
				if (((m[i, j] & 0xff)== bigMysterDiamondMenberType)
					|| (mysterDiamondValue == 3 && (m[i, j] & 0xff) == smallMysterDiamondMenberType)
					)
				{
					// A matching non-monster cell is tagged as a mystery member and its fly
					// effects start. A matching monster cell is emptied and counted as a kill
					// instead.
					if ((m[i, j] & WITHMONSTER) != WITHMONSTER )
					{
						m[i,j] = m[i,j] & CLEARMYSTERYDIAMONDMENBER | MYSTERYDIAMONDMENBER ;
						LatentDiamondFly( i , j);
						MonsterDiamondFly(i, j);
					}else{
						
						killMonsterNum ++;
						m[i, j] = 0 ;
						if(isMonsterMode){
							gameTime ++ ;//增加一些时间
						}
					}
					// With mysterDiamondValue 1, only just over half of the most common type is
					// hit. For bigNum = 9, 9/2 = 4, so the scan stops after the fifth match.
					if (mysterDiamondValue == 1)
					{
						ess ++;
						if (ess > bigNum / 2)
							isBreak = false;
					}
				}
			}
		}
		// Clears the mystery flags on the activating cell and marks it as the effect's centre.
		m[line, column] = m[line, column] & CLEARWITHMYSTERYDIAMOND & CLEARMYSTERYDIAMONDCENTER | MYSTERYDIAMONDCENTER ;
	}
	
	
	/**
	 * 
	 * @return 返回数值比较大的一个的宝石的类型
	 */
	private int[] GetBigNumDiamond(){
		// Counts types 1 to 5 from each cell's low byte, skipping types already marked in
		// mysteryType. Returns {type, count} for the most common type. The strict > keeps the
		// lowest type on ties, and with nothing eligible the result is {1, 0}.
		int[] ess = new int[NORMALDIAMONDNUM] ;
		for(int i = 0 ; i < LINENUM ; i ++ )
			for (int j = 0; j < COLUMNNUM; j++)
			{
				int con = (int)(m[i, j] & 0xff);
				if (con < 7 && con > 0 && (!mysteryType[con - 1]) && con != 6)
				{
					ess[con - 1]++;
				}
			} 
		
		int maxCon = 0 ;
		int maxInd = 0 ;
		for(int i = 0 ; i < NORMALDIAMONDNUM ;i++)
		{
			if(ess[i] > maxCon && i + 1 != 6) {
				maxCon = ess[i];
				maxInd = i;
			}
		}
		
		int[] typeAndNum = new int[2] ;
		typeAndNum[0] = maxInd + 1; 
		typeAndNum[1] = maxCon ;
		return typeAndNum ;
	}
	private int GetSmallNumDiamond() {
		int[] ess = new int[NORMALDIAMONDNUM] ;
		for(int i = 0 ; i < LINENUM ; i ++ )
			for (int j = 0; j < COLUMNNUM; j++)
			{
				int con = (int)(m[i, j] & 0xff);
				if (con < 7 && con > 0 && (!mysteryType[con - 1]) && con != 6)
				{
					ess[con - 1]++;
				}
			} 
		
		// Only counts above zero qualify, so an absent type is never picked. With none qualifying,
		// minInd stays 0 and type 1 is returned.
		int minCon = int.MaxValue ;
		int minInd = 0 ;
		for(int i = 0 ; i < NORMALDIAMONDNUM ;i++)
		{
			if(ess[i] < minCon && ess[i] > 0 && i + 1 != 6) {
				minCon = ess[i];
				minInd = i;
			}
		}
		return minInd + 1; 
	}
	/**
	 * 使用钻屏效果
	 */
	public void  UseFallGround (){
		// Only records the request; the board change itself is in FallGroundEffect.
		isUseFallGround = true ;
	}
	/**
	 * 执行钻屏效果
	 */
	private void FallGroundEffect (){
		
		// Blocks input, resets the timers and clears the bottom fallGroundLineNum rows.
		isAccept = false ;
		useFallGround++;
		fallGroundTime = -1 ;
		gameTime = 0;
		int ess = 0;
		for(int i = LINENUM - fallGroundLineNum ; i < LINENUM ; i ++ )
			for(int j = 0 ; j < COLUMNNUM ; j ++ )
			{
				if((m[i, j] & WITHCOINDIAMOND) == WITHCOINDIAMOND)
				{
					m[i, j] = WITHFLY | WITHCOINDIAMOND ;
				}
				else if ((m[i, j] & WITHMONSTER) == WITHMONSTER)
				{
					// The boss keeps its other bits but loses its fly and shape bits, gets
					// WITHFLY, and sets gameState to 3. Other monsters are simply emptied.
					if((m[i, j] & 0xff) == MONSTERBOSSDIAMOND){
						m[i, j] = m[i, j] & CLEARWITHFLY & CLEARSHAPE | WITHFLY | 0 ;
						gameState = 3 ;
					}else{
						m[i, j] = 0 ;
					}
					killMonsterNum++;
					ess++;
					
					currentTotalKillMonster ++ ;
				}
				else
					m[i, j] = 0 ;
			}
		if(isChallengeMode){
			// The score shrinks as more monsters are killed: 4 kills give 50 * (16 - 4) = 600.
			monsterAddMark = 50 * (16 - ess);
			CountMonsterTotalMark();
		}
	}
	
	
	/// <summary>
	/// Searches for a hint cell, scanning from the bottom-right corner upward and leftward.
	/// </summary>
	private void ClearDiamondGuide(){
		
		lineArrow1 = -1 ; 
		columnArrow1 = -1 ;
		lineArrow2 = -1 ; 
		columnArrow2 = -1 ;
		bool break_a = false;
		
		// The inner break exits the column loop, and the outer condition then stops on break_a.
		// This works because break_a is reset at the start of each cell and only stays true when
		// break runs right after it is set.
		for(int i = 7 ; i  >= 0 && (!break_a) ; i -- )
			for(int j = 7 ; j >= 0 ; j -- )
			{
				break_a = false;
				// Each test compares the type above, at (i-1, j), with a pair of cells: two below;
				// two above plus one below; left and right; the next two on the right; or left and
				// right again with room for j-2.
				if((m[i, j] & 0xff) < 7)
				{
					//每行向下
					if(i - 1 >= 0 && i + 2 < LINENUM && (m[i - 1, j] & 0xff) 
					   == (m[i + 1, j] & 0xff) &&(m[i - 1, j] & 0xff)
					   == (m[i + 2, j] & 0xff) && (m[i - 1, j] & 0xff) < 7)
					{
						break_a = true ;
					}
						//每行隔向下
					else if(i - 2 >= 0 && i + 1 < LINENUM && (m[i - 1, j] & 0xff) 
					        == (m[i - 2, j] & 0xff) &&(m[i - 1, j] & 0xff) 
					        == (m[i + 1, j] & 0xff) && (m[i - 1, j] & 0xff) < 7)
					{
						break_a = true ;
					}
					else if(i - 1 >= 0  && j + 1 < COLUMNNUM   && j - 1 >= 0 && (m[i - 1, j] & 0xff) 
					        == (m[i, j - 1] & 0xff) && (m[i - 1, j] & 0xff) == (m[i , j + 1] & 0xff)
					        && (m[i - 1, j] & 0xff) < 7)
					{
						break_a = true ;
					}
					else if(i - 1 >= 0 && j + 2 < COLUMNNUM && (m[i -  1, j] & 0xff) 
					        == (m[i  , j + 1] & 0xff) &&(m[i - 1, j] & 0xff) 
					        == (m[i, j + 2] & 0xff) && (m[i - 1, j] & 0xff) < 7)
					{
						break_a = true ;
					}
					else if(i - 1 >= 0 && j - 2 >= 0 && j + 1 < COLUMNNUM  && (m[i - 1, j] & 0xff) 
					        == (m[i , j - 1] & 0xff) && (m[i - 1, j] & 0xff) == (m[i, j + 1] & 0xff) 
					        && (m[i - 1, j] & 0xff) < 7)
					{
						break_a = true ;
					}
					if(break_a)
					{
						lineArrow1 = i ; 
						columnArrow1 = j ; 
						break ;
						
					}
				}
			}
		// With no match found, the arrow falls back to cell (3,3).
		if(!break_a){
			lineArrow1 = 3 ; 
			columnArrow1 = 3 ;
		}
	}
	/**
	 * 使用增加时间辅助使用的时候记录道具使用情况便于成就统计
	 */
	public bool UseAddTime(){
		// Always returns true. At monster-guide step 11 it also sets the timer to 100.
		useToolNumArray[1]++;
		if(monsterGuide == 11)
		{
			gameTime = 100 ;
		}
		return true ;
	}
	
	private void DigGuideEffect(){
		// Moves digGuide forward only from 0 to 1 and from 1 to 2.
		if(digGuide >=0 && digGuide < 2){
			digGuide++;
			SetDigGuide(digGuide);
		}
	}
	/// <summary>
	/// Shows guide steps 4, 5 and 6 once each, in that order, then step 7 on every later call.
	/// </summary>
	private void DigGuideEffectSingleMove(){
		if(!hasClickSetHint){
			SetDigGuide(4);
			hasClickSetHint = true ;
		}else if(!hasClickShuffle){
			SetDigGuide(5);
			hasClickShuffle = true ;
		}else if(!hasClickClearDiamond){
			SetDigGuide(6);
			hasClickClearDiamond = true ;
		}else{
			SetDigGuide(7);
		}
	}
	
	/// <summary>
	/// Advances the monster guide only while isGuideing is set. Steps 0 to 3 and 6 each move one
	/// step forward, and any other value is left as it is. The timestamps come from
	/// DateTime.ToFileTime.
	/// </summary>
	private void MonsterGuideEffect(){
		if(isGuideing){
			switch(monsterGuide){
			case 0:
				SetMonsterGuide(1);
				beginGuideTime = DateTime.Now.ToFileTime();
				break;
			case 1:
				// SetMonsterGuide clears the arrows, so the new arrows have to be set after it.
				SetMonsterGuide(2);
				lineArrow1 = 5 ; 
				columnArrow1 = 5 ;
				lineArrow2 = 6 ; 
				columnArrow2 = 5 ;
				break;
			case 2:
				SetMonsterGuide(3);
				beginGuideTime = DateTime.Now.ToFileTime();				
				break ;
			case 3 :
				SetMonsterGuide(4);
				break;
			case 6:
				SetMonsterGuide(7);
				break ;
			}
		}
		
	}
	private void SetMonsterGuide(int g){
		
		// Clears lineArrow1 unless the current step is 8. lineArrow2 is always cleared, and the
		// change is flagged through isChangeGuideForMy.
		if(monsterGuide != 8){
			lineArrow1 = -1 ; 
		}
		lineArrow2 = -1 ;
		monsterGuide = g ;
		
		isChangeGuideForMy = true ;
	}
	
	
	public void SetMonsterGuideFinish(){
		// Step 7 jumps to step 12; any other step is unchanged.
		if(monsterGuide == 7){
			monsterGuide = 12; 
		}
	}
	
	
	
}
