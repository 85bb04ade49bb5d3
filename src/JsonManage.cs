/*
 * Keeps one persistent object that converts between JSON text and MiniJSON lists or string-keyed
 * dictionaries.
 */
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

public class JsonManage : MonoBehaviour {

	public static bool created = false;
	
	private void Awake() {
		
		// The static flag survives scene loads, so only the first instance is kept and later
		// copies destroy themselves.
		if(!created) {
			DontDestroyOnLoad(this.gameObject);
			created = true;
		} else {
			Destroy(this.gameObject);
		}
	}

	public IList GetJsonCloverShop(string strList)
	{
		IList json;
		// The JSON must have an array at the top level, or this cast throws.
		json = (IList)Json.Deserialize(strList);
		return json;
	}

	public IList GetJsonDecode(string strList)
	{
		IList json;
		json = (IList)Json.Deserialize(strList);
		return json;
	}

	public string SetJsonEncodeGameData(Dictionary<string,object> tarData)
	{
		string json = Json.Serialize(tarData);
		return json;
	}

	public Dictionary<string,object> GetJsonDecodeGameData(string strList)
	{
		// The JSON must have an object at the top level, or this cast throws.
		return (Dictionary<string,object>)Json.Deserialize(strList);
	}


}
