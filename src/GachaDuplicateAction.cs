/*
 * Marks a duplicate gacha icon. Half a second after Start, it swaps the icon's sprite to
 * item_icon_0035 from the items atlas and plays a particle burst at the icon's local x and y.
 */
using UnityEngine;
public class GachaDuplicateAction : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Particle setup runs here so it is ready before StartParticle is called in
        // ChangeIconSubrogation.
        ParticleSetting.InitParticleSetting();
        Invoke("ChangeIconSubrogation", 0.5f);
    }

    void ChangeIconSubrogation()
    {
        GameObject go = Resources.Load("Atlas/ItemsAtlas", typeof(GameObject)) as GameObject;
        gameObject.GetComponent<UISprite>().atlas = go.GetComponent<UIAtlas>();
        gameObject.GetComponent<UISprite>().spriteName = "item_icon_0035";
        ParticleSetting.StartParticle("BattlePanelSuccess/BattlePanelSuccess", new Vector3(4, 4, 5), new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, 0), true);
        
    }

    
}
