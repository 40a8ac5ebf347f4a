/*
 * Keeps the state of one session of an 8 by 8 board game and the flags a caller polls each frame.
 * The constructor takes level numbers, tool counts and move allowances. It picks a boss, monster,
 * challenge, guide or normal setup, sets each item value from the larger of a tool level and a
 * level default, fills the board, and starts a countdown measured in FILETIME ticks. Each board
 * cell is a long: the low byte holds the shape, and higher bits hold flags that are set with the
 * WITH constants and removed by ANDing with the CLEAR masks. Many getters return true once and
 * then reset their flag.
 */
using UnityEngine;

public partial class DiamondCore : MonoBehaviour {

	/// <summary>
	/// toolArray and rewards are stored by reference, so the loop below changes the caller's own
	/// tool array, and later reward writes show up in the caller's array. toolArray needs at least
	/// 12 slots. Level numbers arrive one-based and are kept zero-based in level1 and level2.
	/// </summary>
	public DiamondCore(int[] rewards, int clearMove, int shuffleMove, int coin, int l1, int l2, int[] toolArray, int hint)
	{


		tools = toolArray;
		// Every positive count in slots 4 to 11 goes up by one, so a 2 becomes 3, and a zero stays
		// zero. Slots 0 to 3 are left untouched.
		for(int n = 4; n <= 11;n++)
		{
			if(tools[n] > 0)
			{
				tools[n] = tools[n] + 1;
			}
		}

		// Sets the default of 100 first. The boss branch later overwrites it from the boss table,
		// and the monster branch sets 100 again.
		Tool.initGameTime = 100;

		level1 = l1 - 1;
		level2 = l2 - 1;

		// This test uses the raw one-based l2, so BOSSCHIP 8 means zero-based level2 7. The test
		// further down for level2 == 8 uses the zero-based value, which is raw l2 9.
		if(l2 == BOSSCHIP)
		{
			isBossMode = true;
		}
		else
		{
			isBossMode = false;
		}

		// Pairs -1,-1 and -2,-2 become level1/level2 of -2/-2 and -3/-3. Those values fail the
		// 0..8 range check, so challenge games never read the level tables.
		if(l1 == -1 && l2 == -1)
		{
			isChallengeMode = true;
			isMonsterMode = false;
		}
		else if(l1 == -2 && l2 == -2)
		{
			isChallengeMode = true;
			crazyAttackMonsterNum = 100;
			makeMonsterSpace = 1;
			eatPowerMonsterSpace = 5;
			isMonsterMode = true;
			Tool.isMonsterMode = true;
		}
		else if(level1 >= 0 && level1 <= 8 && level2 >= 0 && level2 <= 8)
		{
			// This local m is a difficulty row index and hides the board field m inside this
			// block.
			int m = tf.levelDiffcultyNum[level1,level2];
			if(tf.levelMode[level1,level2] == 2)
			{
				isMonsterMode = true;
				Tool.isMonsterMode = true;
				totalKillMonsterNum = tf.monsterData[m,0];
				crazyAttackMonsterNum = tf.monsterData[m,1];
				eatPowerMonsterSpace = tf.monsterData[m,2];
				makeMonsterSpace = tf.monsterData[m,3];

			}
			else
			{
				Tool.isMonsterMode = false;
				// successDepth is filled only for in-range levels that are neither boss nor
				// challenge. Otherwise it stays at 0, which changes the grade formula in
				// GetGameGrade.
				if(!isBossMode && !isChallengeMode)
				{
				successDepth = tf.digData[m];
				}
			}
		}

		// Slot 3 is outside the bump loop, so any raw count above zero turns on double coin.
		if(tools[3] > 0)
		{
			isDoubleCoin = true;
		}

		// Challenge games pass -1 and others pass raw l1. The returned array replaces the new
		// int[7]. Index 0 is the normal shape count, and indexes 1 to 6 are baselines that are
		// compared with tool slots 5 to 10 in a crossed order.
		int[] f = new int[7];

		if(isChallengeMode)
		{
			f = tf.GetDifference(-1);
		}
		else
		{
			f = tf.GetDifference(l1);
		}

		// Uses the bumped count. A raw 1 becomes 2 in the loop, so the result here is 3. With no
		// tool the field keeps its default of 2.
		if(tools[4] > 0)
		{
			fallGroundLineNum = tools[4] + 1;
		}

		// Each value below uses whichever is larger, the tool level or its baseline, and a tie
		// goes to the baseline. The pairs are tools[5]/f[1], [6]/f[6], [7]/f[5], [8]/f[2],
		// [9]/f[3], [10]/f[4]. Example: tools[5]=3 and f[1]=2 give GetCoinValue(3).
		if(tools[5] > f[1])
		{
			coinValue = tf.GetCoinValue(tools[5]);
		}
		else
		{
			coinValue = tf.GetCoinValue(f[1]);
		}

		if(tools[6] > f[6])
		{
			powerDiamondValue = tf.GetPowerDiamondValue(tools[6]);
		}
		else
		{
			powerDiamondValue = tf.GetPowerDiamondValue(f[6]);
		}

		// Unlike the other five values, this one is stored as the raw level with no table lookup.
		if(tools[7] > f[5])
		{
			mysterDiamondValue = tools[7];
		}
		else
		{
			mysterDiamondValue = f[5];
		}

		if(tools[8] > f[2])
		{
			goldoreValue = tf.GetGoldoreValue(tools[8]);
		}
		else
		{
			goldoreValue = tf.GetGoldoreValue(f[2]);
		}

		if(tools[9] > f[3])
		{
			crystlcveValue = tf.GetCrystlcveValue(tools[9]);
		}
		else
		{
			crystlcveValue = tf.GetCrystlcveValue(f[3]);
		}

		if(tools[10] > f[4])
		{
			fossilValue = tf.GetFossilValue(tools[10]);
		}
		else
		{
			fossilValue = tf.GetFossilValue(f[4]);
		}

		// NORMALDIAMONDNUM is static, so this assignment affects every instance and carries over
		// into the next session until it is set again.
		NORMALDIAMONDNUM = f[0];

		if(isChallengeMode)
		{
			challengeMarkArray = new int[LINENUM,COLUMNNUM];
		}

		// A positive mystery value, or zero-based level2 8, forces six normal shapes whatever f[0]
		// held.
		if(mysterDiamondValue > 0 || level2 == 8)
		{
			NORMALDIAMONDNUM = 6;
		}

		if(isDoubleCoin)
		{
			addCoin = 0;
		}

		// ToFileTime counts 100-nanosecond ticks. Differences divided by 10,000,000 give whole
		// seconds, as GetGameUseTime does.
		beginTime = System.DateTime.Now.ToFileTime();		

		if(!isMonsterMode)
		{
			// The result is scaled by 100000 and grows with the level. For l1=2, l2=3: preValue =
			// 1*7+3 = 10, and (1/6)*(10/56)*100000 ≈ 2976.19, which truncates to 2976.
			double preValue = (l1 - 1) * 7 + l2;
			fall6thDiamondPro = (int)((1.0 / 6.0) * (preValue / 56) * 100000.0);
		}

		rewardsArray = rewards;

		clearSingleMove = clearMove;
		shuffleSingleMove = shuffleMove;
		hintSingleMove = hint;


		// The begin copies keep the starting allowances while the live counters are spent.
		beginClearSingleMove = clearSingleMove;
		beginShuffleSingleMove = shuffleSingleMove;
		beginHintSingleMove = hintSingleMove;

		totalCoinMark = coin;
		depth = 0;


		// Unity's integer Random.Range excludes its maximum, so with the6ThDiamondTh at 6 this
		// gives 4, 5 or 6.
		the6ThDiamond = Random.Range(4,the6ThDiamondTh+1);

		if(isBossMode)
		{
			// The packed size keeps lines in the tens digit and columns in the ones digit. For
			// example, 35 gives 3 lines and 5 columns.
			int size = tf.bossArray[level1,0];
			dustLineNum = size / 10;
			dustColumnNum = size % 10;

			initGameTime = tf.bossArray[level1,1];
			Tool.initGameTime = tf.bossArray[level1,1];
			dustPro3 = tf.bossArray[level1,2];
			dustPro2 = tf.bossArray[level1,3];
			newDustTime = tf.bossArray[level1,4];
			bossArray = new int[LINENUM,COLUMNNUM];

			if(level1 == 0)
			{
				bossGuide = 0;
				isGuideing = true;
			}

			// Rebuilds the board until CheckNeedShuffle returns true. The loop has no bound of its
			// own.
			InitBossArray();
			while(!CheckNeedShuffle())
			{
				InitBossArray();
			}

			// Every cell starts at -1 so that no dust timer is running at the start.
			bossDustTime = new long[LINENUM,COLUMNNUM];

			for(int l = 0;l < LINENUM;l++)
			{
				for(int n = 0;n < COLUMNNUM;n++)
				{
					bossDustTime[l,n] = -1;

				}
			}


		}
		else if(isMonsterMode)
		{
			// Zero-based 1,0 is raw level 2-1. That level gets the monster guide board instead of
			// a random monster board.
			if(level1 == 1 && level2 == 0)
			{
				monsterGuide = 0;
				isGuideing = true;
				InitMonsterGuideArray();
			}
			else
			{
				InitMonsterArray();
			}

			// With 0 seconds here, finishTime below equals the current time. SetGameBegin
			// recomputes it from gameTime later.
			initGameTime = 0;
			Tool.initGameTime = 100;
		}
		else if(level1 == 0 && level2 == 0)
		{
			digGuide = 0;
			InitDigGuideArray(digGuide);
			isGuideing = true;
		}
		else
		{
			InitArray();
			
			while(!CheckNeedShuffle())
			{
				InitArray();
			}
			
			
		}

		// finishTime is kept in ticks. For 100 seconds that adds 1,000,000,000 ticks to the
		// current time.
		finishTime = System.DateTime.Now.ToFileTime() + 10000000 * initGameTime;
		gameTime = initGameTime;
		// Unlike finishTime, these three timestamps are in whole seconds. SetGamePause shifts them
		// forward after a pause.
		lastCorrectClearTime = System.DateTime.Now.ToFileTime() / 10000000;
		lastCorrectClearTimeForEatPower = System.DateTime.Now.ToFileTime() / 10000000;
		lastGetGameTime = System.DateTime.Now.ToFileTime() / 10000000;

	}
	int line1 = -1;
	int line2 = -1;

	int column1 = -1;
	int column2 = -1;

	int lineRotate = -2;
	int columnRotate = -2;

	int lastLineHint = -1;
	int lastColumnHint = -1;

	int lineClear = -1;
	int columnClear = -1;

	public int lineArrow1 = -1;
	public int columnArrow1 = -1;

	public int lineArrow2 = -1;
	public int columnArrow2 = -1;

	public int digGuide = -1;
	public int monsterGuide = -1;
	public int bossGuide = -1;


	public bool isAccept = true;
	private bool isPerfect = true;
	/// <summary>
	/// -2 means nothing is pending. GetRotateLineAndColumn returns -1 or a value of 0 or more once,
	/// then resets it to -2.
	/// </summary>
	private int rotateLineAndColumn = -2;

	private double PAI = 3.141596;
	
	/// <summary>
	/// m is the live board of 8 by 8 cells in the bit layout below. beforeArray and mFall have the
	/// same shape, and their getters return them by reference.
	/// </summary>
	long[,] m =new long[LINENUM,COLUMNNUM];	
	long[,] beforeArray =new long[LINENUM,COLUMNNUM];
	long[,] mFall =new long [LINENUM,COLUMNNUM];

	public long[,] mSoilFormer =new long [LINENUM,COLUMNNUM];

	
	
	/// <summary>
	/// Single-bit flags use bits 8-23, 28-35, 44-47 and 52-58. Four-bit fields sit at bits 24-27
	/// (soil shape), 36-39 and 40-43 (shrink centre line and column), and 48-51 (interlink order),
	/// and each is reached with its MOVE shift.
	/// </summary>
	public const long WITHNORMAL = 0;

	/// <summary>
	/// Shifts up to 30 are computed as int and then widened. From bit 31 on, the 1 is cast to long
	/// first, because an int shift of 31 would give a negative number and an int shift of 32 or
	/// more wraps around modulo 32.
	/// </summary>
	public const long WITHFIRE = 1 << 8;
	public const long WITHTHUNDER = 1 << 9;
	public const long WITHSUPERENERGY = 1 << 10;
	public const long WITHEXPLODE = 1 << 11;

	public const long WILLFIRE = 1 << 12;
	public const long WILLTHUNDER = 1 << 13;
	public const long WILLSUPERENERGY = 1 << 14;
	
	public const long WITHCHANGE = 1 << 15;
	public const long SHRINKCENTER = 1 << 16;
	public const long SHRINKMENBER = 1 << 17;
	public const long SUPERENERGYCENTER = 1 << 18;
	public const long FIRECENTER = 1 << 19;
	public const long THUNDERCENTER = 1 << 20;

	public const long WITHHINT = 1 << 21;

	public const long WITHSUPERSTAR = 1 << 22;

	public const long WITHNEWSOIL = 1 << 23;
	public const long WITHFALLSOIL = 1 << 28;

	public const long WITHCOINDIAMOND = 1 << 29;
	public const long WITHMAGICALIAMOND = 1 << 30;

	public const long WITHSOILFOSSIL = (long)1 << 31;
	public const long WITHSOILCRYSTLCV = (long)1 << 32;
	public const long WITHSOILGOLDORE = (long)1 << 33;

	public const long WITHFLY = (long)1 << 34;
	public const long WITHZOOM = (long)1 << 35;

	public const long WITH3NORMALCLEAR = (long)1 << 44;
	public const long WITHJUMP = (long)1 << 45;
	public const long WITHCLEARSINGLEMOVE = (long)1 << 46;

	public const long WITHSHOWCHALLENGEMARK = (long)1 << 47;

	public const long WITHPOWERDIAMOND = (long)1 << 52;

	public const long WITHMYSTERYDIAMOND = (long)1 << 53;
	public const long MYSTERYDIAMONDCENTER = (long)1 << 54;
	public const long MYSTERYDIAMONDMENBER = (long)1 << 55;

	public const long WITHMONSTER = (long)1 << 56;
	public const long WITHMONSTERUP = (long)1 << 57;
	public const long WITHMONSTEREATPOWER = (long)1 << 58;

	
	public const int EMPTYDUST = 0;
	
	public const int WITHRELIC = 1 << 4;
	public const int WITHDUSTFALL = 1 << 5;
	public const int WITHNEWDUST = 1 << 6;

	/// <summary>
	/// This is a mutable static rather than a const. It holds the same bits as CLEARSHAPE:
	/// everything except the low shape byte.
	/// </summary>
	public static long GETEFFECT =  0x7FFFFFFFFFFFFF00;
	
	/// <summary>
	/// Each CLEAR mask has every bit of 0 to 62 set except its one flag, and it is used with &amp;.
	/// For example, 0x...FEFF drops bit 8 (WITHFIRE). Bit 63 is zero in all of these masks, so
	/// ANDing with them also clears the sign bit.
	/// </summary>
	public const long CLEARWITHFIRE = 0x7FFFFFFFFFFFFEFF;
	public const long CLEARWITHTHUNDER = 0x7FFFFFFFFFFFFDFF;
	public const long CLEARWITHSUPERENERGY = 0x7FFFFFFFFFFFFBFF;
	public const long CLEARWITHEXPLODE = 0x7FFFFFFFFFFFF7FF;
	
	public const long CLEARWILLFIRE = 0x7FFFFFFFFFFFEFFF;
	public const long CLEARWILLTHUNDER = 0x7FFFFFFFFFFFDFFF;
	public const long CLEARWILLSUPERENERGY = 0x7FFFFFFFFFFFBFFF;
	
	/// <summary>
	/// Keeps only the shape byte, which removes every flag and packed field at once.
	/// </summary>
	public const long CLEARALLEFFECT = 0x00000000000000FF;
	public const long CLEARSHAPE = 0x7FFFFFFFFFFFFF00;
	public const long CLEARWITHCHANGE = 0x7FFFFFFFFFFF7FFF;
	public const long CLEARSHRINKMENBER = 0x7FFFFFFFFFFDFFFF;
	public const long CLEARSHRINKCENTER = 0x7FFFFFFFFFFEFFFF;
	public const long CLEARSUPERENERGYCENTER = 0x7FFFFFFFFFFBFFFF;
	public const long CLEARFIRECENTER = 0x7FFFFFFFFFF7FFFF;
	public const long CLEARTHUNDERCENTER = 0x7FFFFFFFFFEFFFFF;
	
	public const long CLEARWITHHINT = 0x7FFFFFFFFFDFFFFF;
	public const long CLEARWITHSUPERSTAR = 0x7FFFFFFFFFBFFFFF;
	public const long CLEARWITHNEWSOIL = 0x7FFFFFFFFF7FFFFF;
	public const long CLEARWITHFALLSOIL = 0x7FFFFFFFEFFFFFFF;
	public const long CLEARWITHCOINDIAMOND = 0x7FFFFFFFDFFFFFFF;
	public const long CLEARWITHMAGICALIAMOND = 0x7FFFFFFFBFFFFFFF;
	
	public const long CLEARWITHSOILFOSSIL = 0x7FFFFFFF7FFFFFFF;
	public const long CLEARWITHSOILCRYSTLCV = 0x7FFFFFFEFFFFFFFF;
	public const long CLEARWITHSOILGOLDORE = 0x7FFFFFFDFFFFFFFF;
	
	public const long CLEARWITHFLY = 0x7FFFFFFBFFFFFFFF;
	public const long CLEARWITHZOOM = 0x7FFFFFF7FFFFFFFF;
	
	/// <summary>
	/// Clears the whole 4-bit line field (bits 36-39) or column field (bits 40-43) so a new centre
	/// can be shifted in.
	/// </summary>
	public const long CLEARSHRINKCENTERLINE = 0x7FFFFF0FFFFFFFFF;
	public const long CLEARSHRINKCENTERCOLUMN = 0x7FFFF0FFFFFFFFFF;

	public const long CLEARWITH3NORMALCLEAR = 0x7FFFEFFFFFFFFFFF;
	public const long CLEARWITHWITHJUMP = 0x7FFFDFFFFFFFFFFF;
	public const long CLEARWITHCLEARSINGLEMOVE = 0x7FFFBFFFFFFFFFFF;

	public const long CLEARWITHSHOWCHALLENGEMARK = 0x7FFF7FFFFFFFFFFF;

	public const long CLEARWITHPOWERDIAMOND = 0x7FEFFFFFFFFFFFFF;

	public const long CLEARWITHMYSTERYDIAMOND = 0x7FDFFFFFFFFFFFFF;
	public const long CLEARMYSTERYDIAMONDCENTER = 0x7FBFFFFFFFFFFFFF;
	public const long CLEARMYSTERYDIAMONDMENBER = 0x7F7FFFFFFFFFFFFF;

	public const long CLEARWITHMONSTER = 0x7EFFFFFFFFFFFFFF;
	public const long CLEARWITHMONSTERUP = 0x7DFFFFFFFFFFFFFF;
	public const long CLEARWITHMONSTEREATPOWER = 0x7BFFFFFFFFFFFFFF;


	
	/// <summary>
	/// Dust cells are ints: the low nibble holds the DUST shape (1 to 3) and bits 4 to 6 hold the
	/// relic, fall and new flags. These masks keep 24 bits.
	/// </summary>
	public const int CLEARDUSTSHAPE = 0xFFFFF0;
	public const int CLEARWITHRELIC = 0xFFFFEF;
	public const int CLEARWITHDUSTFALL = 0xFFFFDF;
	public const int CLEARWITHNEWDUST = 0xFFFFBF;
	
	public const int GETDUSTSHAPE = 0x00000F;
	public const long GETSHAPE = 0xFF;
	
	/// <summary>
	/// Covers bits 12 to 20: the three WILL flags plus WITHCHANGE, both shrink bits and the three
	/// CENTER bits.
	/// </summary>
	public const long GETWILLEFFECT = 0x1FF000;
	
	public const long GETSHRINKCENTERLINE = 0xF000000000L;
	public const long GETSHRINKCENTERCOLUMN = 0xF0000000000L;

	public const long GETWITHSOILDIAMONDSHAPE = 0xF000000L;
	public const long CLEARWITHSOILDIAMONDSHAPE = 0x7FFFFFFFF0FFFFFF;

	public const long GETINTERLINKORDER = 0xF000000000000L;
	public const long CLEARINTERLINKORDER = 0x7FF0FFFFFFFFFFFF;
	
	/// <summary>
	/// Shape codes for the low byte.
	/// </summary>
	public const long SUPERENERGYDIAMOND = 0x7;
	public const long COINDIAMOND = 0x1;
	public const long POWERDIAMOND = 0x2;
	public const long MYSTERYDIAMOND = 0x6;
	public const long EMPTYDIAMOND = 0x0;
	
	public const long SOIL1DIAMOND = 0x9;
	public const long SOIL2DIAMOND = 0xa;
	public const long SOIL3DIAMOND = 0xb;
	public const long SOIL4DIAMOND = 0xc;
	public const long SOIL5DIAMOND = 0xd;
	
	public const long MONSTERBOSSDIAMOND = 0xe;
	
	public const int DUST1 = 1;
	public const int DUST2 = 2;
	public const int DUST3 = 3;
	



	private int expression = 1;
	private string word = string.Empty;


	private int oneTimeFallSuperEnergyNum = 1;
	private int oneTimeFallCoinNum = 1;
	private int oneTimeFallPowerNum = 1;
	private int oneTimeFallMysteryNum = 1;


	private int showMysteryTotalNum = 1;
	private int showMysteryNum = 0;

	private int showPowerTotalNum = 1;
	private int showPowerNum = 0;

	private int showCoinTotalNum = 1;
	private int showCoinNum = 0;

	private int addSuperEnergyPro = 0;

	private int showSuperEnergyDiamondTotalNum = 3;
	private int showSuperEnergyDiamondNum = 0;
	private int soilNum = 30;

	private bool needShuffle = false;
	private bool needShuffleTool = false;
	private int not1SoilNum = 0;
	private int sDimondNum = 0;
	private int soil4Num = 0;
	private int soil3Num = 0;
	private int soil2Num = 0;
	private int goldoreNum = 0;
	private int crystlcvNum = 0;
	private int fossilNum = 0;

	private Tool tf = new Tool();

	private int fall6thDiamondPro = 1;
	private long interlinkOrder = 0;


	

	private int the6thDiamondNum = 0;
	private int the6ThDiamond = 6;
	private int the6ThDiamondTh = 6;

	
	private long fallPowerDiamondTime = 0;
	private long fallMysteryDiamondTime = 0;
	
	private int powerAddTime;

	/// <summary>
	/// Shift amounts for the packed fields read through the GET masks above.
	/// </summary>
	public const int SHRINKCENTERLINEMOVE = 36;
	public const int SHRINKCENTERCOLUMNMOVE = 40;

	private int totalRare = 0;


	public const int WITHSOILDIAMONMOVE = 24;
	public const int INTERLINKORDERMOVE = 48;

	
	private int gameState =0;
	/// <summary>
	/// The integer gameState uses the same numbers as this enum: 0 while playing, 1 or 2 once the
	/// game has ended.
	/// </summary>
	public enum GameState { GameIng = 0, PLAYFINISH = 1, SUCCESS = 2 }
	
	/// <summary>
	/// Static, so it is shared across all instances.
	/// </summary>
	static public int NORMALDIAMONDNUM = 6;
	
	private int NORMALVALUE = 1;
	private int FIREVALUE = 2;
	private int THUNDERVALUE = 2;
	private int SUPERENERGYVALUE = 2;
	private int SUPERSTARVALUE = 3;

	private int WILLSUPERENERGYVALUE = 1;

	public int makeFireNum = 0;
	public int makeThunderNum = 0;
	public int makeSuperEnergyNum = 0;
	private int makeSuperStarNum = 0;

	private bool isRearrange = false;
	private bool isSuperEnergyRearrange = false;
	private bool isFall = false;
	private bool isChange = false;
	private bool isRevert = false;
	private bool isCanClear = false;
	private bool isChangeFinish =false;

	private bool isSuperEnergyingFinish = false;

	private bool isSuperEnergyClearAll = false;
	private bool isSuperEnergyClearAllFinish =false;
	
	
	private bool isMakeNewSoil = false;

	
	private bool isWithThunderExplodeBySuper =false;

	private int addCoin = 0;
	
	private bool isUseMagicalTool =false;
	private bool isUseMagicalToolFinish =false;
	private bool isUseMagicalToolFinishEffect =false;

	private bool isUseDetonatorTool =false;
	private bool isUseDetonatorToolFinish =false;
	
	private long finishTime = 0;

	private long lastGetGameTime = 0;

	private long beginTime = 0;
	private long endTime = 0;

	private long gameTime = 0;

	private int initGameTime = 100;
	
	private bool isTimePause = false;
	
	private int markChallenge = 0;
	private int clearSingleMove =0;
	private int shuffleSingleMove = 0;
	
	
	private bool isBossMode = false;
	private bool isChallengeMode = false;

	private int level1 = 0;
	private int level2 = 0;
	
	
	private int[,] bossArray;
	private int[,] challengeMarkArray;
	
	private int dustLineNum = 0;
	private int dustColumnNum = 0;
	
	private int dustPro3 = 0;
	private int dustPro2 = 0;
	
	private int beginDustL;
	private int beginDustC;
	
	private long[,] bossDustTime;
	private int newDustTime = 20;
	
	
	private int successDepth;
	private int finishDepth = 0;

	private int depth = 0;
	
	private int depthAddChallenge = 0;
	
	
	private int bigComboHits = 0;
	private int bigKillMonsterNum = 0;
	
	private int add90TimeNum = 0;
	
	private bool isSuperEnergySecondClear = false;
	
	private int currentComboHits = 0;
	private int currentTotalComboHits = 0;
	private int currentTotalKillMonster = 0;
	private int showCurrentTotalComboHits = 0;
	
	private bool isMakeNewDust = false;
	
	public const int NORMALLINENUM = 4;
	
	public bool isChangeGuide = false;
	public bool isGuideing = false;
	
	private bool isPrint = false;
	
	private int lineHint;
	private int columnHint;
	
	public const int LEVEL1 = 7;
	public const int LEVEL2 = 7;
	
	private int lineCheck;
	private int columnCheck;
	
	private bool isJumpChangeSingleMove = false;
	private bool isJumpChangeSingleMoveFirst = false;
	private bool isJumpChangeSingleMoveSecond = false;
	private int lineJump1;
	private int columnJump1;

	private bool isClearDiamondSingleMove = false;
	private bool isClearDiamondSingleMoveBegin = false;
	private bool isClearDiamondSingleMoveBeginFinish = false;

	/// <summary>
	/// The constructor replaces this array with the caller's. Only slots 4 and 7 are written in
	/// this code.
	/// </summary>
	public const int REWARDSNUM = 10;
	
	
	/// <summary>
	/// Both board sizes, used for every grid array and every loop bound.
	/// </summary>
	public const int LINENUM = 8;
	public const int COLUMNNUM = 8;
	
	/// <summary>
	/// Compared against the raw one-based l2.
	/// </summary>
	public const int BOSSCHIP = 8;

	private int[] rewardsArray = new int[REWARDSNUM];

	private bool[] superEnergyType = new bool[16];
	private bool[] mysteryType = new bool[16];
	
	
	private bool isDoubleCoin = false;

	public const int TOOLNUM = 5;
	/// <summary>
	/// Slot 0 is set to 1 when double coin is paid out at the end of the game.
	/// </summary>
	public int[] useToolNumArray =new int[TOOLNUM];
	
	
	private bool isChangeWord = false;	
	private bool isChangeExpression =false;
	private bool isHasSuperStar = false;
	
	private int newSoilLineNum;

	public int beginNewSoilLine;
	
	private bool isGamePause = false;
	
	
	private bool isSuperStarExploder = false;
	private bool isSuperStarExploderFinish = false;
	
	
	private bool isMakeNewSoilFinish = false;
	
	private bool isGameBegin = false;

	private bool isJumpChangeSingleMoveFinish = false;
	private bool isJumpChangeSingleMoveChangeFinish = false;
	private bool jumpChangBegin = false;
	private bool jumpChangBeginFinish = false;
	
	private bool isRevertMusic = false;
	
	
	private bool isHasSuperEnergyExplode = false;
	private bool isHasMysteryExplode = false;
	private bool isHasFall = false;
	
	private bool isClearAllArray = false;
	
	private int oneTimeClearDiamondNum = 0;
	
	private int comboClearDiamondNum = 0;

	private int totalCoinMark = 0;
	private bool isShowPause = false;
	
	private bool isHasSoilDiamondShow = false;

	
	private bool showGuideFinger = false;
	private bool showGuideArrow = false;
	private bool hasClickSetHint = false;

	private int addTimeTest = 0;
	
	private bool hasClickShuffle = false;
	
	private bool hasClickClearDiamond = false;
	
	
	private int addTimeStatus = 0;
	public enum AddTimeStatus { CALCULATE_SCORE_ADD_TIME = 1, SPECIAL_PROPS_ADD_90 = 2 }
	private int addTimeStatusFinish = 0;
	
	private bool finishClickHint = false;

	private bool monsterGuideFirstFail = false;
	
	private bool changeGuideWord = false;

	private bool isShowGuideAgain = false;
	public bool isShowGuideAgainFinish = false;

	private long beginGuideTime = 0;
	
	private int useToolNum = 0;
	private bool hiddenGuideArrow = false;

	private bool hasClickGuide = false;

	public bool bossGuideFinish = false;
	
	public bool dialogDisappear = false;


	private bool isBeginAcceptForCombo = false;

	private long beginAcceptTimeForCombo = 0;

    bool isShowFingerOnPower = false;

	private bool isChangeGuideForMy = false;
	
	//------------------ Monster-------------
	public bool isMonsterMode = false;
	private bool isMonsterTimeMoveing = false;


	public bool firstMonsterBoss;
	private bool firstMonsterGuidePowerMonster = true;
	private bool firstMonsterGuideCrazy = true;

	public int bigMysterDiamondMenberType = 1;

	public int smallMysterDiamondMenberType = 1;
	
	private int isMonsterTimeMove = 1;
	private int newMonsterNum = 1;
	
	private int totalKillMonsterNum = 20;
	private int crazyAttackMonsterNum = 20;
	
	private int eatPowerMonsterSpace = 20;
	private int makeMonsterSpace = 1;
	
	private int addEatPowerMonsterNum = 1;
	
	private int showEatPowerMonsterNum = 0;
	private int willAddEatPowerMonsterNum = 0;
	
	private long lastCorrectClearTime = 0;
	private long lastCorrectClearTimeForEatPower = 0;
	private long lastCorrectClearPeriod = 0;
	
	private int killMonsterNum = 0;

	private int monsterSpace;
	
	private bool isEatPower = false;

	public bool isCrazy = false;

	public int fallGroundLineNum = 2;

	public int coinValue = 100;
	private int goldoreValue = 0;
	public int powerDiamondValue = 0;
	private int crystlcveValue = 0;
	private int fossilValue = 0;
	public int mysterDiamondValue = 0;


	private int hintSingleMove = 2;

	private bool isCan5Fall = false;
	private bool isCan6Fall = false;
	
	public int eatPowTotalNum = 0;
	
	private long fallGroundTime = -1;
	
	private int soilAddMark;
	
	/// <summary>
	/// Replaced by the caller's array in the constructor, so this 12-slot default is used only
	/// before construction.
	/// </summary>
	private int[] tools = new int[12];

	private int monsterAddMark;
	
	private bool isShowAd = false;

	private int beginClearSingleMove=0;
	private int beginShuffleSingleMove=0;
	private int beginHintSingleMove=0;

	private bool isHiddenAd = false;

	private bool isUseFallGround = false;
	private int useFallGround = 0;

	void Start()
	{
	}

	void Update()
	{
	}
	
	public int GetHintSingleMove(){
		return hintSingleMove;
	}

	
	
	public long[,] GetFallArray()
	{
		return mFall;
	}

	public int GetTotalCoinMark()
	{
		return totalCoinMark;
	}
	
	/// <summary>
	/// Read-once getter: a true result also clears the flag, so each event reaches only one poll.
	/// The later GetIs/GetShow/GetHas flag getters that reset their flag work the same way.
	/// </summary>
	public bool GetIsChangeGuide()
    {
        if (isChangeGuide)
        {
            isChangeGuide = false;
            return true;
        }

        return false;
    }

	public bool GetIsShowAd()
	{
		if(isShowAd)
		{
			isShowAd = false;
			return true;
		}
		return false;
	}

	public bool GetIsHiddenAd()
	{
		if(isHiddenAd)
		{
			isHiddenAd = false;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// While gameState is 1 or 2, every call repeats the bookkeeping below, so rewardsArray[4] and
	/// totalCoinMark change on each repeated call.
	/// </summary>
	public int GetGameState()
    {
		if((gameState == 1 )|| (gameState == 2))
		{
			AndroidPlugin.GetGameTime();

			if(isPerfect)
			{
				rewardsArray[4] = rewardsArray[4] + 1;

			}
			else
			{
				rewardsArray[4] = 0;
			}
			
			
			// The extra coins are added before rewardsArray[7] is written, so slot 7 includes
			// them.
			if(isDoubleCoin)
			{
				totalCoinMark = totalCoinMark + addCoin;
				useToolNumArray[0] = 1;
			}

			rewardsArray[7] = totalCoinMark;


			// This bonus goes to addCoin after slot 7 has already been written. The first finish
			// of a chip, stored under a key such as "MysterySuccess3", pays double.
			if(gameState == 1 && level2 == 8)
			{
				string keyMystery = "MysterySuccess"+level1;

				if(PlayerPrefs.GetInt(keyMystery ,0) == 0)
				{
					PlayerPrefs.SetInt(keyMystery,1);
					addCoin = addCoin + 2 * tf.GetMysteryMode(level1);
				}
				else
				{
					addCoin = addCoin +  tf.GetMysteryMode(level1);
				}
			}

			if(currentTotalComboHits > bigComboHits)
			{
				bigComboHits = currentTotalComboHits;
			}

			if(currentTotalKillMonster > bigKillMonsterNum)
			{
				bigKillMonsterNum = currentTotalKillMonster;
			}
		}


        return gameState ;
    }

	public bool GetIsEatPower()
	{
		if(isEatPower)
		{
			isEatPower = false;
			return true;
		}

		return false;
	}
	
	public int[,] GetChallengeMarkArray()
	{
		
		return challengeMarkArray;
	}
	/// <summary>
	/// Doubles when double coin is on, so an addCoin of 50 reports 100.
	/// </summary>
	public int GetAddCoin()
	{
		if(isDoubleCoin)
		{
			return 2 * addCoin;
		}
		return addCoin;

	}

	public int GetKillMonsterNum()
	{
		return killMonsterNum;
	}

	public int GetTotalMonsterNum()
	{

		return totalKillMonsterNum;
	}
	

	private int comboHitsMark = 0;

	

	/// <summary>
	/// Example for a dig level: gameTime 30 and successDepth 240 give 30-(240*12/480)=24, so
	/// 61+24=85. One super star adds 15 (100), and a best combo of 5 adds 5*4/2=10, for 110 and
	/// grade 2. Marks up to 60 give grade 0, 61 to 100 grade 1, 101 to 150 grade 2, and higher
	/// grade 3.
	/// </summary>
	public int GetGameGrade()
	{


		int grade = 1;
		comboHitsMark = 0;

		if(gameState == 2)//challenge fail
		{
			comboHitsMark = 0;
		}
		else
		{
			comboHitsMark = comboHitsMark + 61;

			if(isBossMode)
			{
				// Boss levels add the remaining seconds directly.
				comboHitsMark = comboHitsMark + (int)gameTime;
			}
			else if(isMonsterMode)
			{
				// Example: useFallGround 3 with totalKillMonsterNum 20 gives (3-1)*5 = 10, and a
				// best kill count of 5 adds 4^1.5 = 8.
				int remainDepth = (useFallGround - totalKillMonsterNum / 20) * 5;
				if(remainDepth > 0)
				{
					comboHitsMark = comboHitsMark + remainDepth;
				}

				remainDepth = (int)(System.Math.Pow(bigKillMonsterNum-1,1.5));

				if(remainDepth > 0)
				{
					comboHitsMark = comboHitsMark + remainDepth;
				}
			}
			else
			{
				// Multiplication comes before integer division, so a successDepth of 240 gives
				// 240*12/480 = 6, which is taken away from the remaining time.
				int remainDepth = (int)gameTime - (480 - successDepth) * 12 / 480;
				if(remainDepth > 0)
				{
					comboHitsMark = comboHitsMark + remainDepth;
				}
			}

			
			
			comboHitsMark = comboHitsMark + makeSuperStarNum * 15;
			comboHitsMark = comboHitsMark + add90TimeNum * 10;
			comboHitsMark = comboHitsMark + bigComboHits * (bigComboHits - 1) /  2;

		}
		
		if(comboHitsMark <= 60)
		{
			grade = 0;
		}
		else if(comboHitsMark > 60 && comboHitsMark <= 100)
		{
			grade = 1;
		}
		else if(comboHitsMark > 100 && comboHitsMark <= 150)
		{
			grade = 2;
		}
		else
		{
			grade = 3;
		}
		
		return grade;
	}
	
	
	public bool GetIsHasSuperEnergyExplode()
	{
		
		if(isHasSuperEnergyExplode)
		{
			isHasSuperEnergyExplode = false;
			
			return true;
		}
		
		return false;
	}
	
	public bool GetIsHasMysteryExplode()
	{
		if(isHasMysteryExplode)
		{
			isHasMysteryExplode = false;
			
			return true;
		}
		
		return false;
	}

	public bool GetIsHasSoilDiamondShow()
	{
		if(isHasSoilDiamondShow)
		{
			isHasSoilDiamondShow = false;
			
			return true;
		}
		
		return false;
	}
	
	
	public bool GetShowGuideFinger()
	{
		if(showGuideFinger)
		{
			showGuideFinger = false;
			return true;
		}
		
		return false;
	}
	
	public bool GetHasClickGuide()
	{
		if(hasClickGuide)
		{
			hasClickGuide = false;
			return true;
		}
		
		return false;
	}
	public bool GetShowGuideArrow()
	{
		if(showGuideArrow)
		{
			showGuideArrow = false;
			return true;
		}
		
		return false;
	}
	
	public bool GetHiddenGuideArrow()
	{
		if(hiddenGuideArrow)
		{
			hiddenGuideArrow = false;
			return true;
		}
		
		return false;
	}
	
	public bool GetChangeGuideWord()
	{
		
		if(changeGuideWord)
		{
			changeGuideWord = false;
			return true;
		}
		
		return false;
	}
	
	
	public int GetExpression()
	{
		return expression;
	}
	
	public string GetWord()
	{
		return word;
	}
	
	
	
	public int[] GetRewardsArray()
	{
		return rewardsArray;
	}
	
	public int[,] GetBossArray()
	{
		return bossArray;
	}
	
	/// <summary>
	/// Both return whole seconds between beginTime and endTime.
	/// </summary>
	public long GetTimeChallenge()
	{
		return (endTime - beginTime) / 10000000;
	}


	public long GetGameUseTime()
	{
		return (endTime - beginTime) / 10000000;
	}
	
	public int GetComboHits()
	{
		return bigComboHits;
	}

	public int GetUseToolNum()
	{
		return useToolNum;
	}
	
	public int GetClearSingleMove()
	{
		return clearSingleMove;
	}
	public int GetShuffleNum()
	{
		return shuffleSingleMove;
	}
	
	public bool GetIsChangeWord()
	{
		if(isChangeWord)
		{
			isChangeWord =false;
			return true;
		}
		return isChangeWord;
	}
	
	public bool GetIsChangeExpression()
	{
		if(isChangeExpression)
		{
			isChangeExpression = false;
			return true;
		}
		
		return false;
	}
	
	public bool GetIsMakeNewSoil()
	{
		
		return isMakeNewSoil;
	}
	
	public bool GetIsSuperEnergyClearAll()
	{
		
		return isSuperEnergyClearAll;
	}
	
	public int GetMarkChallenge()
	{
		return markChallenge;
	}
	
	
	public int GetSuccessDepth()
	{
		return successDepth;
	}
	
	/// <summary>
	/// Resuming rebuilds finishTime from the remaining gameTime, so paused time is not counted. In
	/// monster mode the last-clear timestamps move forward by the seconds since lastGetGameTime, so
	/// intervals measured from them skip the pause.
	/// </summary>
	public void SetGamePause(bool pause)
	{
		isGamePause = pause;
		
		if(!isGamePause)
		{
			finishTime = 10000000 * gameTime + System.DateTime.Now.ToFileTime();
			if(isMonsterMode)
			{
				int temp = (int)(System.DateTime.Now.ToFileTime() / 10000000 - lastGetGameTime);
				lastCorrectClearTime = lastCorrectClearTime + temp;
				lastCorrectClearTimeForEatPower = lastCorrectClearTimeForEatPower + temp;
				
				lastGetGameTime = System.DateTime.Now.ToFileTime() / 10000000;
			}
		}
	}
	
	public long[,] GetBeforeArray()
	{
		
		return beforeArray;
	}
	
	/// <summary>
	/// Sets the finish flag while clearing the active flag.
	/// </summary>
	public void SetIsSuperStarExplodeFalse()
	{
		isSuperStarExploder = false;
		isSuperStarExploderFinish = true;
		
	}

	
	
	public bool GetIsSuperStarExploder()
	{
		
		return isSuperStarExploder;
	}

	/// <summary>
	/// Restarts the countdown with any time added through SetGameTimeTest. In monster mode the
	/// first monster goes in row 7, at column 4 for the guide or at a random column from 0 to 7
	/// otherwise. Dig and boss guides stop the clock. The ad flag is set only for dig or challenge
	/// games with no dig guide.
	/// </summary>
	public void SetGameBegin()
	{
		gameTime = initGameTime +  addTimeTest;
		finishTime = System.DateTime.Now.ToFileTime() + 10000000 * gameTime;

		isGameBegin = true;

		if(isMonsterMode)
		{
			if(monsterGuide != -1)
			{
				isChangeGuide = true;
				m[7,4] = m[7,4] | WITHMONSTER;
			}
			else
			{
				m[7,Random.Range(0,COLUMNNUM)] |= WITHMONSTER;
			}
		}

		if(digGuide != -1)
		{
			isChangeGuide = true;
			isTimePause = true;
		}
		else if(bossGuide != -1)
		{
			isChangeGuide = true;
			isTimePause = true;
		}



		if(!isMonsterMode && !isBossMode && digGuide < 0)
		{
			isShowAd = true;
		}
		else
		{
			isShowAd = false;
		}
	}
	
	public int GetRotateLineAndColumn()
	{
		if(rotateLineAndColumn == -1)
		{
			rotateLineAndColumn = -2;
			return -1;
		}
		
		
		if(rotateLineAndColumn >=0)
		{
			
			int temp = rotateLineAndColumn;
			rotateLineAndColumn = -2;
			
			return temp;
		}
		
		
		return rotateLineAndColumn;
	}
	
	/// <summary>
	/// Adds the pending hits to the running total and returns that total. For example, 3 pending
	/// hits on a total of 5 return 8. It returns 0 when nothing is pending.
	/// </summary>
	public int GetCurrentComboHits()
	{
		if(currentComboHits > 0)
		{
			currentTotalComboHits = currentTotalComboHits + currentComboHits;
			currentComboHits = 0;
			
			SetExpressionAndWordArray(6);
			return currentTotalComboHits;
		}
		
		
		return 0;
	}

	public int GetShowCurrentTotalComboHits()
	{
		if(showCurrentTotalComboHits > 0)
		{
			int temp = showCurrentTotalComboHits;
			showCurrentTotalComboHits = 0;
			return temp;
		}
		
		
		return 0;
	}

	/// <summary>
	/// Extra time adds up across calls. For example, two calls of 10 move finishTime 20 seconds
	/// past gameTime, and SetGameBegin also adds the total into gameTime.
	/// </summary>
	public void SetGameTimeTest(int time)
	{
		addTimeTest = addTimeTest + time;

		finishTime = 10000000 * (gameTime +  addTimeTest) + System.DateTime.Now.ToFileTime();
	}
	
	public int GetAdd90TimeNum()
	{
		return add90TimeNum;
	}
	
	public bool GetIsRevertMusic()
	{
		
		if(isRevertMusic)
		{
			isRevertMusic = false;
			
			return true;
		}
		
		return false;
	}
	
	public bool GetIsHasFall()
	{
		if(isHasFall)
		{
			isHasFall = false;
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// The flag is consumed even when a monster guide step above 0 suppresses the finger.
	/// </summary>
	public bool GetIsShowFingerOnPower()
	{
		if(isShowFingerOnPower)
		{
			isShowFingerOnPower = false;
			
			if(monsterGuide > 0)
			{
				return false;
			}
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Consuming the flag also marks the repeated guide as finished for callers that read
	/// isShowGuideAgainFinish.
	/// </summary>
	public bool GetIsShowGuideAgain()
	{
		if(isShowGuideAgain)
		{
			isShowGuideAgain = false;
			isShowGuideAgainFinish = true;
			return true;
		}
		
		return false;
	}
}
