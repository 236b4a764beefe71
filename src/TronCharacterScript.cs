using UnityEngine;

// The flying robot keeps its own health bar the way the robot does.
public class TronCharacterScript : CharacterScript
{
}
