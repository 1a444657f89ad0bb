/*
 * Serializable holder for the three effect prefabs that SFXCtrl spawns.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SFX
{
    public GameObject sfx_explosion;
    public GameObject sfx_explosion_dumai;
    public GameObject sfx_ninja_dumai;
}
