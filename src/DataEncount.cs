/// <summary>
/// Holds one encounter: a stage id, a quest id and three enemy id slots that start at 0. Only
/// indexes 0 to 2 are valid; any other index throws.
/// </summary>
public class  DataEncount {
	
	//member valiable
	
	private int 				stage;
	private int 				quest;
	private int[]				enemyId = new int[3]{0,0,0};
	
	
	public DataEncount(){
	}

	public int    GetEnemyId( int idx ){
		return enemyId[idx];
	}
	
	public void    SetEnemyId( int idx, int eId ){
		enemyId[idx] = eId;	
	}
	
	public int    GetStage(){
		return stage;
	}
	
	public void    SetStage( int sid ){
		stage = sid;
		
	}
	//クエストのid情報を取得
	public int     GetQuest(){
		return quest;
	}
	
	//クエストのid情報を設定	
	public void    SetQuest( int qId ){
		quest = qId;
	}
}
