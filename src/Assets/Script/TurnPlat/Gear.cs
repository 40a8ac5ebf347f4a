/*
 * Runs a five-slot rotating shop wheel for twelve equipment items. Dragging, DownRotate and
 * UpRotate change Angle in 72-degree steps, and ScaleGear, driven every frame by Update, works out
 * which slot faces front. ScaleGear also scrolls items through the slots, enlarges the front plate
 * and fills the name, description, level and price texts. Item levels and the Coin balance live in
 * PlayerPrefs under the keys in EquipIndex, and the static EquipArray records which item each slot
 * holds, which Grade reads when Show is broadcast. isBuy opens a confirmation and sets State to 1,
 * freezing Update until EnableButton; OnOK runs Buy, which charges coins and raises the stored
 * level, or offers Charge when coins are short.
 */
using UnityEngine;

public class Gear : MonoBehaviour {
    /// <summary>
    /// Number of slots on the wheel; each slot spans 360 / 5 = 72 degrees, the step that Update,
    /// DownRotate, UpRotate and ScaleGear all use.
    /// </summary>
    public const int Count = 5;
    /// <summary>
    /// Item id (0 to 11, an index into EquipIndex, EquipMAxCount and Equip) currently held by each
    /// of the five slots; static so that Grade can read it, and it keeps its values for as long as
    /// the program runs.
    /// </summary>
    static public int[] EquipArray = new int[Count];
    /// <summary>
    /// Highest level or count per item id, in EquipIndex order; UpdateButton disables buying at
    /// this value and ScaleGear caps the level it shows to it.
    /// </summary>
    static public int[] EquipMAxCount = { 5, 5, 5, 5, 6, 2, 2, 2, 2, 2, 2, 4 };
    /// <summary>
    /// Target wheel rotation in degrees around z; it can grow past 360 or go negative while
    /// dragging and is only folded into 0 to 360 by the release snap and in the value passed to
    /// ScaleGear.
    /// </summary>
    float Angle;
    /// <summary>
    /// Buttons that DisableButton and EnableButton switch together while a dialog is open.
    /// </summary>
    public GameObject[] BtnManage;

    public GameObject BuyButton;
    /// <summary>
    /// Dialog prefabs indexed by the stored Language value, so there must be an entry for every
    /// Language value that can be stored.
    /// </summary>
    public GameObject[] DialogPrefab;
    Vector3 MousePos;
    /// <summary>
    /// True between a press near the wheel and the release; while set, horizontal mouse motion
    /// turns the wheel.
    /// </summary>
    bool StartState = false;
    /// <summary>
    /// Mouse x in pixels at the previous frame of a drag; each frame adds the difference to Angle.
    /// </summary>
    float StartX;
    float SlipX = 0;
    long StartT = 0;
    public GameObject Text;
    public GameObject EquipExplan;
    public GameObject EquipCount;
    /// <summary>
    /// Item textures indexed by GearIndex, which wraps through 0 to 11, so twelve entries are
    /// needed.
    /// </summary>
    public Texture[] Equip;
    /// <summary>
    /// The five slot plates, numbered like EquipArray; ScaleGear counter-rotates all of them and
    /// enlarges the front one.
    /// </summary>
    public GameObject[] turnplate;
    public GameObject Priceprefab;
    /// <summary>
    /// Slot number 0 to 4 facing front after ScaleGear; Buy and UpdateButton act on the item held
    /// in this slot.
    /// </summary>
    public int index;
    /// <summary>
    /// Slot that faced front at the previous ScaleGear call; ScaleGear steps it one slot at a time
    /// until it matches the new front slot.
    /// </summary>
    int oldIndex;
    /// <summary>
    /// 0 while the wheel takes input, 1 while a dialog opened by isBuy is up; any nonzero value
    /// makes Update do nothing.
    /// </summary>
    int State;
    /// <summary>
    /// Upgrade prices indexed by the current stored level; each level table below has one more
    /// entry than the item's EquipMAxCount (here 7 for a maximum of 6), so the price shown at the
    /// maximum level still has an entry.
    /// </summary>
    int[] PriceUpgradeGround = { 10000, 15000, 20000, 25000, 30000, 35000,35000 };
    int[] PriceUpgradeSilverCoin = { 10000, 15000, 15000 };
    int[] PriceUpgradeElectronicGem = { 15000, 25000, 25000 };
    int[] PriceUpgradeMysteriousGem = { 15000, 25000, 25000 };
    int[] PriceSmeltGoldMine = { 5000, 10000, 10000 };
    int[] PriceExtractDiamondMine = { 5000, 10000, 10000 };
    int[] PriceStudyFossil = { 5000, 10000, 10000 };
    int[] PriceInfiniteSkill = { 5000, 10000, 15000, 20000, 20000 };
    /// <summary>
    /// Flat prices for item ids 0 to 3, which cost the same at every count.
    /// </summary>
    int[] price = { 1500, 1500, 2500, 2500  };

    /// <summary>
    /// PlayerPrefs keys for the stored level or count of item ids 0 to 11; the order must match
    /// EquipMAxCount, the price tables and the switch cases in GetEquipPrice and Buy.
    /// </summary>
    static public string[] EquipIndex = 	{   "JumpExchange", 
	    	                                "MagicalJewel", 
	    	                                "AddTime", 
	    	                                "DoubleCoin",
	    	                                "UpgradeGroundCollapse", 
    		                                "UpgradeSilverCoinGem", 
    		                                "UpgradeElectronicGem",
                                            "UpgradeMysteriousGem", 
                                            "SmeltGoldMine", 
                                            "ExtractDiamondMine",
	        	                            "StudyFossil", 
	    		                            "InfiniteSkill"
                                        };
   
    // Use this for initialization
    void Start () {
        
        // Sweeping every whole degree from 0 to 359 makes ScaleGear step the front slot through 1,
        // 2, 3 and 4 in turn, loading an item at each step; with GearIndex starting at 0, slots 3,
        // 4, 0 and 1 receive items 1, 2, 3 and 4.
        Angle = 0;
        while (Angle < 360)
        {
            ScaleGear(Angle);
            Angle++;
        }
        // Lets children with a Show method, such as Grade, redraw from the EquipArray just filled.
        // The loop leaves Angle at 360; the first Update folds it to 0, so ScaleGear then steps
        // from slot 4 forward to slot 0 and loads one more item into slot 2.
        BroadcastMessage("Show");
        Text.GetComponent<TextMesh>().renderer.material.color = Color.white;

    }
    /// <summary>
    /// Item id last loaded into a slot, kept in 0 to 11; ScaleGear raises it by one for each
    /// forward slot step and lowers it for each backward step.
    /// </summary>
    public int GearIndex;
    /// <summary>
    /// Factor on Time.deltaTime for the Slerp in Update; with 0.1 the wheel covers roughly a tenth
    /// of its remaining turn per second, largely independent of frame rate.
    /// </summary>
    public float smooth = 0.1f;
    public float tiltAngle = 30.0f;
    /// <summary>
    /// oldIndex minus index for a single slot step, used only to tell a backward step (1, or -4
    /// when 0 wraps to 4) from a forward one (-1, or 4 when 4 wraps to 0).
    /// </summary>
    int SlipValue;
   
    // Update is called once per frame
    void Update() {
        // Freezes dragging, slot stepping and the buy button refresh while a dialog opened by
        // isBuy is up.
        if (State != 0)
            return;
        Camera camera = Camera.mainCamera;
	    if(Input.GetMouseButtonDown(0) && !StartState)
		{
            Vector3 pos = Input.mousePosition;
            // Converts to world space and flattens z so the distance test compares only x and y
            // against the wheel center.
            pos = camera.ScreenToWorldPoint(pos);
            pos.z = 0;
            Vector3 VPlate = new Vector3(transform.position.x, transform.position.y, 0f);
            // A drag only starts when the press lands within 3 world units of the wheel center.
            if (Vector3.Distance(VPlate, pos) < 3)
            {
                StartT = System.DateTime.Now.ToFileTime();
                SlipX = StartX = Input.mousePosition.x;
                StartState = true;
            }
		}
	    else
        if (Input.GetMouseButtonUp(0))
        {
            StartState = false;
            // Folds Angle into 0 to 360 and rounds to the nearest multiple of 72: for -100, (360 +
            // -100) % 360 = 260, 260 / 72 + 0.5 = 4.11, giving 4 * 72 = 288; for 350 the result is
            // 5 * 72 = 360.
            Angle = (int)(Mathf.Abs((360 + Angle % 360) % 360) / 72 + 0.5f) * 72;
        }
		
        if (StartState)
        {
            // One degree of turn per pixel of horizontal mouse motion since the last frame.
            Angle += Input.mousePosition.x - StartX;
            StartX = Input.mousePosition.x;
            Quaternion target = Quaternion.Euler(0, 0, Angle);
            // During a drag the rotation follows the mouse at once, so the Slerp below has no
            // distance left to cover.
            transform.rotation = target;
        }
        // Passes the folded target angle rather than the eased transform rotation, so the front
        // slot and texts change as soon as Angle crosses a multiple of 72.
        ScaleGear(Mathf.Abs((360 + Angle % 360) % 360));
        
        Quaternion targetRotation = Quaternion.Euler(0, 0, Angle);

        // Eases the real rotation toward Angle after a release snap or a DownRotate or UpRotate
        // call.
        transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * smooth);

        UpdateButton();
    }

    /// <summary>
    /// Turns the wheel back by one slot and leaves Update to ease toward it; Angle is not folded
    /// here, so repeated calls can make it negative.
    /// </summary>
    public void DownRotate()
    {
        Angle = Angle - 72;
    }
    /// <summary>
    /// Turns the wheel forward by one slot; repeated calls can push Angle past 360, which Update
    /// folds before use.
    /// </summary>
    public void UpRotate()
    {
        Angle = Angle + 72;
    }
    /// <summary>
    /// Runs every Update: enables the buy button, then disables it and sets state 2 when the stored
    /// level of the front item has reached its EquipMAxCount.
    /// </summary>
    public void UpdateButton()
    {
        BuyButton.GetComponent<UIButton>().controlIsEnabled = true;
        if(PlayerPrefs.GetInt(EquipIndex[EquipArray[index]])>=EquipMAxCount[EquipArray[index]])
        {
            BuyButton.GetComponent<UIButton>().controlIsEnabled = false;
            BuyButton.GetComponent<UIButton>().SetState(2);
        }
    }

    /// <summary>
    /// Maps the slot that has just become front to the slot that gets reloaded, (slot + 2) % 5, so
    /// a newly loaded item never lands on the front slot itself.
    /// </summary>
    int[] RotateArray = { 2, 3, 4, 0, 1};
	/// <summary>
	/// GAngle is expected in 0 to 360. Sets the front slot from the angle, scrolls items into
	/// slots, enlarges the front plate and refreshes all texts for the front item.
	/// </summary>
	void ScaleGear(float GAngle)
	{
		Vector3 scaleOrg = Vector3.one;
        // The cast binds before the division: 143.9 degrees gives 143 / 72 = 1, so a slot counts
        // as front for the whole 72 degrees starting at its boundary.
        index = (int)GAngle / 72 % Count;
        
        
        for (int i = 0; i < Count; i++)
        {
            turnplate[i].transform.localScale = Vector3.one;
            // Rotates each plate by the opposite of the wheel angle, so once the parent reaches
            // Angle the plates keep the orientation they have at 0 degrees.
            turnplate[i].transform.localRotation = 
                Quaternion.AngleAxis(360 - GAngle, Vector3.forward);
        }
        index = Mathf.Abs(index)%Count;
        int frontIndex = index;
        // Walks oldIndex one slot at a time toward the new front slot, so a jump of several slots,
        // as in the Start sweep or a fast drag, still loads an item for every slot passed.
        while (oldIndex != frontIndex)
        {
            // Takes the shorter way round: if the new front is 1 or 2 slots behind oldIndex it
            // steps back, otherwise forward. Example: oldIndex 4, front 0 gives (4 - 0 + 5) % 5 =
            // 4, so it steps forward to 0.
            index = (oldIndex - frontIndex + Count) % Count <= 2 ? (oldIndex + Count - 1) % Count : (oldIndex + 1) % Count;
            SlipValue = oldIndex - index;
            // True only for backward steps, 1 normally or -4 when 0 wraps to 4; the forward wrap
            // value 4 is excluded so that 4 to 0 counts as forward.
            if ((SlipValue > 0 || SlipValue == -4) && SlipValue != 4)
                GearIndex--;
            else
                GearIndex++;
            // Wraps GearIndex through the twelve item ids: 12 becomes 0 and -1 becomes 11.
            GearIndex = GearIndex>11?0:(GearIndex<0)?11:GearIndex;
            SlipValue = 0;
            oldIndex = index;
            // Finds the jewel by name, so an active object named Jewel_ followed by the slot
            // number must exist for each slot 0 to 4.
            GameObject.Find("Jewel_" + RotateArray[index]).renderer.material.mainTexture = Equip[GearIndex];
            EquipArray[RotateArray[index]] = GearIndex;

           
            // Redraws Show receivers after each slot step so they read the updated EquipArray.
            BroadcastMessage("Show");
        }

        scaleOrg.x = scaleOrg.y = 1.2f;
        // After the loop index equals frontIndex, so this enlarges the front plate to 1.2 in x and
        // y.
        turnplate[index].transform.localScale = scaleOrg;
		
        
        // The Language preference selects the row of StringTable.EquipName and is passed to the
        // explanation lookup.
        int Language = PlayerPrefs.GetInt("Language");
        Text.GetComponent<TextMesh>().text = StringTable.EquipName[Language, EquipArray[index]];
        int Level = PlayerPrefs.GetInt(EquipIndex[EquipArray[index]]);
        // Caps the level passed to the explanation at EquipMAxCount; the count text below shows
        // the stored value uncapped.
        Level = Level >= EquipMAxCount[EquipArray[index]] ? EquipMAxCount[EquipArray[index]] : Level;
        EquipExplan.GetComponent<TextMesh>().text = StringTable.EquipExpainFunction(Language, EquipArray[index], Level);
        EquipCount.GetComponent<TextMesh>().text = PlayerPrefs.GetInt(EquipIndex[EquipArray[index]]).ToString() + "/" + GetEquipCount(EquipArray[index]);
        // Price of the next purchase of the front item, computed by GetEquipPrice.
        Priceprefab.GetComponent<TextMesh>().text = "" + GetEquipPrice(EquipArray[index]);
	}

    int GetEquipCount(int Index)
    {
        return EquipMAxCount[Index];
    }
    /// <summary>
    /// Fixed price from price for ids 0 to 3; for ids 4 to 11, the entry of that item's level table
    /// at its stored level, so UpgradeGroundCollapse at level 2 costs 20000. Ids outside 0 to 11
    /// give 0.
    /// </summary>
    int GetEquipPrice(int Index1)
    {
        int Index = 0;
        int price1 = 0;
        switch (Index1)
        {
            case 0:
            {
                Index = 0;
                price1 = price[Index];
                break;
            }
            case 1:
                {
                    Index = 1;
                    price1 = price[Index];
                    break;
                }
            case 2:
                {
                    Index = 2;
                    price1 = price[Index];
                    break;
                }
            case 3:
                {
                    Index = 3;
                    price1 = price[Index];
                    break;
                }
            case 4:
                {
                    Index = 4;
                    price1 = PriceUpgradeGround[PlayerPrefs.GetInt(EquipIndex[Index1])];
                    break;
                }

            case 5:
                {
                    Index = 5;
                    price1 = PriceUpgradeSilverCoin[PlayerPrefs.GetInt(EquipIndex[Index1])];
                    break;
                }
            case 6:
                {
                    Index = 6;
                    price1 = PriceUpgradeElectronicGem[PlayerPrefs.GetInt(EquipIndex[Index1])];
                    break;
                }
            case 7:
                {
                    Index = 7;
                    price1 = PriceUpgradeMysteriousGem[PlayerPrefs.GetInt(EquipIndex[Index1])];
                    break;
                }
            case 8:
                {
                    Index = 8;
                    price1 = PriceSmeltGoldMine[PlayerPrefs.GetInt(EquipIndex[Index1])];
                    break;
                }
            case 9:
                {
                    Index = 9;
                    price1 = PriceExtractDiamondMine[PlayerPrefs.GetInt(EquipIndex[Index1])];
                    break;
                }
            case 10:
                {
                    Index = 10;
                    price1 = PriceStudyFossil[PlayerPrefs.GetInt(EquipIndex[Index1])];
                    break;
                }
            case 11:
                {
                    Index = 11;
                    price1 = PriceInfiniteSkill[PlayerPrefs.GetInt(EquipIndex[Index1])];
                    break;
                }
        }
        return price1;
      
    }





    /// <summary>
    /// Called by OnOK. When Coin covers the front item's price, subtracts it, adds one to the
    /// stored level and shows a result dialog. When coins are short it shows a dialog naming Charge
    /// as its OK method and returns without spending.
    /// </summary>
    public void Buy()
    {
        int Language = PlayerPrefs.GetInt("Language");
        // Coin is read once here; the stored Coin is rewritten from this value minus the price.
        int coin = PlayerPrefs.GetInt("Coin");
        string BuyType = string.Empty;
        switch (EquipArray[index])
        {
            case 0:
            {
                    // Short of coins: no preference changes; GlobeScore is synced to the stored
                    // Coin and a dialog with the BackChange text is opened.
                    if (coin < price[0])
                    {
                        BuyType = StringTable.BackChange[Language];
                        ScoreControl.GlobeScore = PlayerPrefs.GetInt("Coin");
                        // Each dialog is parented to this object, reset to unit scale and sent to
                        // z -5 through ObjectMove.
                        GameObject backDialog = Instantiate(DialogPrefab[PlayerPrefs.GetInt("Language")]) as GameObject;
                        backDialog.transform.parent = transform;
                        backDialog.transform.localScale = Vector3.one;
                        backDialog.GetComponent<ObjectMove>().AddTarger(new Vector3(0, 0, -5));
                        backDialog.GetComponent<Dialog>().Text = BuyType;
                        backDialog.GetComponent<Dialog>().ScriptWithMethodToInvoke = gameObject;
                        // Names Charge as the OK method, to be invoked on
                        // ScriptWithMethodToInvoke, this object.
                        backDialog.GetComponent<Dialog>().Metoth_Ok = "Charge";
                        return;
                    }
                    PlayerPrefs.SetInt("Coin", coin - price[0]);
                    PlayerPrefs.SetInt("JumpExchange", PlayerPrefs.GetInt("JumpExchange") + 1);
                    // The placeholder xxxx becomes 5 minus the new count, and 5 is EquipMAxCount
                    // for ids 0 to 3: buying at count 2 stores 3 and shows 2.
                    BuyType = StringTable.SuccessBuy[Language].Replace("xxxx", "" + (5 - PlayerPrefs.GetInt("JumpExchange")));
                    break;
                }
            case 1:
            {
                    if (coin < price[1])
                    {
                        BuyType = StringTable.BackChange[Language];
                        ScoreControl.GlobeScore = PlayerPrefs.GetInt("Coin");
                        GameObject backDialog = Instantiate(DialogPrefab[PlayerPrefs.GetInt("Language")]) as GameObject;
                        backDialog.transform.parent = transform;
                        backDialog.transform.localScale = Vector3.one;
                        backDialog.GetComponent<ObjectMove>().AddTarger(new Vector3(0, 0, -5));
                        backDialog.GetComponent<Dialog>().Text = BuyType;
                        backDialog.GetComponent<Dialog>().ScriptWithMethodToInvoke = gameObject;
                        backDialog.GetComponent<Dialog>().Metoth_Ok = "Charge";
                        return;
                    }
                    else
                    {
                        PlayerPrefs.SetInt("Coin", coin - price[1]);
                        PlayerPrefs.SetInt("MagicalJewel", PlayerPrefs.GetInt("MagicalJewel") + 1);
                        BuyType = StringTable.SuccessBuy[PlayerPrefs.GetInt("Language")].Replace("xxxx", "" + (5 - PlayerPrefs.GetInt("MagicalJewel")));
                    }
                    break;
                }
            case 2:
            {
                    if (coin < price[2])
                    {
                        BuyType = StringTable.BackChange[Language];
                        ScoreControl.GlobeScore = PlayerPrefs.GetInt("Coin");
                        GameObject backDialog = Instantiate(DialogPrefab[PlayerPrefs.GetInt("Language")]) as GameObject;
                        backDialog.transform.parent = transform;
                        backDialog.transform.localScale = Vector3.one;
                        backDialog.GetComponent<ObjectMove>().AddTarger(new Vector3(0, 0, -5));
                        backDialog.GetComponent<Dialog>().Text = BuyType;
                        backDialog.GetComponent<Dialog>().ScriptWithMethodToInvoke = gameObject;
                        backDialog.GetComponent<Dialog>().Metoth_Ok = "Charge";
                        return;
                    }
                    else
                    {
                        PlayerPrefs.SetInt("Coin", coin - price[2]);
                        PlayerPrefs.SetInt("AddTime", PlayerPrefs.GetInt("AddTime") + 1);
                        BuyType = StringTable.SuccessBuy[Language].Replace("xxxx", "" + (5 - PlayerPrefs.GetInt("AddTime")));
                    }
                    break;
                }
            case 3:
            {
                    if (coin < price[3])
                    {
                        BuyType = StringTable.BackChange[Language];
                        ScoreControl.GlobeScore = PlayerPrefs.GetInt("Coin");
                        GameObject backDialog = Instantiate(DialogPrefab[PlayerPrefs.GetInt("Language")]) as GameObject;
                        backDialog.transform.parent = transform;
                        backDialog.transform.localScale = Vector3.one;
                        backDialog.GetComponent<ObjectMove>().AddTarger(new Vector3(0, 0, -5));
                        backDialog.GetComponent<Dialog>().Text = BuyType;
                        backDialog.GetComponent<Dialog>().ScriptWithMethodToInvoke = gameObject;
                        backDialog.GetComponent<Dialog>().Metoth_Ok = "Charge";
                        return;
                    }
                    else
                    {
                        PlayerPrefs.SetInt("Coin", coin - price[3]);
                        PlayerPrefs.SetInt("DoubleCoin", PlayerPrefs.GetInt("DoubleCoin") + 1);
                        BuyType = StringTable.SuccessBuy[Language].Replace("xxxx", "" + (5 - PlayerPrefs.GetInt("DoubleCoin")));
                    }
                    break;
                }
            case 4:
                {
                    // Ids 4 to 11 are priced by their stored level, as in GetEquipPrice, and on
                    // success show UpgradeSuccess instead of a remaining count.
                    if (coin < PriceUpgradeGround[PlayerPrefs.GetInt(EquipIndex[4])])
                    {
                        BuyType = StringTable.BackChange[Language];
                        ScoreControl.GlobeScore = PlayerPrefs.GetInt("Coin");
                        GameObject backDialog = Instantiate(DialogPrefab[PlayerPrefs.GetInt("Language")]) as GameObject;
                        backDialog.transform.parent = transform;
                        backDialog.transform.localScale = Vector3.one;
                        backDialog.GetComponent<ObjectMove>().AddTarger(new Vector3(0, 0, -5));
                        backDialog.GetComponent<Dialog>().Text = BuyType;
                        backDialog.GetComponent<Dialog>().ScriptWithMethodToInvoke = gameObject;
                        backDialog.GetComponent<Dialog>().Metoth_Ok = "Charge";
                        return;
                    }
                    else
                    {
                        // The price uses the level before the increment that follows; swapping
                        // these two steps would charge the next level's price.
                        PlayerPrefs.SetInt("Coin", coin - PriceUpgradeGround[PlayerPrefs.GetInt(EquipIndex[4])]);
                        PlayerPrefs.SetInt(EquipIndex[4], PlayerPrefs.GetInt(EquipIndex[4]) + 1);
                        BuyType = StringTable.UpgradeSuccess[Language];
                    }
                    break;
                }
            case 5:
                {
                    if (coin < PriceUpgradeSilverCoin[PlayerPrefs.GetInt(EquipIndex[5])])
                    {
                        BuyType = StringTable.BackChange[Language];
                        ScoreControl.GlobeScore = PlayerPrefs.GetInt("Coin");
                        GameObject backDialog = Instantiate(DialogPrefab[PlayerPrefs.GetInt("Language")]) as GameObject;
                        backDialog.transform.parent = transform;
                        backDialog.transform.localScale = Vector3.one;
                        backDialog.GetComponent<ObjectMove>().AddTarger(new Vector3(0, 0, -5));
                        backDialog.GetComponent<Dialog>().Text = BuyType;
                        backDialog.GetComponent<Dialog>().ScriptWithMethodToInvoke = gameObject;
                        backDialog.GetComponent<Dialog>().Metoth_Ok = "Charge";
                        return;
                    }
                    else
                    {
                        PlayerPrefs.SetInt("Coin", coin - PriceUpgradeSilverCoin[PlayerPrefs.GetInt(EquipIndex[5])]);
                        PlayerPrefs.SetInt(EquipIndex[5], PlayerPrefs.GetInt(EquipIndex[5]) + 1);
                        BuyType = StringTable.UpgradeSuccess[Language];
                    }
                    break;
                }
            case 6:
                {
                    if (coin < PriceUpgradeElectronicGem[PlayerPrefs.GetInt(EquipIndex[6])])
                    {
                        BuyType = StringTable.BackChange[Language];
                        ScoreControl.GlobeScore = PlayerPrefs.GetInt("Coin");
                        GameObject backDialog = Instantiate(DialogPrefab[PlayerPrefs.GetInt("Language")]) as GameObject;
                        backDialog.transform.parent = transform;
                        backDialog.transform.localScale = Vector3.one;
                        backDialog.GetComponent<ObjectMove>().AddTarger(new Vector3(0, 0, -5));
                        backDialog.GetComponent<Dialog>().Text = BuyType;
                        backDialog.GetComponent<Dialog>().ScriptWithMethodToInvoke = gameObject;
                        backDialog.GetComponent<Dialog>().Metoth_Ok = "Charge";
                        return;
                    }
                    else
                    {
                        PlayerPrefs.SetInt("Coin", coin - PriceUpgradeElectronicGem[PlayerPrefs.GetInt(EquipIndex[6])]);
                        PlayerPrefs.SetInt(EquipIndex[6], PlayerPrefs.GetInt(EquipIndex[6]) + 1);
                        BuyType = StringTable.UpgradeSuccess[Language];
                    }
                    break;
                }
            case 7:
                {
                    if (coin < PriceUpgradeMysteriousGem[PlayerPrefs.GetInt(EquipIndex[7])])
                    {
                        BuyType = StringTable.BackChange[Language];
                        ScoreControl.GlobeScore = PlayerPrefs.GetInt("Coin");
                        GameObject backDialog = Instantiate(DialogPrefab[PlayerPrefs.GetInt("Language")]) as GameObject;
                        backDialog.transform.parent = transform;
                        backDialog.transform.localScale = Vector3.one;
                        backDialog.GetComponent<ObjectMove>().AddTarger(new Vector3(0, 0, -5));
                        backDialog.GetComponent<Dialog>().Text = BuyType;
                        backDialog.GetComponent<Dialog>().ScriptWithMethodToInvoke = gameObject;
                        backDialog.GetComponent<Dialog>().Metoth_Ok = "Charge";
                        return;
                    }
                    else
                    {
                        PlayerPrefs.SetInt("Coin", coin - PriceUpgradeMysteriousGem[PlayerPrefs.GetInt(EquipIndex[7])]);
                        PlayerPrefs.SetInt(EquipIndex[7], PlayerPrefs.GetInt(EquipIndex[7]) + 1);
                        BuyType = StringTable.UpgradeSuccess[Language];
                    }
                    break;
                }
            case 8:
                {
                    if (coin < PriceSmeltGoldMine[PlayerPrefs.GetInt(EquipIndex[8])])
                    {
                        BuyType = StringTable.BackChange[Language];
                        ScoreControl.GlobeScore = PlayerPrefs.GetInt("Coin");
                        GameObject backDialog = Instantiate(DialogPrefab[PlayerPrefs.GetInt("Language")]) as GameObject;
                        backDialog.transform.parent = transform;
                        backDialog.transform.localScale = Vector3.one;
                        backDialog.GetComponent<ObjectMove>().AddTarger(new Vector3(0, 0, -5));
                        backDialog.GetComponent<Dialog>().Text = BuyType;
                        backDialog.GetComponent<Dialog>().ScriptWithMethodToInvoke = gameObject;
                        backDialog.GetComponent<Dialog>().Metoth_Ok = "Charge";
                        return;
                    }
                    else
                    {
                        PlayerPrefs.SetInt("Coin", coin - PriceSmeltGoldMine[PlayerPrefs.GetInt(EquipIndex[8])]);
                        PlayerPrefs.SetInt(EquipIndex[8], PlayerPrefs.GetInt(EquipIndex[8]) + 1);
                        BuyType = StringTable.UpgradeSuccess[Language];
                    }
                    break;
                }
            case 9:
                {
                    if (coin < PriceExtractDiamondMine[PlayerPrefs.GetInt(EquipIndex[9])])
                    {
                        BuyType = StringTable.BackChange[Language];
                        ScoreControl.GlobeScore = PlayerPrefs.GetInt("Coin");
                        GameObject backDialog = Instantiate(DialogPrefab[PlayerPrefs.GetInt("Language")]) as GameObject;
                        backDialog.transform.parent = transform;
                        backDialog.transform.localScale = Vector3.one;
                        backDialog.GetComponent<ObjectMove>().AddTarger(new Vector3(0, 0, -5));
                        backDialog.GetComponent<Dialog>().Text = BuyType;
                        backDialog.GetComponent<Dialog>().ScriptWithMethodToInvoke = gameObject;
                        backDialog.GetComponent<Dialog>().Metoth_Ok = "Charge";
                        return;
                    }
                    else
                    {
                        PlayerPrefs.SetInt("Coin", coin - PriceExtractDiamondMine[PlayerPrefs.GetInt(EquipIndex[9])]);
                        PlayerPrefs.SetInt(EquipIndex[9], PlayerPrefs.GetInt(EquipIndex[9]) + 1);
                        BuyType = StringTable.UpgradeSuccess[Language];
                    }
                    break;
                }
            case 10:
                {
                    if (coin < PriceStudyFossil[PlayerPrefs.GetInt(EquipIndex[10])])
                    {
                        BuyType = StringTable.BackChange[Language];
                        ScoreControl.GlobeScore = PlayerPrefs.GetInt("Coin");
                        GameObject backDialog = Instantiate(DialogPrefab[PlayerPrefs.GetInt("Language")]) as GameObject;
                        backDialog.transform.parent = transform;
                        backDialog.transform.localScale = Vector3.one;
                        backDialog.GetComponent<ObjectMove>().AddTarger(new Vector3(0, 0, -5));
                        backDialog.GetComponent<Dialog>().Text = BuyType;
                        backDialog.GetComponent<Dialog>().ScriptWithMethodToInvoke = gameObject;
                        backDialog.GetComponent<Dialog>().Metoth_Ok = "Charge";
                        return;
                    }
                    else
                    {
                        PlayerPrefs.SetInt("Coin", coin - PriceStudyFossil[PlayerPrefs.GetInt(EquipIndex[10])]);
                        PlayerPrefs.SetInt(EquipIndex[10], PlayerPrefs.GetInt(EquipIndex[10]) + 1);
                        BuyType = StringTable.UpgradeSuccess[Language];
                    }
                    break;
                }
            case 11:
                {
                    if (coin < PriceInfiniteSkill[PlayerPrefs.GetInt(EquipIndex[11])])
                    {
                        BuyType = StringTable.BackChange[Language];
                        ScoreControl.GlobeScore = PlayerPrefs.GetInt("Coin");
                        GameObject backDialog = Instantiate(DialogPrefab[PlayerPrefs.GetInt("Language")]) as GameObject;
                        backDialog.transform.parent = transform;
                        backDialog.transform.localScale = Vector3.one;
                        backDialog.GetComponent<ObjectMove>().AddTarger(new Vector3(0, 0, -5));
                        backDialog.GetComponent<Dialog>().Text = BuyType;
                        backDialog.GetComponent<Dialog>().ScriptWithMethodToInvoke = gameObject;
                        backDialog.GetComponent<Dialog>().Metoth_Ok = "Charge";
                        return;
                    }
                    else
                    {
                        PlayerPrefs.SetInt("Coin", coin - PriceInfiniteSkill[PlayerPrefs.GetInt(EquipIndex[11])]);
                        PlayerPrefs.SetInt(EquipIndex[11], PlayerPrefs.GetInt(EquipIndex[11]) + 1);
                        BuyType = StringTable.UpgradeSuccess[Language];
                    }
                    break;
                }
            // Any other id leaves BuyType empty and still reaches the result dialog below.
            default:
                break;
            
        }
        // Reached only after a purchase: syncs GlobeScore to the new Coin value and opens a result
        // dialog with Mode 1 and no OK method named.
        ScoreControl.GlobeScore = PlayerPrefs.GetInt("Coin");
        GameObject dialog = Instantiate(DialogPrefab[PlayerPrefs.GetInt("Language")]) as GameObject;
        dialog.transform.parent = transform;
        dialog.transform.localScale = Vector3.one;
        dialog.GetComponent<ObjectMove>().AddTarger(new Vector3(0, 0, -5));
        dialog.GetComponent<Dialog>().Text = BuyType;
        dialog.GetComponent<Dialog>().ScriptWithMethodToInvoke = gameObject;
        dialog.GetComponent<Dialog>().Mode = 1;
        // Lets Grade and other Show receivers redraw with the new level.
        BroadcastMessage("Show");
    }
   
    /// <summary>
    /// OK method named by the short-coins dialog; sends Exchange to this object and its parents.
    /// </summary>
    void Charge()
    {
        
        SendMessageUpwards("Exchange");
    }

    /// <summary>
    /// Opens the confirmation dialog with this object as ScriptWithMethodToInvoke and freezes wheel
    /// input through DisableButton.
    /// </summary>
    public void isBuy()
    {
        GameObject confirmDialog = Instantiate(DialogPrefab[PlayerPrefs.GetInt("Language")]) as GameObject;
        confirmDialog.transform.parent = transform;
        confirmDialog.transform.localScale = Vector3.one;
        confirmDialog.GetComponent<ObjectMove>().AddTarger(new Vector3(0, 0, -5));
        confirmDialog.GetComponent<Dialog>().ScriptWithMethodToInvoke = gameObject;
        confirmDialog.GetComponent<Dialog>().Text = StringTable.DialogLanguage[PlayerPrefs.GetInt("Language")];
        DisableButton();
    }
    public void OnCancel()
    {

        EnableButton();
    }
    /// <summary>
    /// Only runs Buy; no path in Buy calls EnableButton, so State stays 1 and the buttons stay off
    /// until EnableButton runs.
    /// </summary>
    public void OnOK()
    {
        Buy();

    }
    /// <summary>
    /// Turns off every button in BtnManage with state 2 and sets State to 1, which stops Update.
    /// </summary>
    public void DisableButton()
    {
        for (int i = 0; i < BtnManage.Length; i++)
        {
            BtnManage[i].GetComponent<UIButton>().controlIsEnabled = false;
            BtnManage[i].GetComponent<UIButton>().SetState(2);
        }
        State = 1;
    }
    public void EnableButton()
    {
        // Clears State first so Update resumes, then re-enables each button in BtnManage with
        // state 0.
        State = 0;
        for (int i = 0; i < BtnManage.Length; i++)
        {
            BtnManage[i].GetComponent<UIButton>().controlIsEnabled = true;
            BtnManage[i].GetComponent<UIButton>().SetState(0);
        }
    }

}    
