using UnityEngine;

/// <summary>
/// On the cat's "apranga" layer: shows the worn costume. Decided in Awake, before PlayerCtrl.Start
/// reads aprangaEnabled.
/// </summary>
public class AnimatorClothesChooser : MonoBehaviour
{
    public bool aprangaEnabled;
    /// <summary>
    /// Indexed by the costume code; 0 is no costume.
    /// </summary>
    public RuntimeAnimatorController[] aprangos;

    private void Awake()
    {
        int apranga = DataCtrl.instance.data.zaidejoApranga;
        if (apranga != 0)
        {
            aprangaEnabled = true;
            GetComponent<Animator>().runtimeAnimatorController = aprangos[apranga];
            GetComponent<SpriteRenderer>().enabled = true;
        }
    }
}
