/*
 * Keeps ball textures and icons alive across scenes and serves them through static lookups keyed
 * by BallType; both lookups need Start to have run.
 */
using UnityEngine;

public class TextureHelper : MonoBehaviour
{
    static TextureHelper _instance;

    public Texture[] ballTextures;
    public Texture[] ballIcons;

    void Start()
    {
        _instance = this;

        DontDestroyOnLoad(gameObject);
    }

    public static Texture GetBallTexture(BallType ball)
    {
        if(ball == BallType.Basic)
        {
            return _instance.ballTextures[0];
        }

        // Basic maps to element 0, and any other type maps to index (int)ball - 2. For example, an
        // enum value of 3 reads element 1.
        return _instance.ballTextures[(int)ball - 2];
    }

    public static Texture GetBallIcon(BallType bT)
    {
        if (bT == BallType.Basic)
        {
            return _instance.ballIcons[0];
        }

        return _instance.ballIcons[(int)bT - 2];
    }
}
