using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the dungeon's loot screen.
/// </summary>
public class ResourceQuantity : MonoBehaviour
{
	public Text nameText;
	public Text quantityText;

	public void Show(string name, string quantity)
	{
		nameText.text = name;
		quantityText.text = quantity;
	}
}
