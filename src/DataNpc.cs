/// <summary>
/// Holds one NPC record that starts empty and is filled field by field through getter and setter
/// pairs, with no checks on the values stored.
/// </summary>
public class DataNpc{
	private int npcId;						//npc Id
	private string nName;					//npc名
	private string atName;					//npc ATLAS名
	private int eQuestId;					//遭遇クエスト  -1:無
	private string explanation;				//説明
	
	public DataNpc(){
		
	}
	
	public int GetNpcId(){
		return npcId;
	}
	
	public void SetNpcId(int nId){
		npcId = nId;
	}
	
	public string GetNpcName(){
		return nName;	
		
	}
	
	public void SetNpcName(string nn){
		nName = nn;
	}
	
	public string GetAtlasName(){
		return atName;	
		
	}
	
	public void SetAtlasName(string at){
		atName = at;
	}
	
	/// <summary>
	/// Reads and writes eQuestId; a new instance holds 0 here, not -1, until SetEncountId is
	/// called.
	/// </summary>
	public int GetEncountId(){
		return eQuestId;	
		
	}
	
	public void SetEncountId(int qId){
		eQuestId = qId;	
	}
	
	public string GetExplanation(){
		return explanation;
	}
	
	public void SetExplanation(string ex){
		explanation = ex;
	}
}
