/// <summary>
/// Texture slots of a parts material, in the order of the material table's texture columns.
/// </summary>
public enum shaderTexture
{
    _MainTex,
    _NMGTex,
}
