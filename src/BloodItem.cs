/*
 * Receives the tweened value through UpdateBlood and uses it as the alpha of both sprites.
 */
using UnityEngine;

public class BloodItem : MonoBehaviour
{
    public SpriteRenderer blood;
    public SpriteRenderer blood2;

    void UpdateBlood(float val)
    {
        blood.color = new Color(blood.color.r, blood.color.g, blood.color.b, val);
        blood2.color = new Color(255, 255, 255, val);
        
    }
}
