/*
 * Empty Unity component: its Start and Update hooks contain no code.
 */
using UnityEngine;

public class CharacterStatusController : MonoBehaviour
{

	void Start () 
    {
	}

	void Update () 
    {
	}
}
