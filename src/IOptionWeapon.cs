/*
 * Contract for option weapons, which draw themselves through drawOption.
 */
using UnityEngine;

public interface IOptionWeapon
{
    void drawOption();
}
