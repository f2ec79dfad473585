/*
 * Keeps a character's combat numbers and moves it along x. MoveTo stores a target and a callback,
 * and Update then steps toward the target at speed times deltaTime each frame. On arrival Update
 * snaps onto the target and calls the callback once, while Stop ends the walk without calling
 * back. Health can fall below zero, and only healing is capped.
 */
using UnityEngine;

/// <summary>
/// A character's body: health, armor, damage, speed, patrol points and facing. MoveTo walks the
/// transform along x at its speed and tells the mover when it arrives.
/// </summary>
public class Character : MonoBehaviour
{
	public int maxHealth = 100;
	public int baseArmor;
	public int damage = 10;
	public float speed = 2f;
	public float attackTime = 1f;
	public bool facingLeft;

	int mHealth;
	float mLeftMostX;
	float mRightMostX;
	bool mMoving;
	float mTargetX;
	System.Action mOnArrive;

	void Awake()
	{
		mHealth = maxHealth;
	}

	void Update()
	{
		if (!mMoving)
		{
			return;
		}
		Vector3 position = transform.position;
		float step = speed * Time.deltaTime;
		// Snapping within one step keeps the character from overshooting. At speed 2 and a 0.02 s
		// frame the step is 0.04, so a gap of 0.03 ends the walk on this frame.
		if (Mathf.Abs(mTargetX - position.x) <= step)
		{
			transform.position = new Vector3(mTargetX, position.y, position.z);
			// The flag is cleared before the callback, so a callback that calls MoveTo, as
			// ActionPatrol's does, starts the next walk.
			mMoving = false;
			mOnArrive();
		}
		else
		{
			facingLeft = mTargetX < position.x;
			transform.position = new Vector3(position.x + (facingLeft ? -step : step), position.y, position.z);
		}
	}

	public void MoveTo(float x, System.Action onArrive)
	{
		mTargetX = x;
		mOnArrive = onArrive;
		mMoving = true;
	}

	public void Stop()
	{
		mMoving = false;
	}

	public void ForceFlip(bool left)
	{
		facingLeft = left;
	}

	public void SetLeftMostXPoint(float x)
	{
		mLeftMostX = x;
	}

	public void SetRightMostXPoint(float x)
	{
		mRightMostX = x;
	}

	public float GetLeftMostXPoint()
	{
		return mLeftMostX;
	}

	public float GetRightMostXPoint()
	{
		return mRightMostX;
	}

	public void ResetHealth()
	{
		mHealth = maxHealth;
	}

	public void ReduceHealth(int amount)
	{
		mHealth -= amount;
	}

	public void AddHealth(int amount)
	{
		mHealth = Mathf.Min(mHealth + amount, maxHealth);
	}

	public int GetHealth()
	{
		return mHealth;
	}

	public int GetMaxHealth()
	{
		return maxHealth;
	}

	public int GetBaseArmor()
	{
		return baseArmor;
	}

	public int GetDamage()
	{
		return damage;
	}
}
