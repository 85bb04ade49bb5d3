using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The client half of every server request. Callers register the object and the method names that
/// receive the reply, then PostParam sends the fields as a form; the reply text goes to the receive
/// function, a failed request's error text to the error function, and a request that takes too long
/// to the time-out function (a null name: no call). One instance is kept across scene loads.
/// </summary>
public class WwwManageController : MonoBehaviour {

	// タイムアウトまでの秒数
	private const float TIME_OUT_SECONDS = 10.0f;

	private GameObject receiveObj;
	private string receiveFunc;
	private string errorFunc;
	private string timeOutFunc;
	private bool isLoadDisp;

	void Awake () {
		// シーンをまたいで存続させる
		DontDestroyOnLoad(gameObject);
	}

	public void RegisterReceiveObject (GameObject obj) {
		this.receiveObj = obj;
	}

	public void RegisterReceiveFunc (string func) {
		this.receiveFunc = func;
	}

	public void RegisterErrorFunc (string func) {
		this.errorFunc = func;
	}

	public void RegisterTimeOutFunc (string func) {
		this.timeOutFunc = func;
	}

	public void SetIsLoadDisp (bool disp) {
		this.isLoadDisp = disp;
	}

	public void PostParam (string url, Dictionary<string, string> param) {
		WWWForm form = new WWWForm();
		foreach (KeyValuePair<string, string> one in param) {
			form.AddField(one.Key, one.Value);
		}
		// 登録内容はリクエストごとに控えておく
		StartCoroutine(CoroutinePost(new WWW(url, form), receiveObj, receiveFunc, errorFunc, timeOutFunc, isLoadDisp));
	}

	private IEnumerator CoroutinePost (WWW www, GameObject target, string recvFunc, string errFunc, string toFunc, bool loadDisp) {
		// 通信中インジケータ
		GameObject loading = null;
		if (loadDisp && null != target) {
			loading = (GameObject)Instantiate(Resources.Load("Prefabs/LoadingLittle"), new Vector3(1, 1, 1), Quaternion.identity);
			loading.transform.parent = target.transform;
			loading.transform.localScale = new Vector3(1, 1, 1);
			loading.transform.localPosition = new Vector3(0, 0, 0);
			loading.name = "LoadingLittle";
		}

		float startTime = Time.time;
		while (!www.isDone) {
			if (TIME_OUT_SECONDS < Time.time - startTime) {
				Destroy(loading);
				if (null != target && null != toFunc) {
					target.SendMessage(toFunc);
				}
				yield break;
			}
			yield return null;
		}

		Destroy(loading);
		// 受信先がシーン遷移などで無くなっていれば何もしない
		if (null == target) {
			yield break;
		}
		if (!string.IsNullOrEmpty(www.error)) {
			Debug.Log("www error:" + www.error);
			if (null != errFunc) {
				target.SendMessage(errFunc, www.error);
			}
		} else if (null != recvFunc) {
			target.SendMessage(recvFunc, www.text);
		}
	}
}
