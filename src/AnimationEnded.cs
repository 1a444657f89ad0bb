using UnityEngine;

/// <summary>
/// Sits on the pause panel. GameCtrl.ResumeGame waits until the panel's close clip has ended.
/// </summary>
public class AnimationEnded : MonoBehaviour
{
    public bool animationEnded;

    void OnEnable()
    {
        // The panel is open again, so its close clip has not ended yet.
        animationEnded = false;
    }

    /// <summary>
    /// Animation event at the last frame of the close clip.
    /// </summary>
    public void AnimationEnd()
    {
        animationEnded = true;
    }
}
