/// <summary>
/// Holds one skill record filled through setters; all values come back unchanged, with no range
/// checks on type, cost or effect time.
/// </summary>
public class DataSkill{
	private uint skillNo;
	private string name;
	private uint type = 0;//0:回復 1:バフ
	private uint effect;
	private uint effectTime;
	private string explanation;
	private uint cost; 
	
	
	
	
	public DataSkill(){}
	
	public string GetName(){
		return name;
	}
	
	public void SetName(string n){
		name = n;
	}
	
	public string GetExplanation(){
		return explanation;
	}
	
	public void SetExplanation(string e){
		explanation = e;
	}
	
	/// <summary>
	/// Returns the type field, which starts at 0 on a new instance, so an unset skill reads as the
	/// first listed type.
	/// </summary>
	public uint GetSkillType(){
		return type;
	}
	
	public void SetSkillType(uint t){
		type = t;
	}
	
	public uint GetCost(){
		return cost;
	}
	
	public void SetCost(uint co){
		cost = co;
	}
	
	public uint GetSkillNo(){
		return skillNo;
	}
	
	public void SetSkillNo(uint sk){
		skillNo = sk;
	}
	
	public uint GetEffect(){
		return effect;
	}
	
	public void SetEffect(uint ef){
		effect = ef;
	}
	
	public uint GetEffectTime(){
		return effectTime;
	}
	
	public void SetEffectTime(uint eft){
		effectTime = eft;
	}
}
