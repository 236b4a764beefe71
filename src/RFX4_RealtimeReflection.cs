/*
 * Each frame, puts the reflection probe at the main camera's position mirrored across the y = 0
 * plane and re-renders it from there.
 */
using UnityEngine;

public class RFX4_RealtimeReflection : MonoBehaviour
{
    private ReflectionProbe probe;
    private Transform camT;


    void Awake()
    {
        probe = this.GetComponent<ReflectionProbe>();
        camT = Camera.main.transform;
    }


    void Update()
    {
        Vector3 camPos = camT.position;

        probe.transform.position = new Vector3(camPos.x, camPos.y * -1, camPos.z);

        probe.RenderProbe();
    }
}
