using System;
using UnityEngine;
using GameJolt.API;
using UnityEngine.UI;
using GameJolt.API.Objects;
using GameJolt.UI.Objects;
using UnityEngine.SceneManagement;


public class ScoreReport : MonoBehaviour
{
	static Action<bool> cf;

    // Start is called before the first frame update
    void Start()
    {
		float level1=PlayerPrefs.GetFloat("Score");
		Debug.Log(level1);
		// A missing key reads as 0, so no report is sent.
		if (level1 >= 1)
		{
		// The cast drops fractions: 7.9 reports 7.
		Social.ReportScore((long)level1, "LEADERBOARD_ID", (bool success) => {
			});
		}

			
	}

    // Update is called once per frame
    void Update()
    {
        
    }
}
