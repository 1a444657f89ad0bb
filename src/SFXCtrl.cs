/*
 * Spawns the effect prefabs held in an SFX object at a given world position with no rotation.
 * Callers reach it through the static instance set in Awake.
 */
using UnityEngine;

public class SFXCtrl : MonoBehaviour
{

    public static SFXCtrl instance;

    public SFX sfx;

    private void Awake()
    {
        // Only the first instance to wake becomes the shared one. Later ones stay in the scene but
        // are never referenced.
        if (instance == null)
        {
            instance = this;
        }
    }

    public void Explosion(Vector3 pos)
    {
        Instantiate(sfx.sfx_explosion, pos, Quaternion.identity);
    }

    public void ExplosionDumai(Vector3 pos)
    {
        Instantiate(sfx.sfx_explosion_dumai, pos, Quaternion.identity);
    }
    public void NinjaDumai(Vector3 pos)
    {
        Instantiate(sfx.sfx_ninja_dumai, pos, Quaternion.identity);
    }
}
