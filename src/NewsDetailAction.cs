/*
 * On click, parses the news id shown in the child Label-NewsId, plays sound effect 5 and has
 * SpecialManageController display that news item's detail.
 */
using UnityEngine;

public class NewsDetailAction : MonoBehaviour {
    
    GameObject spmc;//GameObjectSpecial thisPage

    // Use this for initialization
    void Start () {
	    	spmc = GameObject.Find("SpecialManageController").gameObject;
		}
		
    void OnClick() {

        string newsId = transform.gameObject.transform.FindChild("Label-NewsId").GetComponent<UILabel>().text;
        int nId = int.Parse(newsId);
        
        SoundManager.Instance.PlaySE(5);
        spmc.GetComponent<SpecialManageController>().DispNewsDetail(nId);
    }

}
