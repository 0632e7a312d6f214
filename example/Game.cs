using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Runs frames of the stand-in and plays the devices and the animation system: a user's clicks and
/// touches, the animation events the clips would fire (the fire clip's WeaponHandler.Attack, and
/// for the player DoFlame, while a character's attack layer is weighted in, at its rate; the zombie
/// attack clip's CheckAttackState while a zombie attacks; the throw clip's WeaponHandler.Throw), and
/// the states the scripts wait on (a zombie's hit on layer 4, its death state with DeadBehaviour,
/// the player's landing state with StateControl).
/// </summary>
public static class Game
{
    public static readonly Dictionary<MyPlayerController.WeaponType, float> FireRate = new Dictionary<MyPlayerController.WeaponType, float>
    {
        { MyPlayerController.WeaponType.pistol, 0.4f },
        { MyPlayerController.WeaponType.rifle, 0.1f },
        { MyPlayerController.WeaponType.shootgun, 0.8f },
    };
    public const float BiteRate = 1, ShooterFireRate = 0.5f;
    // When each character may next shoot or bite, and when each zombie's hit and death clips end.
    static readonly Dictionary<Component, float> _next = new Dictionary<Component, float>();
    static readonly Dictionary<ZombieController, float> _hitEnd = new Dictionary<ZombieController, float>(), _deathEnd = new Dictionary<ZombieController, float>();
    static bool _playerInAir;

    public static void Reset()
    {
        Host.Reset();
        _next.Clear();
        _hitEnd.Clear();
        _deathEnd.Clear();
        _playerInAir = false;
    }

    public static void Frame(int count = 1)
    {
        for (int i = 0; i < count; i++)
        {
            Host.Frame();
            foreach (MyCharacterController shooter in Object.FindObjectsOfType<MyCharacterController>())
            {
                if (shooter._animator != null && shooter._animator.GetLayerWeight(shooter.attack_layer_index) > 0 && Due(shooter))
                {
                    WeaponHandler handler = shooter._animator.GetComponent<WeaponHandler>();
                    handler.Attack();
                    bool isPlayer = shooter is MyPlayerController;
                    if (isPlayer) handler.DoFlame();
                    _next[shooter] = Time.time + (isPlayer ? FireRate[MyPlayerController.weaponType] : ShooterFireRate);
                }
            }
            MyPlayerController player = Object.FindObjectOfType<MyPlayerController>();
            if (player != null)
            {
                // The game moves the player to its in-air layer while falling and back on landing.
                bool inAir = player.gameObject.layer == player.PlayerInAir;
                if (_playerInAir && !inAir) Enter(Scenes.Landing, player._animator, "LANDING");
                _playerInAir = inAir;
            }
            foreach (ZombieController zombie in Object.FindObjectsOfType<ZombieController>())
            {
                Animator animator = zombie._animator;
                WeaponHandler handler = animator.GetComponent<WeaponHandler>();
                if (zombie.IsFiring && Due(zombie))
                {
                    handler.CheckAttackState();
                    _next[zombie] = Time.time + BiteRate;
                }
                if (Triggered(animator, "THROW")) handler.Throw();
                if (Triggered(animator, "HIT"))
                {
                    animator.Play("HIT", 4);
                    _hitEnd[zombie] = Time.time + Scenes.HitClip;
                }
                else if (Ends(_hitEnd, zombie)) animator.Play("NONE", 4);
                if (Triggered(animator, "DEAD"))
                {
                    Enter(Scenes.ZombieDead, animator, "DEAD");
                    _deathEnd[zombie] = Time.time + Scenes.DeathClip;
                }
                else if (Ends(_deathEnd, zombie)) Scenes.ZombieDead.OnStateExit(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
            }
        }
    }

    static bool Due(Component character) => !_next.TryGetValue(character, out float next) || Time.time >= next;

    /// <summary>Takes a set trigger, as the transition that it starts would.</summary>
    static bool Triggered(Animator animator, string trigger)
    {
        if (!animator.GetBool(trigger)) return false;
        animator.ResetTrigger(Animator.StringToHash(trigger));
        return true;
    }

    static bool Ends(Dictionary<ZombieController, float> ends, ZombieController zombie) =>
        ends.TryGetValue(zombie, out float end) && Time.time >= end && ends.Remove(zombie);

    /// <summary>Puts layer 0 in the state and tells the state's behaviour, as the animator does.</summary>
    static void Enter(StateMachineBehaviour behaviour, Animator animator, string state)
    {
        animator.Play(state, 0);
        behaviour.OnStateEnter(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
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
