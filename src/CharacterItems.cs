using UnityEngine;

/// <summary>
/// A character's carried items, handed to its actions.
/// </summary>
public class CharacterItems : MonoBehaviour
{
}
