// Stand-ins for 2D Toolkit (tk2d), a sprite renderer: plain components that hold what they are told
// to show, for the example host to print.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
}

public class tk2dSlicedSprite : MonoBehaviour
{
    public string spriteName;

    public void SetSprite(string name)
    {
        spriteName = name;
    }
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public string clipName;

    public void Play(string name)
    {
        clipName = name;
    }
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
}
