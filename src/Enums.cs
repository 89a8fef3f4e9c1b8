/*
 * Declares binding names and a two-value unit kind enum.
 */
using UnityEngine;

public enum ComponentBinds
{
    menuplay,
    MainCamera
}

enum UnitType
{
    walker,
    fighter
}
