/*
 * Flags for movability, where any is the union of yes and not.
 */
using System;

[Flags]
public enum CanMove
{
    yes = 1,
    not = 2,
    any = 3
    
}
