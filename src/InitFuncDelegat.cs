/*
 * Like DrawFuncDelegat, but also passes a GameObject array by reference.
 */
using UnityEngine;
using TMPro;

public delegate void InitFuncDelegat(ref Vector[][] parameters, LineRenderer lineRenderer, TextMeshPro textMeshPro,
    GameObject gameObject, GetObjectType[] types, ref object[] other,ref  GameObject[] gameObjects);
