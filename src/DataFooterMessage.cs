/// <summary>
/// Holds one footer message, a number and its text, through plain accessors with no checks.
/// </summary>
public class  DataFooterMessage {
		
	//member valiable
	private uint mesNo;
	private string comment; //説明文

	public DataFooterMessage(){
	}

	public uint    GetNo(){
		return mesNo;
	}
	
	public string    GetComment(){
		return comment;
	}
	
	public void    SetNo( uint m ){
		mesNo = m;
	}
	
	public void    SetComment( string co ){
		comment = co;
	}


}
