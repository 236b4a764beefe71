/*
 * Switches between robot and car forms when a button is clicked. The private Shift flag starts
 * false, meaning robot form, and each click flips it. Each switch carries the visible form's
 * position over to the other form and swaps which controls and camera are active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TransformScript : MonoBehaviour
{
    public GameObject Megatron;
    public GameObject TransformerCar;
    public GameObject CarControls;
    public GameObject RobotControls;
    private bool Shift;
    public GameObject RobotCamera;
    public GameObject CarCamera;
    private Vector3 RobotPosition;
    private Vector3 CarPosition;
    public GameObject MegatronMissile;
    public GameObject particle;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void onClick()
    {
        if (!Shift)// Robot -> Car 
        {
            RobotPosition = Megatron.transform.position;
            Megatron.SetActive(false);
            RobotControls.SetActive(false);
            RobotCamera.SetActive(false);
            MegatronMissile.SetActive(false);
            // Only the position is copied, so the car keeps its own rotation.
            TransformerCar.transform.position = RobotPosition;
            // The coroutine runs alongside the code below: the car appears right away and the
            // particle 0.5 s later.
            StartCoroutine(wt());
            TransformerCar.SetActive(true);
            CarControls.SetActive(true);
            CarCamera.SetActive(true);
            Shift = true;
        }

        else //Car -> Robot 
        {
            CarPosition = TransformerCar.transform.position;
            Megatron.SetActive(true);
            RobotControls.SetActive(true);
            Megatron.transform.position = CarPosition;
            TransformerCar.SetActive(false);
            CarControls.SetActive(false);

            // The cameras are swapped only when the car camera is active. Otherwise the robot
            // camera is left as it is.
            if (CarCamera.activeInHierarchy == true)
            {
                CarCamera.SetActive(false);
                RobotCamera.SetActive(true);
            }
            Shift = false;
        }
    }


    /// <summary>
    /// Waits half a second and then shows the particle. Nothing in this class hides it again.
    /// </summary>
    IEnumerator wt()
    {
        yield return new WaitForSeconds(0.5f);
        particle.SetActive(true);
    }

}
