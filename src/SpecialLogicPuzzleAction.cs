/*
 * On click, parses the id in the child Label-LogicId and asks SpecialManageController for that
 * logic puzzle's detail, passing the id minus one, so label 1 gives 0.
 */
using UnityEngine;

public class SpecialLogicPuzzleAction : MonoBehaviour {

    SpecialManageController spmc;
    // Use this for initialization
    void Start () {
        spmc = GameObject.Find("SpecialManageController").gameObject.GetComponent<SpecialManageController>();
    }

    void OnClick() {
        //詳細ページへ遷移
        int logId = int.Parse(gameObject.transform.FindChild("Label-LogicId").gameObject.GetComponent<UILabel>().text);
        spmc.GetComponent<SpecialManageController>().DispLogicPuzzleDetail(logId - 1);
    }
}
