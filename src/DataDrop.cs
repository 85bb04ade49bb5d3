/// <summary>
/// Holds one enemy's drop table: four optional slots, each an [item type, item id] pair, filled by
/// SetDropItem for ranks 1–4 (other ranks are ignored). GetDropItemInfo rolls a random number and
/// returns the slot for that roll. The slot is the stored array itself, or null when that rank was
/// never set.
/// </summary>
public class  DataDrop {
		
	//member valiable
	
	private int 				enemyNo;
	private int[]				drop1 = null;
	private int[]				drop2 = null;
	private int[]				drop3 = null;
	private int[]				drop4 = null;
	
	
	public DataDrop(){
	}
	
	public int    GetEnemyNo(){
		return enemyNo;
	}
	
	public void    SetEnemyNo( int e ){
		enemyNo = e;
	}
	
	public void    SetDropItem( int ra, int iType, int itemId ){

		if( 1 == ra )
		{
			drop1 = new int[2];
			drop1[0] = iType;
			drop1[1] = itemId;
		}
		else if( 2 == ra )
		{
			drop2 = new int[2];
			drop2[0] = iType;
			drop2[1] = itemId;
		}
		else if( 3 == ra )
		{
			drop3 = new int[2];
			drop3[0] = iType;
			drop3[1] = itemId;
		}
		else if( 4 == ra )
		{
			drop4 = new int[2];
			drop4[0] = iType;
			drop4[1] = itemId;
		}
	}

	//ドロップアイテムを返してもらう
	public int[] GetDropItemInfo( int reduceValue )
	{

		int range = 101;
        if ( 0 < reduceValue )
        {
            range -= reduceValue;
        }
		
		//ドロップされるアイテムを判定
		int ran = Common.getRandomValue(1, range);
		
        UnityEngine.Debug.Log( "maxRange:" + range ); 
		
		if( 1 == ran )
		{
			return drop4;
		}
		else if( 9 >= ran )
		{
			return drop3;
		}
		else if( 30 >= ran )
		{
			return drop2;
		}
		else
		{
			return drop1;
		}
	}
}
