using UnityEngine;

/// <summary>
/// The script that the gray popup layer (Prefabs/PopupGrayLayer) carries. The pages that lay the
/// layer under their own list objects remove it right after creating it; nothing calls it.
/// </summary>
public class PopupLayerAction : MonoBehaviour {
}
