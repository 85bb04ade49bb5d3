/// <summary>
/// Holds one quest record that starts empty and is filled through setters; the getters return each
/// value unchanged.
/// </summary>
public class DataQuest{
	private uint questNo;
	private uint stageNo;				//ステージ
	private uint payment;				//クエスト報酬金
	private string name;				//クエスト名
	private bool terminated;			//クエストの終了
	
	
	public DataQuest(){}
	
	
	public uint GetStageNo(){
		return stageNo;
	}
	public uint GetQuestNo(){
		return questNo;
	}
	public string GetName(){
		return name;
	}
	
	/// <summary>
	/// Stays false on a new instance until SetTerminated is called; payment and stage likewise read
	/// 0 until set.
	/// </summary>
	public bool GetTerminated(){
		return terminated;	
	}
	
	public uint GetPayment(){
		return payment;	
	}
	
	public void SetStageNo(uint sNo){
		stageNo = sNo;
		
	}
	
	public void SetQuestNo(uint qNo){
		questNo = qNo;
	}
	
	public void SetName(string qName){
		name = qName;
	}
	
	public void SetTerminated(bool terFlg){
		terminated = terFlg;
	}
	
	public void SetPayment(uint p){
		payment = p;	
	}
}
