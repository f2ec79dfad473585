using UnityEngine;

/// <summary>
/// A trigger on the bonfire: enemies inside it are attacking the settlement.
/// </summary>
public class SettlementArea : MonoBehaviour
{
	void OnTriggerEnter(Collider other)
	{
		if (other.GetComponent<EnemyAI>() != null)
		{
			EnemyManager.GetInstance().OnEnemyEnteredSettlement(other.gameObject);
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.GetComponent<EnemyAI>() != null)
		{
			EnemyManager.GetInstance().OnEnemyExitSettlement(other.gameObject);
		}
	}
}
