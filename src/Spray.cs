/*
 * Serializable holder for a spray flag and its multiplier.
 */
using UnityEngine;

[System.Serializable]

public class Spray : object {
    public bool flag_is_spray_;
    public float spray_multipler;
}
