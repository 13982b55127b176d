/// <summary>
/// 覚醒素材の種類(v3_arouse_data.use_material_type_array)。ユニット・キャラのカードは 3。
/// </summary>
public enum USE_MATERIAL_TYPE
{
    MATERIAL_UNIT = 3,
}
