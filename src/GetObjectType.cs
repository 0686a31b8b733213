/*
 * Single-bit figure kinds; composite members such as linelike and anyLob are unions of those bits.
 */
using System;

[Flags]
public enum GetObjectType
{
    none = 0,
    point = 1,
    circle = 2,
    arc = 4,
    section = 8,
    line = 16,
    ray = 32,
    linelike = 16+32+8,
    circlelike = 2+4,
    anyLob = 1+2+4+8+16+32,
    number = 64,
    any = 1+2+4+8+16+32+64,
    newPoint = 128
}
