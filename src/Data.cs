/*
 * Holds per-object state that modes read: move function, type, standard points and movability.
 */
using System;
using TMPro;
using UnityEngine;

public class Data : MonoBehaviour
{
    public MoveDelegat moveFunc;
    public GetObjectType type = GetObjectType.anyLob;
    public Vector[] standardPoints = new Vector[1];
    public CanMove canMove = CanMove.yes;
}
