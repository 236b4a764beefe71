using UnityEngine;

public class ScoreManager : MonoBehaviour
{
    private static int current;

    // Every change is saved under "Score", where ScoreReport reads it.
    public static int score
    {
        get { return current; }
        set
        {
            current = value;
            PlayerPrefs.SetFloat("Score", value);
        }
    }
}
