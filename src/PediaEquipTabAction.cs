/*
 * On click, plays sound effect 5 and sends SpecialManageController tab 1 with the page digit taken
 * from this object's tag; a tag shorter than seven characters makes Substring throw.
 */
using UnityEngine;

public class PediaEquipTabAction : MonoBehaviour {
  
    GameObject spmc;//GameObjectSpecial thisPage

    // Use this for initialization
    void Start () {

        spmc = GameObject.Find("SpecialManageController").gameObject;
    }

    void OnClick()
    {
        string tag = transform.gameObject.tag;//スプライトに付加しているタグの文字列を取得
        int pageNum = int.Parse(tag.Substring(6, 1));//タグ文字列のうち7文字目の1文字のみを切り出し、それをint32に変換
        SoundManager.Instance.PlaySE(5);
        spmc.GetComponent<SpecialManageController>().ReceiveSelectTab(1, pageNum);
    
    }
}
