/// <summary>
/// Holds one tutorial message line: tutorial number, message number, an arrow event code and the
/// text, each with a plain getter and setter.
/// </summary>
public class DataTutorialMessage{
	private int tutorialNo;
	private int mesNo;
	private int aEvent;
	private string tText;
	
	public DataTutorialMessage(){}

    public int GetTutorialNo()
    {
        return tutorialNo;
    }

    public void SetTutorialNo(int t)
    {
        tutorialNo = t;
    }

    public int GetMesNo()
    {
        return mesNo;
    }

    public void SetMesNo(int m)
    {
        mesNo = m;
    }
	
	/// <summary>
	/// The arrow event accessors read and write the aEvent field; the code gives its values no
	/// meaning.
	/// </summary>
	public int GetArrowEvent()
    {
        return aEvent;
    }

    public void SetArrowEvent(int e)
    {
        aEvent = e;
    }
	
	public string GetText()
    {
        return tText;
    }

    public void SetText(string t)
    {
        tText = t;
    }
}
