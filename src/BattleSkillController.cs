/*
 * Fires the character's battle skill. OnThisClick picks the live battle controller and the skill
 * id: BattleManageController when it exists, otherwise the tutorial controller. UseSkill then
 * marks the skill as used, plays a sound and dispatches on the skill type. BattlePopupAction calls
 * OnThisClick from its Left3 button.
 */
using UnityEngine;

public class BattleSkillController : MonoBehaviour {
    
    private GameObject bmc;//BattleManageController
    private GameObject tbmc;//TutorialBattleManageController
    private GameObject cds;//CharacterDataSetting
    
    
    private BattleManageController bmcS;
    private TutorialBattleManageController tbmcS;
    DataCharacterSetting charaSetData;
    
    
    
    private LoadXmlData loadXmlObj;

    void Awake()
    {
        cds = GameObject.Find("CharacterDataSetting");
        loadXmlObj = GameObject.Find("AllDataList").gameObject.GetComponent<LoadXmlData>();
    }
    
	void Start () {
        ParticleSetting.InitParticleSetting();
	}

    public void OnThisClick()
    {
        // Fetched on each click from the object found in Awake.
        charaSetData = cds.GetComponent<DataCharacterSetting>();
        
        uint skill_id=0;
        
        // A normal battle uses the skill set on the character; the tutorial always uses skill 1.
        if (null != GameObject.Find("BattleManageController"))
        {
            bmc = GameObject.Find("BattleManageController");
            bmcS = bmc.GetComponent("BattleManageController") as BattleManageController;
            skill_id = charaSetData.GetSetSkill();
        }
        else
        {
            tbmc = GameObject.Find("TutorialBattleManageController");
            tbmcS = tbmc.GetComponent<TutorialBattleManageController>();
            skill_id = 1;
        }

        
        
        
        // The record for skill_id drives everything in UseSkill.
        DataSkill dataSkill = loadXmlObj.GetSkillsInfo(skill_id);
        
        UseSkill(dataSkill);
        
        
    }
    
    private void UseSkill(DataSkill ds)
    {
        Debug.Log("useSkill name:" + ds.GetName() + " skill_id:"+ds.GetSkillType());
        
        // The same presence check as in OnThisClick picks which controller receives the skill type
        // and cost.
        if(null != GameObject.Find("BattleManageController"))
        {
            //ボタンを薄くする
            bmcS.SetSkillUseStatus((int)ds.GetSkillType(), ds.GetCost() );

        }else{

            //ボタンを薄くする
            tbmcS.SetSkillUseStatus((int)ds.GetSkillType(), ds.GetCost() );
        }
        
        SoundManager.Instance.PlaySE(15);
        
        // Types 1 to 9 map to controller wrappers, which take GetEffect and, for timed effects,
        // GetEffectTime; any other type gets only the status update and the sound.
        switch(ds.GetSkillType())
        {
            // Only type 1 has a tutorial branch; types 2 to 9 call bmcS, which OnThisClick assigns
            // only when BattleManageController exists.
            case(1):
                //一回復
                if(null != GameObject.Find("BattleManageController"))
                {
                    bmcS.WrapperRecoveryLife(ds.GetEffect());
                }else{
                    tbmcS.WrapperRecoveryLife(ds.GetEffect());
                    
                }
                // Types 1 and 2 play the same recovery particle.
                ParticleSetting.StartParticle("BattleItem/BattleItem2/UseItem", new Vector3(1.1F, 1.1F, 1.0F), new Vector3(200, 80, 0), true);
                break;
            case(2):
                bmcS.WrapperPercentRecoveryLife(ds.GetEffect());
                ParticleSetting.StartParticle("BattleItem/BattleItem2/UseItem", new Vector3(1.1F, 1.1F, 1.0F), new Vector3(200, 80, 0), true);
                break;
            case(3):
                bmcS.WrapperEnemyAttackSlow(ds.GetEffect(), (float)ds.GetEffectTime() );
                break;
            case(4):
                bmcS.WrapperEnemyAttackStop(ds.GetEffect(), (float)ds.GetEffectTime() );
                break;
            case(5):
                bmcS.WrapperCharaScoreSlow(ds.GetEffect(), (float)ds.GetEffectTime() );
                break;
            case(6):
                bmcS.WrapperCharaScoreMax(ds.GetEffect(), (float)ds.GetEffectTime() );
                break;
            case(7):
                // Guard takes only the effect value, with no duration.
                bmcS.WrapperDamageGuard(ds.GetEffect() );
                break;
            case(8):
                bmcS.WrapperIncreaseAttack(ds.GetEffect(), (float)ds.GetEffectTime() );
                break;
            case(9):
                bmcS.WrapperIncreaseDeffence(ds.GetEffect(), (float)ds.GetEffectTime() );
                break;
            default:
                break;
        }
    }
}
