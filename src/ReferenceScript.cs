using UnityEngine;

/// <summary>
/// The quest sprites, looked up by name.
/// </summary>
public class ReferenceScript : MonoBehaviour
{
    public Sprite[] sprites;

    public Sprite GetSprite(string spriteName)
    {
        foreach (Sprite sprite in sprites)
        {
            if (sprite.name == spriteName)
            {
                return sprite;
            }
        }
        return null;
    }
}
