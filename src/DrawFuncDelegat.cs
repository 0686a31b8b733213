/*
 * Drawing callback; parameters and other are passed by reference, so callees may replace them.
 */
using UnityEngine;
using TMPro;

public delegate void DrawFuncDelegat(ref Vector[][] parameters, LineRenderer lineRenderer, TextMeshPro textMeshPro,
    GameObject gameObject, GetObjectType[] types, ref object[] other);
