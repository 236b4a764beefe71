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
		float score=PlayerPrefs.GetFloat("Score");
		Debug.Log(score);
		// A missing key reads as 0, so no report is sent.
		if (score >= 1)
		{
		// The cast drops fractions: 7.9 reports 7.
		Social.ReportScore((long)score, "LEADERBOARD_ID", (bool success) => {
			});
		}

			
	}

    // Update is called once per frame
    void Update()
    {
        
    }
}
