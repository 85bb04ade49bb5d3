using System;
using UnityEngine;

public class Common {
	/****************************************************************************/
	/*概要  ：コンストラクタ
	
	引数  ：なし
	戻り値：なし
	
	*/
	/****************************************************************************/
	
	public Common()
	{
	}
	
	/****************************************************************************/
	/*概要  ：ランダム値取得処理
	
	引数  ：int from, int to
	戻り値：int
	
	*/
	/****************************************************************************/
	public static int getRandomValue(int from, int to)
	{
		return UnityEngine.Random.Range( from, to );
	}
	
	/****************************************************************************/
	/*概要  ：値を比較した場合の判定を行うメソッド
	
	引数  ：int baseVal, int nextVal
	戻り値：int
	
	比較値の差１以下を返す
	
	*/
	/****************************************************************************/
	public static int DiffValueJudge( int baseVal, int nextVal )
	{
		int returnVal = 0;
		
		//擬岩値が同じ数であった場合は、変更なしで返す
		if ( baseVal == nextVal )
		{
			return returnVal;
		}
		else if ( baseVal < nextVal )
		{
			returnVal = 1;
		}
		else if ( baseVal > nextVal )
		{
			returnVal = -1;
		}
		
		return returnVal;
	}
	
	/****************************************************************************/
	/*概要  ：レベルアップを管理
	
	引数  ：int elv, int r
	戻り値：int
	
	強化レベルとレア度から、次のlvまでに必要な経験値を返す
	*/
	/****************************************************************************/
	public static int CalculateNextExp( int elv , int r )
	{
		int hold = 0;
		int initial = 0;
		int throttle = 0;
		
		switch( r )
		{
		case 1:
			initial = 3;
			throttle = 2;
			break;
		case 2:
			initial = 6;
			throttle = 3;
			break;
		case 3:
			initial = 15;
			throttle = 4;
			break;
		case 4:
			initial = 30;
			throttle = 5;
			break;
		case 5:
			initial = 65;
			throttle = 10;
			break;
		case 6:
			initial = 100;
			throttle = 0;
			break;
		default:
			break;
		}
		
		hold = initial;
		
		for( int i = 0; i < elv; i++ )
		{
			hold += throttle;
		}
		
		return hold;
	}
	
	/****************************************************************************/
	/*概要  ：時間を表示用に変更
	
	引数  ：時間
	戻り値：変換した文字列
	
	*/
	/****************************************************************************/
	public static string ConvertGmtStrToJstStr( string timeStr )
	{
		string returnStr;
		
		DateTime time = System.DateTime.Parse( timeStr, null, System.Globalization.DateTimeStyles.AdjustToUniversal );
		returnStr = time.AddHours( 9 ).ToString( "yyyy-MM-dd HH:mm:ss");

		Debug.Log( "time:" + returnStr );
		return returnStr;
	}

	/****************************************************************************/
	/*概要  ：エスケープされたテキストをデコード(主にIDFromAppleに使用)
	
	引数  ：文字列
	戻り値：デコードされた文字列
	
	*/
	/****************************************************************************/
	public static string DecodeHtmlChars(string source){
		string[] arr = source.Split(new string[] { "&" }, StringSplitOptions.None);
		for (int i = 1; i < arr .Length; i++)
		{
			int end = arr[i].IndexOf(';');
			if (end < 0)
			{
				arr[i] = "&" + arr[i];
				continue;
			}
			string hex = arr[i].Substring(0, end);
			try {
				int n = System.Convert.ToInt32(hex, 16);
				arr[i] = (char)n + arr[i].Substring(end + 1);
			}
			catch {
				arr[i] = "&" + arr[i];
			}
		}
		return string.Join(string.Empty, arr);
	}

	/****************************************************************************/
	/*概要  ：Bundle Version取得
	
	引数  ：なし
	戻り値：BundleVersion
	
	*/
	/****************************************************************************/
	public static string GetBundleVersion()
	{
		string bundleVersion = string.Empty;

#if UNITY_ANDROID
		AndroidJavaClass up = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject> ("currentActivity");
		AndroidJavaObject context       = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
		AndroidJavaObject packageManager = context.Call<AndroidJavaObject> ("getPackageManager");
		AndroidJavaObject packageInfo = packageManager.Call<AndroidJavaObject> ("getPackageInfo", context.Call<string> ("getPackageName"), packageManager.GetStatic<int> ("GET_ACTIVITIES"));
		string versionName = packageInfo.Get<string> ("versionName");
		bundleVersion = versionName;
#elif UNITY_IPHONE
		bundleVersion = Application.version;
		
#endif
		return bundleVersion;
	}

	/****************************************************************************/
	/*概要  ：クエスト記録から評価を判定
	
	引数  ：クエスト記録
	戻り値：評価
	
	*/
	/****************************************************************************/
	public static string GetResultRank( string nStr )
	{
		string rank = string.Empty;
		//記録から順位を判定
		if( String.Compare( nStr, "00:40" ) < 0 )
		{
			rank = "s";
		}
		else if( String.Compare( nStr, "01:00" ) < 0 )
		{
			rank = "a";
		}
		else if( String.Compare( nStr, "01:30" ) < 0 )
		{
			rank = "b";
		}
		else
		{
			rank = "c";
		}
		
		return rank;
	}
}
