/*
 * Carries a rose index; GrowRoseFromSeed writes it and RoseAnimation reads it.
 */
using UnityEngine;

public class RoseNumber : MonoBehaviour
{
    public int roseNumber;
}
