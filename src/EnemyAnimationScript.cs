using UnityEngine;

public class EnemyAnimationScript : MonoBehaviour
{
}
