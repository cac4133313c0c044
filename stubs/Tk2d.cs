// Stand-in for 2D Toolkit (tk2d): sprites, text meshes, buttons, sprite animation and its camera.
// Nothing is drawn; the host's "show" reads the sprite ids, texts and clips.
using System;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public int spriteId;
    public Color color = new Color(1, 1, 1, 1);
    /// <summary>The sprite collection's sizes by sprite id, where the scene gives them: SetSprite resizes the renderer.</summary>
    public Vector3[] sizes;

    public void SetSprite(int id)
    {
        spriteId = id;
        if (sizes != null) GetComponent<Renderer>().size = sizes[id];
    }
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
}

/// <summary>On release over it, sends messageName to targetObject.</summary>
public class tk2dButton : MonoBehaviour
{
    public GameObject targetObject;
    public string messageName = "";

    void OnMouseUp()
    {
        if (targetObject != null) targetObject.SendMessage(messageName);
    }
}

public class tk2dSpriteAnimationClip
{
    public string name;
}

/// <summary>A clip that is not already playing starts; each completes after a short fixed time.</summary>
public class tk2dSpriteAnimator : MonoBehaviour
{
    public const int clipFrames = 25;
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
    tk2dSpriteAnimationClip clip;
    int left;

    public string playing => clip?.name;

    public void Play(string name)
    {
        if (playing == name) return;
        clip = new tk2dSpriteAnimationClip { name = name };
        left = clipFrames;
    }

    void Update()
    {
        if (clip == null || --left > 0) return;
        var done = clip;
        clip = null;
        if (AnimationCompleted != null) AnimationCompleted(this, done);
    }
}

public class tk2dCameraResolutionOverride
{
    public enum AutoScaleMode { None, FitWidth, FitHeight }

    public AutoScaleMode autoScaleMode;
}

public class tk2dCamera : MonoBehaviour
{
    public tk2dCameraResolutionOverride[] resolutionOverride = { new tk2dCameraResolutionOverride() };
}
