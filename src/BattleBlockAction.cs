using UnityEngine;

/// <summary>
/// Its only behavior is removing this component on request.
/// </summary>
public class BattleBlockAction : MonoBehaviour {

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ThisDestory()
    {
        // Destroys only this component, not its GameObject.
        Destroy(this);
    }
}
