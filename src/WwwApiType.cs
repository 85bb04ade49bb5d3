/// <summary>
/// Request types posted to the game server as "type".
/// </summary>
public enum WwwApiType {
	// ユーザー登録・編集
	TYPE_USER_EDIT = 1000,
}
