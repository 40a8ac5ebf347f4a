// The Shop builder: the equipment wheel (Gear) with its five slots, its buttons and texts, the coins shown.
using UnityEngine;

public static partial class Scenes
{
	static void ShopScene()
	{
		GameObject shop = Obj("Shop_Main", typeof(Shop_Main));
		Get<Shop_Main>(shop).Loading = Fade();
		Get<ScoreControl>(Child(shop, "Coin", typeof(ScoreControl))).Name = "Coin";
		GameObject wheel = Child(shop, "Gear", typeof(Gear));
		Gear gear = Get<Gear>(wheel);
		gear.Text = Child(shop, "Name");
		gear.EquipExplan = Child(shop, "Explain");
		gear.EquipCount = Child(shop, "Count");
		gear.Priceprefab = Child(shop, "Price");
		// Gear.Count sets the slot count; slot i holds Jewel_i, a Grade whose Index is i, and a
		// Glow.
		gear.turnplate = new GameObject[Gear.Count];
		for (int i = 0; i < Gear.Count; i++)
		{
			GameObject slot = gear.turnplate[i] = Child(wheel, "Slot" + i);
			// Jewel_i only has to exist; no scripts are added.
			Child(slot, "Jewel_" + i);
			Get<Grade>(Child(slot, "Grade", typeof(Grade))).Index = i;
			Child(slot, "Glow", typeof(Glow));
		}
		gear.BtnManage = Children(shop, new[] { "Up", "Down", "Buy", "Back" }, typeof(UIButton));
		// BuyButton is BtnManage[2], so the order Up, Down, Buy, Back must stay.
		gear.BuyButton = gear.BtnManage[2];
		gear.DialogPrefab = new[] { DialogPrefab("Dialog"), DialogPrefab("Dialog") };
	}
}
