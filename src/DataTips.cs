/// <summary>
/// Holds one help tip page, with its ids, page number, title and detail text set one by one and
/// read back unchanged.
/// </summary>
public class DataTips{
	private int tipsId;
	private int helpId;
	private int page;
	private string title;
	private string detail;
		
	
	
	
	
	public DataTips(){}
	
	public int GetTipsId(){
		return tipsId;
	}
	
	public void SetTipsId(int ti){
		tipsId = ti;
	}
	
	public int GetHelpId(){
		return helpId;
	}
	
	public void SetHelpId(int he){
		helpId = he;
	}
	
	/// <summary>
	/// Page is a signed int with no bounds check, so zero or negative values are kept as given.
	/// </summary>
	public int GetPage(){
		return page;
	}
	
	public void SetPage(int p){
		page = p;
	}
	
	public string GetTitle(){
		return title;
	}
	
	public void SetTitle(string tit){
		title = tit;
	}
	
	public string GetDetail(){
		return detail;
	}
	
	public void SetDetail(string d){
		detail = d;
	}
}
