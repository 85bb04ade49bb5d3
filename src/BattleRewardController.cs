/*
 * Runs the post-battle reward popup. CreateRewardPopup builds it and records the pre-battle stats.
 * GetRewardExp and GetRewardMoney total the enemy drops, apply leader bonuses and animate the
 * labels, and the exp meter fills with level-up effects. The popup, expMeter and itemIconObj
 * fields are set only by CreateRewardPopup, so it must run before the meter and icon methods, and
 * the label coroutines stop early once the popup is gone. Clicking OK runs the friend-request
 * check and destroys the popup.
 */
using UnityEngine;
using System.Collections;

public class BattleRewardController : MonoBehaviour {
    
    
    private GameObject bmc;//BattleManageController
    /// <summary>
    /// Exp still to show on the meter, and the exp per level; CoroutineMoveExpMeter reads both and
    /// lowers expCal at each level-up.
    /// </summary>
    private int expCal;
    private int expNextCal;
    
    private GameObject popup;
    private GameObject expMeter;
    private GameObject itemIconObj;
    private DataCharacterStatus dcst;
    
    
    private GameObject rootObj;
    /// <summary>
    /// Stats from before the battle, shown left of the arrow in each level-up popup, while the
    /// right side reads current values from dcst.
    /// </summary>
    private int leftLv;
    private int leftHp;
    private int leftCost;
    private int leftVit;
    private int leftStock;
    
	void Start () {
        bmc = GameObject.Find("BattleManageController").gameObject;
        dcst = GameObject.Find("CharacterDataStatus").gameObject.GetComponent<DataCharacterStatus>();
        
        rootObj = GameObject.Find("Panel-basePanel").gameObject;
	}
    
    public void FinishRewardPopup()
    {
        //////////////
        // 友達申請の抽選
	    bmc.SendMessage("WrapperCheckMadeFriendInSupport");

        
        // Destroying the popup also ends the exp and money label coroutines, which check for a
        // null popup on each tick.
        Destroy(popup);
    }
    
    
    
    public void CreateRewardPopup(int l,int h,int c,int v,int s)
    {
            leftLv = l;
            leftHp = h;
            leftCost = c;
            leftVit = v;
            leftStock = s;
            popup = (GameObject)Instantiate(Resources.Load("Prefabs/BattleRewardPopup"), new Vector3(1, 1, 1), Quaternion.identity);
            popup.transform.parent = GameObject.Find("Panel-basePanel").transform;
            popup.transform.localPosition = new Vector3(0,0,0);
            popup.transform.localScale = new Vector3(1,1,1);
            popup.name = "RewardPopup";
            
            expMeter = popup.transform.FindChild("ExpMeter").gameObject;
            
            itemIconObj = popup.transform.FindChild("ItemIcon").gameObject;
            
            GameObject closeButton = popup.transform.FindChild("Button-RewardOk").gameObject;
            UIButton script = closeButton.GetComponent( "UIButton" ) as UIButton;
            // Set replaces any earlier onClick handlers, so the OK button runs only
            // FinishRewardPopup.
            EventDelegate.Set(script.onClick , FinishRewardPopup );
            
 
    }
    public int GetRewardExp(int[] enemyExp)
    {
        int totalExp = 0;
        foreach (int s in enemyExp)
        {
            totalExp += s;
        }
        
        //リーダーがリーダースキルを持っていれば計算を入れる。
        float leaderRiseExp = dcst.GetRiseValue(101);
        // The bonus from GetRiseValue(101) is applied only when positive; for example, drops of 30
        // and 45 sum to 75, and 75 times 1.5 floors to 112.
        if (leaderRiseExp > 0.0f)
        {
            totalExp = Mathf.FloorToInt(totalExp * leaderRiseExp);
        }
        
        
        
        Debug.Log("total_exp:" + totalExp);
        // The coroutine is started by name, so the StopCoroutine calls with that string inside it
        // can end it; the total is returned at once, while the label is still animating.
        StartCoroutine("CoroutineRewardExpLabelDisp", (float)totalExp);
        
        return totalExp;
    }
    
    public int GetRewardMoney(int[] enemyMny)
    {
        int totalMny = 0;
        foreach (int s in enemyMny)
        {
            totalMny += s;
        }
        
        //リーダーがリーダースキルを持っていれば計算を入れる。
        float leaderRiseMoney = dcst.GetRiseValue(102);
        // Same rule as exp: the bonus from GetRiseValue(102) applies only when positive, and the
        // result is floored.
        if (leaderRiseMoney > 0.0f)
        {
            totalMny = Mathf.FloorToInt(totalMny * leaderRiseMoney);
        }
        
        
        Debug.Log("total_mny:" + totalMny);
        
        StartCoroutine("CoroutineRewardMoneyDisp", (float)totalMny);
        
        return totalMny;
    }
    
    public void SetRewardExpMeter(int nowExp, int nextExp)
    {
        // The integer percent truncates before the fill is set: 45 of 120 gives 37, so the fill is
        // 0.37; a nextExp of 0 throws DivideByZeroException.
        int parcent = ( nowExp * 100 ) / nextExp;

        expMeter.transform.FindChild("Sprite-Full").GetComponent<UISprite>().fillAmount = ((float)parcent * 0.01F);

    }
    
    public void ActionRewardExpMeter(int exp, int nextExp)
    {
        expCal = exp;
        expNextCal = nextExp;
        // Each 0.005 s step adds 1% to the fill, so one full bar takes at least 100 ticks.
        StartCoroutine("CoroutineMoveExpMeter", 0.005F);
    }
    
    
    public void SetRewardIconImage(int idx, int type, int itemId, string name)
    {
        // idx is zero-based, while the child names start at Sprite-Icon1.
        GameObject spriteIcon = itemIconObj.transform.FindChild("Sprite-Icon" + (idx + 1)).gameObject;
        string resourcesPath = string.Empty;
        // type picks the atlas: 1 items, 2 weapons, 3 armor, 4 seals, 5 fashion.
        switch (type)
        {
            case 1: resourcesPath = "Atlas/ItemsAtlas"; break;
            case 2: resourcesPath = "Atlas/WeaponAtlas"; break;
            case 3: resourcesPath = "Atlas/ArmorAtlas"; break;
            case 4: resourcesPath = "Atlas/SealAtlas"; break;
            case 5: resourcesPath = "Atlas/FashionAtlas"; break;
            default: break;
        }
        GameObject prefab = Resources.Load(resourcesPath, typeof(GameObject)) as GameObject;
        spriteIcon.GetComponent<UISprite>().atlas = prefab.GetComponent<UIAtlas>();
        spriteIcon.GetComponent<UISprite>().spriteName = name;
        
        
        
        // The Kind and ItemId labels store type and id as text; BattleRewardDetailAction parses
        // them back when the icon is clicked.
        spriteIcon.transform.FindChild("Kind").gameObject.GetComponent<UILabel>().text = type.ToString();
        spriteIcon.transform.FindChild("ItemId").gameObject.GetComponent<UILabel>().text = itemId.ToString();
    }
    
    IEnumerator CoroutineMoveExpMeter(float t)
    {

        UISprite fill = expMeter.transform.FindChild("Sprite-Full").GetComponent<UISprite>();

        while (true)
        {

            yield return new WaitForSeconds(t);

            // Each tick adds 1%; a full bar resets to zero and spends one level's worth of expCal.
            fill.fillAmount += 0.01F;
            //ゲージマックスを越えた時
            if (1F <= fill.fillAmount)
            {
                fill.fillAmount = 0.0F;
                // Example: with expCal 150 and expNextCal 100, the target ratio of 1.5 is never
                // reached, so the bar fills, expCal drops to 50, and the bar stops at 0.5.
                expCal = expCal - expNextCal;
                
                SpriteStudioSetting.StartSS("BattleLevelUp/battle_levelup", new Vector3(1.0F, 1.0F, 1.0F), new Vector3(0,0,0), false);
                ParticleSetting.StartParticle("BattleLevelUp/BattleLevelUpFlash", new Vector3(1.0F, 1.0F, 1.0F), new Vector3(-165, 200, 0), true);
                
                SoundManager.Instance.PlaySE(11);
                
                
                
                // Only one level-up popup is kept: an earlier one under rootObj is destroyed
                // before the new one is made.
                if(null != rootObj.transform.FindChild("Sprite-LevelUpPopup"))
                {
                    Destroy(rootObj.transform.FindChild("Sprite-LevelUpPopup").gameObject);
                }
                
                GameObject lvPopup = (GameObject)Instantiate (Resources.Load("Prefabs/PopupLevelUpDetail"), new Vector3 (1, 1, 1), Quaternion.identity);
                lvPopup.name = "Sprite-LevelUpPopup";
                lvPopup.transform.parent = rootObj.transform;
                lvPopup.transform.localScale = new Vector3(1,1,1);
                lvPopup.transform.localPosition = new Vector3(0,160,0);
                // Removal is scheduled 6 s after creation; the popup stays hidden for the first 2
                // s until InvokeDispLvUpPopup shows it.
                Destroy(lvPopup, 6.0F);
                
                lvPopup.transform.FindChild("Label-LvValLeft").gameObject.GetComponent<UILabel>().text = leftLv.ToString()+"⇒";
                lvPopup.transform.FindChild("Label-LvValRight").gameObject.GetComponent<UILabel>().text = dcst.GetLv().ToString();
                
                lvPopup.transform.FindChild("Label-HpValLeft").gameObject.GetComponent<UILabel>().text = leftHp.ToString()+"⇒";
                lvPopup.transform.FindChild("Label-HpValRight").gameObject.GetComponent<UILabel>().text = dcst.GetHp().ToString();
                
                lvPopup.transform.FindChild("Label-CostValLeft").gameObject.GetComponent<UILabel>().text = leftCost.ToString()+"⇒";
                lvPopup.transform.FindChild("Label-CostValRight").gameObject.GetComponent<UILabel>().text = dcst.GetEcMax().ToString();
                
                lvPopup.transform.FindChild("Label-VitValLeft").gameObject.GetComponent<UILabel>().text = leftVit.ToString()+"⇒";
                if(leftVit < dcst.GetVitMax())
                {
                    // NGUI colour tags tint the new maximum when it rose above the pre-battle
                    // value, and draw it dark otherwise.
                    lvPopup.transform.FindChild("Label-VitValRight").gameObject.GetComponent<UILabel>().text = "[005fff]"+dcst.GetVitMax().ToString()+"[-]";
                }else{
                    lvPopup.transform.FindChild("Label-VitValRight").gameObject.GetComponent<UILabel>().text = "[0a0a0a]"+dcst.GetVitMax().ToString()+"[-]";
                }
                
                lvPopup.transform.FindChild("Label-StockValLeft").gameObject.GetComponent<UILabel>().text = leftStock.ToString()+"⇒";
                if(leftStock < dcst.GetItemSlotMax())
                {
                    lvPopup.transform.FindChild("Label-StockValRight").gameObject.GetComponent<UILabel>().text = "[005fff]"+dcst.GetItemSlotMax().ToString()+"[-]";
                }else{
                    lvPopup.transform.FindChild("Label-StockValRight").gameObject.GetComponent<UILabel>().text = "[0a0a0a]"+dcst.GetItemSlotMax().ToString()+"[-]";
                }
                
                
                lvPopup.SetActive(false);
                Invoke("InvokeDispLvUpPopup", 2.0F);
            }
            // The stop test compares the remaining exp per level against the fill after any reset,
            // so after a level-up the leftover exp becomes the target.
            float charaParcent = (float)expCal / (float)expNextCal;

            if (charaParcent <= fill.fillAmount)
            {
                // Stopping by name from inside the coroutine takes effect at its next yield.
                StopCoroutine("CoroutineMoveExpMeter");
            }
        }
    }
    public void InvokeDispLvUpPopup()
    {
        // Looks up the popup by the name it was given when it was made in CoroutineMoveExpMeter.
        rootObj.transform.FindChild("Sprite-LevelUpPopup").gameObject.SetActive(true);
    }
    
    
    
    IEnumerator CoroutineRewardExpLabelDisp(float value)
    {
        // The digit count of the float's text picks the lower bound of the shuffled values: 112
        // prints as "112", 3 digits, so the label shows random values from 100 up to 112.
        int digit = value.ToString().Length;
        
        int timerCnt = 0;
        int range = 0;
        if(2==digit){
            range = 10;
        }else if(3==digit){
            range = 100;
        }else if(4==digit){
            range = 1000;
        }else if(5==digit){
            range = 10000;
        }else{
            // Single-digit totals and totals of six or more digits use 0 as the lower bound.
            range = 0;
        }
        
        
        while(true)
        {
            
            yield return new WaitForSeconds(0.050F);
            timerCnt++;
            if(null == popup)
            {
                yield break;
            }
            
            //ラストにランダムのかっこを入れる、数値はrangeから
            int valueShuffle = Common.getRandomValue(range,Mathf.FloorToInt(value ) );

            popup.transform.FindChild("Label-Exp").gameObject.GetComponent<UILabel>().text = valueShuffle.ToString();
            // After 16 ticks of 0.05 s, about 0.8 s, the exact total replaces the shuffle.
            if(15 < timerCnt )
            {
                popup.transform.FindChild("Label-Exp").gameObject.GetComponent<UILabel>().text = value.ToString();
                StopCoroutine("CoroutineRewardExpLabelDisp");
            }
            
        }
    }
    
    
    
    IEnumerator CoroutineRewardMoneyDisp(float value)
    {
        int digit = value.ToString().Length;
        
        int timerCnt = 0;
        int range = 0;
        if(2==digit){
            range = 10;
        }else if(3==digit){
            range = 100;
        }else if(4==digit){
            range = 1000;
        }else if(5==digit){
            range = 10000;
        }else{
            range = 0;
        }
        
        while(true)
        {
            yield return new WaitForSeconds(0.050F);
            timerCnt++;
            
            //ラストにランダムのかっこを入れる、数値はrangeから
            int valueShuffle = Common.getRandomValue(range,Mathf.FloorToInt(value ) );
            
            if(null == popup)
            {
                StopCoroutine("CoroutineRewardMoneyDisp");
                yield break;
            }
            
            popup.transform.FindChild("Label-Money").gameObject.GetComponent<UILabel>().text = valueShuffle.ToString();
            // Money shuffles longer, 26 ticks or about 1.3 s, and checks for the popup only after
            // drawing the random value.
            if(25 < timerCnt )
            {
                popup.transform.FindChild("Label-Money").gameObject.GetComponent<UILabel>().text = value.ToString();
                StopCoroutine("CoroutineRewardMoneyDisp");
            }
        }
    }
    
    
}
