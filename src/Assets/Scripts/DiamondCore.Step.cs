/*
 * Advances the gem-board game by one step each time GetArray is polled, and takes player taps
 * through AcceptPosition. Each board cell in m is a long: the low 8 bits hold the piece type, and
 * higher bits hold marker flags that are set with |= and removed with &= masks. A tap is only
 * taken while isAccept is true, and it only raises flags. GetArray then walks those flags through
 * a chain (isChange, isChangeFinish, isCanClear, isFall, isRearrange) one link per call, so each
 * animation stage lasts at least one frame. Guide, monster and boss timers run on
 * DateTime.Now.ToFileTime ticks (100 ns each) and share these fields.
 */
using UnityEngine;
using System;


//DiamondCore提供游戏核心算法和基本数据接口
public partial class DiamondCore : MonoBehaviour {

	//返回数组
	//这个数组是处理数值好的数组,这是对外的
	public long[,] GetArray() {
		// Before the game starts, the board is returned untouched and no timers or flags move.
		if (!isGameBegin) {
			return m;
		}
		// While paused, nothing below runs and endTime is not refreshed, yet the caller still gets
		// the current board.
		if(!isGamePause){

			// Guide steps are driven from here so they advance even while player input is blocked.
			if(isGuideing){
				if(isChangeGuideForMy){
					isChangeGuide = true;
					isChangeGuideForMy = false;
				}
				// In guide step 1, the two arrows point at the adjacent cells (2,0) and (2,1);
				// AcceptPosition then only takes taps on those two cells.
				if(digGuide > 0 && isChangeGuide){
					if(digGuide == 1){
						lineArrow1 = 2;
						columnArrow1 = 0;
						lineArrow2 = 2; 
						columnArrow2 = 1;
					}else if(digGuide == 2){
						isTimePause = false;
					}
				}else if(monsterGuide >= 0){
					// 30000000 ticks of 100 ns is 3 seconds, so each of these guide steps moves on
					// after 3 s or as soon as the dialog has been dismissed.
					if((monsterGuide == 1 || monsterGuide == 3 || monsterGuide == 6)
						&& (DateTime.Now.ToFileTime() - beginGuideTime > 30000000L || dialogDisappear)){
						MonsterGuideEffect();
						dialogDisappear = false;
					}else if(monsterGuide == 8
						&& (DateTime.Now.ToFileTime() - beginGuideTime > 30000000L || dialogDisappear)){
						dialogDisappear = false;
						SetMonsterGuide(9);
						beginGuideTime = DateTime.Now.ToFileTime();
					}else if(monsterGuide == 5 && firstMonsterBoss
						&& (DateTime.Now.ToFileTime() - beginGuideTime > 30000000L || dialogDisappear)){
						dialogDisappear = false;
						isShowFingerOnPower = true;
						SetMonsterGuide(7);
					}else if((monsterGuide == 9 || monsterGuide == 10)
						&& (DateTime.Now.ToFileTime() - beginGuideTime > 30000000L || dialogDisappear)){
						dialogDisappear = false;
						monsterGuide = -1;
						isGuideing = false;
						isAccept = true;
					}
				}else if(digGuide == 3){
					if(DateTime.Now.ToFileTime() - beginGuideTime > 30000000L){
						DigGuideEffectSingleMove();
					}
				}
			}
			
			if(isMonsterMode){
				// Reset on every frame in monster mode, so this count only lives for the current
				// call.
				eatPowTotalNum = 0;
				if(RearrangeMonster()){
					gameState = 2;
				}
				// After a timed monster rise the board may hold new matches; these are cleared and
				// made to fall before input is accepted again.
				if(isMonsterTimeMoveing){
					if(check()){
						TotalCheckAndClear();
						if(isChallengeMode){
							CountMonsterTotalMark();
						}
						GetFall();
						isFall = true;
					}else{
						isAccept = true;
					}
				}
				
				// The rise flag is dropped only after the check above, so that check sees the
				// frame in which the monsters moved.
				if(isMonsterTimeMoveing){
					isMonsterTimeMoveing = false;
					ClearUpMonster();
				}
				
				
				if(isAccept && !isChallengeMode && !isGuideing){
					//在接受玩家消除命令后，计时开始这里进行上移怪物和吃珍珠生成怪物的计时
					long curTime = DateTime.Now.ToFileTime() / 10000000L - lastCorrectClearTime;
					if(isMonsterTimeMove == 1 && curTime >= 10){
						UpMonster();
						isMonsterTimeMove = 2;
						isMonsterTimeMoveing = true;
						if(lineHint >= 0 && lineHint < LINENUM && columnHint >= 0 && columnHint < COLUMNNUM){
							// The board has shifted, so the hint mark on the hinted cell no longer
							// points at a valid move and is removed.
							m[lineHint,columnHint] &= CLEARWITHHINT;
						}
					}else if(isMonsterTimeMove == 2 && curTime >= 15L){
						UpMonster();
						isMonsterTimeMove = 3;
						isMonsterTimeMoveing = true;
						// The second rise also spawns a monster and restarts the 15 s eat-power
						// timer, except in the first monster boss.
						if(!firstMonsterBoss){
							lastCorrectClearTimeForEatPower = DateTime.Now.ToFileTime() / 10000000L;
							MakeNewMonster(true);
						}
						if(lineHint >= 0 && lineHint < LINENUM && columnHint >= 0 && columnHint < COLUMNNUM){
							m[lineHint,columnHint] &= CLEARWITHHINT;
						}
					}else if(isMonsterTimeMove == 3 && curTime >= 20L){
						UpMonster();
						isMonsterTimeMove = 4;
						isMonsterTimeMoveing = true;
						lastCorrectClearPeriod = curTime;
						if(lineHint >= 0 && lineHint < LINENUM && columnHint >= 0 && columnHint < COLUMNNUM){
							m[lineHint,columnHint] &= CLEARWITHHINT;
						}
					}else if(isMonsterTimeMove == 4 && curTime - lastCorrectClearPeriod > 1L){
						lastCorrectClearPeriod = curTime;
						UpMonster();
						isMonsterTimeMoveing = true;
						if(lineHint >= 0 && lineHint < LINENUM && columnHint >= 0 && columnHint < COLUMNNUM){
							m[lineHint,columnHint] &= CLEARWITHHINT;
						}
					}
					
					//15s吃珍珠时间
					long timeForEatPower = DateTime.Now.ToFileTime() / 10000000L - lastCorrectClearTimeForEatPower;
					if(!firstMonsterBoss && timeForEatPower >= 15L){
						lastCorrectClearTimeForEatPower = DateTime.Now.ToFileTime() / 10000000L;
						MakeNewMonster(true);
					}
				}
				
				// A value of -1 means the fall-ground reminder is off; otherwise the finger on the
				// power button is shown again every 10 s.
				if(fallGroundTime != -1L){
					int fallGroundPassTime = (int)((DateTime.Now.ToFileTime() - fallGroundTime) / 10000000);
					if(fallGroundPassTime >= 10){
						isShowFingerOnPower = true;
						fallGroundTime = DateTime.Now.ToFileTime();
					}
				}
				
			}
			
			// Finishing a new-dust animation takes priority over the relic check for this frame.
			if(isMakeNewDust){
				isMakeNewDust = false;
				ClearWithNewDust();
			}else if(gameState == 0 && isBossMode){
				//检测遗物碎片是否还存在
				if(CheckRelic()){
					gameState = 3;
				}else{
					SetBossDustTime();
				}
			}
			
			// From here on, only the first true flag in this else-if chain is handled per call, so
			// each tool or swap stage waits at least one frame for its animation.
			if(isSuperStarExploderFinish){
				isSuperStarExploderFinish = false;
				ClearSuperStarExplode();
				GetFall();
				isFall = true;
			}else if(needShuffleTool){
				needShuffleTool = false;
				needShuffle = true;
			}else if(needShuffle){
				ClearHint();
				lastLineHint = -1;
				lastColumnHint = -1;
				ShuffleToolEffect();
				if(digGuide == 5){
					// In guide step 5, shuffles repeat until the board both has a playable move
					// and already shows a match, so the guide has something to clear.
					while(!CheckNeedShuffle() || !check()){
					//维持一个能消除的状态
						ShuffleToolEffect();
					}
					if(!hasClickShuffle){
						hasClickShuffle = true;
						digGuide = 2;
						changeGuideWord = true;
					}else{
						DigGuideEffectSingleMove();
					}
				}else{
					// Reshuffle until CheckNeedShuffle reports a playable board.
					while(!CheckNeedShuffle()){
						ShuffleToolEffect();
					}
				}
				needShuffle = false;
				GetFall();
				isFall = true;
				isTimePause = false;
			}else if(isAccept && CheckNeedShuffle() == false){
				needShuffle = true;
				isTimePause = true;
			}else if(isWithThunderExplodeBySuper){
				isWithThunderExplodeBySuper = false;
				GetFall();
				isFall = true;
			}else if(isRearrange){
				isRearrange = false;
				
				// A pending super star is exploded before any cascade check; its explosion
				// completes through isSuperStarExploderFinish at the top of the chain.
				if(isHasSuperStar){
					isHasSuperStar = false;
					isSuperStarExploder = true;
				}else if(check()){
					TotalCheckAndClear();
					if(isMonsterMode && isChallengeMode){
						CountMonsterTotalMark();
					}else if(!isMonsterMode && isChallengeMode){
						CountMarkWithFallSoil();
					}
					GetFall();
					isFall = true;
				}else{
					if(!isBossMode && !isMonsterMode){
						//****生成新土块
						int ret = MakeNewSoil();
						if(ret == 1){
							isMakeNewSoil = true;
							isTimePause = true;
							if(digGuide < 0){
								isShowAd = true;
							}
						}else if(ret == 2){
							gameState = 1;
						}else{
							isAccept = true;
							DigGuideEffect();
						}
					}else{
						MonsterGuideEffect();
						isAccept = true;
					}
					// The board has settled, so the 0.5 s combo window opens from this moment.
					beginAcceptTimeForCombo = DateTime.Now.ToFileTime();
					isBeginAcceptForCombo = true;
				}
			}else if (isMakeNewSoil){
				isMakeNewSoil = false;
				isMakeNewSoilFinish = true;
				if(isChallengeMode){
					ClearShowMark();
				}
			}else if(isMakeNewSoilFinish){
				isMakeNewSoilFinish = false;
				ClearWithNewSoil();
			}else if(isSuperEnergyRearrange){
				isSuperEnergyRearrange = false;
				isSuperEnergyingFinish = true;
			}else if(isSuperEnergyingFinish){
				isSuperEnergyingFinish = false;
				ClearSuperEnergy();
				isSuperEnergySecondClear = false;
				GetFall();
				isFall = true;
				// monsterSpace goes up together with the clear and fall, the same as after a
				// normal swap.
				monsterSpace++;
				if(isMonsterMode){
					MakeNewMonster(false);
				}
			}else if(isSuperEnergyClearAllFinish){
				isSuperEnergyClearAllFinish = false;
				GetFallFromArray();
				// The array is read for falling pieces before it is cleared, so the fall animation
				// still has the old contents to work from.
				ClearAllArray();
				if(firstMonsterBoss){
					killMonsterNum = totalKillMonsterNum;
				}
				if(!firstMonsterBoss && !isBossMode){
					isClearAllArray = true;
					isFall = true;
				}
			}else if(isFall){
				interlinkOrder = 0;
				isFall = false;
				isHasFall = true;//设置在下落过程中
				Rearrange();
				bool keepClear = false;
				
				//清除土块
				if(isBossMode){
					if(ClearWithDustFall()){
						keepClear = true;
						isFall = true;
					}
				}else if(isMonsterMode){
					if(ClearMysteryDiamond()){
						keepClear = true;
						isFall = true;
					}
				}else{
					if(ClearWithFallSoil()){
						keepClear = true;
						isFall = true;
					}	
				}
				
				if(ClearShrinkAndRare()){
					keepClear = true;
					isFall = true;
					if(isMonsterMode && isChallengeMode){
						CountMonsterTotalMark();
					}else if(!isMonsterMode && isChallengeMode){
						CountMarkWithFallSoil();
					}
				}
				if(keepClear){
					keepClear = false;
					GetFall();
					isFall = true;
				}else{
					isRearrange = true;
				}
			}else if(jumpChangBegin){
				jumpChangBegin = false;
				jumpChangBeginFinish = true;
			}else if(jumpChangBeginFinish){
				jumpChangBeginFinish = false;
				m[lineJump1,columnJump1] &= CLEARWITHWITHJUMP;
			}else if(isJumpChangeSingleMove){
				isJumpChangeSingleMove = false;
				isJumpChangeSingleMoveFinish = true;
			}else if(isJumpChangeSingleMoveFinish){
				isJumpChangeSingleMoveFinish = false;
				m[line2,column2] &= CLEARWITHWITHJUMP;
				// & binds tighter than |, so each cell first loses any old change mark and then
				// gets a fresh one.
				m[line1,column1] = m[line1,column1] & CLEARWITHCHANGE | WITHCHANGE;
				m[line2,column2] = m[line2,column2] & CLEARWITHCHANGE | WITHCHANGE;
				isJumpChangeSingleMoveChangeFinish = true;
				isTimePause = false;
			}else if(isJumpChangeSingleMoveChangeFinish){
				isJumpChangeSingleMoveChangeFinish = false;
				m[line1,column1] = m[line1,column1] & CLEARWITHCHANGE;
				m[line2,column2] = m[line2,column2] & CLEARWITHCHANGE;
				// The jump swap is made one frame after the marks. Unlike a normal swap, it is
				// kept even when no match results.
				long temp = m[line1,column1];
				m[line1,column1] = m[line2,column2];
				m[line2,column2] = temp;
				if(!check()){
					isAccept = true;
				}else{
					isCanClear = true;
				}
			}else if(isChange){
				isChange = false;
				isChangeFinish = true;
			}else if(isChangeFinish){
				isChangeFinish = false;
				//交换
				long temp = m[line1,column1];
				m[line1,column1] = m[line2,column2];
				m[line2,column2] = temp;
				//清除标记
				m[line1,column1] &= CLEARWITHCHANGE;
				m[line2,column2] &= CLEARWITHCHANGE;
				//判断
				if(!check()){
					//返回上步
					long temp2 = m[line1,column1];
					m[line1,column1] = m[line2,column2];
					m[line2,column2] = temp2;
					//不能消除
					//还原交换标记
					m[line1,column1] |= WITHCHANGE;
					m[line2,column2] |= WITHCHANGE;
					isRevert = true;
				}else{
					isCanClear = true;
				}
			}else if(isCanClear){
				isCanClear = false;
				if(check()){
					//引导
					if(digGuide == 4){
						if(!hasClickSetHint){
							hasClickSetHint = true;
							digGuide = 2;
							changeGuideWord = true;
							//换到数值栏后可点击的方块也隐藏
							hiddenGuideArrow = true;
						}else{
							hiddenGuideArrow = true;
							DigGuideEffectSingleMove();
						}
					}else if(digGuide == 0 || digGuide == 1){
						hiddenGuideArrow = true;
					}else if(bossGuide == 0){
						bossGuide = 1;
						isChangeGuideForMy = true;
						lineArrow2 = -1;
						isAccept = false;
					}	
					// If the combo window has already closed, the combo counters start from zero;
					// otherwise the window is closed and the running combo continues.
					if(!isBeginAcceptForCombo){
						currentComboHits = 0;
						currentTotalComboHits = 0;
					}else{
						SetIsBeginAcceptForComboFalse();
					}
					TotalCheckAndClear();
					if(isMonsterMode && isChallengeMode){
						CountMonsterTotalMark();
					}else if(!isMonsterMode && isChallengeMode){
						CountMarkWithFallSoil();
					}
					//在怪物模式产生怪物
					monsterSpace++;
					//产生怪物是添加怪物空间计数，需要和消除与下落是一起，所以放在这里。
					if(isMonsterMode){
						MakeNewMonster(false);
					}
					GetFall();
					isFall = true;
					//消除计时开始
					lastCorrectClearTime = DateTime.Now.ToFileTime() / 10000000L;
					lastCorrectClearTimeForEatPower = DateTime.Now.ToFileTime() / 10000000L;
					isMonsterTimeMove = 1;
					if(lineHint >= 0 && lineHint < LINENUM && columnHint >= 0 && columnHint < COLUMNNUM){
						SetExpressionAndWordArray(5);
					}
				}else{
					isAccept = true;
				}
			}else if(isRevert){
				isPerfect = false;
				//清除交换标记
				m[line1,column1] &= CLEARWITHCHANGE;
				m[line2,column2] &= CLEARWITHCHANGE;
				isRevertMusic = true;
				//这堆语句是配合不能消除的标记的
				isRevert = false;
				isAccept = true;
			}else if(isUseMagicalTool){
				isUseMagicalTool = false;
				isUseMagicalToolFinish = true;
			}else if(isUseMagicalToolFinish){
				isUseMagicalToolFinish = false;
				//魔法棒处理的特效的区分
				SymbolMagicalEffect();
				isUseMagicalToolFinishEffect = true;
			}else if(isUseMagicalToolFinishEffect){
				isUseMagicalToolFinishEffect = false;
				MagicalEffect();
				GetFall();
				isFall = true;
			}else if(isUseDetonatorTool){
				isUseDetonatorTool = false;
				isUseDetonatorToolFinish = true;
			}else if(isUseDetonatorToolFinish){
				isUseDetonatorToolFinish = false;
				DetonatorToolEffect();
				GetFall();
				isFall = true;
			}else if(isClearDiamondSingleMoveBegin){
				isClearDiamondSingleMoveBegin = false;
				isClearDiamondSingleMoveBeginFinish = true;
			}else if(isClearDiamondSingleMoveBeginFinish){
				isClearDiamondSingleMoveBeginFinish = false;
				if(digGuide == 6){
					if(!hasClickClearDiamond){
						hasClickClearDiamond = true;
						digGuide = 2;
						changeGuideWord = true;
					}else{
						SetDigGuide(7);
					}
				}
				// lineClear and columnClear were stored by AcceptPosition when the clear-diamond
				// tool target was tapped.
				ClearDiamondSingleMove(lineClear,columnClear);
				GetFall();
				isTimePause = false;
				isFall = true;
			}else if(isUseFallGround){
				isUseFallGround = false;
				FallGroundEffect();
				GetFall();
				isFall = true;
			}else if(isShowGuideAgainFinish){
				isShowGuideAgainFinish = false;
				isAccept = true;
				if(digGuide > 0){
					gameTime = initGameTime;
					// finishTime is in FILETIME ticks: for example, a gameTime of 60 gives now
					// plus 600,000,000.
					finishTime = 10000000L * gameTime + DateTime.Now.ToFileTime();
				}else if(monsterGuide > 0){
					GetFall();
					isTimePause = false;
				}
			}
			
			//Boss引导结束
			if(bossGuideFinish){
				bossGuideFinish = false;
				bossGuide = 2;
			}else if(bossGuide == 2){
				isGuideing = false;
				bossGuide = -1;
				isTimePause = false;
				isAccept = true;
			}

			//每0.5秒作废ComboTime的ComboHits
			if(isBeginAcceptForCombo){
				// 5000000 ticks is 0.5 s; after that, combo hits from this window no longer count.
				if(DateTime.Now.ToFileTime() - beginAcceptTimeForCombo > 5000000L){
					SetIsBeginAcceptForComboFalse();
				}
			}
			
			// The relic win is delayed until input is open, so the last cascade finishes first.
			if(gameState == 3 && isAccept){
				isAccept = false;
				gameState = 1;
			}
			
			// Time running out outside monster mode ends the game, unless the player is in an
			// early dig guide step, where the guide is shown again instead.
			if(!isMonsterMode && gameTime <= 0 && isAccept){
				isAccept = false;
				if(isGuideing && (digGuide <= 2 || digGuide == 7)){
					isShowGuideAgain = true;
				}else{
					SetExpressionAndWordArray(3);
					gameState = 2;
				}
			}
			// On win or loss, swap marks are removed from the last swapped cells so they stop
			// animating; isPrint makes the log line appear only once.
			if(gameState == 1){
				isAccept = false;
				//旋转的重复特效去掉
				if(line1 >= 0 && line1 < LINENUM && column1 >= 0 && column1 < COLUMNNUM){
					m[line1,column1] &= CLEARWITHCHANGE;
				}
				if(line2 >= 0 && line2 < LINENUM && column2 >= 0 && column2 < COLUMNNUM){
					m[line2,column2] &= CLEARWITHCHANGE;
				}
				if(!isPrint){
					print("game sucess");
					isPrint = true;
				}
				SetExpressionAndWordArray(2);
			}else if(gameState == 2){
				isAccept = false;
				if(line1 >= 0 && line1 < LINENUM && column1 >= 0 && column1 < COLUMNNUM){
					m[line1,column1] &= CLEARWITHCHANGE;
				}
				if(line2 >= 0 && line2 < LINENUM && column2 >= 0 && column2 < COLUMNNUM){
					m[line2,column2] &= CLEARWITHCHANGE;
				}
				if(!isPrint){
					print("game over");
					isPrint = true;
				}
			}
			// endTime is only updated on unpaused frames.
			endTime = DateTime.Now.ToFileTime();
		}
		return m;
	}

	//设置表情词汇
	private void SetExpressionAndWordArray(int e){
		// Looks up the expression and its word for code e in the player's saved language. The word
		// bubble is only requested when the word is non-empty and no guide is running.
		expression = tf.GetExpression(e);
		word = tf.GetExpressionWord(e,PlayerPrefs.GetInt("Language"));
		if(!word.Equals("") && !isGuideing){
			isChangeWord = true;
		}else{
			isChangeWord = false;
		}
		isChangeExpression = true;
	}
	
	//挑战模式消除标记
	private void ClearShowMark(){
		// Removes the challenge score mark from every cell once the new-soil animation has shown
		// it.
		for(int i = 0;i < LINENUM;i++){
			for(int j = 0;j < COLUMNNUM;j++){
				m[i,j] &= CLEARWITHSHOWCHALLENGEMARK;//清除所有的showChallengeMark标记
			}
		}
	}
	
	//检查遗物碎片
	private bool CheckRelic(){
		// Scans only the relic rectangle of bossArray that starts at beginDustL/beginDustC. Any
		// dust left returns false; otherwise expression 13 is shown and true is returned.
		for(int i = beginDustL;i < beginDustL + dustLineNum;i++){
			for(int j = beginDustC;j < beginDustC + dustColumnNum;j++ ){
				if((bossArray[i,j] & GETDUSTSHAPE) != 0){
					return false;
				}
			}
		}
		SetExpressionAndWordArray(13);
		return true;
	}
	
	//设置生成Dust的时间
	private void SetBossDustTime(){
		// A cell with a pending timestamp and no dust grows new dust once more than newDustTime
		// seconds have passed. Level 3 is tried first through dustPro3, then level 2 through
		// dustPro2, and level 1 otherwise. Cells that already have dust, or have no timer, get -1.
		for(int i = 0;i < LINENUM;i++){
			for(int j = 0;j < COLUMNNUM;j++){
				if(bossDustTime[i,j] > 0 && (bossArray[i,j] & GETDUSTSHAPE) == 0){
					if((DateTime.Now.ToFileTime() - bossDustTime[i,j]) / 10000000L > newDustTime){
						if(Pro(dustPro3)){
							bossArray[i,j] |= 3;
						}else if(Pro(dustPro2)){
							bossArray[i,j] |= 2;
						}else{
							bossArray[i,j] |= 1;
						}
						// The timer is cleared so each pending cell spawns dust at most once.
						bossDustTime[i,j] = -1L;
						bossArray[i,j] |= WITHNEWDUST;
						isMakeNewDust = true;
						SetExpressionAndWordArray(14);
					}
				}else{
					bossDustTime[i,j] = -1L;
				}
			}
		}
		return ;
	}
	
	//在制造新的遗物碎片的过程中清除标记
	private void ClearWithNewDust(){
		// Removes the new-dust mark from every cell after the spawn animation.
		for(int i = 0;i < LINENUM;i++){
			for(int j = 0;j < COLUMNNUM;j++){
				bossArray[i,j] &= CLEARWITHNEWDUST;
			}
		}
	}
	
	//清除超级画笔
	private void ClearSuperStarExplode(){
		for(int i = 0;i < LINENUM;i++){
			for(int j = 0;j < COLUMNNUM;j++){
				// The star mark is removed before exploding, so the recursion cannot explode the
				// same star twice.
				if((m[i,j] & WITHSUPERSTAR) == WITHSUPERSTAR){
					
					m[i,j] = m[i,j] & CLEARWITHSUPERSTAR;
					SymbolSuperStarExplode(i,j);
				
				}
			}
		}
	}
	
	/// <summary>
	/// Clears three full rows (line-1 to line+1) and three full columns (column-1 to column+1). Any
	/// star hit on the way explodes in turn. For example, a star at (0,3) clears rows 0 and 1 and
	/// columns 2 to 4; row -1 is skipped by the bounds check.
	/// </summary>
	private void SymbolSuperStarExplode(int line, int column){
		for(int i = line - 1;i < LINENUM && i <= line + 1;i++){
			for(int j = 0;j < COLUMNNUM ;j++){
				if(i >= 0 && i < LINENUM && j >= 0 && j < COLUMNNUM){
					if((m[i,j] & WITHSUPERSTAR) == WITHSUPERSTAR){
						m[i,j] = m[i,j] & CLEARWITHSUPERSTAR;
						SymbolSuperStarExplode(i,j);
					
					}
					ClearSoilAndDiamond(SUPERSTARVALUE,i,j);
				
				}
			}
		}
		
		for(int j = column - 1;j < COLUMNNUM && j <= column + 1;j++){
			for(int i = 0;i < LINENUM ;i++){
				if(i >= 0 && i < LINENUM && j >= 0 && j < COLUMNNUM){
					if((m[i,j] & WITHSUPERSTAR) == WITHSUPERSTAR){
						m[i,j] = m[i,j] & CLEARWITHSUPERSTAR;
						SymbolSuperStarExplode(i,j);
					
					}
					ClearSoilAndDiamond(SUPERSTARVALUE,i,j);
				
				}
			}
		}
	}
	
	//设置引导
	private void SetDigGuide(int g){
		// Hides both arrows and flags a guide change, which GetArray picks up on its next call.
		lineArrow1 = -1;
		lineArrow2 = -1;
		digGuide = g;
		isChangeGuideForMy = true;
	}

	//加时状态
	public int GetAddTimeStatus(){
		// A read-once value: a pending status is returned one time and then reset to 0.
		if(addTimeStatus != 0){
			int status = addTimeStatus;
			addTimeStatus = 0;
			return status;
		}
		return addTimeStatus;
	}
	
	//设置加时
	public void SetAddTime(int status){
		// Status 1 blocks input, status 2 restarts the clock after a full-board clear, and status
		// 3 adds powerDiamondValue to powerAddTime.
		if(status == 1){
			isAccept=false;
			addTimeStatusFinish = 1;
		}else if(status == 2){
			addTimeStatusFinish = 2;
			if(isClearAllArray){
				isClearAllArray = false;
				isTimePause = false;
			}
		}else if(status == 3){
			addTimeStatusFinish = 3;
			powerAddTime += powerDiamondValue;
		}
		
        return;
    }
	
	private void SetBeforeArray(){
		for(int i = 0;i < LINENUM;i++){
			for(int j = 0;j < COLUMNNUM;j++){
				// Snapshots the board before new soil shifts it, so the old layout is still
				// available afterwards.
				beforeArray[i,j] = m[i,j];
			}
		}
	}
	
	/// <summary>
	/// Counts rows downward from row 4 that hold no piece of type 9 or above, stopping at the first
	/// row that does. Two rows give +20 depth and time bonus 1, three are capped to two, and four
	/// give +40 depth and time bonus 2. Returns 2 when a non-challenge game reaches successDepth.
	/// </summary>
	private int MakeNewSoil(){
		newSoilLineNum = 0;
		bool isSoilAllCleared = true;
		for(int i = 4;i < LINENUM && isSoilAllCleared;i++){
			for(int j = 0;j < COLUMNNUM;j++){
				if((m[i,j] & 255L) >= 9L){
					isSoilAllCleared = false;
					break;
				}
			}
			if(isSoilAllCleared){
				newSoilLineNum++;
			}
		}
		
		if(newSoilLineNum == 2){
			finishDepth += newSoilLineNum * 10;
			if(!isChallengeMode && finishDepth >= successDepth){
				return 2;
			}
			addTimeStatus = 1;
		}else if(newSoilLineNum == 3){
			newSoilLineNum = 2;
			finishDepth += newSoilLineNum * 10;
			if(!isChallengeMode && finishDepth >= successDepth){
				return 2;
			}
			addTimeStatus = 1;
		}else if(newSoilLineNum == 4){
			finishDepth += newSoilLineNum * 10;
			if(!isChallengeMode && finishDepth >= successDepth){
				return 2;
			}
			addTimeStatus = 2;
			add90TimeNum++;
		}
		
		if(newSoilLineNum > 1){
			depthAddChallenge += newSoilLineNum * 10;
		}
		
		// Each 100 depth gained gives back one use of each single-move tool, up to its starting
		// count; only one 100 is used per call.
		if(depthAddChallenge >= 100){
			if(shuffleSingleMove < beginShuffleSingleMove){
				shuffleSingleMove++;
			}
			if(clearSingleMove < beginClearSingleMove){
				clearSingleMove++;
			}
			if(hintSingleMove < beginHintSingleMove){
				hintSingleMove++;
			}
			depthAddChallenge -= 100;
		}
		
		if(newSoilLineNum > 1){
			// The first soil shift during a guide moves the guide to step 3.
			if(finishDepth - newSoilLineNum * 10 == 0 && isGuideing ){
				SetDigGuide(3);
				beginGuideTime = DateTime.Now.ToFileTime();
			}
			if(isBossMode && !isMonsterMode){
				SetExpressionAndWordArray(10);
			}
			if( !isMonsterMode && !isBossMode && NORMALDIAMONDNUM == 6){
				isCan6Fall = true;
			}
			SetBeforeArray();
			
			beginNewSoilLine = LINENUM - newSoilLineNum;
			//挑战模式标记
			if(isChallengeMode){
				// In challenge mode, the score for this depth is stored at cell (4,4) and shown
				// through the show-mark flag.
				int challengeMark = CountChallenge(20,(finishDepth - 20) * 10,0);
				m[4,4] = m[4,4] | WITHSHOWCHALLENGEMARK;
				challengeMarkArray[4,4] = challengeMark;
			}
			
			// Rows move up by newSoilLineNum, which empties the bottom rows for new soil.
			for(int i = 0;i < (LINENUM - newSoilLineNum);i ++){
				for(int j = 0;j < COLUMNNUM;j ++){
					m[i,j] = m[i + newSoilLineNum,j];
				}
			}
			// The vacated rows are refilled two rows per InitSoil call while below row 7. soilNum
			// starts at 16 when it is zero and grows by 16 each call.
			for(int i = LINENUM - newSoilLineNum;i < 7;i += 2){
				if(soilNum == 0){
					soilNum = 16;
				}
				InitSoil(true,i,0,COLUMNNUM,soilNum);
				soilNum += 16;
			}
			return 1;
		}
		return 0;
	}
	
	/// <summary>
	/// Counts cells from row 6 down whose type is below 9.
	/// </summary>
	private int GetSoilNum(){
		int soilNum = 0;
		for(int i = 6;i < LINENUM;i++){
			for(int j =0;j < COLUMNNUM;j++){
				if((m[i,j] & 255L) < 9L){
					soilNum++;
				}
			}
		}
		return soilNum;
	}
	
	/// <summary>
	/// Called from outside to hand the clear-all effect on to GetArray's
	/// isSuperEnergyClearAllFinish branch.
	/// </summary>
	public void SetIsSuperEnergyClearAllFalse(){
		isSuperEnergyClearAll = false;
		isSuperEnergyClearAllFinish = true;
	}
	
	private void ClearWithNewSoil(){
		// Only the bottom newSoilLineNum rows carry the new-soil mark, so only those are cleared.
		for(int i = LINENUM - newSoilLineNum; i < LINENUM;i++){
			for(int j = 0;j < COLUMNNUM; j++){
				m[i,j] &= CLEARWITHNEWSOIL;
			}
		}
	}
	
	
	//AcceptPosition
	//接受玩家在数值方格单击的信息
	//用于交换两个元素,这个是从UI接收的
	public void AcceptPosition(int line, int column){
		//检测游戏是否开始
		if(!isGameBegin){
			return ;
		}
		if( isAccept == true){
			// Taps outside the grid are ignored.
			if(line < 0 | line >= LINENUM | column < 0 | column >= COLUMNNUM ){
				return ;
			}
			//点土块不产生响应
			if(line >= 0 && line < LINENUM && column >= 0 
				&& line < LINENUM && (m[line, column] & 255L) >= 9L 
				&& (m[line, column] & 255L) <= SOIL5DIAMOND){
				return ;
			}
			//限制用户触摸，功能为引导用户
			if(isGuideing && digGuide >= 0 && digGuide != 2 && digGuide != 7){
				// Before the clear-diamond tool has first been used in guide step 6, any cell is
				// allowed; in other guide steps, only the two arrow cells are.
				if(digGuide == 6 && !hasClickClearDiamond){
				}else if(line != lineArrow1 || column != columnArrow1){
					if(line != lineArrow2 || column != columnArrow2){
						return ;
					}
				}
			}else if(isGuideing && monsterGuide >= 0 && (monsterGuide < 4 || monsterGuide >= 7)){
				if(line != lineArrow1 || column != columnArrow1){
					if(line != lineArrow2 || column != columnArrow2){
						return ;
					}
				}
			}else if(isGuideing && bossGuide == 0){
				if(line != lineArrow1 || column != columnArrow1){
					if(line != lineArrow2 || column != columnArrow2){
						return ;
					}
				}
			}else if(isGuideing && bossGuide == 1){
				return;
			}
			
			ClearHint();
			lastLineHint = -1;
			lastColumnHint = -1;
			
			// The clear-diamond tool only takes pieces of type 7 or below.
			if(isClearDiamondSingleMove){
				if((m[line,column] & 255L) > 7L){
					return ;
				}
				if(lineRotate >= 0 && lineRotate < LINENUM && columnRotate >= 0 && columnRotate < COLUMNNUM){
					rotateLineAndColumn = -1;
					lineRotate = -2;
					columnRotate = -2;
				}
				lineClear = line;
				columnClear = column;
				m[line,column] |= WITHCLEARSINGLEMOVE;
				isClearDiamondSingleMove = false;
				isClearDiamondSingleMoveBegin = true;
			}else if(isJumpChangeSingleMoveSecond && lineRotate == line && columnRotate == column){
				return ;
			}else if(isJumpChangeSingleMoveFirst){
				// Jump picks refuse monster cells; the two picks need not be adjacent.
				if((m[line,column] & WITHMONSTER) == WITHMONSTER){
					return ;
				}
				isJumpChangeSingleMoveFirst = false;
				isJumpChangeSingleMoveSecond = true;
				if(lineRotate >= 0 && lineRotate < LINENUM && columnRotate >= 0 && columnRotate < COLUMNNUM){
					rotateLineAndColumn = -1;
					lineRotate = -2;
					columnRotate = -2;
				}
				isAccept = true;
				lineRotate = line;
				columnRotate = column;
				lineJump1 = line;
				columnJump1 = column;
				m[lineRotate,columnRotate] = m[lineRotate,columnRotate] | WITHJUMP;
				jumpChangBegin = true;
			}else if(isJumpChangeSingleMoveSecond){
				if((m[line,column] & WITHMONSTER) == WITHMONSTER){
					return ;
				}
				isJumpChangeSingleMoveSecond = false;
				line1 = lineRotate;
				column1 = columnRotate;
				line2 = line;
				column2 = column;
				if(lineRotate >= 0 && lineRotate < LINENUM && columnRotate >= 0 && columnRotate < COLUMNNUM){
					rotateLineAndColumn = -1;
					lineRotate = -2;
					columnRotate = -2;
				}
				m[line1,column1] &= CLEARWITHWITHJUMP;
				m[line2,column2] |= WITHJUMP;
				isJumpChangeSingleMove = true;
			}else{
				isAccept = false;
				// Swaps only happen with an orthogonal neighbour of the selected cell. Since
				// lineRotate starts at -2, the first tap always takes the selection branch.
				if(lineRotate == line && Mathf.Abs(columnRotate - column) == 1
					|| columnRotate == column && Mathf.Abs(lineRotate - line) == 1){
					if(lineRotate >= 0 && lineRotate < LINENUM && columnRotate >= 0 && columnRotate < COLUMNNUM){
						rotateLineAndColumn = -1;
					}
					line1 = lineRotate;
					column1 = columnRotate;
					line2 = line;
					column2 = column;
					lineRotate = -2;
					columnRotate = -2;
					//在进入交换标记语句前先判断两个块超级变色能量情况
					if((m[line1,column1] & WITHSUPERENERGY) == WITHSUPERENERGY 
					&& (m[line2,column2] & WITHSUPERENERGY) == WITHSUPERENERGY){
						for(int i = 0;i < NORMALDIAMONDNUM + 1;i++){
							superEnergyType[i] = false;
						}
						isSuperEnergyClearAll = true;
						isTimePause = true;
						add90TimeNum++;
					}else if((m[line1,column1] & WITHSUPERENERGY) == WITHSUPERENERGY){
						for(int i = 0;i < NORMALDIAMONDNUM + 1;i++){
							superEnergyType[i] = false;
						}
						SymbolSuperEnergy(m[line2,column2] & 255L, line1, column1);
						isSuperEnergyRearrange = true;
						if(!isBeginAcceptForCombo){
							currentComboHits = 0;
							currentTotalComboHits = 0;
						}else{
							SetIsBeginAcceptForComboFalse();
						}
					}else if((m[line2,column2] & WITHSUPERENERGY) == WITHSUPERENERGY){
						for(int i = 0;i < NORMALDIAMONDNUM + 1;i++){
							superEnergyType[i] = false;
						}
						SymbolSuperEnergy(m[line1,column1] & 255L, line2, column2);
						isSuperEnergyRearrange = true;
						if(!isBeginAcceptForCombo){
							currentComboHits = 0;
							currentTotalComboHits = 0;
						}else{
							SetIsBeginAcceptForComboFalse();
						}
					}else{
						//这里是交换成功且不是超级变色
						//设置交换标记
						m[line1,column1] |= WITHCHANGE;
						m[line2,column2] |= WITHCHANGE;
						isChange = true;
					}
				}else{
					isAccept = true;
					if(lineRotate >= 0 && lineRotate < LINENUM && columnRotate >= 0 && columnRotate < COLUMNNUM){
						rotateLineAndColumn = -1;
					}
					lineRotate = line;
					columnRotate = column;
					// The selection is encoded as line*10+column: for example, (3,4) gives 34.
					rotateLineAndColumn = lineRotate * 10 + columnRotate;
				}
			}
		}
	}
}
