using UnityEngine;

// One piece of an avatar: its slot, the asset it is made from, the child of the avatar it hangs
// on (the root when empty or "nil") and the name the made object gets (the asset's when empty).
public class AvatarParts
{
    public AvatarPartsType m_type;
    public string m_path;
    public string m_point;
    public string m_name;
    public Object m_asset;
}
