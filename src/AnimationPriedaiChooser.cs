using UnityEngine;

/// <summary>
/// On the cat's "katinoPriedai" layer: shows the worn accessory. Decided in Awake, before
/// PlayerCtrl.Start reads priedasEnabled.
/// </summary>
public class AnimationPriedaiChooser : MonoBehaviour
{
    public bool priedasEnabled;
    /// <summary>
    /// Indexed by the accessory code; 0 is no accessory.
    /// </summary>
    public RuntimeAnimatorController[] priedai;

    private void Awake()
    {
        int priedas = DataCtrl.instance.data.zaidejoPriedas;
        if (priedas != 0)
        {
            priedasEnabled = true;
            GetComponent<Animator>().runtimeAnimatorController = priedai[priedas];
            GetComponent<SpriteRenderer>().enabled = true;
        }
    }
}
