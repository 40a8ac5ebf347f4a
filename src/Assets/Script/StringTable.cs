// 游戏文本。语言下标：0=English，1=简体中文
public static class StringTable
{
	// 奖杯编号：接着 RewardsSystem 的 REWARDS（FLAM=0 .. GEM=6），Rewards_Array 第 7、8、9 行
	public enum REWARDS
	{
		/// <summary>
		/// Members carry explicit values 0 to 9. The Reward scene looks up one child of the
		/// RewardsSystem object per member name, in declaration order, so renaming, adding or
		/// reordering a member changes which children are needed. Each value also indexes the
		/// trophy rows of RewardExpain, which holds ten rows per language in this same order.
		/// </summary>
		FLAM		= 0,
		/// <summary>
		/// SWIRL, value 1, picks the second row of each RewardExpain block, the Swirl texts.
		/// </summary>
		SWIRL		= 1,
		/// <summary>
		/// SIEVE, value 2, picks the third row.
		/// </summary>
		SIEVE		= 2,
		/// <summary>
		/// LIGHTNING, value 3, picks the fourth row, the texts about gems cleared in one move.
		/// </summary>
		LIGHTNING	= 3,
		SWORD		= 4,
		CHEST		= 5,
		/// <summary>
		/// GEM, value 6, picks the seventh row, the Gem texts about crystals.
		/// </summary>
		GEM			= 6,
		/// <summary>
		/// KAKON, value 7, picks the eighth row of each RewardExpain block.
		/// </summary>
		KAKON		= 7,
		/// <summary>
		/// SPEED, value 8, picks the ninth row of each block.
		/// </summary>
		SPEED		= 8,
		/// <summary>
		/// CAR, value 9, is the last member, giving ten members to match the ten rows per language.
		/// </summary>
		CAR			= 9
	}

	// 金币不足，是否去兑换（确定 -> 兑换金币）
	static public string[] BackChange = { "Not enough coins!\nGet more coins?", "金币不足！\n是否去兑换金币？" };

	// 购买成功，xxxx = 还能再买的数量
	static public string[] SuccessBuy = { "Bought! You can buy\nxxxx more.", "购买成功！\n还可以再买xxxx个。" };

	// 商店升级成功
	static public string[] UpgradeSuccess = { "Upgrade complete!", "升级成功！" };

	// 暂停菜单：道具已带满 5 个
	static public string[] ItemOver = { "You can't carry more\nof this item (max 5).", "该道具最多携带5个，\n不能再买了。" };

	// 暂停菜单：道具已达上限
	static public string[] MerchandiseUpperLimit = { "This item is full.\nUse some first.", "该道具已满，\n请先使用再购买。" };

	// 商店：确认购买
	static public string[] DialogLanguage = { "Buy this item?", "确定购买吗？" };

	// 商店物品名，按 Gear.EquipIndex 的顺序
	static public string[,] EquipName = {
		{ "Jump Jade", "Magic Jade", "Power Flask", "Double Potion", "Ground Collapse", "Silver Coin Gem", "Electric Gem", "Mystery Gem", "Gold Smelting", "Crystal Mining", "Fossil Study", "Infinite Skill" },
		{ "跳跃玉", "魔法玉", "力量之瓶", "双倍药水", "地面塌陷", "银币宝石", "电能宝石", "神秘宝石", "金矿冶炼", "晶钻开采", "化石研究", "无限技能" }
	};

	// 商店物品说明，按 Gear.EquipIndex 的顺序
	static public string[,] EquipExplain = {
		{ "Swap any two gems\non the board.", "Turns a gem into a fire,\nthunder or energy gem.", "Adds 30 seconds.", "Doubles the coins of\nyour next round." },
		{ "任意交换\n两颗宝石。", "把一颗宝石变成火焰、\n雷电或能量宝石。", "增加30秒时间。", "下一局获得的\n金币翻倍。" }
	};

	// 昆虫关卡目标前缀，后接数量
	static public string[] InsectTargetTip = { "Bugs: ", "昆虫：" };

	// 挑战模式最佳深度前缀，后接深度和 M
	static public string[] BestDepthTip = { "Best: ", "最佳：" };

	// 挖掘关卡目标前缀，后接深度和 M
	static public string[] TargetTip = { "Goal: ", "目标：" };

	// Boss 关目标，[语言, 大关-1]
	static public string[,] GameLevelTip = {
		{ "Find relic 1/7", "Find relic 2/7", "Find relic 3/7", "Find relic 4/7", "Find relic 5/7", "Find relic 6/7", "Find relic 7/7" },
		{ "寻找遗物 1/7", "寻找遗物 2/7", "寻找遗物 3/7", "寻找遗物 4/7", "寻找遗物 5/7", "寻找遗物 6/7", "寻找遗物 7/7" }
	};

	// 开局提示：0 Boss 关，1 挑战，2 昆虫关；3 吃能量的虫子
	static public string[,] ReadGoTip = {
		{ "Dig out the relic!", "Dig as deep as you can!", "Kill the bugs!", "This bug eats your power!\nKill it fast!" },
		{ "挖出遗物！", "尽可能挖得更深！", "消灭昆虫！", "这只虫子会吃掉能量！\n快消灭它！" }
	};

	// 挖掘教学超时，重来
	static public string[,] digGuideAgain = {
		{ "Time's up! Let's try\nthe tutorial again." },
		{ "时间到了！\n再练习一次吧。" }
	};

	// 昆虫教学中虫子爬到顶，重来
	static public string[,] monsterGuideAgain = {
		{ "A bug reached the top!\nLet's try again." },
		{ "有虫子爬到顶了！\n再试一次吧。" }
	};

	// 昆虫教学：能量满了先别用
	static public string[,] monsterGuideFallGround = {
		{ "Save your full power\nfor the Bug King!" },
		{ "把满满的能量\n留给虫王吧！" }
	};

	// 挑战模式退出确认：0 标题，1 提示
	static public string[,] IsExitTip = {
		{ "Quit Challenge", "Leave this challenge\nand go back to the title?" },
		{ "退出挑战", "确定退出挑战\n返回主菜单吗？" }
	};

	// 读取界面的小提示，随机取 0..39
	static public string[,] tips = {
		{
			"Match 3 or more gems of the\nsame colour to clear them.",
			"Clear the soil under the\ngems to dig deeper.",
			"Every row of soil you clear\ntakes you 10 m deeper.",
			"Clear 2 rows of soil at once\nfor 30 more seconds.",
			"Clear 4 rows of soil at once\nfor 90 more seconds!",
			"Fire gems blast the 3x3\narea around them.",
			"Thunder gems clear a whole\nrow and a whole column.",
			"Energy gems clear every gem\nof one colour.",
			"Every 100 m you dig gives back\na Bomb, a Shuffle and a Hint.",
			"Stuck? Tap Hint to see\na move.",
			"A hint or a bad swap breaks\nyour perfect streak.",
			"Jump Jade lets you swap\nany two gems.",
			"Magic Jade turns a gem\ninto a special gem.",
			"A Power Flask gives you\n30 more seconds.",
			"A Double Potion doubles the\ncoins of your next round.",
			"You can carry up to 5\nof each item.",
			"Upgrade gems and mines in\nthe shop to earn more coins.",
			"Gold ore in the soil\nis worth coins.",
			"Crystals are worth more\nthan gold ore.",
			"Fossils are the most\nvaluable finds.",
			"Clear a silver coin gem\nto collect its coins.",
			"Don't let the bugs climb\nto the top!",
			"Kill enough bugs to clear\na bug level.",
			"Power-eating bugs steal your\npower. Kill them first!",
			"When the power bar is full,\ntap it to collapse the ground.",
			"A ground collapse crushes the\nbugs in the bottom rows.",
			"The 8th level of each area\nhides a relic.",
			"Clear all the dust on the\nrelic before time runs out.",
			"Dust grows back on the\nrelic. Be quick!",
			"Find all 7 relics to\ncomplete your collection.",
			"Get 3 stars on all 8 levels\nto open the mystery level.",
			"Time left, combos and special\ngems raise your stars.",
			"Chain combos for\nmore stars.",
			"Pay coins to fly to the\nnext area on the map.",
			"Try Challenge mode to see\nhow deep you can dig.",
			"In Monster Attack the bugs\nnever stop. Hold on!",
			"Earn trophies to start with\nmore Bombs and Shuffles.",
			"Mystery gems clear many\ngems of one colour.",
			"Electric gems give you\nextra time.",
			"The deeper the area,\nthe richer the treasure."
		},
		{
			"三颗或以上同色宝石\n连成一线即可消除。",
			"消除宝石下方的土块，\n向下挖掘。",
			"每清除一行土，\n深度增加10米。",
			"一次清除2行土，\n时间增加30秒。",
			"一次清除4行土，\n时间增加90秒！",
			"火焰宝石会炸掉\n周围3x3的宝石。",
			"雷电宝石会消除\n整行和整列。",
			"能量宝石会消除\n同一种颜色的所有宝石。",
			"每挖100米，炸弹、洗牌\n和提示各恢复一次。",
			"找不到可消除的宝石？\n试试提示。",
			"使用提示或无效交换\n会中断完美记录。",
			"跳跃玉可以任意\n交换两颗宝石。",
			"魔法玉能把一颗宝石\n变成特殊宝石。",
			"力量之瓶可以\n增加30秒时间。",
			"双倍药水让下一局\n获得的金币翻倍。",
			"每种道具最多\n携带5个。",
			"在商店升级宝石和矿藏，\n赚取更多金币。",
			"土中的金矿\n可以换成金币。",
			"晶钻比金矿\n更值钱。",
			"化石是最值钱\n的宝藏。",
			"消除银币宝石\n就能得到金币。",
			"别让昆虫\n爬到顶部！",
			"消灭足够数量的昆虫\n就能过关。",
			"吃能量的虫子会偷走能量，\n要先消灭它！",
			"能量满时点击能量条，\n地面就会塌陷。",
			"地面塌陷会压扁\n底部几行的昆虫。",
			"每个区域的第8关\n都藏着一件遗物。",
			"在时间用完前，\n清除遗物上的所有尘土。",
			"尘土会重新盖住遗物，\n动作要快！",
			"找齐7件遗物，\n完成你的收藏。",
			"8个关卡都拿到3星，\n即可开启神秘关卡。",
			"剩余时间、连击和特殊宝石\n都能提高星级。",
			"连击越多，\n星级越高。",
			"花金币乘飞机\n前往下一个区域。",
			"在挑战模式中\n看看你能挖多深。",
			"怪物来袭模式中\n虫子源源不断，坚持住！",
			"获得奖杯，开局就有\n更多炸弹和洗牌。",
			"神秘宝石能消除\n大量同色宝石。",
			"电能宝石可以\n增加时间。",
			"越深的区域，\n宝藏越丰富。"
		}
	};

	// 表情旁的话：0 提示，1 Boss 关挖开土层，2 Boss 关剩 30 秒，3 Boss 关剩 5 秒，4..8 连击 5/10/15/20/25
	static public string[,] ExpressionAndWordArray = {
		{ "Try here!", "Nice dig!", "30 seconds left!", "Hurry up!", "Good!", "Great!", "Excellent!", "Amazing!", "Unstoppable!" },
		{ "试试这里！", "挖得好！", "还剩30秒！", "快点！", "不错！", "很好！", "太棒了！", "惊人！", "势不可挡！" }
	};

	// 收藏室里 7 件遗物的说明
	static public string[,] CollectionExplain = {
		{ "Resource of Hope\nA warm stone that\nnever stops glowing.", "Romance of the Road\nAn old traveller's\ncompass.", "Mystery Crystal\nNobody knows what\nshines inside it.", "Suffering Heat\nStill hot from the\nheart of the earth.", "Titanic\nA piece of a ship\nlost long ago.", "Diamond of Wisdom\nSaid to make its\nowner wise.", "Sigh of the Warrior\nA broken blade from\nan ancient battle." },
		{ "希望之源\n一块永不熄灭的\n温暖石头。", "路之浪漫\n古老旅人的\n罗盘。", "神秘水晶\n没人知道里面\n闪耀着什么。", "灼热之苦\n仍带着地心的\n余温。", "泰坦尼克\n一艘古老沉船\n的残片。", "智慧钻石\n据说能让主人\n变得聪明。", "勇士的叹息\n古战场上的\n一把断剑。" }
	};

	// 奖杯说明，[语言, 奖杯, 等级 Rewards_Flag 0..4]
	static public string[,,] RewardExpain = {
		{
			{ "Flame\nExplode 50 fire gems.", "Flame Lv.1\nNext: explode 250 fire gems.", "Flame Lv.2\nNext: explode 1000 fire gems.", "Flame Lv.3\nNext: explode 5000 fire gems.", "Flame Lv.4\nAll goals reached!" },
			{ "Swirl\nSet off 10 thunder gems.", "Swirl Lv.1\nNext: set off 50 thunder gems.", "Swirl Lv.2\nNext: set off 200 thunder gems.", "Swirl Lv.3\nNext: set off 1000 thunder gems.", "Swirl Lv.4\nAll goals reached!" },
			{ "Sieve\nSet off 10 energy gems.", "Sieve Lv.1\nNext: set off 25 energy gems.", "Sieve Lv.2\nNext: set off 100 energy gems.", "Sieve Lv.3\nNext: set off 500 energy gems.", "Sieve Lv.4\nAll goals reached!" },
			{ "Lightning\nClear 20 gems in one move.", "Lightning Lv.1\nNext: clear 30 gems in one move.", "Lightning Lv.2\nNext: clear 40 gems in one move.", "Lightning Lv.3\nNext: clear 50 gems in one move.", "Lightning Lv.4\nAll goals reached!" },
			{ "Sword\nPlay 5 rounds in a row\nwith no hint or bad swap.", "Sword Lv.1\nNext: play 10 rounds in a row\nwith no hint or bad swap.", "Sword Lv.2\nNext: play 15 rounds in a row\nwith no hint or bad swap.", "Sword Lv.3\nNext: play 25 rounds in a row\nwith no hint or bad swap.", "Sword Lv.4\nAll goals reached!" },
			{ "Treasure Chest\nDig up 250 gold ores.", "Treasure Chest Lv.1\nNext: dig up 1000 gold ores.", "Treasure Chest Lv.2\nNext: dig up 3000 gold ores.", "Treasure Chest Lv.3\nNext: dig up 5000 gold ores.", "Treasure Chest Lv.4\nAll goals reached!" },
			{ "Gem\nDig up 100 crystals.", "Gem Lv.1\nNext: dig up 500 crystals.", "Gem Lv.2\nNext: dig up 1000 crystals.", "Gem Lv.3\nNext: dig up 3000 crystals.", "Gem Lv.4\nAll goals reached!" },
			{ "Fortune\nHold 10000 coins.", "Fortune Lv.1\nNext: hold 50000 coins.", "Fortune Lv.2\nNext: hold 100000 coins.", "Fortune Lv.3\nNext: hold 500000 coins.", "Fortune Lv.4\nAll goals reached!" },
			{ "Speed\nUse Jump Jade 10 times.", "Speed Lv.1\nNext: use Jump Jade 50 times.", "Speed Lv.2\nNext: use Jump Jade 100 times.", "Speed Lv.3\nNext: use Jump Jade 500 times.", "Speed Lv.4\nAll goals reached!" },
			{ "Magic Chariot\nUse Magic Jade 10 times.", "Magic Chariot Lv.1\nNext: use Magic Jade 50 times.", "Magic Chariot Lv.2\nNext: use Magic Jade 100 times.", "Magic Chariot Lv.3\nNext: use Magic Jade 500 times.", "Magic Chariot Lv.4\nAll goals reached!" }
		},
		{
			{ "烈焰\n引爆50个火焰宝石。", "烈焰 1级\n下一级：引爆250个火焰宝石。", "烈焰 2级\n下一级：引爆1000个火焰宝石。", "烈焰 3级\n下一级：引爆5000个火焰宝石。", "烈焰 4级\n已完成全部目标！" },
			{ "漩涡\n引爆10个雷电宝石。", "漩涡 1级\n下一级：引爆50个雷电宝石。", "漩涡 2级\n下一级：引爆200个雷电宝石。", "漩涡 3级\n下一级：引爆1000个雷电宝石。", "漩涡 4级\n已完成全部目标！" },
			{ "筛子\n引爆10个能量宝石。", "筛子 1级\n下一级：引爆25个能量宝石。", "筛子 2级\n下一级：引爆100个能量宝石。", "筛子 3级\n下一级：引爆500个能量宝石。", "筛子 4级\n已完成全部目标！" },
			{ "闪电\n一步消除20颗宝石。", "闪电 1级\n下一级：一步消除30颗宝石。", "闪电 2级\n下一级：一步消除40颗宝石。", "闪电 3级\n下一级：一步消除50颗宝石。", "闪电 4级\n已完成全部目标！" },
			{ "宝剑\n连续5局不用提示\n也不做无效交换。", "宝剑 1级\n下一级：连续10局不用提示\n也不做无效交换。", "宝剑 2级\n下一级：连续15局不用提示\n也不做无效交换。", "宝剑 3级\n下一级：连续25局不用提示\n也不做无效交换。", "宝剑 4级\n已完成全部目标！" },
			{ "宝箱\n挖出250块金矿。", "宝箱 1级\n下一级：挖出1000块金矿。", "宝箱 2级\n下一级：挖出3000块金矿。", "宝箱 3级\n下一级：挖出5000块金矿。", "宝箱 4级\n已完成全部目标！" },
			{ "宝石\n挖出100块晶钻。", "宝石 1级\n下一级：挖出500块晶钻。", "宝石 2级\n下一级：挖出1000块晶钻。", "宝石 3级\n下一级：挖出3000块晶钻。", "宝石 4级\n已完成全部目标！" },
			{ "财富\n拥有10000金币。", "财富 1级\n下一级：拥有50000金币。", "财富 2级\n下一级：拥有100000金币。", "财富 3级\n下一级：拥有500000金币。", "财富 4级\n已完成全部目标！" },
			{ "速攻\n使用跳跃玉10次。", "速攻 1级\n下一级：使用跳跃玉50次。", "速攻 2级\n下一级：使用跳跃玉100次。", "速攻 3级\n下一级：使用跳跃玉500次。", "速攻 4级\n已完成全部目标！" },
			{ "魔法战车\n使用魔法玉10次。", "魔法战车 1级\n下一级：使用魔法玉50次。", "魔法战车 2级\n下一级：使用魔法玉100次。", "魔法战车 3级\n下一级：使用魔法玉500次。", "魔法战车 4级\n已完成全部目标！" }
		}
	};

	// 飞往下一区域，[0 金币不足 | 1 确认花费 XXX 金币, 语言]
	static public string[,] TravellExpence = {
		{ "Not enough coins\nfor the flight.", "金币不足，\n无法乘飞机前往。" },
		{ "Spend XXX coins to fly\nto the next area?", "花费XXX金币\n乘飞机前往下一区域？" }
	};

	// 区域未解锁
	static public string[] OnLock = { "Clear the previous area\nto unlock this one.", "通关前一个区域\n才能解锁这里。" };

	// 神秘关卡未开启
	static public string[] TipMystical = { "Get 3 stars on all 8 levels\nto open the mystery level.", "本区8关全部获得3星\n才能开启神秘关卡。" };

	// 小关未解锁
	static public string[] LittleLevelTip = { "Clear the previous level\nto unlock this one.", "请先通过前一关\n才能解锁本关。" };

	// 关卡面板标题
	static public string[] MaxCombo = { "Max Combo", "最大连击" };
	static public string[] Besttime = { "Best Time", "最佳时间" };

	// 关卡地图上 7 个区域的名字，[语言, 区域 0..6]
	static public string[,] LevelName = {
		{ "Topsoil", "Clay Layer", "Sandstone", "Limestone Caves", "Fossil Beds", "Crystal Depths", "Molten Core" },
		{ "表土层", "黏土层", "砂岩层", "石灰岩洞", "化石层", "水晶深处", "熔岩地心" }
	};

	// 关卡地图上 7 个区域的提示，[语言, 区域 0..6]
	static public string[,] LevelTip = {
		{ "Match gems to dig down.\nGold ore waits below.", "Bugs appear here!\nCrystals too.", "Six gem colours now.\nMystery gems appear.", "Electric gems give\nextra time.", "Fossils hide in\nthe soil.", "Treasures are worth\nmore down here.", "The deepest layer.\nGood luck!" },
		{ "消除宝石向下挖，\n金矿就在下面。", "这里出现了昆虫！\n还有晶钻。", "宝石变成六种颜色，\n神秘宝石出现了。", "电能宝石可以\n增加时间。", "土里藏着化石。", "这里的宝藏\n更值钱。", "最深的地层，\n祝你好运！" }
	};

	// 商店物品在该等级的效果（数值取自 Tool：DiamondCore 构造函数把买过的等级加 1 再取值；0 级为第1区所给）
	public static string EquipExpainFunction(int lang, int equip, int level)
	{
		// A fresh Tool is made on each call only to read values through its Get...Value methods,
		// so the effect text follows whatever those methods return for a level.
		Tool tool = new Tool();
		// text holds the line for the current level and next holds the value shown after the
		// next-level label; every case except default sets both before its break, and both meet at
		// the shared cap check at the end.
		string text;
		string next;
		// equip follows EquipName's order, 0 to 11. Cases 4 to 11 build level-dependent text.
		// Equips 0 to 3 reach default, the only ones with a column in EquipExplain, and get that
		// fixed text back with no level line and no cap check.
		switch (equip)
		{
		case 4:
			// Any lang other than 0 gets the Chinese format here. Rows cleared are level + 2 and
			// next is level + 3: level 0 shows 2 rows with next 3, level 3 shows 5 with next 6.
			text = string.Format(lang == 0 ? "Full power clears\nthe bottom {0} rows." : "能量满时清除\n底部{0}行。", level + 2);
			next = string.Format(lang == 0 ? "{0} rows" : "{0}行", level + 3);
			break;
		case 5:
			// The shown value is read one step above level and next two steps above: level 0 shows
			// GetCoinValue(1) with next GetCoinValue(2), level 2 shows GetCoinValue(3) with next
			// GetCoinValue(4).
			text = string.Format(lang == 0 ? "Silver coin gems give\nat least {0} coins." : "银币宝石至少\n价值{0}金币。", tool.GetCoinValue(level + 1));
			next = string.Format(lang == 0 ? "{0} coins" : "{0}金币", tool.GetCoinValue(level + 2));
			break;
		case 6:
			// At level 0 electric gems are only announced by the area where they start, with no
			// number.
			if (level == 0)
				text = lang == 0 ? "Electric gems appear\nfrom area 4 on." : "电能宝石从\n第4区开始出现。";
			else
				text = string.Format(lang == 0 ? "Electric gems add at\nleast {0} seconds." : "电能宝石至少\n增加{0}秒。", tool.GetPowerDiamondValue(level + 1));
			// next is built at every level, level 0 included, so level 0 already points to
			// GetPowerDiamondValue(2), the value that level 1 will show as its text.
			next = string.Format(lang == 0 ? "{0} seconds" : "{0}秒", tool.GetPowerDiamondValue(level + 2));
			break;
		case 7:
			// No numbers for this equip: level 0 announces the area where mystery gems start,
			// level 1 says one colour, level 2 and above say two colours.
			if (level == 0)
				text = lang == 0 ? "Mystery gems appear\nfrom area 3 on." : "神秘宝石从\n第3区开始出现。";
			else if (level == 1)
				text = lang == 0 ? "Mystery gems clear\nall of one colour." : "神秘宝石消除\n一种颜色的全部宝石。";
			else
				text = lang == 0 ? "Mystery gems clear\nall of two colours." : "神秘宝石消除\n两种颜色的全部宝石。";
			// next reads one colour only at level 0; from level 1 on it reads two colours, which
			// at level 2 and above matches the text.
			if (level == 0)
				next = lang == 0 ? "all of one colour" : "消除一种颜色";
			else
				next = lang == 0 ? "all of two colours" : "消除两种颜色";
			break;
		case 8:
			// Same lookup as the coin gem: level 2 shows GetGoldoreValue(3), next
			// GetGoldoreValue(4).
			text = string.Format(lang == 0 ? "Gold ore is worth\nat least {0} coins." : "金矿至少\n价值{0}金币。", tool.GetGoldoreValue(level + 1));
			next = string.Format(lang == 0 ? "{0} coins" : "{0}金币", tool.GetGoldoreValue(level + 2));
			break;
		case 9:
			// Level 0 names the area from which crystals start paying, with no number; higher
			// levels show GetCrystlcveValue(level + 1).
			if (level == 0)
				text = lang == 0 ? "Crystals are worth\ncoins from area 2 on." : "晶钻从第2区起\n可以换成金币。";
			else
				text = string.Format(lang == 0 ? "Crystals are worth\nat least {0} coins." : "晶钻至少\n价值{0}金币。", tool.GetCrystlcveValue(level + 1));
			// As with the electric gem, next is filled at level 0 too, here with
			// GetCrystlcveValue(2).
			next = string.Format(lang == 0 ? "{0} coins" : "{0}金币", tool.GetCrystlcveValue(level + 2));
			break;
		case 10:
			// Fossils follow the crystal pattern: area 5 is named at level 0, GetFossilValue(level
			// + 1) is shown above it, and next uses level + 2.
			if (level == 0)
				text = lang == 0 ? "Fossils are worth\ncoins from area 5 on." : "化石从第5区起\n可以换成金币。";
			else
				text = string.Format(lang == 0 ? "Fossils are worth\nat least {0} coins." : "化石至少\n价值{0}金币。", tool.GetFossilValue(level + 1));
			// Like the other coin cases, next at level 0 is GetFossilValue(2).
			next = string.Format(lang == 0 ? "{0} coins" : "{0}金币", tool.GetFossilValue(level + 2));
			break;
		case 11:
			// The level is shown against this equip's own cap from Gear.EquipMAxCount: level 2
			// with a cap of 5 reads Skill level 2/5, next 3/5.
			text = string.Format(lang == 0 ? "Trains your skills.\nSkill level {0}/{1}." : "修炼你的技能。\n技能等级{0}/{1}。", level, Gear.EquipMAxCount[equip]);
			next = string.Format("{0}/{1}", level + 1, Gear.EquipMAxCount[equip]);
			break;
		// lang must be 0 or 1 and equip 0 to 3 here, the bounds of EquipExplain; any other value
		// throws IndexOutOfRangeException.
		default:
			return EquipExplain[lang, equip];
		}
		// Only cases 4 to 11 reach this check, each against the cap Gear.EquipMAxCount holds for
		// its equip. At or past the cap the already built next string is dropped and a max-level
		// line replaces it: equip 11 at level 5 with a cap of 5 returns Skill level 5/5 followed
		// by Max level.
		if (level >= Gear.EquipMAxCount[equip])
			return text + (lang == 0 ? "\nMax level" : "\n已满级");
		// Below the cap the next value follows the next-level label on a new line: equip 4 at
		// level 0 in English ends with Next level: 3 rows.
		return text + (lang == 0 ? "\nNext level: " : "\n下一级：") + next;
	}
}
