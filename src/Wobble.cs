/*
 * Gives plants and rocks a springy reaction to clicks. A click plays the sound for the object's
 * tag and sets the spring's speed. Each Update then advances a damped spring one step per frame. A
 * plant scales its base rotation by the spring value and adds a slow sine sway around z, while a
 * rock shifts its height by it.
 */
using UnityEngine;

public class Wobble : MonoBehaviour
{
    public bool plant;
    public bool rock;
    private float period;
    private float theta;
    private float amplitude;
    private float distance;
    private float wobble;
    private float wobbleSpd;
    private Vector3 baseRot;
    private Vector3 rot;
    float k1 = 0.05f;
    float k2 = 0.05f;
    private float squeeze;
    private float squeezeSpeed;
    private Vector3 basePosition;
    private Vector3 position;
    public Vector3 startRot;
    public Vector3 newRot;
    private GameObject audioScriptsObject;
    private float wobbleSmooth;
    private float squeezeSmooth;

    private void Awake()
    {
        audioScriptsObject = GameObject.Find("AudioScripts");
    }

    void Start()
    {
        baseRot = transform.localEulerAngles;
        rot = baseRot;
        startRot = transform.localEulerAngles;
        period = Random.Range(3f, 6f);
        amplitude = Random.Range(5f, 10f);
        if (rock)
        {
            // The rock's spring scales its world height.
            basePosition = transform.position;
            position = basePosition;
        }

        // These are the click impulses, -0.2 for the plant spring and -9 for the rock's; Start
        // also raises both spring constants from 0.05 to 0.15.
        wobbleSmooth = -0.2f;
        squeezeSmooth = -9f;
        k1 = 0.15f;
        k2 = 0.15f;
    }

    void OnMouseDown()
    {
        //play audio...
        if (this.tag == "Grass")
        {
            audioScriptsObject.GetComponent<FabricCommunicatorAudio>().PlayAudioGrass();
        }
        if (this.tag == "Wheat")
        {
            audioScriptsObject.GetComponent<FabricCommunicatorAudio>().PlayAudioWheat();
        }
        if (this.tag == "Buttercup")
        {
            audioScriptsObject.GetComponent<FabricCommunicatorAudio>().PlayAudioButtercup();
        }
        if (this.tag == "Rock")
        {
            audioScriptsObject.GetComponent<FabricCommunicatorAudio>().PlayAudioRock();
        }

        if (plant)
        {
            WobbleSetSpeed(wobbleSmooth);
        }

        if (rock)
        {
            SqueezeSetSpeed(squeezeSmooth);
        }
    }

    void Update()
    {
        if (plant)
        {
            //plant wobbles after mouse down (physics)...
            wobbleSpd += -k1 * wobbleSpd - k2 * wobble;
            wobble += wobbleSpd;
            // The spring multiplies the base angles, so an axis whose base angle is 0 never
            // wobbles.
            rot.x = baseRot.x * (1.0f + wobble);
            rot.z = baseRot.z * (1.0f + wobble);
            rot.y = baseRot.y * (1.0f - wobble);
            transform.localEulerAngles = rot;

            //plant wobbles every frame at low speed to simulate wind (sinus)...
            theta = Time.timeSinceLevelLoad / period;
            // With theta = time / period, one full sway takes 2π × period seconds, about 19 to 38
            // s, and swings up to amplitude, 5 to 10 degrees.
            distance = amplitude * Mathf.Sin(theta);
            transform.localEulerAngles = transform.localEulerAngles + Vector3.back * distance;
        }
        if (rock)
        {
            //rock bounces along the y axis after mouse down...
            squeezeSpeed += -k1 * squeezeSpeed - k2 * squeeze;
            squeeze += squeezeSpeed;
            // A rock whose base height is 0 stays still, because the offset is a fraction of that
            // height.
            position.y = basePosition.y * (1f - squeeze);
            transform.position = position;
        }
    }

    private void WobbleSetSpeed(float spd)
    {
        wobbleSpd = spd;
    }
    private void WobbleSetOffset(float off)
    {
        wobble = off;
    }

    private void SqueezeSetSpeed(float sqe)
    {
        squeezeSpeed = sqe;
    }
}
