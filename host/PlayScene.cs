// The PlayScene builder: the board (Bejeweled and its core), its menus and every prefab the round copies.
using System;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Any effect prefab: an ExplodeCtrl with its type set. Most effects pass 0; CataclysmgemLine
	/// and CataclysmgemColumn pass 4, ShapedstonesLine 3, CrossgemClearAll 5, and MysteriousLine1
	/// to 5 pass 6.
	/// </summary>
	static GameObject Effect(string name, int type)
	{
		GameObject effect = Prefab(name, typeof(ExplodeCtrl));
		Get<ExplodeCtrl>(effect).type = type;
		return effect;
	}

	static void PlayScene()
	{
		Obj("Main Camera", typeof(CameraCtrl));
		GameObject board = Obj("Bejeweled", typeof(Bejeweled));
		Bejeweled b = Get<Bejeweled>(board);
		// MenuSystem is a child of the board and is also stored on Bejeweled; every UI piece below
		// is found by path under it.
		GameObject menu = b.MenuSystem = Child(board, "MenuSystem");
		Child(menu, "MenuGB/Target", typeof(TargetCtrl));
		Child(menu, "MenuGB/Dialog_bg", typeof(Expression));
		Child(menu, "MenuGB", typeof(AnimationControl));
		Child(menu, "GameUI", typeof(AnimationControl));
		Child(menu, "GameUI/Spiral", typeof(SpiralCtrl));
		// Both depth counters use the same Name, GameDepth; the coin counter uses Coin, the Name
		// the shop's counter also uses.
		Get<ScoreControl>(Child(menu, "GameUI/Spiral/DepthLeft", typeof(ScoreControl))).Name = "GameDepth";
		Get<ScoreControl>(Child(menu, "GameUI/Spiral/DepthRight", typeof(ScoreControl))).Name = "GameDepth";
		Get<ScoreControl>(Child(menu, "MenuGB/Coin", typeof(ScoreControl))).Name = "Coin";
		Child(menu, "GameUI/Line", typeof(LineCtrl));
		Child(menu, "GameUI/Timebar", typeof(TimebarControl));
		// The TextMesh is added directly rather than through With, so Art does not run on it.
		Child(menu, "GameUI/DigitTime", typeof(DigitTimeControl)).AddComponent<TextMesh>();
		Child(menu, "GameUI/Battery", typeof(Battery));
		LevelControl level = Get<LevelControl>(Child(menu, "MenuGB/Level", typeof(LevelControl)));
		level.Level = "Level";
		level.Chip = "chip";
		level.Score = Prefab("Score", typeof(ScoreControl));
		Get<ScoreControl>(level.Score).Name = "GameScore";
		// TextArray[i] is GameUI/Text i, for i from 0 to 7.
		b.TextArray = new GameObject[8];
		for (int i = 0; i < 8; i++)
			b.TextArray[i] = Child(menu, "GameUI/Text" + i);

		GameObject black = Child(menu, "GameUI/Diamond/BlackGroud", typeof(ButtonCtrl));
		ButtonCtrl buttons = Get<ButtonCtrl>(black);
		// AllButton follows this order, Magical at index 0 through Pause at index 6.
		string[] tools = { "Magical/Button", "JumpChangeSingleMove/Button", "Detonator/Button", "Shuffle/Button", "Bomber/Button",
			"SetHint/Button", "Pause/Button" };
		buttons.AllButton = Children(black, tools, typeof(UIButton));
		buttons.MusicPrefab = new[] { Prefab("NormalBackground", typeof(AudioSource)), Prefab("BossBackground", typeof(AudioSource)),
			Prefab("InsectBackground", typeof(AudioSource)) };
		buttons.BoomPrefab1 = Effect("Boom", 0);
		// Powergems holds its own explode effect and ChangeTime prefab; both objects are reused
		// below by the board and by PowergemsFly instead of being built again.
		GameObject power = Prefab("Powergems", typeof(PowergemsCtrl2), typeof(Fly));
		Get<PowergemsCtrl2>(power).PowergemsExplodePrefab3 = Effect("PowergemsExplode", 0);
		Get<PowergemsCtrl2>(power).ChangeTiemPrefab = Prefab("ChangeTime", typeof(ChangeTimeCtrl));
		buttons.PowergemsExplodePrefab = power;
		// One pair of loading screens serves the pause menus and every result dialog.
		GameObject[] loading = Loading();
		buttons.DialogPausePrefab = PausePrefabs(loading);

		// One relic object: the board and TargetReach both refer to it.
		GameObject relic = Prefab("Relic", typeof(RelicCtrl), typeof(Fly));
		b.DiamondAndSoilPrefab = Prefab("DiamondAndSoil", typeof(DiamondAndSoilCtrl), typeof(bejeweled_attribute), typeof(BigCtrl));
		b.DustPrefab = Prefab("Dust", typeof(DustCtrl));
		b.RelicPrefab = relic;
		b.TargetReachPrefab = Prefab("TargetReach", typeof(TargetReachCtrl));
		Get<TargetReachCtrl>(b.TargetReachPrefab).RelicPrefab = relic;
		b.ComboPrefab = Prefab("Combo", typeof(ComboCtrl));
		b.HintPrefab = Prefab("Hint", typeof(WaveCtrl));
		b.SoilExplodePrefab = Effect("SoilExplode", 0);
		b.FallSoilBossPrefab = Effect("FallSoilBoss", 0);
		b.MousePrefab = Prefab("Mouse", typeof(MouseCtrl));
		b.SpiralSmogPrefab = Effect("SpiralSmog", 0);
		// Shared by the board and every Rare prefab.
		GameObject challengeScore = Prefab("ChallengeScore", typeof(ChallengeScoreCtrl));
		b.ChallengeScorePrefab = challengeScore;
		b.LittleTimePrefab = Prefab("LittleTime", typeof(LittleTimeCtrl));
		// Reuses the board's SpiralSmog effect rather than a new copy.
		Get<LittleTimeCtrl>(b.LittleTimePrefab).SpiralSmogPrefab = b.SpiralSmogPrefab;
		b.ToaskPrefab = new[] { Effect("Toask0", 0), Effect("Toask1", 0) };
		// BoomPrefab[1] is a BombCtrl2 prefab that carries its own Boom3 effect.
		b.BoomPrefab = new[] { Effect("Boom0", 0), Prefab("Boom1", typeof(BombCtrl2)) };
		Get<BombCtrl2>(b.BoomPrefab[1]).BoomGamePrefab3 = Effect("Boom3", 0);
		// Each explode array opens with its DiamondEffectCtrl gem prefab, followed by its
		// ExplodeCtrl effects.
		b.CataclysmgemExplodePrefab = new[] { Prefab("Cataclysmgem", typeof(DiamondEffectCtrl)), Effect("CataclysmgemLine", 4), Effect("CataclysmgemColumn", 4) };
		b.CrossgemExplodePrefab = new[] { Prefab("Crossgem", typeof(DiamondEffectCtrl)), Effect("Crossgem1", 0), Effect("Crossgem2", 0), Effect("CrossgemClearAll", 5) };
		b.FlamegemExplodePrefab = Prefabs(2, "Flamegem", typeof(DiamondEffectCtrl));
		b.ShapedstonesExplodePrefab = new[] { Prefab("Shapedstones", typeof(DiamondEffectCtrl)), Effect("Shapedstones1", 0), Effect("Shapedstones2", 0),
			Effect("ShapedstonesLine", 3), Effect("ShapedstonesClearAll", 0) };
		// Rare0 to Rare2: each gets a Coin effect of its own, but all three share challengeScore.
		b.RarePrefab = Prefabs(3, "Rare", typeof(RareCtrl), typeof(Fly));
		foreach (GameObject rare in b.RarePrefab)
		{
			Get<RareCtrl>(rare).CoinPrefab = Effect("Coin", 0);
			Get<RareCtrl>(rare).ChallengeScorePrefab = challengeScore;
		}
		b.PowergemsExplodePrefab = new[] { Prefab("PowerBox", typeof(DiamondEffectCtrl)), Effect("Powergems1", 0), Prefab("PowerInsect", typeof(Fly)) };
		// Slot 0 is the gem prefab; slots 1 to 5 are MysteriousLine1 to MysteriousLine5.
		b.MysteriousExplodePrefab = new GameObject[6];
		b.MysteriousExplodePrefab[0] = Prefab("Mysterious", typeof(DiamondEffectCtrl));
		for (int i = 1; i < 6; i++)
			b.MysteriousExplodePrefab[i] = Effect("MysteriousLine" + i, 6);
		// Insect0 to Insect6, each flagged isInsect and given its own InsectBoom prefab.
		b.InsectPrefab = Prefabs(7, "Insect", typeof(DiamondEffectCtrl));
		foreach (GameObject insect in b.InsectPrefab)
		{
			Get<DiamondEffectCtrl>(insect).isInsect = true;
			Get<DiamondEffectCtrl>(insect).InsectBoomPrefab = Prefab("InsectBoom", typeof(InsectBoomPSCtrl));
		}
		b.InsectEatPowerPrefab = Prefab("InsectEatPower", typeof(DiamondEffectCtrl));
		b.ShowEatPower = Prefab("ShowEatPower", typeof(ShowEatPowerCtrl));
		b.ShowWordPrefab = Prefab("ShowWord", typeof(ShowWordCtrl));
		b.FullPowerPrefab = Prefab("FullPower", typeof(FullPower));
		Get<FullPower>(b.FullPowerPrefab).DialogPrefab = DialogPrefab("Dialog");
		b.FingerPrefab = Prefab("Finger", typeof(FingerCtrl));
		b.SoilBoomPrefab = Effect("SoilBoom", 0);
		// The same ChangeTime object that Powergems holds.
		b.ChangeTiemPrefab = Get<PowergemsCtrl2>(power).ChangeTiemPrefab;
		b.RewardPrefab = Prefab("Reward", typeof(ObjectMove));
		Child(b.RewardPrefab, "OK", typeof(UIButton));
		b.GameOverPrefab = Prefab("GameOver", typeof(GameVoer_main), typeof(ObjectMove));
		b.TimePrefab = Prefab("PlusTime", typeof(PlusTimeCtrl));
		// PowergemsFly mirrors Powergems and shares its explode effect and ChangeTime; it goes to
		// PlusTime, not to the board.
		GameObject flyPower = Prefab("PowergemsFly", typeof(PowergemsCtrl2), typeof(Fly));
		Get<PowergemsCtrl2>(flyPower).PowergemsExplodePrefab3 = Get<PowergemsCtrl2>(power).PowergemsExplodePrefab3;
		Get<PowergemsCtrl2>(flyPower).ChangeTiemPrefab = b.ChangeTiemPrefab;
		Get<PlusTimeCtrl>(b.TimePrefab).PowergemsExplodePrefab2 = flyPower;
		b.StageDialog = Prefab("StageDialog", typeof(GameBouns));
		b.SuccessDialog = Prefabs(2, "SuccessDialog", typeof(GameBouns));
		foreach (GameObject result in new[] { b.StageDialog, b.SuccessDialog[0], b.SuccessDialog[1] })
			Get<GameBouns>(result).Loading = loading;
		b.Sound03Prefab = Prefab("Sound03", typeof(AudioSource));
		b.SpotLightPrefab = Prefab("SpotLight");
		// SpotLight has no scripts of its own; only its Light child gets a Light component.
		Child(b.SpotLightPrefab, "Light", typeof(Light));
		b.DialogPrefab = DialogPrefab("Dialog");
		b.FingerGuidePrefab = Prefab("FingerGuide", typeof(FingerCtrl));
		b.ArrowPrefab = Prefab("Arrow", typeof(ArrowCtrl));
		// Guide pages by index: DigGuide0 to 17, MonsterGuide0 to 23, BossGuide0 to 3.
		b.DigGuideArrayPrefab = Prefabs(18, "DigGuide", typeof(GuideDialogCtrl));
		b.MonsterGuideArrayPrefab = Prefabs(24, "MonsterGuide", typeof(GuideDialogCtrl));
		b.BossGuideArrayPrefab = Prefabs(4, "BossGuide", typeof(GuideDialogCtrl));
	}

	// The pause menu, one a language, with its buy dialogs and the leave-the-round question.
	static GameObject[] PausePrefabs(GameObject[] loading)
	{
		var all = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			all[i] = Prefab("PauseDialog" + i, typeof(PauseCtrol), typeof(ObjectMove));
			PauseCtrol pause = Get<PauseCtrol>(all[i]);
			// AllButton indexes follow this order, MusicBtn at 0 through PowerFlask at 7.
			string[] names = { "MusicBtn", "SoundBtn", "BackToGame", "Replay", "BackToTitle", "JumpGem", "MagicGem", "PowerFlask" };
			pause.AllButton = Children(all[i], names, typeof(UIButton));
			pause.Loading = loading;
			pause.mDialog = new GameObject[2];
			pause.IsExit = new GameObject[2];
			// Each pause menu gets both language versions, indexed by j: j 0 takes the English
			// texts, j 1 the Chinese, so four buy dialogs and four exit questions are built in
			// all.
			for (int j = 0; j < 2; j++)
			{
				pause.mDialog[j] = DialogPrefab("Dialog");
				Get<Dialog>(pause.mDialog[j]).Text = StringTable.DialogLanguage[j];
				GameObject exit = pause.IsExit[j] = Prefab("IsExit" + j, typeof(IsExit_Main), typeof(ObjectMove));
				IsExit_Main question = Get<IsExit_Main>(exit);
				question.TitleObject = Child(exit, "Title");
				question.RemiderObject = Child(exit, "Remider");
				question.Title = j == 0 ? "Back to title?" : "返回标题?";
				question.Remider = j == 0 ? "This round is saved." : "本局的成绩将被保存。";
				// The question for language j uses the loading screen of that language.
				question.Loading = loading[j];
				// The OK and Cancel answers are named by string.
				question.methodInvoke_OK = "OnOK";
				question.methodInvoke_Cancel = "OnCancel";
			}
		}
		return all;
	}
}
