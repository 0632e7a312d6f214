/*
 * Zombie AI built as a behaviour tree on the aiRoot inherited from EnemyBehavior. LoadBehavior
 * attaches four child roots: death handling, hit reaction, ducking from bullets, and a general
 * priority list. In that list, climbing, obstacles, rock throwing, chasing, abandoning a chase,
 * climbing toward the player and patrolling are tried in order. The nodes read and drive the
 * referenced ZombieController, MoveOnTheWalls and Patrol components, so all three must be assigned
 * before LoadBehavior runs.
 */
using UnityEngine;
using System;

public class ZombieBT : EnemyBehavior{

	public ZombieController _zombie;
	public MoveOnTheWalls _moveOnTheWalls;
	public Patrol _patrol;
	public string state;

	/// <summary>
	/// The death branch sits on its own root, kept in a field, and a Terminate node ends it once
	/// OnDead has been called.
	/// </summary>
	private BTAI.Root _deadRoot = BTAI.BT.Root();

	/// <summary>
	/// Resumes aiRoot as it stands, without rebuilding the tree.
	/// </summary>
	public void newRoot()
	{
		aiRoot.Resume();

	}
    /// <summary>
    /// Builds the tree only once, since it appends to aiRoot and every call would add another full
    /// copy of the branches.
    /// </summary>
    public override void LoadBehavior()  
	{
		// In the hit branch, the zombie stops while the HIT state plays, waits for the NONE state,
		// and then resets aiRoot's children. In the general selector, a dead zombie matches first
		// and stops the checks below it. A chase is abandoned only when the follow time is over
		// the limit, no obstacle is met, vertical velocity is 0 and horizontal is not.
		// Random.Range(1,3) on integers returns 1 or 2, so about half of those breaks scream.
		// Patrolling clears its own timer and re-arms followPlayerOnY when IfTimeToInterrupt
		// reports true.
		aiRoot.OpenBranch(
			_deadRoot.OpenBranch(
				BTAI.BT.Sequence().OpenBranch(
				BTAI.BT.Condition(_zombie.IsZombieDead),
				BTAI.BT.Call(_zombie.OnDead),
				BTAI.BT.Terminate()
			)),
			

			BTAI.BT.Root().OpenBranch(
				BTAI.BT.Sequence().OpenBranch(
					BTAI.BT.Condition(() => !_zombie.IsZombieDead()),
					BTAI.BT.CheckAnimatorState(_zombie._animator,"HIT",4),
					BTAI.BT.Call(() => _zombie._rigid.velocity = Vector2.zero),
					BTAI.BT.WaitForAnimatorState(_zombie._animator,"NONE",4),
					BTAI.BT.Call(aiRoot.ResetChildren)
				    )),



			BTAI.BT.Root().OpenBranch(
				BTAI.BT.Selector(false).OpenBranch(
					BTAI.BT.Sequence().OpenBranch(
						BTAI.BT.Condition(()=> !_zombie.bulletIsNear),
						BTAI.BT.Call(_zombie.GetUp)
						),
					BTAI.BT.Sequence().OpenBranch(
						BTAI.BT.Condition(()=> _zombie.bulletIsNear),
						BTAI.BT.Condition(()=> !_zombie._movementSettings.IsCrawling),
						BTAI.BT.Condition(_zombie.GetDown),
						BTAI.BT.WaitForAnimatorState(_zombie._animator,"NONE",2),
						BTAI.BT.Call(_zombie.Crawl)
						))
				),


//GENERAL ///////////////////////////////

			BTAI.BT.Root().OpenBranch(
				BTAI.BT.Selector(false).OpenBranch(
					BTAI.BT.Condition(()=> _zombie.IsZombieDead()),
					BTAI.BT.If(_zombie.IsZombieIsClimbing).OpenBranch(  
						BTAI.BT.Sequence().OpenBranch(
						    BTAI.BT.Condition(_moveOnTheWalls.CheckIfNeedToStop),
							BTAI.BT.Call(_patrol.ResetTimeInPatrooling),
							BTAI.BT.Call(_moveOnTheWalls.Move),
							BTAI.BT.Condition(_moveOnTheWalls.CheckIfTimeToWalk),
							BTAI.BT.Call(_zombie.JumpOnTheGround),
							BTAI.BT.Call(()=> { _zombie.Scream(true);}),
							BTAI.BT.Call(_patrol.SetPosition),
							BTAI.BT.WaitForAnimatorState(_zombie._animator,"NONE",2)
							)),
				    BTAI.BT.Sequence().OpenBranch(
				        BTAI.BT.Condition(()=> _zombie.HasMetObstacle),
				        BTAI.BT.Call(()=> { _moveOnTheWalls.HasMetObstacles();_zombie.IsClimbing = true; })
				        ),
					BTAI.BT.Sequence().OpenBranch(
						BTAI.BT.Condition(()=> _zombie.rock_is_near),
						BTAI.BT.Call(()=> _zombie._rigid.velocity = Vector2.zero),
						BTAI.BT.Trigger(_zombie._animator,"THROW",true),
						BTAI.BT.Wait(0.5f)
						),
					BTAI.BT.Sequence().OpenBranch(
					    BTAI.BT.Condition(_zombie.IsPlayerIsNear),
					    BTAI.BT.Call(_patrol.ResetTimeInPatrooling),
						BTAI.BT.Call(_zombie.ApproachToPlayer)
						),
					BTAI.BT.Sequence().OpenBranch(
					    BTAI.BT.Condition(()=>  _zombie.TimeInFollowPlayer > _zombie.TimeToBreakFollowPlayer 
							&& !_zombie.HasMetObstacle &&  _zombie._rigid.velocity.y == 0 && _zombie._rigid.velocity.x != 0 ),
						BTAI.BT.Call(()=> { if(!_zombie.IsBreakFollow){if(UnityEngine.Random.Range(1,3) == 1)_zombie.Scream(false); _zombie.IsBreakFollow = true;_zombie.CallInvokeResetIsBreakFollowPlayer();  _zombie.IsFiring = false;}}),
						BTAI.BT.WaitForAnimatorState(_zombie._animator,"NONE",2)
						),
							
					BTAI.BT.Sequence().OpenBranch(
					    BTAI.BT.Condition(()=> !_zombie.IsPlayerIsNear() && !_zombie.HasMetObstacle),
						BTAI.BT.Condition(()=> _zombie.followPlayerOnY == true),
						BTAI.BT.Condition(_moveOnTheWalls.HasToClimb),
						BTAI.BT.Call(_moveOnTheWalls.CheckPlayerPosition),
						BTAI.BT.Call(()=> { if(_moveOnTheWalls._spawnPosType == EnemySpawnController.SpawnPosType.up){_moveOnTheWalls.SetTransformTargetIfPlayerBellow();} _zombie.IsClimbing = true;}),
						BTAI.BT.Call(_zombie.SetfollowPlayerOnY),
						BTAI.BT.Call(_patrol.ResetTimeInPatrooling)
						),
							
					BTAI.BT.Sequence().OpenBranch(
						BTAI.BT.Condition(()=> !_zombie.IsPlayerIsNear()),
						BTAI.BT.Call(_patrol.Patrolling),
						BTAI.BT.Call(_zombie.Flip),
						BTAI.BT.Call(()=> { if(_patrol.IfTimeToInterrupt()){_zombie.SetfollowPlayerOnY();_patrol.ResetTimeInPatrooling();} })
						)
					)
				)
		);
	}
}
