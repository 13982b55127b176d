/*
 * Contract for objects that expose a single parameterless dispose method.
 */
using UnityEngine;

public interface IDisposableObject
{
    void dispose();
}
