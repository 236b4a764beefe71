using UnityEngine;

public class Megatron2AnimationStates : MonoBehaviour
{
}
