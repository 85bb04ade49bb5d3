/*
 * Advances a SpriteStudio animation one clip per tap and destroys itself after the last; with
 * useScene 1 it also sends ReceiveGachaComp to ShopManageController.
 */
using UnityEngine;

public class SsTouchNextAnimation : MonoBehaviour {
    private Script_SpriteStudio_PartsRoot ssSpObj;
    public int useScene;
    private int nowAnimeNo;

	void Awake() {
        nowAnimeNo = 1;

        ssSpObj = this.gameObject.transform.FindChild("root").GetComponent<Script_SpriteStudio_PartsRoot>();
	}
	
	void Start() {
        // for animation callback
        ssSpObj.FunctionPlayEnd = FinishedThisAnimation ;
	}
	
	void Update() {
        if (Input.GetMouseButtonDown(0)) {
            // Uses >=, so with three animations taps play anime_2 and anime_3 and the third tap
            // ends it.
            if (nowAnimeNo >= ssSpObj.GetAnimationTotalCount()) {
                ssSpObj.AnimationStop();

                if (1 == useScene) {
                    GameObject smc = GameObject.Find("ShopManageController").gameObject;
                    smc.SendMessage("ReceiveGachaComp");
                }
                Destroy(this.gameObject);

                return;
            }

            SoundManager.Instance.PlaySE(8);

            int nextAnimeId = ssSpObj.AnimationGetIndexNo("anime_" + (nowAnimeNo + 1));
            ssSpObj.AnimationStop();
            ssSpObj.AnimationNo = nextAnimeId;
            ssSpObj.AnimationPlay(nextAnimeId, 0, ssSpObj.FrameNoInitial, -1);

            nowAnimeNo++;
        }
	}

    /// <summary>
    /// アニメーションが終了した際に呼ばれるコールバック関数
    /// </summary>
    public bool FinishedThisAnimation(GameObject thisObj) {
        // With useScene 1, ReceiveGachaComp can be sent both here and again from the final tap in
        // Update.
        if (1 == useScene) {
            GameObject smc = GameObject.Find("ShopManageController").gameObject;
            smc.SendMessage("ReceiveGachaComp");
        }

        return false;
    }
}
