/*
 * Each Cir_Touch holds an integer id and a player_empty Transform reference.
 */
using UnityEngine;
using DG.Tweening;

public partial class Cir_Touch : MonoBehaviour
{
    public int id;
    public Transform player_empty;
}
