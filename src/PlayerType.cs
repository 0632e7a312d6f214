/*
 * Editor asset describing one playable weapon setup: animator controller, spawn and effect
 * offsets, weapon type and bullet capacities.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "PlayerType",menuName = "Inventory/PlayerType",order = 1)]
public class PlayerType : ScriptableObject
{
    public RuntimeAnimatorController _anim;
    public Vector3 posBulletSpawn;
    public Vector3 posBulletScatter;
    public Vector3 posFlameEffect;
    public MyPlayerController.WeaponType _weaponType;
    public int maxBulletsInBuffel;
    public int maxBulletsInCartridge;

}
