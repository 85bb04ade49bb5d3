/// <summary>
/// キー属性の種類を表すclass
/// </summary>
public class SsKeyAttrDesc
{
    /// <summary>
    /// Stores the key kind, value type and cast type as given, with no checks.
    /// </summary>
    public SsKeyAttrDesc(SsKeyAttr a, SsKeyValueType v, SsKeyCastType c)
    {
        this.Attr = a;
        this.ValueType = v;
        this.CastType = c;
    }

    /// <summary>
    /// キーの情報（種類）を参照もしくは設定する
    /// </summary>
    public SsKeyAttr Attr { get; set; }

    /// <summary>
    /// キーの値の型（拡張性のため）
    /// </summary>
    public SsKeyValueType ValueType { get; set; }

    /// <summary>
    /// キーの値のキャスト時の型（現状は整合性保護のための冗長属性）
    /// </summary>
    public SsKeyCastType CastType { get; set; }

    public bool NeedsInterpolatable
    {
        get
        {
            // Only the User, Sound and Param value types report false, and every other value type
            // reports true.
            switch (this.ValueType)
            {
                case SsKeyValueType.User:
                case SsKeyValueType.Sound:
                case SsKeyValueType.Param:
                    return false;

                default:
                    return true;
            }
        }
    }
}
