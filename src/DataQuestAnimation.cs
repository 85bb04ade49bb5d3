/// <summary>
/// Holds one quest animation record set field by field; the play type is kept as a free string, so
/// any value is accepted.
/// </summary>
public class DataQuestAnimation{
	private int questId;			//クエストID
	private string playType;		//プレイタイプ(normal or encount)
	private int animationCnt;		//アニメーション回数
	
	public DataQuestAnimation(){
		
	}
	
	public int GetQuestId(){
		return questId;
	}
	
	public string GetPlayType(){
		return playType;
	}
	
	public int GetAnimationCnt(){
		return animationCnt;
	}
	
	public void SetQuestId(int qId){
		questId = qId;
	}
	
	public void SetPlayType(string pType){
		playType = pType;
	}
	
	public void SetAnimationCnt(int animCnt){
		animationCnt = animCnt;
	}
}
