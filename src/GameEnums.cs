/// <summary>
/// Custom skill ids: the rise values kept in DataCharacterStatus (GetRiseValue/SetRiseValue).
/// </summary>
public enum eCustomSkill {
	CS_RISE_EXP = 101,
	CS_RISE_COIN = 102,
	CS_RISE_RARE = 103,
}

/// <summary>
/// Fashion kinds: the f_type of the fashion data and the fashion tabs.
/// </summary>
public enum eFashionType {
	FACE = 1,
	HEAD = 2,
	TOP = 3,
	BOTTOM = 4,
	ACCESSARY = 5,
}

/// <summary>
/// Kataribedia (encyclopedia) categories, the kinds GameSaveLoadManage saves.
/// </summary>
public enum KataribediaCategory {
	CATE_ITEM = 1,
	CATE_WEAPON = 2,
	CATE_ARMOR = 3,
	CATE_FASHION = 5,
	CATE_EMEMY = 6,
	CATE_NPC = 7,
}
