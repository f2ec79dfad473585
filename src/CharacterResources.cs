using UnityEngine;

/// <summary>
/// A character's carried resources, handed to its actions.
/// </summary>
public class CharacterResources : MonoBehaviour
{
}
