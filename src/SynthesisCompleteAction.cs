/*
 * On click, removes this object and any "Sprite-blockLayer" child of "Synthesis", then tells the
 * controller synthesis has finished.
 */
using UnityEngine;

public class SynthesisCompleteAction : MonoBehaviour {

    private GameObject snmc, rootObj;

    public SynthesisCompleteAction () {}

    void Start () {
        snmc = GameObject.Find ("SynthesisManageController");
        rootObj = GameObject.Find ("Synthesis");
    }
    void OnClick () {
        Destroy (gameObject);
        // The null check skips the destroy when no block layer child exists.
        if (null != rootObj.transform.FindChild ("Sprite-blockLayer")) {
            Destroy (rootObj.transform.FindChild ("Sprite-blockLayer").gameObject);
        }
        snmc.SendMessage ("ReceiveFinishSynthesis");
    }
}
