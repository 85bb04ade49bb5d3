/// <summary>
/// Holds one stage record, linking a stage number to its name, atlas names and background image
/// name, all set and read through accessor pairs.
/// </summary>
public class DataStage{
	private uint stageNo;				
	private string name;				//ステージ名
	private string atName;				//ATLAS名
	private string atListName;			//ATLAS ListName
	private string bgName; 				//背景画像名
	
	public DataStage(){}
	
	public uint GetStageNo(){
		return stageNo;
	}
	
	public void SetStageNo(uint sNo){
		stageNo = sNo;	
	}
	
	/// <summary>
	/// The stage name accessors carry the St prefix but read and write the plain name field.
	/// </summary>
	public string GetStName(){
		
		return name;	
	}
	public void SetStName(string s){
		name = s;
	}
	
	public string GetAtlasName(){
		return atName;	
	}
	
	public void SetAtlasName(string s){
		atName = s;
		
	}
	
	public string GetAtlasListName(){
		return atListName;
	}
	
	public void SetAtlasListName(string s){
		atListName = s;
	}
	
	public string GetBgName(){
		return bgName;
	}
	
	public void SetBgName(string b){
		bgName = b;
	}
}
