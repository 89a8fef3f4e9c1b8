/*
 * Contract for any type that exposes a read-only GameConfig.
 */
using UnityEngine;

public interface IConfig
{
    GameConfig config { get; }
}
