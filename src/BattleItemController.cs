/*
 * Consumes a battle item from one of two item slots when clicked and applies its effect to
 * whichever battle controller the tutorial state selects. Awake caches scene objects and Start
 * resolves their components, so OnThisClick depends on both having run. A click derives the slot
 * from the object's tag, reads the slot's count and item id from the character settings, and
 * passes the looked-up item to UseItem. UseItem first decrements the slot and inventory and
 * refreshes the stock label, then dispatches on item type and plays a particle.
 */
using UnityEngine;

public class BattleItemController : MonoBehaviour {
    private BattleManageController bmcS;
    private TutorialBattleManageController tbmcS;
    private GameObject itemSlotObj;

    private GameObject cds;

    private DataCharacterStatus charaData;
    private DataCharacterSetting charaSetData;
    private DataCharacterAllInventry charaItem ;
    private LoadXmlData loadXmlObj ;

	void Awake() {
        this.cds = GameObject.Find("CharacterDataSetting").gameObject;
        this.loadXmlObj = GameObject.Find("AllDataList").gameObject.GetComponent<LoadXmlData>();
        this.charaData = GameObject.Find("CharacterDataStatus").gameObject.GetComponent<DataCharacterStatus>();
	}

    // Use this for initialization
    void Start()
    {
        this.charaSetData = this.cds.GetComponent<DataCharacterSetting>();
        this.charaItem = GameObject.Find("CharacterInventryManageController").GetComponent<DataCharacterAllInventry>();

        // Only one controller reference is filled: tutorial value 99 selects the regular battle
        // controller and any other value the tutorial one, and UseItem tests the same value to
        // pick it.
        if (this.charaData.GetTutorial() == 99) {
            this.bmcS = GameObject.Find("BattleManageController").gameObject.GetComponent<BattleManageController>();
        } else {
            this.tbmcS = GameObject.Find("TutorialBattleManageController").gameObject.GetComponent<TutorialBattleManageController>();
        }
    }

    public void OnThisClick()
    {
        // The ninth character of the tag is the slot digit, so a tag whose ninth character is '2'
        // gives slotIdx 1; a shorter tag or a non-digit there throws.
        string slot = this.gameObject.tag.Substring(8, 1);
        int slotIdx = int.Parse(slot) - 1;
        int itemCnt = this.charaSetData.GetItemSlotItemCount(slotIdx);
        
        // An empty slot does nothing: no count change, no effect, no particle.
        if (itemCnt < 1) {
            return;
        }

        int useItemId = this.charaSetData.GetItemSlotItemId(slotIdx);
        DataItem useItem = this.loadXmlObj.GetItemsInfo((uint)useItemId);

        this.UseItem(slotIdx, useItem);
    }

    private void UseItem(int idx, DataItem di) {
        // The count drops before the effect runs, so an item type with no matching case is still
        // consumed and still plays its particle.
        this.DecreaseCharaItem(idx, (int)di.GetItemNo());

        switch (di.GetItemType()) {
            case 1:
            case 2:// Life
                // Every type calls bmcS when tutorial is 99 and tbmcS otherwise, the one that is set.
                if (this.charaData.GetTutorial() == 99) {
                    this.bmcS.WrapperRecoveryLife(di.GetEffect());
                } else {
                    this.tbmcS.WrapperRecoveryLife(di.GetEffect());
                }
                break;
            case 3:// Attack UP
                if (this.charaData.GetTutorial() == 99) {
                    this.bmcS.WrapperIncreaseAttack(di.GetEffect(), 20f);
                } else {
                    this.tbmcS.WrapperIncreaseAttack(di.GetEffect(), 20f);
                }
                break;
            case 4:// Deffence UP
                if (this.charaData.GetTutorial() == 99) {
                    this.bmcS.WrapperIncreaseDeffence(di.GetEffect(), 20f);
                } else {
                    this.tbmcS.WrapperIncreaseDeffence(di.GetEffect(), 20f);
                }
                break;
            case 5:// Attack DOWN
                if (this.charaData.GetTutorial() == 99) {
                    this.bmcS.WrapperDecreaseAttack(di.GetEffect(), 20f);
                } else {
                    this.tbmcS.WrapperDecreaseAttack(di.GetEffect(), 20f);
                }
                break;
            case 6:// Deffence DOWN
                if (this.charaData.GetTutorial() == 99) {
                    this.bmcS.WrapperDecreaseDeffence(di.GetEffect(), 20f);
                } else {
                    this.tbmcS.WrapperDecreaseDeffence(di.GetEffect(), 20f);
                }
                break;
            case 7:// Percent Life
                if (this.charaData.GetTutorial() == 99) {
                    this.bmcS.WrapperPercentRecoveryLife(di.GetEffect());
                } else {
                    this.tbmcS.WrapperPercentRecoveryLife(di.GetEffect());
                }
                break;
            default: break;
        }

        // Slot indices other than 0 and 1 keep whatever itemSlotObj held from an earlier use.
        if (idx == 0) {
            this.itemSlotObj = GameObject.Find("BattleItem1").gameObject;
        } else if (idx == 1) {
            this.itemSlotObj = GameObject.Find("BattleItem2").gameObject;
        }

        float tmpX, tmpY;
        // Types 5 and 6 play at the fixed point (0, 340) with the last flag true; other types play
        // at the used slot's position with it false. The path includes the type, so type 3 loads
        // BattleItem/BattleItem3/UseItem.
        if ((di.GetItemType() == 5) || (di.GetItemType() == 6)) {
            tmpX = 0f;
            tmpY = 340f;

            ParticleSetting.StartParticle(("BattleItem/BattleItem" + di.GetItemType() + "/UseItem"), (new Vector3(1.0f, 1.0f, 1.0f)), (new Vector3(tmpX, tmpY, 0f)), true);
        } else {
            tmpX = this.itemSlotObj.transform.position.x;
            tmpY = this.itemSlotObj.transform.position.y;

            ParticleSetting.StartParticle(("BattleItem/BattleItem" + di.GetItemType() + "/UseItem"), (new Vector3(1.0f, 1.0f, 1.0f)), (new Vector3(tmpX, tmpY, 0f)), false);
        }
    }

    /// <summary>
    /// Writes the decremented count back to the slot, removes one of this item id from the full
    /// inventory, then refreshes the matching BattleItem1 or BattleItem2 entry under ItemStock.
    /// </summary>
    private void DecreaseCharaItem(int itemIdx, int itemId) {
        int cnt = this.charaSetData.GetItemSlotItemCount(itemIdx);

        cnt--;

        this.charaSetData.SetItemSlotItemCount(itemIdx, cnt);
        this.charaItem.DecreaseCharacterItem(itemId);

        GameObject itemDetail = GameObject.Find("ItemStock").gameObject.transform.FindChild("BattleItem" + (itemIdx + 1)).gameObject;
        // At zero or below the stock label is hidden and the icon reset; otherwise the count shows
        // as two digits, so 5 becomes 05 and 12 stays 12.
        if (0 >= cnt) {
            itemDetail.transform.FindChild("Label-ItemStock").gameObject.SetActive(false);
            itemDetail.transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = "item_icon_0000";
        } else {
            itemDetail.transform.FindChild("Label-ItemStock").gameObject.GetComponent<UILabel>().text = string.Format("{0:D2}", cnt);
        }
    }

}
