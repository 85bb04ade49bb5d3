/*
 * Computes damage as attack plus a random swing within 5% of attack either way, minus defense,
 * then scales it by scoreDbl read as a percentage and floors it.
 */
using UnityEngine;

public class BattleModel {

	public BattleModel(){}


        
    // ダメージ計算
    public static int CalculateBattleDamage(int atkVal, int defVal, int scoreDbl){
        int damageVal = 0;
        float doubleRate = scoreDbl * 0.01F;
        float atkFluctuation = atkVal*0.05F;
        float atkFlucMin = atkFluctuation*-1.0F;
        
        
        int atkFlucValue = Common.getRandomValue( Mathf.FloorToInt( atkFlucMin ) , Mathf.FloorToInt( atkFluctuation ) );
        damageVal = atkVal + atkFlucValue - defVal;
               
        // Example: atk 100, def 40, swing +3, scoreDbl 150 gives (100 + 3 - 40) * 1.5 = 94.5,
        // which floors to 94.
        damageVal = Mathf.FloorToInt( (damageVal * doubleRate ) );
        
        // Any result of 1 or less, including negatives, is replaced by Common.getRandomValue(1,5).
        if(1>=damageVal)
        {
             damageVal = Common.getRandomValue(1,5);
        }
        
        return damageVal;
    }

}
