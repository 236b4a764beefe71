/*
 * Shows a frames-per-second counter in the top-left corner by counting frames over windows of one
 * second.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class RFX4_FPS : MonoBehaviour
{
    private float timeleft = 0.0f;
    private float fps;
    private int frames;

    private readonly GUIStyle guiStyleHeader = new GUIStyle();

    // Use this for initialization
    void Awake ()
    {
        guiStyleHeader.fontSize = 14;
        guiStyleHeader.normal.textColor = new Color(1.0f, 1.0f, 1.0f);
    }

    void OnGUI()
    {
        GUI.Label(new Rect(0f, 0f, 30f, 30f), "FPS: " + (int)fps, guiStyleHeader);    
    }

    void Update ()
	{
        timeleft -= Time.deltaTime;
        frames++;
        
        // When a window ends, the frame count becomes the shown value. Because timeleft starts at
        // 0, the first window ends on the first frame, so fps first shows 1.
        if (timeleft <= 0.0)
        {
            fps = frames;
            timeleft = 1.0f;
            frames = 0;
        }
    }
}
