using System;
using TMPro;
using UnityEngine;

[Flags]
public enum GetObjectType {
    none = 0,
    point = 1 << 0,
    section = 1 << 1,
    line = 1 << 2,
    ray = 1 << 3,
    circle = 1 << 4,
    arc = 1 << 5,
    number = 1 << 6,
    any = (1 << 7) - 1,
    newPoint = 1 << 7,
    linelike = section | line | ray,
    anyLob = any &~ any
}
public enum CanMove {
    yes,    //можно двигать обьект
    no,     //нельзя двигать обьект
    rigit   //можно двигать за точки шны(набор точек, принемающих участие в построении и двигать нельзя)
}

public delegate Vector MoveDelegat(Vector pos);

public class Data : MonoBehaviour
{
    public MoveDelegat moveFunc;
    public GetObjectType type = GetObjectType.anyLob;
    public Vector[] standardPoints = new Vector[1];
    public CanMove canMove = CanMove.yes;
}
