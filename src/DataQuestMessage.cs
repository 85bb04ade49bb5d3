/// <summary>
/// Holds one line of quest dialogue, keyed by quest, animation and message numbers, and set and
/// read through plain accessor pairs.
/// </summary>
public class DataQuestMessage{
	private int questId;			//クエストID
	private int animNo;				//アニメーションNo
	private int mesNo;				//メッセージNo
	private string charaDirection;	//キャラ向き
	private string charaText;		//メッセージ文章
	
	public DataQuestMessage(){
		
	}
	
	public int GetQuestId(){
		return questId;
	}
	
	public int GetAnimNo(){
		return animNo;
	}
	
	public int GetMesNo(){
		return mesNo;
	}
	
	/// <summary>
	/// The Direction and Text accessors map to charaDirection and charaText; their names differ
	/// from the fields.
	/// </summary>
	public string GetDirection(){
		return charaDirection;
	}
	
	public string GetText(){
		return charaText;
	}
	
	public void SetQuestId(int q){
		questId = q;
	}
	
	public void SetAnimNo(int a){
		animNo = a;
	}
	
	public void SetMesNo(int m){
		mesNo = m;
	}
	
	public void SetDirection(string d){
		charaDirection = d;
	}
	
	public void SetText(string t){
		charaText = t;
	}
}
