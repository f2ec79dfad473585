using System.Collections;
using UnityEngine;

/// <summary>
/// Waits until another state is chosen. The other actions build on it: their timers and walks run on
/// the character, and OnExit stops them.
/// </summary>
public class ActionIdle : IAction
{
	protected GameObject mTarget;
	protected Character mCharacter;
	protected AIInterface mAI;

	public void OnStart(GameObject target, Character character, CharacterItems items, CharacterResources resources, CharacterAudio audio, AIInterface ai)
	{
		mTarget = target;
		mCharacter = character;
		mAI = ai;
		Begin();
	}

	protected virtual void Begin()
	{
	}

	public void OnExit()
	{
		mCharacter.StopAllCoroutines();
		mCharacter.Stop();
	}

	protected void After(float seconds, System.Action then)
	{
		mCharacter.StartCoroutine(wait(seconds, then));
	}

	IEnumerator wait(float seconds, System.Action then)
	{
		yield return new WaitForSeconds(seconds);
		then();
	}
}

/// <summary>
/// Walks to the target, then ends.
/// </summary>
public class ActionWalkToPoint : ActionIdle
{
	protected override void Begin()
	{
		mCharacter.MoveTo(mTarget.transform.position.x, mAI.OnStateExit);
	}
}

/// <summary>
/// Walks between the left and right patrol points until another state is chosen.
/// </summary>
public class ActionPatrol : ActionIdle
{
	protected override void Begin()
	{
		Walk(true);
	}

	void Walk(bool left)
	{
		mCharacter.MoveTo(left ? mCharacter.GetLeftMostXPoint() : mCharacter.GetRightMostXPoint(), () => Walk(!left));
	}
}

/// <summary>
/// After the attack time the target takes the character's damage, then the action ends.
/// </summary>
public class ActionAttack : ActionIdle
{
	protected override void Begin()
	{
		After(mCharacter.attackTime, () =>
		{
			mTarget.GetComponent<AIInterface>().TakeDamage(mCharacter.GetDamage());
			mAI.OnStateExit();
		});
	}
}

/// <summary>
/// The attack against every target at once.
/// </summary>
public class ActionAreaAttack : ActionIdle
{
	protected override void Begin()
	{
		After(mCharacter.attackTime, () =>
		{
			foreach (GameObject target in mAI.GetAllTargets().ToArray())
			{
				target.GetComponent<AIInterface>().TakeDamage(mCharacter.GetDamage());
			}
			mAI.OnStateExit();
		});
	}
}

/// <summary>
/// A short stagger.
/// </summary>
public class ActionTakeHit : ActionIdle
{
	protected override void Begin()
	{
		After(0.3f, mAI.OnStateExit);
	}
}

/// <summary>
/// A short fall.
/// </summary>
public class ActionDeath : ActionIdle
{
	protected override void Begin()
	{
		After(0.5f, mAI.OnStateExit);
	}
}

/// <summary>
/// Runs to the right patrol point, then ends.
/// </summary>
public class ActionEscape : ActionIdle
{
	protected override void Begin()
	{
		mCharacter.MoveTo(mCharacter.GetRightMostXPoint(), mAI.OnStateExit);
	}
}

// States that no enemy reaches wait like ActionIdle.
public class ActionCraftObject : ActionIdle { }
public class ActionCollectWood : ActionIdle { }
public class ActionConstructBuilding : ActionIdle { }
public class ActionDepositResources : ActionIdle { }
public class ActionSayHello : ActionIdle { }
public class ActionSleep : ActionIdle { }
public class ActionSteal : ActionIdle { }
public class ActionTalk : ActionIdle { }
public class ActionWorkInFarm : ActionIdle { }
public class ActionWakeUp : ActionIdle { }
public class ActionRaid : ActionIdle { }
public class ActionWorkInIronMine : ActionIdle { }
public class ActionWorkInCoalMine : ActionIdle { }
public class ActionCelebrate : ActionIdle { }
public class ActionWorkInPasture : ActionIdle { }
public class ActionWorkInTannery : ActionIdle { }
public class ActionWorkInSmelter : ActionIdle { }
public class ActionGotoExplore : ActionIdle { }
public class ActionCollectTreasure : ActionIdle { }
public class ActionSearchPile : ActionIdle { }
public class ActionScared : ActionIdle { }
public class ActionHeal : ActionIdle { }
public class ActionRevive : ActionIdle { }
public class ActionReadScript : ActionIdle { }
public class ActionOpenTempleGate : ActionIdle { }
public class ActionProduceSunStone : ActionIdle { }
