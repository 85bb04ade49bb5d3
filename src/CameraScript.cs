using UnityEngine;
using System.Collections;

//引数付きのアニメーションの場合は、
//Hashtableを作って値をセットしていきます
// i と _ でほとんど判断が可能です


public class CameraScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
		//hashtableを作ります
		Hashtable args = new Hashtable();
		
		//x軸の振動をセット
		args.Add ("x", 1f);
		
		//y軸の振動をセット
		args.Add ("y", 1f);
		
		//振動の時間
		args.Add ("time", 1f);
		
		//揺れを発生させます
		iTween.ShakePosition(this.gameObject, args);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
