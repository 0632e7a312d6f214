using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Runs frames of the stand-in and plays the devices and the animation system: a user's clicks and
/// touches, and the animation events the clips would fire (the fire clip's WeaponHandler.Attack and
/// DoFlame while the player's attack layer is weighted in, at the weapon's rate, and the zombie attack
/// clip's CheckAttackState while a zombie attacks).
/// </summary>
public static class Game
{
    public static readonly Dictionary<MyPlayerController.WeaponType, float> FireRate = new Dictionary<MyPlayerController.WeaponType, float>
    {
        { MyPlayerController.WeaponType.pistol, 0.4f },
        { MyPlayerController.WeaponType.rifle, 0.1f },
        { MyPlayerController.WeaponType.shootgun, 0.8f },
    };
    public const float BiteRate = 1;
    static float _nextShot;
    static readonly Dictionary<ZombieController, float> _nextBite = new Dictionary<ZombieController, float>();

    public static void Reset()
    {
        Host.Reset();
        _nextShot = 0;
        _nextBite.Clear();
    }

    public static void Frame(int count = 1)
    {
        for (int i = 0; i < count; i++)
        {
            Host.Frame();
            MyPlayerController player = Object.FindObjectOfType<MyPlayerController>();
            if (player != null && player._animator != null && player._animator.GetLayerWeight(player.attack_layer_index) > 0 && Time.time >= _nextShot)
            {
                WeaponHandler handler = player._animator.GetComponent<WeaponHandler>();
                handler.Attack();
                handler.DoFlame();
                _nextShot = Time.time + FireRate[MyPlayerController.weaponType];
            }
            foreach (ZombieController zombie in Object.FindObjectsOfType<ZombieController>())
            {
                _nextBite.TryGetValue(zombie, out float next);
                if (zombie.IsFiring && Time.time >= next)
                {
                    zombie._animator.GetComponent<WeaponHandler>().CheckAttackState();
                    _nextBite[zombie] = Time.time + BiteRate;
                }
            }
        }
    }

    public static void Click(string button)
    {
        GameObject.Find(button).GetComponent<Button>().OnPointerClick(new PointerEventData(null));
    }

    /// <summary>A finger put on (or taken off) an on-screen control.</summary>
    public static void Touch(string control, bool on)
    {
        EventTrigger trigger = GameObject.Find(control).GetComponent<EventTrigger>();
        var data = new PointerEventData(null);
        if (on)
        {
            trigger.OnPointerEnter(data);
            trigger.OnPointerDown(data);
        }
        else
        {
            trigger.OnPointerUp(data);
            trigger.OnPointerExit(data);
        }
    }
}
